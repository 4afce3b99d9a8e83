// Replacement for the RootMotion Final IK package: LookAtIK and its solver. No bones are turned
// here; the solver's weight and its connection to the character are kept.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    [Serializable]
    public class IKSolverLookAt
    {
        public float IKPositionWeight = 1f;

        internal Transform root;

        internal bool initiated => root != null;

        internal void Initiate(Transform characterRoot) => root = characterRoot;
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolverLookAt solver = new IKSolverLookAt();

        // Connects the solver to the character this component sits on.
        public void Connect() => solver.Initiate(transform);
    }
}
