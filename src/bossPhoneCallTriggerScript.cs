/*
 * Plays a boss phone call once when the main character enters its trigger, and records the play in
 * FileBasedPrefs under playerprefID. On start the object removes itself if the call was already
 * played. Unless noChecksNeeded is set, it also removes itself when the current day or hasWorked
 * value does not match. After the call it can show a subtitle, then invokes afterBossCall and
 * destroys itself.
 */
using UnityEngine.Events;
using System.Collections;
using UnityEngine;

public class bossPhoneCallTriggerScript : MonoBehaviour
{
    public string playerprefID;
    int hashap;
    [SerializeField]AudioClip bossCallClip;
    public bool noChecksNeeded;
    public int dayCheck;
    public int hasWorked;
    public bool hasplay;
    public bool subtitle;
    public int subtitleID;

    public float pretime;

    public UnityEvent afterBossCall;

    void Start()
    {
        print(FileBasedPrefs.GetInt(playerprefID));
        if(!noChecksNeeded)
        {
            // Both the day and the hasWorked value must match exactly for the trigger to stay in
            // the scene.
            if(dayCheck!=progressManager.instance.currentDay||hasWorked!=progressManager.instance.hasWorked)
            {
                DestroyImmediate(gameObject);
            }
            if(FileBasedPrefs.GetInt(playerprefID)==1)
            {
                DestroyImmediate(gameObject);
            }
        }else
        {
            hashap = FileBasedPrefs.GetInt(playerprefID);
            if(hashap==1)
            {
                DestroyImmediate(gameObject);
            }
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            StartCoroutine(PlayCall());
            
        }
    }

    IEnumerator PlayCall()
    {
        if(!hasplay)
        {
            // The flag is saved to disk before the call plays, so a reload during the call still
            // counts it as played.
            hasplay = true;
            FileBasedPrefs.SetInt(playerprefID, 1);
            FileBasedPrefs.ManualySave();
            bossPhonecallManager.instance.PlayCall(bossCallClip);
            if(subtitle)
            {
                // The subtitle starts 1.11 seconds into the call, and this delay also pushes back
                // the wait that follows.
                yield return new WaitForSeconds(1.11f);
                GameManagement.UtilityScript.StartSubtitle(subtitleID);
            }
            // Waits one second past the clip's end before running the follow-up event and removing
            // the trigger.
            yield return new WaitForSeconds(bossCallClip.length+1);
            afterBossCall.Invoke();
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Public so that afterBossCall can be wired to it in the inspector with an objective string.
    /// </summary>
    public void SetObjective(string obj)
    {
        GameManagement.UtilityScript.AssignObjective(obj);
    }
}
