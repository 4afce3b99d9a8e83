/*
 * A one-shot trigger. The first time an object named "Main Character" enters, it plays the flood
 * sound, fires the animator's Flood trigger and spawns "Large Explosion" prefabs at random
 * explosionSpots, 0.8 to 1.6 seconds apart.
 */
using System.Collections;
using UnityEngine;

public class magmaFloodTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if ((other.transform).name == "Main Character" && !hashap)
        {
            hashap = true;
            flood.Play();
            anim.SetTrigger("Flood");
            StartCoroutine(Explosions());
        }
    }

    private IEnumerator Explosions()
    {
        // Random.Range(6, 12) is drawn again at every loop check, and the int overload never
        // returns 12, so the number of explosions varies from run to run.
        for (int i = 0; i < Random.Range(6, 12); i++)
        {
            Instantiate(Resources.Load<GameObject>("Large Explosion"), explosionSpots[Random.Range(0, explosionSpots.Length)].transform.position, Quaternion.identity);
            yield return new WaitForSeconds(Random.Range(0.8f, 1.6f));
        }
        yield break;
    }
    [SerializeField] AudioSource flood;

    [SerializeField] Animator anim;

    /// <summary>
    /// Set on the first qualifying entry and never cleared, so later entries do nothing.
    /// </summary>
    bool hashap;

    [SerializeField] private GameObject[] explosionSpots;
}
