/*
 * Plays a one-time boss phone call with subtitles on day 5 or later once defeatPetey is 1, skipped
 * entirely when playtest is set. The pref named by playerpref is set to 1 as the call starts, so
 * later loads destroy the object in Start. After the clip length plus one second the object
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;

public class museumBossCallScript : MonoBehaviour
{
    public bool playtest;
    int currentDay;

    [SerializeField]
    string playerpref;

    bool hashap;

    [SerializeField]
    AudioClip source;

    void Start()
    {
        if(!playtest)
        {
			if (FileBasedPrefs.GetInt(playerpref, 0) == 1)
			{
				Destroy(gameObject);
				return;
			}


			currentDay = progressManager.instance.currentDay;
            int hasEvent = progressManager.instance.defeatPetey;
            if(currentDay >= 5 && hasEvent == 1 && !hashap)
            {
                hashap = true;
                StartCoroutine(PlayCall());
            }
		}
    }

    IEnumerator PlayCall()
    {
        UtilityScript.StartSubtitle(2);
		FileBasedPrefs.SetInt(playerpref, 1);
		bossPhonecallManager.instance.PlayCall(source);
        
        yield return new WaitForSeconds(source.length + 1f);

        DestroyImmediate(gameObject);
    }
}
