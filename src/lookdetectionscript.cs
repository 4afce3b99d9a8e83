/*
 * Tells evilFarmerScript whether this object's renderer can currently be seen by any camera.
 */
using UnityEngine;

public class lookdetectionscript : MonoBehaviour
{
    private void OnBecameInvisible()
    {
        evilFarmerScript.instance.canBeSeen = false;
    }

    private void OnBecameVisible()
    {
        evilFarmerScript.instance.canBeSeen = true;
    }
}
