using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AISpiderMovementController : MonoBehaviour
{

	public Transform[] Waypoints;

	public Transform FirstWaypoint;

	public Transform CurrentWaypoint;

	private int CurrentWaypointIndex;

	public GameObject DestWaypoint;

	// Reference to spawner that spawned this spider
	public GameObject SpiderSpawner;

	public GameObject Player;

	// Controls when textbox is displayed
	public Dictionary<int, string> TextToShowAtWaypoints = new Dictionary<int, string> ();

	private int CurrentNumWaypoint;

	private UnityEngine.AI.NavMeshAgent agent;

	private Animator animator;

	// Used when waiting
	private bool IsIdle;

	private bool WorldTextBoxVisible;

	private bool ReachedLastWaypoint;

	private float TimeToWait;

	// Has the player interacted with the spider
	public bool HasInteracted;

	// The distance the player needs to be within to interact with the spider
	private float ProximityDistance = 2.5f;

	void Start()
	{
		IsIdle = false;
		WorldTextBoxVisible = false;
		ReachedLastWaypoint = false;
		HasInteracted = false;

		// Set up animator
		animator = GetComponent<Animator> ();

		// Set initial animation state
		GetComponent<AISpiderStateManager> ().SetState (AISpiderStateManager.SpiderState.WALKING);

		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		// Prevent the agent from auto braking
		agent.autoBraking = false;

		// Start at the first waypoint
		CurrentWaypointIndex = 0;

		// Get spawner
		SpiderSpawner = GameObject.Find ("AISpiderSpawnPoint");

		// Get first waypoint
		if (SpiderSpawner != null) {
			FirstWaypoint = SpiderSpawner.GetComponent<AISpiderSpawner> ().WaypointsAssociatedWithSpawner [0];

			if (FirstWaypoint != null) {
				CurrentNumWaypoint = 0;

				CheckForTextBox ();

				// Set spider position
				agent.Warp (FirstWaypoint.position);
				CurrentWaypoint = FirstWaypoint;

				// Add world text check - will break if waypoint order positon is changed
				TextToShowAtWaypoints.Add (3, "AI_SPIDER_TEXT1");
				TextToShowAtWaypoints.Add (5, "AI_SPIDER_TEXT2");

				CheckWayPointForTextBox ();
			}

			GoToNextPoint ();
		}


	}

	void Update()
	{
		if (!agent.pathPending && agent.remainingDistance < 0.5f)
		{
			TimeToWait -= Time.deltaTime;

			if (TimeToWait <= 0f && !ReachedLastWaypoint)
			{
				// if we're supposed to be walking then play walk animation
				if (GetComponent<AISpiderStateManager> ().CurrentSpiderState != AISpiderStateManager.SpiderState.WALKING && HasInteracted)
				{
					GetComponent<AISpiderStateManager> ().SetState (AISpiderStateManager.SpiderState.WALKING);
				}

				// Keep spider moving towards final waypoint once started
				agent.isStopped = false;
				GoToNextPoint ();
			}
			// Spider is waiting or has reached last waypoint - go back to idle & stop moving
			else
			{
				GetComponent<AISpiderStateManager> ().SetState (AISpiderStateManager.SpiderState.IDLE);
				agent.isStopped = true;

				if (CurrentWaypoint.GetComponent<Waypoint>().IsLastWaypoint)
				{
					ReachedLastWaypoint = true;
				}

			}

		}
	}

	void GoToNextPoint()
	{
		// Have the player interact with the spider to start its movement
		if (!HasInteracted) {
			GetComponent<AISpiderStateManager> ().SetState (AISpiderStateManager.SpiderState.IDLE);
			agent.isStopped = true;

			if (PlayerInProximity() && Input.GetButtonDown("Interact")) {

				if (GetComponent<AISpiderStateManager> ().CurrentSpiderState != AISpiderStateManager.SpiderState.WALKING) {
					GetComponent<AISpiderStateManager> ().SetState (AISpiderStateManager.SpiderState.WALKING);
				}
				agent.isStopped = false;
				HasInteracted = true;

				// Once player has interacted, the spider can't be interacted with, but animation player can't move through it
				gameObject.layer = LayerMask.NameToLayer("Default");
			}
			return;
		}

		// Returns if no points have been set up
		if (CurrentWaypoint == null)
			return;

		// Set the agent to go to the currently selected destination.
		agent.destination = CurrentWaypoint.position;

		CurrentNumWaypoint += 1;
		CheckForTextBox ();
		CheckWayPointForTextBox ();

		// Set min time to wait based on current waypoint
		TimeToWait = CurrentWaypoint.GetComponent<Waypoint> ().WaitingTime;


		// Move to next waypoint after current has been reached
		if (CurrentWaypoint.GetComponent<Waypoint> ().NextWaypoint != null) {
			CurrentWaypoint = CurrentWaypoint.GetComponent<Waypoint> ().NextWaypoint.transform;
		}
	}

	// Helper function used to get the closest waypoint to the starting point
	// Used when the CurrentWaypoint is null - saves me from having to set next waypoints for each waypoint
	void FindClosestWaypointToFirstWaypoint()
	{
		Transform WaypointContainer = GameObject.Find ("Spider Waypoints").transform;

		Transform ClosestWaypointToFirst = null;
		float distance = 0f;

		if (WaypointContainer != null) {
			foreach (Transform t in WaypointContainer) {
				float dist = Vector3.Distance (FirstWaypoint.position, t.position);

				if (ClosestWaypointToFirst == null) {
					ClosestWaypointToFirst = t;
					distance = dist;
				} else if (dist < distance) {
					ClosestWaypointToFirst = t;
					distance = dist;
				}
			}
		}

		FirstWaypoint.GetComponent<Waypoint> ().NextWaypoint = ClosestWaypointToFirst.gameObject;
	}

	// USED TO SEE IF SPIDER IS WAITING BEFORE MOVING TO NEXT WAYPOINT
	IEnumerator WaitUntilDone(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Debug.Log ("Done Waiting");
		IsIdle = false;
	}

	void CheckForTextBox()
	{
		// Display textbox for specified waypoint
		foreach (KeyValuePair<int, string> entry in TextToShowAtWaypoints) {
			if (entry.Key == CurrentNumWaypoint) {
				GetComponentInChildren<WorldTextBox> ().ShowTextBox (entry.Value);
				WorldTextBoxVisible = true;
				return;
			}
		}

		WorldTextBoxVisible = false;
		GetComponentInChildren<WorldTextBox> ().HideTextBox ();
	}

	void CheckWayPointForTextBox()
	{
		// If we're just going through a regular waypoint, display the text
		if (!WorldTextBoxVisible && CurrentWaypoint.GetComponent<Waypoint>().WorldTextBoxText != string.Empty)
		{
			GetComponentInChildren<WorldTextBox> ().ShowTextBox (CurrentWaypoint.GetComponent<Waypoint> ().WorldTextBoxText);
		}
		// Don't hide the textbox on regular waypoints
	}

	// Used to check whether the player can interact with the spider
	private bool PlayerInProximity()
	{
		// Calculate if the player is within the specified distance
		Vector3 heading = transform.position - Player.transform.position;
		float distanceSquared = heading.sqrMagnitude;
		return distanceSquared < ProximityDistance * ProximityDistance;
	}

	// Used for the last waypoint
	public void DestroySpider()
	{
		Destroy (gameObject);
	}

}
