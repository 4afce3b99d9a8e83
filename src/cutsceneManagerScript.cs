/*
 * Plays a cutscene once per save. On Start it checks a stored flag keyed by cutsceneID and either
 * removes itself at once or marks the cutscene seen. It then hides the HUD, disables the main
 * camera's listener and freezes the player. After the animation length plus a margin it fades out,
 * waits a second, fades back in and restores everything before destroying itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;


public class cutsceneManagerScript : MonoBehaviour
{
    private Animator anim;
    private float animTime;
    public string cutsceneID;
    int hashap;
    private Canvas hud;
    private AudioListener mainListener;
    
    // Start is called before the first frame update
    void Start()
    {
        hud = GameObject.Find("PlayerCanvas").GetComponent<Canvas>();
        anim = GetComponentInChildren<Animator>();
        // A stored 1 means this cutscene has already played; 0 is the default for a fresh save.
        hashap = FileBasedPrefs.GetInt(cutsceneID, 0);
        if (hashap == 1)
        {
            DestroyImmediate(gameObject);
        }else
        {
            StartCoroutine(pauseplayer());
            // Marked as seen right away, so leaving during the cutscene still skips it next time.
            FileBasedPrefs.SetInt(cutsceneID, 1);
            // Uses the length of the current layer-0 state plus 0.35 s. A 10 s clip gives 10.35 s
            // before the fade, and the object is destroyed about 1 s after that.
            animTime = anim.GetCurrentAnimatorStateInfo(0).length + 0.35f;
            StartCoroutine(TakeOverState());
            hud.enabled = false;
            mainListener = GameObject.Find("Camera").GetComponent<AudioListener>();
            mainListener.enabled = false;
        }
    }

    IEnumerator pauseplayer()
    {
        yield return new WaitForSeconds(0.5f);
        playerFunctionHelper.instance.canPause=false;
        pauseControllerScript.instance.canPause=false;
        UtilityScript.PausePlayer();
    }

    IEnumerator TakeOverState()
    {
        yield return new WaitForSeconds(animTime);
        Instantiate(Resources.Load<GameObject>("UI/Fade Out Canvas"), transform);
        yield return new WaitForSeconds(1);
        Instantiate(Resources.Load<GameObject>("UI/Fade In From Black"), transform);
        UtilityScript.ResumePlayer();
        playerFunctionHelper.instance.canPause = true;
        pauseControllerScript.instance.canPause=true;
        hud.enabled = true;
        mainListener.enabled = true;
        Destroy(gameObject);
    }
}
