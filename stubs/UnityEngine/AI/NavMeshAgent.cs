// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent, NavMeshPath and NavMeshPathStatus. With no baked
// mesh every path is the straight line to its end: each frame the agent moves its transform straight toward its
// destination at its speed, never past it, and turns to face the way it goes.
using System;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public sealed class NavMeshPath
    {
        internal NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;
        internal Vector3[] m_Corners = new Vector3[0];

        public NavMeshPath() { }

        public NavMeshPathStatus status => m_Status;
    }

    // Arrival: with a stopping distance of 0 the agent stops on its destination, and its path ends there
    // (hasPath false, remainingDistance 0). With a larger stopping distance it stops as soon as it is that
    // close and keeps its path (hasPath true, remainingDistance the distance left), as Unity's agent does.
    public class NavMeshAgent : Behaviour, IEngineUpdate, IEngineComponent
    {
        [NonSerialized] Vector3 destinationValue;
        [NonSerialized] bool hasPathValue;
        [NonSerialized] bool isStoppedValue;
        [NonSerialized] Vector3 velocityValue;
        internal float angularSpeed = 120f;

        public float speed { get; set; } = 3.5f;

        public float stoppingDistance { get; set; }

        public int avoidancePriority { get; set; } = 50;

        public bool updateRotation { get; set; } = true;

        public bool hasPath => hasPathValue;

        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;

        public Vector3 velocity => velocityValue;

        // The end of the current path; the agent's own position when it has none.
        public Vector3 destination
        {
            get => hasPathValue ? destinationValue : transform.position;
            set => SetDestination(value);
        }

        public float remainingDistance
        {
            get
            {
                if (!Placed("GetRemainingDistance")) return float.PositiveInfinity;
                return hasPathValue ? Vector3.Distance(transform.position, destinationValue) : 0f;
            }
        }

        public bool isStopped
        {
            get => Placed("isStopped") && isStoppedValue;
            set
            {
                if (Placed("isStopped")) isStoppedValue = value;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Placed("SetDestination")) return false;
            destinationValue = target;
            hasPathValue = true;
            return true;
        }

        public void ResetPath()
        {
            if (!Placed("ResetPath")) return;
            hasPathValue = false;
            velocityValue = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasPathValue = false;
            velocityValue = Vector3.zero;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!Placed("CalculatePolygonPath")) return false;
            path.m_Status = NavMeshPathStatus.PathComplete;
            path.m_Corners = new[] { transform.position, targetPosition };
            return true;
        }

        // Unity refuses these calls on an agent that is disabled or on an inactive object.
        bool Placed(string member)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + member + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            if (deltaTime <= 0f) return;
            velocityValue = Vector3.zero;
            if (!hasPathValue || isStoppedValue) return;
            Vector3 position = transform.position, toGoal = destinationValue - position;
            float distance = toGoal.magnitude;
            if (distance <= stoppingDistance)
            {
                if (distance == 0f) hasPathValue = false;
                return;
            }
            Vector3 direction = toGoal / distance;
            float step = Mathf.Min(speed * deltaTime, distance - stoppingDistance);
            transform.position = step >= distance ? destinationValue : position + direction * step;
            if (updateRotation)
            {
                var flat = new Vector3(direction.x, 0f, direction.z);
                if (flat.sqrMagnitude > 1E-08f)
                {
                    Quaternion from = transform.rotation, to = Quaternion.LookRotation(flat);
                    float angle = Quaternion.Angle(from, to), turn = angularSpeed * deltaTime;
                    transform.rotation = angle <= turn ? to : Quaternion.Slerp(from, to, turn / angle);
                }
            }
            if (step >= distance) hasPathValue = false;
            else if (distance - step > stoppingDistance) velocityValue = direction * speed;
        }

        void IEngineComponent.OnEnabled() { }

        // A disabled agent leaves the crowd and loses its path.
        void IEngineComponent.OnDisabled()
        {
            hasPathValue = false;
            velocityValue = Vector3.zero;
        }
    }
}
