// Replacement for the Kuwahara filter package: the anisotropic Kuwahara camera effect. Nothing is
// drawn; its settings are kept.
using UnityEngine;

namespace KuwaharaFilter
{
    public class AnisotropicKuwaharaEffect : MonoBehaviour
    {
        public float GaussSigma = 2f;
    }
}
