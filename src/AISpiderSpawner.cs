using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AISpiderSpawner : MonoBehaviour
{
	// The AI spider to spawn
	public GameObject AISpider;

	// Container for the waypoints that start at this spawn point
	public Transform[] WaypointsAssociatedWithSpawner;

	void Start()
	{
		HideChildren ();
	}

	// Do nothing
	void Update()
	{
	}

	void HideChildren()
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
	}

    // Waits the specified seconds before enabling the spider
    public IEnumerator SpawnSpider(float SecondsToWait)
	{
		yield return new WaitForSeconds(SecondsToWait);
		AISpider.SetActive (true);

		// Set the spider's starting waypoint
		if (AISpider.GetComponent<AISpiderMovementController> ()) {
			AISpider.GetComponent<AISpiderMovementController> ().FirstWaypoint = WaypointsAssociatedWithSpawner [0];
		}
	}
}
