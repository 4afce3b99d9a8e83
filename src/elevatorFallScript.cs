/*
 * Drops the elevator the first time an object named Main Character enters this trigger: it fires
 * the fall animation, starts both sounds, plays every spark effect and enables a kill trigger.
 */
using UnityEngine;

public class elevatorFallScript : MonoBehaviour
{
    [SerializeField] private Animator anim;
    [SerializeField] private AudioSource fallSound;
    [SerializeField] private AudioSource fallBreakSound;
    private bool hashap;
    [SerializeField] private ParticleSystem[] sparks;
    [SerializeField] private GameObject killTrigger;

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character") {
            // The flag makes the sequence one-shot, so re-entering the trigger won't restart the
            // animation or the sounds.
            if (hashap == false) {
                hashap = true;
                anim.SetTrigger("Fall");
                fallSound.Play();
                fallBreakSound.Play();
                foreach (ParticleSystem x in sparks) {
                    x.Play();
                }
                killTrigger.SetActive(true);
            }
        }
    }
}
