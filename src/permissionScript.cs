/*
 * Records a Yes or No choice as 1 or 0 under "Permission", then shows a loading screen and loads
 * the main menu after five seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class permissionScript : MonoBehaviour
{
    private void Start()
    {
        // The cursor is freed so the buttons can be clicked, and it is locked again once the menu
        // load is requested.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
    public void Yes()
    {
        FileBasedPrefs.SetInt("Permission", 1);
        StartCoroutine(FadeToNextScene());
    }

    public void No()
    {
        FileBasedPrefs.SetInt("Permission", 0);
        StartCoroutine(FadeToNextScene());
    }
    IEnumerator FadeToNextScene()
    {
        Instantiate<GameObject>(Resources.Load<GameObject>("UI/Loading Screen"));
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene("Main Menu");
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
