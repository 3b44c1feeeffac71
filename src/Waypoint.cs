using UnityEngine;

// A point on the spider guide's path
public class Waypoint : MonoBehaviour
{
	// Where to go after this one
	public GameObject NextWaypoint;

	// Seconds to wait here before moving on
	public float WaitingTime;

	public bool IsLastWaypoint;

	// Key in TextDefinitions.UI_TEXT shown on the way here, empty for none
	public string WorldTextBoxText = string.Empty;
}
