// Replacement for the POFX package (Kalagaan.POFX): the per-object effect components. Nothing is
// drawn; their enabled state and switches are kept.
using UnityEngine;

namespace Kalagaan.POFX
{
    public class POFXBase : MonoBehaviour
    {
    }

    public class POFX_Desaturate : POFXBase
    {
        public bool m_enable = true;
    }
}
