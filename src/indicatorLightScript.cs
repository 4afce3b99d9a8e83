/*
 * Shows one of two objects for the light's state: ToggleOn activates indicatorOn and hides
 * indicatorOff, and ToggleOff does the reverse.
 */
using UnityEngine;

public class indicatorLightScript : MonoBehaviour
{
    [SerializeField]
    private GameObject indicatorOn;

    [SerializeField]
    private GameObject indicatorOff;

    public void ToggleOff()
    {
        indicatorOff.SetActive(true);
        indicatorOn.SetActive(false);
    }

    public void ToggleOn()
    {
        indicatorOff.SetActive(false);
        indicatorOn.SetActive(true);
    }
}
