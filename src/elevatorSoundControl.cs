/*
 * Ends an elevator fall when Crash is called: it plays the crash sound and smoke, stops the
 * falling sound and every spark effect, and disables the kill trigger.
 */
using UnityEngine;

public class elevatorSoundControl : MonoBehaviour
{
    [SerializeField] private AudioSource crashSound;
    [SerializeField] private ParticleSystem smoke;
    [SerializeField] private AudioSource fallingSound;
    [SerializeField] private ParticleSystem[] sparks;
    [SerializeField] private GameObject killTrigger;

    public void Crash()
    {
        crashSound.Play();
        smoke.Play();
        fallingSound.Stop();

        foreach (ParticleSystem x in sparks) {
            x.Stop();
        }

        killTrigger.SetActive(false);
    }
}
