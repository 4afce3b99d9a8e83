/*
 * Opens the elevator on the first interaction by hiding every door object, playing both sounds and
 * swapping the button's material; later interactions do nothing.
 */
using UnityEngine;

public class elevatorButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private GameObject[] doors;
    [SerializeField] private AudioSource noise;
    [SerializeField] private AudioSource buttonNoise;
    [SerializeField] private MeshRenderer material;
    [SerializeField] private Material mat;
    private bool hashap;

    public void Interact()
    {
        if (hashap == false) {
            hashap = true;
            // The sounds and the material swap sit inside the loop, so they run once per door;
            // with an empty doors array nothing plays and the material stays.
            foreach (GameObject x in doors) {
                x.SetActive(false);
                noise.Play();
                material.material = mat;
                buttonNoise.Play();
            }
        }
    }
}
