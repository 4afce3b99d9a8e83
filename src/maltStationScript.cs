/*
 * A blender singleton at the malt station. StartBlending runs an 8-second coroutine: it sets the
 * Blending animator bool and starts the sound and drip particles, sets animator speed to 1 after
 * 7.2 s, then stops the drips 0.8 s later and marks hasBlendedContents. While isBlending is true,
 * Update spins blenderLiq.
 */
using System.Collections;
using UnityEngine;

public class maltStationScript : MonoBehaviour
{
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (isBlending)
        {
            Vector3 localEulerAngles = blenderLiq.transform.localEulerAngles;
            // One degree per frame, not per second, so at 60 fps the liquid turns 60 degrees a
            // second and spins faster on faster machines.
            localEulerAngles.x += 1f;
            blenderLiq.transform.localEulerAngles = localEulerAngles;
        }
    }

    public void StartBlending()
    {
        StartCoroutine(BlenderAnimation());
    }

    private IEnumerator BlenderAnimation()
    {
        isBlending = true;
        blenderAnim.SetBool("Blending", true);
        blendingSound.Play();
        blenderDrops.Play();
        yield return new WaitForSeconds(7.2f);
        blenderAnim.speed = 1f;
        yield return new WaitForSeconds(0.8f);
        blenderDrops.Stop();
        isBlending = false;
        // Set once blending ends and never cleared here.
        hasBlendedContents = true;
        blenderAnim.SetBool("Blending", false);
        yield break;
    }

    public static maltStationScript instance;

    public bool hasIceCream;

    public bool isBlending;

    public bool hasBlendedContents;

    [SerializeField]
    private Animator blenderAnim;

    [SerializeField]
    public GameObject blenderLiq;

    [SerializeField]
    private AudioSource blendingSound;

    [SerializeField]
    private ParticleSystem blenderDrops;
}
