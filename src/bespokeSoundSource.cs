/*
 * Plays the assigned AudioSource whenever the object is interacted with.
 */
using UnityEngine;

public class bespokeSoundSource : MonoBehaviour,IInteractive
{
    [SerializeField]private AudioSource sound;
    public void Interact()
    {
        sound.Play();
    }
}
