/*
 * Keeps the dirt pile only when defeatCharlie is 1 and destroys it on start otherwise.
 */
using UnityEngine;

public class dirtPileScript : MonoBehaviour
{
    private void Start()
    {
        if (progressManager.instance.defeatCharlie == 1)
            return;

        Destroy(gameObject);
    }
}
