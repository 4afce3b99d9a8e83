/*
 * A held camera item that takes a screenshot when the Use key or the device's Action3 release
 * arrives, and turns the shot into a new picture object that the player is made to hold.
 * LateUpdate polls input through Usage and then counts down the cooldown. TakePic is a coroutine
 * that flashes for one frame and hides the pause canvas and camera mesh around the capture.
 * TakePicture builds the picture object from a prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using Steamworks;

public class handheldCameraScript : MonoBehaviour, IUsable
{
    private InputDevice id;
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    [SerializeField]
    private Light cameraFlash;

    private float cooldown;

    private bool canShoot;

    public static handheldCameraScript instance;

    private AudioSource shutter;

    [SerializeField]
    public Canvas shutOff;

    [SerializeField]
    public MeshRenderer cameraMesh;

    private void Awake()
    {
        instance = this;
    }

    public void OnEquip()
    {
        usable = true;
    }

    public void OnThrow()
    {
        usable = false;
    }

    public void Usage()
    {
        if(inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            if(usable)
            {
                if (playerFunctionHelper.instance.playerIsPaused == false)
                {
                    if (canShoot == true)
                    {
                        if (newPlayerInteraction.instance.isEquipping == false && newPlayerInteraction.instance.isEquipFromInventory == false)
                        {
                            if (playerFunctionHelper.instance.playerIsPaused == false)
                            {
                                StartCoroutine(TakePic());
                            }
                        }
                    }
                }
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Shooting is blocked for about the first three seconds. After each shot, TakePic sets a
        // one-second cooldown instead.
        cooldown = 3f;

        shutter = GetComponentInChildren<AudioSource>();

        shutOff = new Canvas();
        shutOff = pauseControllerScript.instance.transform.GetComponent<Canvas>();
    }

    private void LateUpdate()
    {
        id = InputManager.ActiveDevice;
        Usage();

        // canShoot stays false while cooldown is at or above zero. Usage runs before this block,
        // so it sees the previous frame's value. After a shot sets cooldown to 1, shooting is
        // allowed again once about a second of deltaTime has pushed it below zero.
        if(cooldown >= 0f)
        {
            cooldown -= Time.deltaTime;
            canShoot = false;
        }

        else if (cooldown <= 0f)
        {
            canShoot = true;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(FindNewCanvas());
    }

    private void OnDisable()
    {
        
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
      
    }

    private IEnumerator FindNewCanvas()
    {
        yield return new WaitForSeconds(0.5f);
        shutOff = new Canvas();
        shutOff = pauseControllerScript.instance.transform.GetComponent<Canvas>();
    }

    private IEnumerator TakePic()
    {
        cooldown = 1f;
        cameraFlash.enabled = true;
        shutter.Play();
        shutOff.enabled = false;
        cameraMesh.enabled = false;

        yield return new WaitForEndOfFrame();

        cameraFlash.enabled = false;

        yield return new WaitForSeconds(0.3f);
        // CaptureScreenshotAsTexture has to run after rendering finishes, so TakePicture is called
        // only after this end-of-frame wait, while the canvas and mesh are still hidden.
        yield return new WaitForEndOfFrame();

        newPlayerInteraction.instance.ForceEquip(TakePicture());
        shutOff.enabled = true;
        cameraMesh.enabled = true;

        // The running total is saved under "totalpictures". From the 25th picture on, every shot
        // sets the achievement again.
        int pics = FileBasedPrefs.GetInt("totalpictures");
        pics += 1;
        FileBasedPrefs.SetInt("totalpictures", pics);

        if(pics >= 25)
        {
            try
            {
                SteamUserStats.SetAchievement("ACH_Pictures");
                SteamUserStats.StoreStats();
            }

            catch
            {
                Debug.Log("Could not find Steam API, skipping...");
            }
        }
    }

    /// <summary>
    /// Creates a Standard-shader material with the screenshot as its main texture. It applies that
    /// material to a new instance of the Resources prefab "Camera/Camera Picture", placed at this
    /// camera and rotated -90 degrees about its own Y axis from the main camera's local rotation.
    /// </summary>
    private GameObject TakePicture()
    {
        Texture2D texture = ScreenCapture.CaptureScreenshotAsTexture();
        Material newMat = new Material(Shader.Find("Standard"));
        newMat.SetTexture("_MainTex", texture);
        GameObject go = Instantiate(Resources.Load<GameObject>("Camera/Camera Picture")) as GameObject;
        go.transform.gameObject.layer = 28;
        go.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;
        go.transform.tag = "Equippable";
        go.transform.position = transform.position;
        go.transform.rotation = Camera.main.transform.localRotation;
        go.transform.Rotate(0, -90, 0, Space.Self);
        go.GetComponent<MeshRenderer>().material = newMat;

        return go;
    }
}
