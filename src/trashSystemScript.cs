/*
 * Runs the trash-bag event: Initiate resets the counters and spawns bags over time, and this
 * trigger counts bags thrown into it until the spawned total is reached, then finishes the event
 * through eventSystemScript. While active it also disposes of a dead rat, finishing the event only
 * if the rat event is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class trashSystemScript : MonoBehaviour
{
    public static trashSystemScript instance;

    public bool isActive;

    /// <summary>
    /// Counts bags spawned so far; it rises by one per spawn, every half second.
    /// </summary>
    public int totalTrashbags;
    public int trashIndex;

    [SerializeField] GameObject trashSpawnLocation;

    [SerializeField] AudioSource trashThrowSound;
    [SerializeField] AudioClip[] trashClips;

    private void Awake()
    {
        instance = this;
    }

    public void Initiate()
    {
        totalTrashbags = 0;
        trashIndex = 0;

        isActive = true;

        StartCoroutine(SlowerSpawn());
    }

    IEnumerator SlowerSpawn()
    {
        // The bound is drawn again on each check, so the loop runs until i is not below a fresh
        // draw of 2, 3 or 4: always at least two bags and at most four.
        for (int i = 0; i < UnityEngine.Random.Range(2, 5); i++)
        {
            yield return new WaitForSeconds(0.5f);

            totalTrashbags += 1;
            Instantiate(Resources.Load<GameObject>("Trashbag"), trashSpawnLocation.transform.position, UnityEngine.Random.rotation);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isActive)
        {
            trashbagScript t_script = other.transform.GetComponent<trashbagScript>();
            if (t_script != null)
            {
                // Only a bag with no parent transform counts; a parented bag is neither counted
                // nor destroyed.
                if (t_script.transform.parent == null)
                {
                    trashIndex += 1;

                    trashThrowSound.clip = trashClips[UnityEngine.Random.Range(0, trashClips.Length)];
                    trashThrowSound.Play();

                    Destroy(other.transform.gameObject);

                    // With three bags spawned, the third bag thrown in makes trashIndex 3 and ends
                    // the event.
                    if (trashIndex >= totalTrashbags)
                    {
                        isActive = false;

                        eventSystemScript.instance.FinishEvent(true);
                    }
                }
            }

            // Checked on the same object as the bag test, and only while isActive is true.
            ratbertScript r_script = other.transform.GetComponent<ratbertScript>();
            if (r_script != null)
            {
                if (r_script.dead)
                {
                    if (eventSystemScript.instance.events == eventSystemScript.Events.rat)
                    {
                        eventSystemScript.instance.FinishEvent(true);
                    }

                    trashThrowSound.clip = trashClips[UnityEngine.Random.Range(0, trashClips.Length)];
                    trashThrowSound.Play();

                    // A dead rat is destroyed whether or not the rat event was current.
                    Destroy(other.transform.gameObject);
                }
            }
        }
    }
}
