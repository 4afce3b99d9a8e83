// Replacement for the PSX effects package: the retro camera effect component. Nothing is drawn;
// its enabled state is kept.
using UnityEngine;

public class PSXEffects : MonoBehaviour
{
}
