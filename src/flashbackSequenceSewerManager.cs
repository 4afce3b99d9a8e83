using UnityEngine;

/// <summary>
/// Runs the sewer flashback; the cave-in floods the tunnel by raising the water (the Animator's
/// "Flood" trigger) with its rushing sound, once.
/// </summary>
public class flashbackSequenceSewerManager : MonoBehaviour
{
    public static flashbackSequenceSewerManager instance;

    [SerializeField] Animator waterAnim;
    [SerializeField] AudioSource floodSound;

    bool flooded;

    void Awake()
    {
        instance = this;
    }

    public void Flood()
    {
        if (flooded)
        {
            return;
        }
        flooded = true;
        waterAnim.SetTrigger("Flood");
        floodSound.Play();
    }
}
