using System.Collections;
using System.Collections.Generic;
using GameManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Will only be enabled once you go to the sewers once and is there to close the loop.
/// </summary>
public class backToFlashbackDoor : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private dialogueScript dialogue;
    public bool canTravelBack;

    // Start is called before the first frame update
    void Start()
    {
        // The dialogue is only removed and travel only allowed once the "Sewers" pref equals 1.
        if (FileBasedPrefs.GetInt("Sewers", 0) == 1)
        {
            Destroy(dialogue);
            canTravelBack = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Interact()
    {
        if (canTravelBack)
        {
            StartCoroutine(Load());
        }
    }

    IEnumerator Load()
    {
        StartCoroutine(VolFade());
        UtilityScript.FadeScene();
        UtilityScript.PausePlayer();
        UtilityScript.StartLoading();
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        // lastScene is saved before the three-second wait so the diner load reads the new value.
        progressManager.instance.lastScene = "Sewers";
        progressManager.instance.SaveData();
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadSceneAsync("50s_Diner");
    }

    IEnumerator VolFade()
    {
        // Sets the global listener volume, which is not restored here; whatever scene loads next
        // has to bring it back up.
        while (AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }
}
