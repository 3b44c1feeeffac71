/*
 * Removes the scene object named Blocker if one exists.
 */
using UnityEngine;

public class DestroyBlocker : MonoBehaviour {

	public void DestroyBlockerButton () {
		GameObject blocker = GameObject.Find("Blocker");

		if (blocker != null)
		{
			Destroy(blocker);
		}
	}
	
}
