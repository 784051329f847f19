// A stand-in for the Unity engine's navigation: the walkable NavMesh is the ground plane y = 0, and an
// agent walks a straight line to its destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        private bool hasPath;

        /// <summary>
        /// Paths are ready at once here: pathPending is always false and SetDestination always
        /// true, where Unity can report pending or failed paths.
        /// </summary>
        public bool pathPending => false;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        internal void Move(float seconds)
        {
            if (!running || isStopped || !hasPath) return;
            float step = speed * seconds;
            Vector3 left = destination - transform.position;
            transform.position = left.magnitude <= step ? destination : transform.position + left.normalized * step;
        }
    }
}
