/*
 * Walks Anansi along waypoints. On each arrival it optionally speaks a line, waits, then heads for
 * the next point. dialogue and waitTimes are read by the same index as waypoints, so they need at
 * least as many entries. A separate countdown ends the talking animation and the dialogue after
 * dialogueTimerInterval.
 */
using UnityEngine;

public class AnansiBehaviour : MonoBehaviour {
    [Tooltip("Minimum time to show Anansi dialogue")]
    public float dialogueTimerInterval = 2f;

    public Transform[] waypoints = new Transform[0];
    public float[] waitTimes = new float[0];
    public string[] dialogue = new string[0];

    public bool loop = false;
    DialogueManager dialogueManager;
    ThrowObject thrower;
    UnityEngine.AI.NavMeshAgent agent;
    bool waiting = false;
    AnansiAnimControl aac;

    int waypointCount = 0;
    int waypointIndex = 0;
    float timer = 0;
    float dialogueTimer = 0;

    // Use this for initialization
    void Start() {
        dialogueManager = Manager.Instance.dialogueManager;
        thrower = Manager.Instance.thrower;
        aac = GetComponent<AnansiAnimControl>();

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        waypointCount = waypoints.Length;
        if (waypointCount > 0) {
            // The index moves past the current destination, so arriving at waypoints[k] reads
            // dialogue and waitTimes at k+1. When looping, the last waypoint reads entry 0.
            agent.destination = waypoints[waypointIndex++].position;
        }
    }

    // Update is called once per frame
    void Update() {
        if (dialogueTimer > 0)
            dialogueTimer -= Time.deltaTime;
        else if (aac && aac.talking) {
            aac.talking = false;
            dialogueManager.StopTalking();
        }

        if (waypointIndex < waypointCount) {
            if (UtilityScripts.NavAgentPathComplete(agent)) {
                if (timer > 0)
                    timer -= Time.deltaTime;
                else {
                    // Arrival is handled in two passes. The first starts the line and the wait;
                    // the next pass after the timer ends sends the agent onward.
                    if (!waiting) {
                        waiting = true;
                        if (dialogue[waypointIndex] != "") {
                            if (aac)
                                aac.talking = true;
                            dialogueTimer = dialogueTimerInterval;
                            dialogueManager.StartTalking(transform, dialogue[waypointIndex], true);
                        }
                        // The wait is the listed time plus whatever thrower reports for Anansi's
                        // current position.
                        timer = (waitTimes[waypointIndex] + thrower.SecondsFromPosition(transform.position));
                    } else {
                        waiting = false;
                        // Set next destination
                        if (agent)
                            agent.destination = waypoints[waypointIndex++].position;
                    }
                }
            }
        } else {
            // Resetting to 0 while Anansi stands at the last point makes the next frame treat it
            // as arrived and send it to waypoints[0].
            if (loop) {
                waypointIndex = 0;
            }
        }
    }
}
