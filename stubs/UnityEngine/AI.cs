// Stand-in for the engine's (Unity's) navigation: no navmesh is baked; an agent walks straight toward its
// destination at its speed (halting stoppingDistance short of it), and the host sets what status paths get.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;

        public float speed { get; set; } = 3.5f;
        public bool isStopped { get; set; }
        public float stoppingDistance { get; set; }
        public NavMeshPath path { get; } = new NavMeshPath();

        /// <summary>
        /// Here the path is worked out at once, and the result says whether it is valid. Unity
        /// computes the path over later frames and returns true once the request is accepted.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return CalculatePath(target, path);
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.status = Host.pathStatus(transform.position, targetPosition);
            path.corners = path.status == NavMeshPathStatus.PathInvalid ? new Vector3[0] : new[] { transform.position, targetPosition };
            return path.status != NavMeshPathStatus.PathInvalid;
        }

        internal void Move(float dt)
        {
            if (destroyed || !enabled || !gameObject.activeInHierarchy || isStopped || destination == null) return;
            float left = Vector3.Distance(transform.position, destination.Value) - stoppingDistance;
            if (left > 0) transform.position = Vector3.MoveTowards(transform.position, destination.Value, System.Math.Min(speed * dt, left));
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
    }

    public enum NavMeshBuildSourceShape { Mesh, Terrain, Box, Sphere, Capsule, ModifierBox }

    public struct NavMeshBuildSource
    {
        public Matrix4x4 transform { get; set; }
        public NavMeshBuildSourceShape shape { get; set; }
        public Object sourceObject { get; set; }
        public int area { get; set; }
    }
}
