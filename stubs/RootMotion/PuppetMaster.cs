// Replacement for the RootMotion PuppetMaster package: the ragdoll puppet. No muscles are
// simulated here; the puppet's mode and whether it was killed are kept.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public enum Mode { Active, Kinematic, Disabled }

        internal enum State { Alive, Dead }

        public Mode mode = Mode.Active;

        internal State state = State.Alive;

        public void Kill() => state = State.Dead;
    }
}
