// Replacement for the Aura 2 package (Aura2API): the volumetric lighting camera and light
// components. Nothing is lit here; their enabled state is kept.
using UnityEngine;

namespace Aura2API
{
    public class AuraCamera : MonoBehaviour
    {
    }

    public class AuraLight : MonoBehaviour
    {
    }
}
