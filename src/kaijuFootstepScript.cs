/*
 * Plays a randomly chosen kaiju footstep clip each time KaijUStep is called; kaijuSteps must not
 * be empty.
 */
using UnityEngine;

public class kaijuFootstepScript : MonoBehaviour
{
    [SerializeField] AudioSource kaijuStepSource;

    [SerializeField] AudioClip[] kaijuSteps;

    public void KaijUStep()
    {
        // Integer Random.Range leaves out the upper bound, so every index from 0 to Length - 1 can
        // be picked.
        kaijuStepSource.clip = kaijuSteps[Random.Range(0, kaijuSteps.Length)];
        kaijuStepSource.Play();
    }
}
