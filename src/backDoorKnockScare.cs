using UnityEngine;

/// <summary>
/// When the scare starts, a loud knocking sound will play.
/// Simple stuff :)
/// </summary>
public class backDoorKnockScare : MonoBehaviour, IScary
{
    public bool hasHappened { get; set; }
    AudioSource source;
    [SerializeField] private AudioClip[] clips;

    /// <summary>
    /// Picks a random knock clip for each scare; clips must not be empty.
    /// </summary>
    public void StartScare()
    {
        source.clip = clips[Random.Range(0, clips.Length)];
        source.Play();
        hasHappened = true;
        // The scare flag is set before the HUD cue fires.
        playerHudScript.instance.HorrorCue();
    }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }
}
