/*
 * Removes a CD pickup at start if its stored cdName value is 1. Otherwise, when Main Character
 * enters the trigger, it records cdName, plays a sound, shows a popup and destroys its root.
 */
using KinematicCharacterController.Examples;
using UnityEngine;

public class cdCollectScript : MonoBehaviour
{
    public string cdName;
    private AudioSource source;

    private void Start()
    {
        if(FileBasedPrefs.GetInt(cdName, 0) == 1)
        {
            Destroy(gameObject);
            return;
        }
        source = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            collectibleManager.instance.SetData(cdName);
            // PlayClipAtPoint uses a temporary object, so the sound outlives the destroyed root.
            AudioSource.PlayClipAtPoint(source.clip, transform.position, 0.35f);
            GameManagement.UtilityScript.ContextPopup("Collectibles", "Listen to these at the restaruant!");
            Destroy(transform.root.gameObject);
        }
    }
}
