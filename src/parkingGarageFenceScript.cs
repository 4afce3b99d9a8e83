/*
 * Bends a fence open the first time an explosion hits it and saves that, so the fence reloads
 * already open.
 */
using UnityEngine;

public class parkingGarageFenceScript : MonoBehaviour, IExplodable
{
    [SerializeField]
    Animator leftanim;
    [SerializeField]
    Animator rightanim;
    [SerializeField]
    AudioSource fenceBendSFX;

    public string playerPrefID;

    bool hashap;

    [SerializeField]
    BoxCollider box;
    public void OnExplosion()
    {
        // hashap makes this run only once; disabling the box collider removes the fence's
        // collision.
        if(!hashap)
        {
            hashap = true;
            FileBasedPrefs.SetInt(playerPrefID, 1);
            fenceBendSFX.Play();
            leftanim.SetBool("Blow", true);
            rightanim.SetBool("Blow", true);
            box.enabled = false;
        }
    }
    private void Start()
    {
        // A saved 1 replays the explosion on load, including the bend sound.
        if(FileBasedPrefs.GetInt(playerPrefID, 0) == 1)
        {
            OnExplosion();
        }
    }
}
