/*
 * Opens the fence once, with animation and sound, and saves playerPrefID as 1 so that Start opens
 * it again on later loads.
 */
using UnityEngine;
using GameManagement;

public class plazaFenceScript : MonoBehaviour
{
    [SerializeField] private AudioSource fenceOpenSFX;
    public string playerPrefID;
    private Animator fenceAnim;

    /// <summary>
    /// Makes Open run at most once per instance.
    /// </summary>
    private bool hashap;

    private void Start()
    {
        fenceAnim = GetComponent<Animator>();
        // fenceAnim is fetched before this check because Open needs it. A reopen on load also
        // plays the sound.
        if (FileBasedPrefs.GetInt(this.playerPrefID, 0) == 1)
        {
            this.Open();
        }
    }

    public void Open()
    {
        if (this.hashap == false)
        {
            this.hashap = true;
            this.fenceAnim.SetBool("Open", true);
            this.fenceOpenSFX.Play();
            FileBasedPrefs.SetInt(playerPrefID, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
