/*
 * Asks oob3Manager to flood the magma when the main character enters, but only once the pipes are
 * finished and the magma is not already rising.
 */
using UnityEngine;

public class magmaTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if ((other.transform).name == "Main Character" && !oob3Manager.instance.magmaRise && oob3Manager.instance.pipesFinished)
        {
            oob3Manager.instance.FloodMagma();
        }
    }
}
