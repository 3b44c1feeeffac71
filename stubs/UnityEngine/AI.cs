// Stand-in for the Unity engine: NavMeshAgent, plain, with no navmesh. Each frame the agent walks
// its object in a straight line toward the destination at its speed and turns it (yaw only) to
// face where it goes; its path ends once it is within stoppingDistance.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public bool isStopped;

        Vector3 target, moved;
        bool targetSet, onPath;

        public Vector3 destination
        {
            get => targetSet ? target : transform.position;
            set { target = value; targetSet = onPath = true; }
        }
        public bool hasPath => onPath;
        public bool pathPending => false;
        public Vector3 velocity => enabled ? moved : Vector3.zero;
        public float remainingDistance => targetSet ? Vector3.Distance(transform.position, target) : 0f;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            targetSet = onPath = false;
            moved = Vector3.zero;
            return true;
        }

        internal override void EngineUpdate()
        {
            moved = Vector3.zero;
            if (!onPath || isStopped) return;
            Vector3 pos = transform.position, to = target - pos;
            // It walks at speed until it is within stoppingDistance (the last step ends inside it)
            float dist = to.magnitude, step = Mathf.Min(speed * Time.deltaTime, dist);
            if (step > 0)
            {
                Vector3 way = to / dist;
                transform.position = step < dist ? pos + way * step : target;
                if (Time.deltaTime > 0) moved = way * (step / Time.deltaTime);
                if (way.x * way.x + way.z * way.z > 1e-8f) transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
            }
            if (dist - Mathf.Max(step, 0) <= stoppingDistance) onPath = false;
        }
    }
}
