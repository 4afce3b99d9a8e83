/*
 * Runs the clogged-toilet event: Backup marks the toilet as backed up and sets how many plunges it
 * needs. Each Interact while backed up plays a splash and plunge sound and counts a plunge. Once
 * enough plunges are counted it clears the effect, reports success to eventSystemScript and resets
 * both counters.
 */
using UnityEngine;

public class toiletClogEventScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] AudioSource plungeSource;
    [SerializeField] AudioClip[] plungeClips;

    public static toiletClogEventScript instance;

    [SerializeField] GameObject brokeFX;

    [SerializeField] ParticleSystem plungeSplash;

    [SerializeField] AudioSource flush;

    public int clogCount;
    public int plungeCount;

    public bool backedUp;

    private void Awake()
	{
        instance = this;
	}

    public void Backup()
	{
        // Drawn as 3 to 6 on every call, even when already backed up, so a repeat call changes the
        // target without resetting plungeCount.
        clogCount = UnityEngine.Random.Range(3, 7);

        if (!backedUp)
        {
            backedUp = true;
            brokeFX.SetActive(true);
        }
    }

    public void Interact()
	{
        if (backedUp)
		{
            plungeSplash.Play();

            plungeCount += 1;

            plungeSource.clip = plungeClips[UnityEngine.Random.Range(0, plungeClips.Length)];
            plungeSource.Play();

            // With clogCount 4, the fourth plunge brings plungeCount to 4 and clears the clog.
            if (plungeCount >= clogCount)
			{
                backedUp = false;
                brokeFX.SetActive(false);

                eventSystemScript.instance.FinishEvent(true);

                clogCount = 0;
                plungeCount = 0;

                flush.Play();
            }
        }
	}
}
