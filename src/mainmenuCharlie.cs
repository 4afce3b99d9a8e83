/*
 * Fires the Wake trigger on the first Animator found on this object or its children when the scene
 * starts.
 */
using UnityEngine;

public class mainmenuCharlie : MonoBehaviour
{
    private void Start()
    {
        GetComponentInChildren<Animator>().SetTrigger("Wake");
    }
}
