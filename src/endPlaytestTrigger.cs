/*
 * Spawns the end-playtest canvas from Resources the first time an object named Main Character
 * enters the trigger; later entries are ignored.
 */
using UnityEngine;

public class endPlaytestTrigger : MonoBehaviour
{
    private bool hashap;

    void OnTriggerEnter(Collider other) {
        if (other.transform.name == "Main Character") {
            if (hashap == false) {
                hashap = true;
                Instantiate(Resources.Load<GameObject>("UI/End Playtest Canvas"));
            }
        }
    }
}
