/*
 * Stores the spider's current state and copies it into the Animator's "SpiderState" integer
 * parameter, using the enum's numeric order, and sets playback speed for walking and idle.
 */
using UnityEngine;

public class AISpiderStateManager : MonoBehaviour
{
	private Animator animator;

	public enum SpiderState {
		IDLE,
		WALKING,
		RUNNING
	};

	public SpiderState CurrentSpiderState;

	private string SpiderStateVariableName = "SpiderState";

	void Start()
	{
		animator = GetComponent<Animator> ();

		CurrentSpiderState = SpiderState.IDLE;
		animator.SetInteger (SpiderStateVariableName, (int)CurrentSpiderState);
	}

	void Update()
	{
		
	}

	public void SetState(SpiderState NewState)
	{
		CurrentSpiderState = NewState;

		// SetState can be called by another component's Start before this Start has run, so the
		// Animator is fetched here on first use.
		if (animator == null) {
			animator = GetComponent<Animator> ();
		}
		animator.SetInteger (SpiderStateVariableName, (int)CurrentSpiderState);

		// Adjust animation speed
		if (NewState == SpiderState.WALKING) {
			animator.speed = 3.0f;
		} else if (NewState == SpiderState.IDLE) {
			animator.speed = 1.0f;
		}
	}


}
