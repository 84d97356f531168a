// Stand-in for Unity's NavMeshAgent and NavMeshObstacle: they hold their settings; nothing navigates.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;
        public Vector3 velocity;
        public int avoidancePriority = 50;
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool carving;
    }
}
