using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InControl;
using UnityEngine.Analytics;

/// <summary>
/// Game-over screen: pauses the player, then after a short lockout reloads the current scene on any
/// input.
/// </summary>
public class gameOverScript : MonoBehaviour
{
    public static gameOverScript instance;
    public InputDevice id;
    private float t;
    private bool canUse;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Input is ignored for 3.5 seconds so that a key already held at death does not restart at
        // once.
        t = 3.5f;
        GameManagement.UtilityScript.FadeScene();
        GameManagement.UtilityScript.PausePlayer();
        Analytics.CustomEvent("Game Over");
        swimmingEffectsScript.instance.KillWaterSFX();
        // Lookup by exact name; if nothing is found, Destroy receives null.
        Destroy(GameObject.Find("Main Character"));
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed each frame so that the device the player switched to is the one read.
        id = InputManager.ActiveDevice;
        t -= Time.deltaTime;

        if(t <= 0f)
        {
            canUse = true;
        }

        if (canUse)
        {
            if (Input.anyKeyDown || id.AnyButtonWasReleased)
            {
                // Health and energy are saved as 7 before the reload, since the progress manager
                // reads them back from the save when the scene loads.
                FileBasedPrefs.SetInt("Health", 7);
                FileBasedPrefs.SetInt("Energy", 7);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
    }
}
