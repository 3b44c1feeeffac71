using UnityEngine;

public class DestroyBlocker : MonoBehaviour {

	public void DestroyBlockerButton () {
		GameObject obj = GameObject.Find("Blocker");

		if (obj != null)
		{
			Destroy(obj);
		}
	}
	
}
