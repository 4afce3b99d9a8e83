/*
 * Teleports the object named "Main Character" when it enters this trigger, using
 * retroSimulationManager for both the move and the music.
 */
using UnityEngine;

public class trashTeleportScript : MonoBehaviour
{
    public bool hashap;

    [SerializeField] AudioSource scaryCue;

    public bool teleportBack;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            // The hashap flag limits the trip into the labyrinth, with song 2, to the first entry.
            if (!hashap)
            {
                hashap = true;

                retroSimulationManager.instance.TeleportPlayerToLabyrinth(false);

                scaryCue.Play();

                retroSimulationManager.instance.SwitchSongs(2);
            }

            // Runs on every entry; if the first entry also has teleportBack set, both blocks run
            // and the back teleport with song 0 is what remains.
            if (teleportBack)
            {
                retroSimulationManager.instance.TeleportPlayerToLabyrinth(true);

                scaryCue.Play();

                retroSimulationManager.instance.SwitchSongs(0);
            }
        }
    }
}
