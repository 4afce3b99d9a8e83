using UnityEngine;

/// <summary>
/// The big fan in the vent room. It spins until the vent fan switch stops it; once stopped it
/// stays stopped.
/// </summary>
public class roomFanScript : MonoBehaviour
{
    public static roomFanScript instance;

    [SerializeField] AudioSource fanSound;

    Animator anim;
    bool stopped;

    /// <summary>
    /// References are taken here, not in Start, because the switch may stop the fan from its own
    /// Start when the saved flag is set.
    /// </summary>
    void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    public void StopFan()
    {
        if (stopped)
        {
            return;
        }
        stopped = true;
        if (anim != null)
        {
            anim.speed = 0f;
        }
        if (fanSound != null)
        {
            fanSound.Stop();
        }
    }
}
