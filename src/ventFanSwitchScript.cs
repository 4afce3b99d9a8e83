/*
 * Pulling the switch stops the room fan, plays the switch animation and sound, and spawns the vent
 * customer at the Vent Guy Spawn object. It runs once on interact, or at start if the bossventfan
 * pref is 1.
 */
using UnityEngine;

public class ventFanSwitchScript : MonoBehaviour, ICrosshair, IInteractive
{
    Animator switchAnim;
    [SerializeField]
    AudioSource switchSound;

    bool hasHap;

    void Start()
    {
        switchAnim = GetComponent<Animator>();

        if(FileBasedPrefs.GetInt("bossventfan", 0) == 1)
        {
            PullSwitch();
        }
    }

    void PullSwitch()
    {
        roomFanScript.instance.StopFan();
        switchAnim.SetBool("Pull", true);
        switchSound.Play();

        hasHap = true;

        Instantiate(Resources.Load<GameObject>("AI/Vent Customer"), GameObject.Find("Vent Guy Spawn").transform.position, Quaternion.identity);

    }

    void Update()
    {
        
    }

    public void Interact()
    {
        if (!hasHap)
        {
            PullSwitch();
        }
    }
}
