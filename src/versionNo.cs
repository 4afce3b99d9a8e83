/*
 * Shows the application version, with a title prefix, on the Version Number text at startup.
 */
using UnityEngine;

public class versionNo : MonoBehaviour
{
    GameObject version;

    void Start()
    {
        version = GameObject.Find("Version Number");

        version.GetComponent<TMPro.TextMeshProUGUI>().text = "Happy's Humble Burger Farm: Version " + Application.version;

    }
}
