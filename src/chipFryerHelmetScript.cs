/*
 * A usable item that, once equipped, watches each frame for the Use key or the gamepad Action3
 * release. On use it moves itself onto the main camera and starts a timed sequence. If the saved
 * "Sewers" flag is 1, the sequence only plays a failure sound. Otherwise it plays the fry sound,
 * shows a flashback canvas, fades the global listener volume and loads the Bungalow scene.
 */
using System.Collections;
using GameManagement;
using InControl;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chipFryerHelmetScript : MonoBehaviour, ICrosshair, IUsable
{
	private InputDevice id;

	[SerializeField]
	private AudioSource equipSound;

	[SerializeField]
	private AudioSource frySound;

	[SerializeField]
	private AudioSource fryFail;

	public bool usable { get; set; }

	public bool isBeingUsed { get; set; }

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
		if (!usable)
		{
			return;
		}
		// Either input triggers use: the keybinding's key-down, or the gamepad Action3 button on
		// the frame it is released; id is refreshed in Update just before this call.
		if (!inputManager.instance.GetKeyDown(KeybindingActions.Use) && !((OneAxisInputControl)id.Action3).WasReleased)
		{
			return;
		}
		newPlayerInteraction.instance.UseItem();
		// Clearing usable here makes every later frame return early, so the sequence and the
		// achievement run once per equip.
		usable = false;
		base.transform.parent = null;
		base.transform.position = Camera.main.transform.position;
		base.transform.parent = Camera.main.transform;
		base.transform.localPosition = new Vector3(0f, 0.081f, 0f);
		StartCoroutine(Sequence());
		if (progressManager.instance.workRetrieval == 1)
		{
			Object.Destroy(GameObject.Find("Get To Work Happy(Clone)"));
			progressManager.instance.workRetrieval = 0;
			progressManager.instance.workTimer = 600f;
		}
		try
		{
			SteamUserStats.SetAchievement("ACH_TimeTravel");
			SteamUserStats.StoreStats();
		}
		catch
		{
			Debug.Log("Could not find Steam API, skipping...");
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		id = InControl.InputManager.ActiveDevice;
		Usage();
	}

	private IEnumerator Sequence()
	{
		if (FileBasedPrefs.GetInt("Sewers", 0) == 1)
		{
			equipSound.Play();
			yield return new WaitForSeconds(0.5f);
			fryFail.Play();
			yield return new WaitForSeconds(fryFail.clip.length + 0.5f);
			yield break;
		}
		equipSound.Play();
		yield return new WaitForSeconds(0.5f);
		frySound.Play();
		// Detached and kept with DontDestroyOnLoad so the fry sound keeps playing while the
		// Bungalow scene loads below.
		frySound.transform.parent = null;
		Object.DontDestroyOnLoad(frySound.transform.gameObject);
		Object.Instantiate(Resources.Load<GameObject>("UI/Flashback Canvas"));
		yield return new WaitForSeconds(5f);
		StartCoroutine(VolFade());
		FileBasedPrefs.SetInt("FinalItem", 1);
		SceneManager.LoadSceneAsync("Bungalow");
	}

	private IEnumerator VolFade()
	{
		while (AudioListener.volume > 0f)
		{
			yield return new WaitForSeconds(0.01f);
			// Each step subtracts the last frame's duration, so when frames take longer than 0.01
			// s a volume of 1 reaches 0 after about one second.
			AudioListener.volume -= Time.deltaTime;
		}
	}
}
