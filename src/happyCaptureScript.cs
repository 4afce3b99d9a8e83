/*
 * Ends the game once an object named "Demonic Happy" enters this trigger while ai.kidnap is set.
 * It shows the game-over canvas, hides the player and pauses. hashap limits this to the first
 * entry. After 4.5 seconds, any key reloads the active scene by build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class happyCaptureScript : MonoBehaviour
{
    [SerializeField]
    private GameObject gameOverCanvas;

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private antagonistAI ai;

    private bool hashap;

    private bool canProceed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(canProceed == true)
        {
            if(Input.anyKeyDown == true)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (ai.kidnap)
        {
            if (other.transform.name == "Demonic Happy")
            {
                if (hashap == false)
                {
                    hashap = true;
                    StartCoroutine(CanContinue());
                    gameOverCanvas.SetActive(true);
                    player.SetActive(false);
                    GameManagement.UtilityScript.PausePlayer();
                }
            }
        }
    }

    private IEnumerator CanContinue()
    {
        // Update ignores input until this wait finishes.
        yield return new WaitForSeconds(4.5f);
        canProceed = true;
    }
}
