/*
 * Each FootStep call plays one clip picked at random from footsteps through the single shared
 * source.
 */
using UnityEngine;

public class happyFootstepScript : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] footsteps;

    [SerializeField]
    private AudioSource footStepSource;

    public void FootStep()
    {
        footStepSource.clip = footsteps[Random.Range(0, footsteps.Length)];
        footStepSource.Play();
    }
}
