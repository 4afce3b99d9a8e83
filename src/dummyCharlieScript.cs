/*
 * Plays a gasp sound on request and can spawn the end-of-playtest canvas from Resources.
 */
using UnityEngine;

public class dummyCharlieScript : MonoBehaviour
{
    [SerializeField] private AudioSource gasp;

    public void Gasp()
    {
        gasp.Play();
    }

    public void EndPlay()
    {
        Instantiate(Resources.Load<GameObject>("UI/End Playtest Canvas"));
    }
}
