// Replacement for the Realistic Car Controller package: the car and its AI driver. No wheels turn
// here; the engine and control state are kept.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;

    internal bool engineRunning;

    public void StartEngine() => engineRunning = true;

    public void KillEngine() => engineRunning = false;
}

// Drives the car along its route while enabled; no route is driven here.
public class RCC_AICarController : MonoBehaviour
{
}
