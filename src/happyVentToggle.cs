/*
 * Drives the "Open" bool on anim. It is set to true when an object named "Evil Happy Root" enters
 * this trigger and to false when that object leaves. Matching is by exact object name, so renaming
 * that object stops the toggle.
 */
using UnityEngine;

public class happyVentToggle : MonoBehaviour
{
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private AudioClip ventOpen;

    [SerializeField]
    private AudioClip ventClose;

    [SerializeField]
    private AudioSource ventSoundSource;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Evil Happy Root")
        {
            anim.SetBool("Open", true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == "Evil Happy Root")
        {
            anim.SetBool("Open", false);
        }
    }
}
