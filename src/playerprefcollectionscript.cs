/*
 * Saves playerpref as 1 the first time an object named "Main Character" enters this trigger.
 */
using UnityEngine;

public class playerprefcollectionscript : MonoBehaviour
{
    /// <summary>
    /// Stops repeat saves from this instance after the first entry.
    /// </summary>
    bool hh;
    public string playerpref;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && hh == false)
        {
            hh = true;
            FileBasedPrefs.SetInt(playerpref, 1);
        }
    }
}
