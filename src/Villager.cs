using UnityEngine;
using UnityEngine.AI;

// A villager walking its waypoints in a loop; while paused it stands still
public class Villager : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
    public bool paused;

    private NavMeshAgent agent;
    private int waypointIndex;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        agent.isStopped = paused;
        if (paused || waypoints.Length == 0)
        {
            return;
        }
        // Arrived: head for the next waypoint
        if (!agent.pathPending && agent.remainingDistance < 0.5f)
        {
            agent.destination = waypoints[waypointIndex].position;
            waypointIndex = (waypointIndex + 1) % waypoints.Length;
        }
    }
}
