/*
 * Trigger that, on the player's first entry, plays wind, calls TeleportToJunkyard(false), operates
 * a door and switches to song 3 through retroSimulationManager. When switchBack is set, every
 * entry also stops the wind, calls TeleportToJunkyard(true), switches to song 0 and plays
 * bigBandNormal. Both blocks can run on the same entry, with the switch-back calls last.
 */
using UnityEngine;

public class junkyardTeleportTrigger : MonoBehaviour
{
    bool hashap;
    [SerializeField]
    doorScript door;
    [SerializeField] AudioSource wind;
    public bool switchBack;
    private void OnTriggerEnter(Collider other)
    {


        // The player is recognised by GameObject name only.
        if (other.transform.name == "Main Character")
        {
            if (!hashap)
            {
                wind.Play();
                hashap = true;
                retroSimulationManager.instance.TeleportToJunkyard(false);
                door.Interact();
                retroSimulationManager.instance.SwitchSongs(3);
            }

            if(switchBack)
            {
                wind.Stop();
                retroSimulationManager.instance.TeleportToJunkyard(true);
                retroSimulationManager.instance.SwitchSongs(0);
                retroSimulationManager.instance.bigBandNormal.Play();
            }
        }
    }
}
