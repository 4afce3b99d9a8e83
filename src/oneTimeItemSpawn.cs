/*
 * Destroys every listed item at Start whenever the saved CurrentDay is nonzero, so the items
 * remain only while that value is 0 or unset.
 */
using UnityEngine;

public class oneTimeItemSpawn : MonoBehaviour
{
    int pref;

    [SerializeField]
    GameObject[] itemsToSpawn;

    // Start is called before the first frame update
    void Start()
    {
        pref = FileBasedPrefs.GetInt("CurrentDay", 0);
        if (pref == 0)
        {
            return;
        }
        else
        {
            foreach (GameObject i in itemsToSpawn)
            {
                Destroy(i);
            }
        }
    }
}
