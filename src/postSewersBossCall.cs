/*
 * Plays a boss phone call once after the sewers. Awake removes the object unless "Sewers" is saved
 * as nonzero and the call's own key is not yet set. When "Main Character" enters, a gasp plays and
 * PlayCall starts: it saves the key, plays the clip with subtitle 3, waits for the clip length
 * plus one second, assigns a localized escape objective, saves "FinalEscape" as 1 and destroys the
 * object.
 */
using GameManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class postSewersBossCall : MonoBehaviour
{
    bool hasplay;

    [SerializeField] private AudioClip bossCallClip;
    private bool canPlay;

    public string playerpref;

    [SerializeField] AudioSource gasp;

    private void Awake()
    {
        // If "Sewers" is missing or 0, the call is not available yet.
        if (FileBasedPrefs.GetInt("Sewers", 0) == 0)
        {
            DestroyImmediate(this.gameObject);
        }

        // If the call was already heard, the object is removed.
        if (FileBasedPrefs.GetInt(this.playerpref, 0) == 1)
        {
            DestroyImmediate(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // StartCoroutine runs PlayCall up to its first yield right away, so hasplay is already
        // true for any later entry.
        if (hasplay == false && other.transform.name == "Main Character")
        {
            gasp.Play();
            StartCoroutine(PlayCall());
        }
    }

    IEnumerator PlayCall()
    {
        if (this.hasplay == false)
        {
            // The key is saved before the wait, so leaving during the call still counts as heard.
            FileBasedPrefs.SetInt(this.playerpref, 1);
            this.hasplay = true;
            bossPhonecallManager.instance.PlayCall(this.bossCallClip);
            UtilityScript.StartSubtitle(3);

            // For example, a 12-second clip gives a 13-second wait before the objective appears.
            yield return new WaitForSeconds(bossCallClip.length + 1f);


            // For languages not listed, no objective is assigned, but "FinalEscape" is still
            // saved.
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.AssignObjective("Escape the Simulation");
                    break;
                case "Spanish":
                    UtilityScript.AssignObjective("Huye de la simulación");
                    break;
                case "Portuguese":
                    UtilityScript.AssignObjective("Fuja da simulação");
                    break;
                case "Russian":
                    UtilityScript.AssignObjective("Убегите из симуляции");
                    break;
                case "French":
                    UtilityScript.AssignObjective("Échapper à la simulation");
                    break;
                case "Turkish":
                    UtilityScript.AssignObjective("Simülasyondan kaç");
                    break;
                case "Simplified Chinese":
                    UtilityScript.AssignObjective("逃离模拟程序");
                    break;
                case "Traditional Chinese":
                    UtilityScript.AssignObjective("逃離模擬");
                    break;
                case "Korean":
                    UtilityScript.AssignObjective("시뮬레이션 탈출하기");
                    break;
                case "Japanese":
                    UtilityScript.AssignObjective("シミュレーションから逃げよう");
                    break;
                case "German":
                    UtilityScript.AssignObjective("Fliehe aus der Simulation");
                    break;
                case "Italian":
                    UtilityScript.AssignObjective("Fuggi dalla simulazione");
                    break;
                case "Polish":
                    UtilityScript.AssignObjective("Ucieknij z symulacji");
                    break;
            }

            
            FileBasedPrefs.SetInt("FinalEscape", 1);

            DestroyImmediate(this.gameObject);
        }
    }
}
