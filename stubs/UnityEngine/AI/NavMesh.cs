// Stand-in for the Unity engine (UnityEngine.AI): NavMesh and NavMeshHit. There is no baked mesh: every point is
// taken to be on it, so a sample answers with the point asked.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        internal Vector3 m_Position;
        internal float m_Distance;
        internal bool m_Hit;

        public Vector3 position => m_Position;

        public float distance => m_Distance;

        public bool hit => m_Hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { m_Position = sourcePosition, m_Distance = 0f, m_Hit = true };
            return true;
        }
    }
}
