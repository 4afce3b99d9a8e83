/*
 * Drops breakable spotlights, with random rotations, at each spawn position the first time the
 * player or a vehicle enters this trigger on saved day 2.
 */
using UnityEngine;

public class spotlightScareTriggerScript : MonoBehaviour
{
    int day;
    bool canHap;
    bool hasHap;
    [SerializeField] GameObject[] spawnPositions;
    void Start()
    {
        // A missing saved day reads as 0, which never arms the trigger.
        day = FileBasedPrefs.GetInt("CurrentDay", 0);

        if(day == 2)
        {
            canHap = true;
        }
    }

    void OnTriggerEnter(Collider other) {
        if(other.transform.tag == "Player" || other.transform.tag == "Vehicle") {
            if(!hasHap && canHap) {
                hasHap = true;
                canHap = false;
                foreach(GameObject o in spawnPositions)
                Instantiate(Resources.Load<GameObject>("Objects/Breakable Spotlight"), o.transform.position, Random.rotation);
            }
        }
    }
}
