/*
 * Runs the in-game pause menu and its options panels, and stores each option through
 * FileBasedPrefs under a string key. Update watches Escape and the active device's Command button.
 * In the "Main Menu" scene it only resets the panels; elsewhere it toggles isPaused and either
 * freezes time, audio and the player or restores them and saves display values. Public handlers
 * each change one setting, apply it to Unity's QualitySettings, Screen, audio mixers or the
 * character camera, and rewrite a label chosen by progressManager.instance.language. Start applies
 * the stored values through WriteValues(false), and the static CacheOptions and RestoreCache copy
 * the stored keys out to an OptionsCache and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using InControl;
using KinematicCharacterController.Examples;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class pauseControllerScript : MonoBehaviour
{
	/// <summary>
	/// Snapshot of stored option values. CacheOptions fills each field from the key of the same
	/// name, and RestoreCache writes each field back, so a new option needs a field plus a line in
	/// both methods or it will not survive a cache round trip.
	/// </summary>
	public class OptionsCache
	{
		public float hud_visibility;
		public float o_sfx;
		public float o_music;
		public float o_mousesensitivity;
		public int Subtitles;
		public int o_CC;
		public int o_invertx;
		public int o_inverty;
		public int o_resw;
		public int o_resh;
		public int o_quality;
		public int o_targetfps;
		public string postprocessingprofile;
		public string colormode;
		public string language;
		/// <summary>
		/// The selector and slider values below are only read and written by CacheOptions and
		/// RestoreCache in this class; nothing here applies them to the game.
		/// </summary>
		public int o_graphicqualityHSelectorValue;
		public int o_graphicresolutionHSelectorValue;
		public int o_vsynctoggleHSelectorValue;
		public int o_antialiasingHSelectorValue;
		public int o_anisotropicHSelectorValue;
		public int subtitle_tagHSelectorValue;
		public int language_tagHSelectorValue;
		public int o_mouseinversionHSelectorValue;
		public float o_mousesensitivitySliderValue;
		public float SFXSliderValue;
		public float MUSICSliderValue;
	}

	/// <summary>
	/// Assigned in Awake with no check for an existing controller, so if several exist the last one
	/// to wake is the one other scripts reach.
	/// </summary>
	public static pauseControllerScript instance;

	/// <summary>
	/// True while the game is paused in a gameplay scene. Update and ContinueDelay flip it, and
	/// HideDelayMessageSent clears it; the main-menu branch of Update never touches it.
	/// </summary>
	public bool isPaused;

	/// <summary>
	/// Start sets this to true. While it is false, Update ignores the pause key in gameplay scenes,
	/// though the main-menu reset still runs.
	/// </summary>
	public bool canPause;

	[SerializeField]
	private GameObject pauseMenu;

	[SerializeField]
	private GameObject settingsMenu;

	[SerializeField]
	private GameObject visualsMenu;

	[SerializeField]
	private GameObject controlsMenu;

	[SerializeField]
	private GameObject soundMenu;

	[SerializeField]
	private GameObject areYouSure;

	[SerializeField]
	private GameObject pauseMusic;

	[SerializeField]
	private GameObject bugReport;

	[SerializeField]
	private AudioMixer sfx;

	[SerializeField]
	private AudioMixer music;

	[SerializeField]
	private GraphicRaycaster raycaster;

	/// <summary>
	/// Refreshed every Update and on regaining focus; its Command button is treated the same as
	/// Escape.
	/// </summary>
	private InputDevice id;

	private string level;

	[SerializeField]
	private AudioSource tickSound;

	/// <summary>
	/// The objects below are handed to EventSystem.current when a panel opens, so keyboard or
	/// controller navigation starts on a known button.
	/// </summary>
	[Header("Button Stuff")]
	[SerializeField]
	private GameObject mainMenuContinueButton;

	[SerializeField]
	private GameObject settingsFirstButton;

	[SerializeField]
	private GameObject visualFirstButton;

	[SerializeField]
	private GameObject controlsFirstButton;

	[SerializeField]
	private GameObject soundFirstButton;

	[SerializeField]
	private GameObject areYouSureButton;

	[Header("Debug Menu")]
	[SerializeField]
	private GameObject debugMenu;

	[SerializeField]
	private GameObject debugFirstButton;

	[SerializeField]
	private GameObject debugButton;

	/// <summary>
	/// Labels that the handlers rewrite with hard-coded text for each language name they match; a
	/// language not matched in a switch leaves the label as it was.
	/// </summary>
	[SerializeField]
	[Header("Localization Text")]
	private TextMeshProUGUI graphicsQuality;

	[SerializeField]
	private TextMeshProUGUI invertMouse;

	[SerializeField]
	private TextMeshProUGUI subtitleSelection;

	[SerializeField]
	private TextMeshProUGUI languageSelection;

	[SerializeField]
	private TextMeshProUGUI antiAliasingSelection;

	[SerializeField]
	private TextMeshProUGUI anisotropicSelection;

	[SerializeField]
	private TextMeshProUGUI vsyncSelection;

	/// <summary>
	/// Selected instead of the continue button when the menu is reset in the "Main Menu" scene, by
	/// Update and by Back.
	/// </summary>
	[SerializeField]
	private GameObject mainMenuSelectorAfterBackButton;

	private float noSelectionTimer;

	/// <summary>
	/// Its alpha is set by ChangeHudVisibility; the field may be left unassigned, which that method
	/// checks.
	/// </summary>
	[SerializeField]
	private CanvasGroup canvasGroup;

	/// <summary>
	/// While true, Update returns before doing anything, so Escape or Command neither pauses nor
	/// resets the main menu.
	/// </summary>
	public bool isRebindindKeys;

	[SerializeField]
	[Header("Steam Deck")]
	private GameObject res;

	[SerializeField]
	private GameObject resText;

	/// <summary>
	/// Awake runs before any Start in the scene, so other scripts can use instance from their own
	/// Start.
	/// </summary>
	private void Awake()
	{
		instance = this;
		noSelectionTimer = 0.5f;
	}

	private void Start()
	{
		level = SceneManager.GetActiveScene().name;
		// Gameplay starts with the cursor locked and hidden; only the pause path of Update frees
		// it.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		canPause = true;
		// With save false, WriteValues reads the stored resolution, quality, volumes, vsync choice
		// and mouse settings and applies them; nothing is written back except what the called
		// handlers store again.
		WriteValues(save: false);
		// The debug button is hidden at start, but onDebugMenu still opens the debug panel if
		// something calls it.
		debugButton.SetActive(value: false);
		// Both refreshes run as coroutines that wait until the end of the frame before touching
		// the post-processing volume or the camera's color filter.
		RefreshPostProcessing();
		RefreshColorFilter();
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			// Reading the active device again on focus means the first Update after switching back
			// checks the device now in use.
			id = InputManager.ActiveDevice;
		}
	}

	private void Update()
	{
		id = InputManager.ActiveDevice;
		// Nothing happens unless Escape went down this frame or the device's Command button was
		// pressed; during key rebinding both are ignored.
		if ((!Input.GetKeyDown(KeyCode.Escape) && !id.Command.WasPressed) || isRebindindKeys)
		{
			return;
		}
		// In the main menu the key acts as a return to the root panel: the pause panel is shown
		// and the settings, visuals, controls, sound and debug panels are hidden, but time, audio
		// and isPaused are left alone.
		if (SceneManager.GetActiveScene().name == "Main Menu")
		{
			pauseMenu.SetActive(value: true);
			settingsMenu.SetActive(value: false);
			visualsMenu.SetActive(value: false);
			controlsMenu.SetActive(value: false);
			soundMenu.SetActive(value: false);
			if (debugMenu != null)
			{
				debugMenu.SetActive(value: false);
			}
			// Clearing the selection before setting it makes the EventSystem send fresh deselect
			// and select events even when the target was already selected; every menu change in
			// this class uses the same two-step pattern.
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(mainMenuSelectorAfterBackButton);
			return;
		}
		// Pausing is refused while canPause is false, during the tutorial or once the player is
		// dead; these lookups use other singletons that must exist in any gameplay scene.
		if (!canPause || playerFunctionHelper.instance.tutorial || playerHudScript.instance.dead)
		{
			return;
		}
		// One key both opens and closes the menu. Exactly one of the two following blocks runs,
		// because isPaused does not change between them.
		isPaused = !isPaused;
		if (isPaused)
		{
			// Entering pause: the raycaster is enabled so the pointer can click the menu, every
			// audio source heard through the listener is paused and the cursor is freed.
			raycaster.enabled = true;
			AudioListener.pause = true;
			pauseMenu.SetActive(value: true);
			GameManagement.UtilityScript.PausePlayer();
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			pauseMusic.SetActive(value: true);
			// A time scale of 0 stalls scaled-time waits such as WaitForSeconds, which is why
			// QuitSeq resets it before waiting and the message-hide coroutine uses real time.
			Time.timeScale = 0f;
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(mainMenuContinueButton);
		}
		if (!isPaused)
		{
			// Leaving pause closes every panel the menu can open, including the confirmation and
			// bug report panels, so the next pause starts from the root panel.
			raycaster.enabled = false;
			Time.timeScale = 1f;
			pauseMenu.SetActive(value: false);
			GameManagement.UtilityScript.ResumePlayer();
			settingsMenu.SetActive(value: false);
			AudioListener.pause = false;
			pauseMenu.SetActive(value: false);
			settingsMenu.SetActive(value: false);
			visualsMenu.SetActive(value: false);
			controlsMenu.SetActive(value: false);
			soundMenu.SetActive(value: false);
			areYouSure.SetActive(value: false);
			bugReport.SetActive(value: false);
			// Any exception from reaching the rebind screen, such as a missing rebind script
			// instance, is swallowed so the remaining resume steps still run.
			try
			{
				newKeyRebindScript.instance.rebindScreen.SetActive(value: false);
			}
			catch
			{
			}
			if (debugMenu != null)
			{
				debugMenu.SetActive(value: false);
			}
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
			// Each resume stores the current screen resolution, quality level and camera rotation
			// speed, which is how ChangeGraphics, ChangeResolution and MouseSensitivity changes
			// made in the menu are kept.
			WriteValues(save: true);
			pauseMusic.SetActive(value: false);
			// When equipManual is set, or when hasBackpack is 1 and backpackMode is set, the
			// matching forced interaction runs again after the menu closes.
			if (newPlayerInteraction.instance.equipManual)
			{
				newPlayerInteraction.instance.ForceManualInteraction();
				raycaster.enabled = false;
			}
			if (progressManager.instance.hasBackpack == 1 && newBackpackScript.instance.backpackMode)
			{
				newPlayerInteraction.instance.ForceBackpackInteraction();
			}
		}
	}

	/// <summary>
	/// Resumes at the end of the current frame instead of immediately, through ContinueDelay.
	/// </summary>
	public void Continue()
	{
		StartCoroutine(ContinueDelay());
	}

	/// <summary>
	/// WaitForEndOfFrame is not tied to the time scale, so this resumes even though time is frozen.
	/// isPaused is flipped rather than cleared, so the method expects to be called while paused;
	/// unlike the unpause path in Update it leaves the sub panels and the rebind screen untouched.
	/// </summary>
	private IEnumerator ContinueDelay()
	{
		yield return new WaitForEndOfFrame();
		isPaused = !isPaused;
		pauseMenu.SetActive(value: false);
		Time.timeScale = 1f;
		GameManagement.UtilityScript.ResumePlayer();
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		AudioListener.pause = false;
		WriteValues(save: true);
		pauseMusic.SetActive(value: false);
		if (newPlayerInteraction.instance.equipManual)
		{
			newPlayerInteraction.instance.ForceManualInteraction();
			raycaster.enabled = false;
		}
		if (progressManager.instance.hasBackpack == 1 && newBackpackScript.instance.backpackMode)
		{
			newPlayerInteraction.instance.ForceBackpackInteraction();
		}
		// The raycaster ends up disabled whichever branch above ran.
		raycaster.enabled = false;
	}

	/// <summary>
	/// The settings panel replaces the pause panel. Only the main menu needs the raycaster turned
	/// on here, since in gameplay the pause path of Update already enabled it.
	/// </summary>
	public void Settings()
	{
		settingsMenu.SetActive(value: true);
		pauseMenu.SetActive(value: false);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(settingsFirstButton);
		if (SceneManager.GetActiveScene().name == "Main Menu")
		{
			raycaster.enabled = true;
		}
	}

	/// <summary>
	/// Unlike Update and Back, this does not check debugMenu for null, so calling it needs the
	/// reference assigned.
	/// </summary>
	public void onDebugMenu()
	{
		debugMenu.SetActive(value: true);
		pauseMenu.SetActive(value: false);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(debugFirstButton);
	}

	/// <summary>
	/// If the stored "EndlessMode" value is 0, which is also what GetInt returns when the key is
	/// missing, the current scene is recorded as lastScene and progress is saved. The backup is
	/// saved in every case, and then the scene change starts.
	/// </summary>
	public void Quit()
	{
		if (FileBasedPrefs.GetInt("EndlessMode", 0) == 0)
		{
			progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
			progressManager.instance.SaveData();
		}
		progressManager.instance.SaveBackup();
		StartCoroutine(QuitSeq());
	}

	private IEnumerator QuitSeq()
	{
		// Quit is reached from the pause menu with time scale 0. Without resetting it first, the
		// scaled three-second wait below would never end and the main menu would not load.
		Time.timeScale = 1f;
		// Instantiates the prefab loaded from the Resources path "UI/Error Screen", keeps it on
		// screen for three seconds, then loads "Main Menu".
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Error Screen"));
		yield return new WaitForSeconds(3f);
		SceneManager.LoadScene("Main Menu");
	}

	/// <summary>
	/// Opens the quit confirmation panel in place of the pause panel and moves focus onto its
	/// button.
	/// </summary>
	public void QuitCeck()
	{
		areYouSure.SetActive(value: true);
		pauseMenu.SetActive(value: false);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(areYouSureButton);
	}

	/// <summary>
	/// Leaves the confirmation panel and goes back to the pause panel with the continue button
	/// selected; nothing is quit or saved here.
	/// </summary>
	public void Yes()
	{
		areYouSure.SetActive(value: false);
		pauseMenu.SetActive(value: true);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(mainMenuContinueButton);
	}

	/// <summary>
	/// Only swaps the two panels; the EventSystem selection is not moved, so controller focus stays
	/// where it was.
	/// </summary>
	public void BugReport()
	{
		pauseMenu.SetActive(value: false);
		bugReport.SetActive(value: true);
	}

	/// <summary>
	/// Outside the main menu the alpha is applied, if a canvas group is assigned, and stored. In
	/// the main menu the call does nothing at all, not even storing the value.
	/// </summary>
	public void ChangeHudVisibility(float value)
	{
		if (!(SceneManager.GetActiveScene().name == "Main Menu"))
		{
			if (canvasGroup != null)
			{
				canvasGroup.alpha = value;
			}
			FileBasedPrefs.SetFloat("hud_visibility", value);
		}
	}

	/// <summary>
	/// A value of 1 turns subtitles on and any other value turns them off. The choice is stored
	/// under "Subtitles" and pushed to the subtitle system if one is available.
	/// </summary>
	public void ToggleSubtitles(int sub)
	{
		if (sub == 1)
		{
			FileBasedPrefs.SetInt("Subtitles", 1);
			screenspaceSubtitleSystem subtitles = screenspaceSubtitleSystem.instance;
			// The null check lets the setting be stored even when no subtitle system instance
			// exists.
			if (subtitles != null)
			{
				subtitles.InstantSubtitleToggle(visible: true);
			}
			// Only the label changes per language; a language name with no case here leaves the
			// previous label text in place.
			switch (progressManager.instance.language)
			{
			case "English":
				subtitleSelection.text = "Subtitles Enabled";
				break;
			case "Spanish":
				subtitleSelection.text = "Activados";
				break;
			case "Portuguese":
				subtitleSelection.text = "Legendas ligadas";
				break;
			case "Russian":
				subtitleSelection.text = "Включены";
				break;
			case "French":
				subtitleSelection.text = "Activés";
				break;
			case "Turkish":
				subtitleSelection.text = "Altyazı Etkinleştirildi";
				break;
			case "Simplified Chinese":
				subtitleSelection.text = "字幕开";
				break;
			case "Traditional Chinese":
				subtitleSelection.text = "開啟字幕";
				break;
			case "Korean":
				subtitleSelection.text = "켜짐";
				break;
			case "Japanese":
				subtitleSelection.text = "字幕あり";
				break;
			case "Italian":
				subtitleSelection.text = "Sottotitoli attivati";
				break;
			case "German":
				subtitleSelection.text = "Untertitel an";
				break;
			case "Polish":
				subtitleSelection.text = "Włączone";
				break;
			}
			// Returning here keeps the disabled branch below from overwriting what was just
			// stored.
			return;
		}
		FileBasedPrefs.SetInt("Subtitles", 0);
		screenspaceSubtitleSystem subtitleSystem = screenspaceSubtitleSystem.instance;
		if (subtitleSystem != null)
		{
			subtitleSystem.InstantSubtitleToggle(visible: false);
		}
		switch (progressManager.instance.language)
		{
		case "English":
			subtitleSelection.text = "Subtitles Disabled";
			break;
		case "Spanish":
			subtitleSelection.text = "Desactivados";
			break;
		case "Portuguese":
			subtitleSelection.text = "Legendas desligadas";
			break;
		case "Russian":
			subtitleSelection.text = "Отключены";
			break;
		case "French":
			subtitleSelection.text = "Désactivés";
			break;
		case "Turkish":
			subtitleSelection.text = "Altyazı Devre Dışı Bırakıldı";
			break;
		case "Simplified Chinese":
			subtitleSelection.text = "字幕关";
			break;
		case "Traditional Chinese":
			subtitleSelection.text = "關閉字幕";
			break;
		case "Korean":
			subtitleSelection.text = "꺼짐";
			break;
		case "Japanese":
			subtitleSelection.text = "字幕無し";
			break;
		case "Italian":
			subtitleSelection.text = "Sottotitoli disattivati";
			break;
		case "German":
			subtitleSelection.text = "Untertitel aus";
			break;
		case "Polish":
			subtitleSelection.text = "Wyłączone";
			break;
		}
	}

	/// <summary>
	/// Returns from the settings panel, or the debug panel when one exists, to the pause panel.
	/// Focus goes to the main-menu selector in the "Main Menu" scene and to the continue button
	/// elsewhere.
	/// </summary>
	public void Back()
	{
		settingsMenu.SetActive(value: false);
		pauseMenu.SetActive(value: true);
		if (debugMenu != null)
		{
			debugMenu.SetActive(value: false);
		}
		if (SceneManager.GetActiveScene().name == "Main Menu")
		{
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(mainMenuSelectorAfterBackButton);
		}
		else
		{
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(mainMenuContinueButton);
		}
	}

	/// <summary>
	/// Plays the click sound; FullscreenToggle calls it before changing mode.
	/// </summary>
	public void Tick()
	{
		tickSound.Play();
	}

	/// <summary>
	/// The language is stored both in memory and in prefs, then every loc_textElement found is told
	/// to refresh. FindObjectsOfType only returns active objects, so inactive text elements are not
	/// refreshed here, and the labels this class sets are only rewritten when their own handlers
	/// run again.
	/// </summary>
	public void SetLanguage(string lang)
	{
		progressManager.instance.language = lang;
		FileBasedPrefs.SetString("language", lang);
		loc_textElement[] array = UnityEngine.Object.FindObjectsOfType(typeof(loc_textElement)) as loc_textElement[];
		foreach (loc_textElement loc_textElement in array)
		{
			loc_textElement.ForceRefresh();
		}
	}

	/// <summary>
	/// The new mode is not stored anywhere, and WriteValues(false) always requests fullscreen, so a
	/// windowed choice lasts only until the next scene start.
	/// </summary>
	public void FullscreenToggle()
	{
		Tick();
		Screen.fullScreen = !Screen.fullScreen;
	}

	/// <summary>
	/// The three labels are found by object name with GameObject.Find, which only sees active
	/// objects, so the report panel must be open when this runs.
	/// </summary>
	public void SendReport()
	{
		string reportText = GameObject.Find("Report Text").GetComponent<TextMeshProUGUI>().text;
		string senderName = GameObject.Find("Your Name Field").GetComponent<TextMeshProUGUI>().text;
		string senderEmail = GameObject.Find("Your Email Field").GetComponent<TextMeshProUGUI>().text;
		string botName = "Bug Dog";
		string profilePictureURL = "https://avatars.example/bugreport.jpg";
		string webhookURL = "YOUR_DISCORD_WEBHOOK_URL";
		// Reports shorter than 10 characters are ignored with no feedback; for example, "broken"
		// has 6 characters, so nothing is sent and the sent message stays hidden.
		if (reportText.Length >= 10)
		{
			// The message joins the sender's name, report text and email with the application
			// version, GPU name, GPU memory in megabytes and CPU frequency in megahertz, and is
			// passed to Dishook.Send with the bot name, picture and webhook strings above.
			Dishook.Send("I've got a new report! Sent from " + senderName + ", they state that: \n" + reportText + "\n\n Their response email is: " + senderEmail + "\n \n Here's some additional info: \nVersion: " + Application.version + "\n GPU: " + SystemInfo.graphicsDeviceName + "\n GPU MEM: " + SystemInfo.graphicsMemorySize + "\n CPU Mhz: " + SystemInfo.processorFrequency, botName, profilePictureURL, webhookURL);
			GameObject.Find("Message Sent!").GetComponent<TextMeshProUGUI>().enabled = true;
			// The name and email fields are cleared after sending; the report text is left as
			// typed.
			GameObject.Find("Your Name Field").GetComponent<TextMeshProUGUI>().text = "";
			GameObject.Find("Your Email Field").GetComponent<TextMeshProUGUI>().text = "";
			// Four seconds later the coroutine hides the confirmation and takes the game out of
			// pause.
			StartCoroutine(HideDelayMessageSent());
		}
	}

	/// <summary>
	/// After four seconds the confirmation text is hidden and the game resumes fully, closing every
	/// panel as the unpause path in Update does, and clears isPaused so the next Escape pauses.
	/// </summary>
	private IEnumerator HideDelayMessageSent()
	{
		// The label is looked up while the report panel is still active. The delay runs on real
		// time, so it finishes even while time scale is 0.
		TextMeshProUGUI messageSent = GameObject.Find("Message Sent!").GetComponent<TextMeshProUGUI>();
		yield return new WaitForSecondsRealtime(4f);
		messageSent.enabled = false;
		isPaused = false;
		Time.timeScale = 1f;
		pauseMenu.SetActive(value: false);
		GameManagement.UtilityScript.ResumePlayer();
		settingsMenu.SetActive(value: false);
		AudioListener.pause = false;
		pauseMenu.SetActive(value: false);
		settingsMenu.SetActive(value: false);
		visualsMenu.SetActive(value: false);
		controlsMenu.SetActive(value: false);
		soundMenu.SetActive(value: false);
		areYouSure.SetActive(value: false);
		bugReport.SetActive(value: false);
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		WriteValues(save: true);
		pauseMusic.SetActive(value: false);
	}

	/// <summary>
	/// Returns from the visuals, controls or sound panel to the settings panel. Both scene branches
	/// select the same first settings button.
	/// </summary>
	public void BackOptions()
	{
		pauseMenu.SetActive(value: false);
		settingsMenu.SetActive(value: true);
		soundMenu.SetActive(value: false);
		visualsMenu.SetActive(value: false);
		controlsMenu.SetActive(value: false);
		if (SceneManager.GetActiveScene().name != "Main Menu")
		{
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(settingsFirstButton);
		}
		else
		{
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(settingsFirstButton);
		}
	}

	/// <summary>
	/// VisualMenu, FeelMenu and SoundMenu each show exactly one sub panel, hide the pause, settings
	/// and other two sub panels, and focus that panel's first button.
	/// </summary>
	public void VisualMenu()
	{
		pauseMenu.SetActive(value: false);
		settingsMenu.SetActive(value: false);
		soundMenu.SetActive(value: false);
		visualsMenu.SetActive(value: true);
		controlsMenu.SetActive(value: false);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(visualFirstButton);
	}

	/// <summary>
	/// Opens the controls panel.
	/// </summary>
	public void FeelMenu()
	{
		pauseMenu.SetActive(value: false);
		settingsMenu.SetActive(value: false);
		soundMenu.SetActive(value: false);
		visualsMenu.SetActive(value: false);
		controlsMenu.SetActive(value: true);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(controlsFirstButton);
	}

	/// <summary>
	/// Opens the sound panel.
	/// </summary>
	public void SoundMenu()
	{
		pauseMenu.SetActive(value: false);
		settingsMenu.SetActive(value: false);
		soundMenu.SetActive(value: true);
		visualsMenu.SetActive(value: false);
		controlsMenu.SetActive(value: false);
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(soundFirstButton);
	}

	/// <summary>
	/// The parameter shadows the level field. The index goes straight to
	/// QualitySettings.SetQualityLevel; labels exist only for 0 to 3, so any other index is still
	/// applied but leaves the label unchanged. Nothing is stored here; the pause path of Update
	/// saves the quality level on resume.
	/// </summary>
	public void ChangeGraphics(int level)
	{
		QualitySettings.SetQualityLevel(level);
		Debug.Log("Graphics changed to: " + level);
		switch (level)
		{
		case 0:
			switch (progressManager.instance.language)
			{
			case "English":
				graphicsQuality.text = "Low";
				break;
			case "Spanish":
				graphicsQuality.text = "Baja";
				break;
			case "Portuguese":
				graphicsQuality.text = "Baixo";
				break;
			case "Russian":
				graphicsQuality.text = "Низкая";
				break;
			case "French":
				graphicsQuality.text = "Faible";
				break;
			case "Turkish":
				graphicsQuality.text = "Düşük";
				break;
			case "Simplified Chinese":
				graphicsQuality.text = "低";
				break;
			case "Traditional Chinese":
				graphicsQuality.text = "低";
				break;
			case "Korean":
				graphicsQuality.text = "낮음";
				break;
			case "Japanese":
				graphicsQuality.text = "低解像度";
				break;
			case "Italian":
				graphicsQuality.text = "Basso";
				break;
			case "German":
				graphicsQuality.text = "Niedrig";
				break;
			case "Polish":
				graphicsQuality.text = "Słaby";
				break;
			}
			break;
		case 1:
			switch (progressManager.instance.language)
			{
			case "English":
				graphicsQuality.text = "Medium";
				break;
			case "Spanish":
				graphicsQuality.text = "Media";
				break;
			case "Portuguese":
				graphicsQuality.text = "Médio";
				break;
			case "Russian":
				graphicsQuality.text = "Средняя";
				break;
			case "French":
				graphicsQuality.text = "Moyenne";
				break;
			case "Turkish":
				graphicsQuality.text = "Normal";
				break;
			case "Simplified Chinese":
				graphicsQuality.text = "中";
				break;
			case "Traditional Chinese":
				graphicsQuality.text = "中";
				break;
			case "Korean":
				graphicsQuality.text = "보통";
				break;
			case "Japanese":
				graphicsQuality.text = "中解像度";
				break;
			case "Italian":
				graphicsQuality.text = "Medio";
				break;
			case "German":
				graphicsQuality.text = "Mittel";
				break;
			case "Polish":
				graphicsQuality.text = "Średni";
				break;
			}
			break;
		case 2:
			switch (progressManager.instance.language)
			{
			case "English":
				graphicsQuality.text = "High";
				break;
			case "Spanish":
				graphicsQuality.text = "Alta";
				break;
			case "Portuguese":
				graphicsQuality.text = "Alto";
				break;
			case "Russian":
				graphicsQuality.text = "Высокая";
				break;
			case "French":
				graphicsQuality.text = "Élevée";
				break;
			case "Turkish":
				graphicsQuality.text = "Yüksek";
				break;
			case "Simplified Chinese":
				graphicsQuality.text = "高";
				break;
			case "Traditional Chinese":
				graphicsQuality.text = "高";
				break;
			case "Korean":
				graphicsQuality.text = "높음";
				break;
			case "Japanese":
				graphicsQuality.text = "高解像度";
				break;
			case "Italian":
				graphicsQuality.text = "Alto";
				break;
			case "German":
				graphicsQuality.text = "Hoch";
				break;
			case "Polish":
				graphicsQuality.text = "Dobry";
				break;
			}
			break;
		case 3:
			switch (progressManager.instance.language)
			{
			case "English":
				graphicsQuality.text = "Ultra";
				break;
			case "Spanish":
				graphicsQuality.text = "Ultra";
				break;
			case "Portuguese":
				graphicsQuality.text = "Ultra";
				break;
			case "Russian":
				graphicsQuality.text = "Ультра";
				break;
			case "French":
				graphicsQuality.text = "Ultra";
				break;
			case "Turkish":
				graphicsQuality.text = "Ultra";
				break;
			case "Simplified Chinese":
				graphicsQuality.text = "极致";
				break;
			case "Traditional Chinese":
				graphicsQuality.text = "最高級";
				break;
			case "Korean":
				graphicsQuality.text = "울트라";
				break;
			case "Japanese":
				graphicsQuality.text = "超高解像度";
				break;
			case "Italian":
				graphicsQuality.text = "Ultra";
				break;
			case "German":
				graphicsQuality.text = "Ultra";
				break;
			case "Polish":
				graphicsQuality.text = "Doskonały";
				break;
			}
			break;
		}
	}

	/// <summary>
	/// When progressManager reports onDeck, the resolution is always 1280x800 whatever index
	/// arrives. Otherwise indexes 0 to 6 pick a fullscreen size, for example 2 gives 2560x1440, and
	/// any other index changes nothing. The size is not stored here; resuming saves
	/// Screen.currentResolution.
	/// </summary>
	public void ChangeResolution(int res)
	{
		if (progressManager.instance.onDeck)
		{
			Screen.SetResolution(1280, 800, fullscreen: true);
			return;
		}
		switch (res)
		{
		case 0:
			Screen.SetResolution(1920, 1080, fullscreen: true);
			break;
		case 1:
			Screen.SetResolution(2560, 1080, fullscreen: true);
			break;
		case 2:
			Screen.SetResolution(2560, 1440, fullscreen: true);
			break;
		case 3:
			Screen.SetResolution(3840, 1080, fullscreen: true);
			break;
		case 4:
			Screen.SetResolution(3840, 2160, fullscreen: true);
			break;
		case 5:
			Screen.SetResolution(4096, 2160, fullscreen: true);
			break;
		case 6:
			Screen.SetResolution(1280, 800, fullscreen: true);
			break;
		}
	}

	/// <summary>
	/// One value drives both exposed mixer parameters, "SFXVOLUME" and "FOLEY", and is stored under
	/// "o_sfx". WriteValues(false) passes 1 when nothing is stored.
	/// </summary>
	public void ChangeSFX(float s)
	{
		sfx.SetFloat("SFXVOLUME", s);
		sfx.SetFloat("FOLEY", s);
		FileBasedPrefs.SetFloat("o_sfx", s);
	}

	/// <summary>
	/// Sets the exposed "MUSICVOLUME" parameter on the music mixer and stores the value under
	/// "o_music".
	/// </summary>
	public void ChangeMusic(float m)
	{
		music.SetFloat("MUSICVOLUME", m);
		FileBasedPrefs.SetFloat("o_music", m);
	}

	/// <summary>
	/// 0 turns vsync on. 1 turns it off and caps the frame rate at 90. The choice is saved under
	/// "o_targetfps", which WriteValues reads; while vsync is on the target frame rate is left as it is.
	/// </summary>
	public void ChangeFPSLock(int sel)
	{
		FileBasedPrefs.SetInt("o_targetfps", sel);
		// Values other than 0 and 1 are still stored but change neither the vsync setting nor the
		// label.
		switch (sel)
		{
		case 0:
			QualitySettings.vSyncCount = 1;
			Debug.Log("Vsync Enabled");
			switch (progressManager.instance.language)
			{
			case "English":
				vsyncSelection.text = "VSync On";
				break;
			case "Spanish":
				vsyncSelection.text = "Activada";
				break;
			case "Portuguese":
				vsyncSelection.text = "Ativada";
				break;
			case "Russian":
				vsyncSelection.text = "Включена";
				break;
			case "French":
				vsyncSelection.text = "Activée";
				break;
			case "Turkish":
				vsyncSelection.text = "Dikey Eşitleme Açık";
				break;
			case "Simplified Chinese":
				vsyncSelection.text = "垂直同步开";
				break;
			case "Traditional Chinese":
				vsyncSelection.text = "開啟垂直同步";
				break;
			case "Korean":
				vsyncSelection.text = "켜짐";
				break;
			case "Japanese":
				vsyncSelection.text = "オン";
				break;
			case "Italian":
				vsyncSelection.text = "VSync sì";
				break;
			case "German":
				vsyncSelection.text = "VSync an";
				break;
			case "Polish":
				vsyncSelection.text = "Włączona";
				break;
			}
			break;
		case 1:
			QualitySettings.vSyncCount = 0;
			// Unity only honours targetFrameRate while vSyncCount is 0, which is why vsync is
			// turned off before the cap is set.
			Application.targetFrameRate = 90;
			Debug.Log("Vsync Disabled");
			switch (progressManager.instance.language)
			{
			case "English":
				vsyncSelection.text = "VSync Off";
				break;
			case "Spanish":
				vsyncSelection.text = "Desactivada";
				break;
			case "Portuguese":
				vsyncSelection.text = "Desativada";
				break;
			case "Russian":
				vsyncSelection.text = "Отключена";
				break;
			case "French":
				vsyncSelection.text = "Désactivée";
				break;
			case "Turkish":
				vsyncSelection.text = "Dikey Eşitleme Kapalı";
				break;
			case "Simplified Chinese":
				vsyncSelection.text = "垂直同步关";
				break;
			case "Traditional Chinese":
				vsyncSelection.text = "關閉垂直同步";
				break;
			case "Korean":
				vsyncSelection.text = "꺼짐";
				break;
			case "Japanese":
				vsyncSelection.text = "オフ";
				break;
			case "Italian":
				vsyncSelection.text = "VSync no";
				break;
			case "German":
				vsyncSelection.text = "VSync aus";
				break;
			case "Polish":
				vsyncSelection.text = "Wyłączona";
				break;
			}
			break;
		}
	}

	/// <summary>
	/// 0 means no inversion, 1 horizontal only, 2 vertical only and 3 both. Every case writes both
	/// camera flags and both keys, so the stored values always match the camera; any other value
	/// changes nothing.
	/// </summary>
	public void InvertMouse(int sel)
	{
		switch (sel)
		{
		case 0:
			ExampleCharacterCamera.instance.InvertX = false;
			ExampleCharacterCamera.instance.InvertY = false;
			FileBasedPrefs.SetInt("o_invertx", 0);
			FileBasedPrefs.SetInt("o_inverty", 0);
			switch (progressManager.instance.language)
			{
			case "English":
				invertMouse.text = "None";
				break;
			case "Spanish":
				invertMouse.text = "No";
				break;
			case "Portuguese":
				invertMouse.text = "Não inverter";
				break;
			case "Russian":
				invertMouse.text = "Не инвертировать";
				break;
			case "French":
				invertMouse.text = "Aucune";
				break;
			case "Turkish":
				invertMouse.text = "Hiçbiri";
				break;
			case "Simplified Chinese":
				invertMouse.text = "无";
				break;
			case "Traditional Chinese":
				invertMouse.text = "無";
				break;
			case "Korean":
				invertMouse.text = "꺼짐";
				break;
			case "Japanese":
				invertMouse.text = "なし";
				break;
			case "Italian":
				invertMouse.text = "No";
				break;
			case "German":
				invertMouse.text = "Nicht invertieren";
				break;
			case "Polish":
				invertMouse.text = "Brak";
				break;
			}
			break;
		case 1:
			ExampleCharacterCamera.instance.InvertX = true;
			ExampleCharacterCamera.instance.InvertY = false;
			FileBasedPrefs.SetInt("o_invertx", 1);
			FileBasedPrefs.SetInt("o_inverty", 0);
			switch (progressManager.instance.language)
			{
			case "English":
				invertMouse.text = "Horizontal Axis";
				break;
			case "Spanish":
				invertMouse.text = "Eje horizontal";
				break;
			case "Portuguese":
				invertMouse.text = "Eixo horizontal";
				break;
			case "Russian":
				invertMouse.text = "Горизонтальная ось";
				break;
			case "French":
				invertMouse.text = "Axe horizontal";
				break;
			case "Turkish":
				invertMouse.text = "Yatay Eksen";
				break;
			case "Simplified Chinese":
				invertMouse.text = "水平轴";
				break;
			case "Traditional Chinese":
				invertMouse.text = "水平軸線";
				break;
			case "Korean":
				invertMouse.text = "좌우 반전";
				break;
			case "Japanese":
				invertMouse.text = "X軸反転";
				break;
			case "Italian":
				invertMouse.text = "Asse orizzontale";
				break;
			case "German":
				invertMouse.text = "Horizontale Achse";
				break;
			case "Polish":
				invertMouse.text = "Oś pozioma";
				break;
			}
			break;
		case 2:
			ExampleCharacterCamera.instance.InvertX = false;
			ExampleCharacterCamera.instance.InvertY = true;
			FileBasedPrefs.SetInt("o_invertx", 0);
			FileBasedPrefs.SetInt("o_inverty", 1);
			switch (progressManager.instance.language)
			{
			case "English":
				invertMouse.text = "Vertical Axis";
				break;
			case "Spanish":
				invertMouse.text = "Eje vertical";
				break;
			case "Portuguese":
				invertMouse.text = "Eixo vertical";
				break;
			case "Russian":
				invertMouse.text = "Вертикальная ось";
				break;
			case "French":
				invertMouse.text = "Axe vertical";
				break;
			case "Turkish":
				invertMouse.text = "Dikey Eksen";
				break;
			case "Simplified Chinese":
				invertMouse.text = "垂直轴";
				break;
			case "Traditional Chinese":
				invertMouse.text = "垂直軸線";
				break;
			case "Korean":
				invertMouse.text = "상하 반전";
				break;
			case "Japanese":
				invertMouse.text = "Y軸反転";
				break;
			case "Italian":
				invertMouse.text = "Asse verticale";
				break;
			case "German":
				invertMouse.text = "Vertikale Achse";
				break;
			case "Polish":
				invertMouse.text = "Oś pionowa";
				break;
			}
			break;
		case 3:
			ExampleCharacterCamera.instance.InvertX = true;
			ExampleCharacterCamera.instance.InvertY = true;
			FileBasedPrefs.SetInt("o_invertx", 1);
			FileBasedPrefs.SetInt("o_inverty", 1);
			switch (progressManager.instance.language)
			{
			case "English":
				invertMouse.text = "Both Axis'";
				break;
			case "Spanish":
				invertMouse.text = "Ambos";
				break;
			case "Portuguese":
				invertMouse.text = "Os dois eixos";
				break;
			case "Russian":
				invertMouse.text = "Обе оси";
				break;
			case "French":
				invertMouse.text = "Les deux axes";
				break;
			case "Turkish":
				invertMouse.text = "Her İki Eksen'";
				break;
			case "Simplified Chinese":
				invertMouse.text = "双轴";
				break;
			case "Traditional Chinese":
				invertMouse.text = "雙軸";
				break;
			case "Korean":
				invertMouse.text = "좌우상하 반전";
				break;
			case "Japanese":
				invertMouse.text = "XY軸両反転";
				break;
			case "Italian":
				invertMouse.text = "Entrambi gli assi";
				break;
			case "German":
				invertMouse.text = "Beide Achsen";
				break;
			case "Polish":
				invertMouse.text = "Obie osie";
				break;
			}
			break;
		}
	}

	/// <summary>
	/// The slider value becomes the camera's rotation speed unchanged and is stored; resuming from
	/// pause stores the camera's value again.
	/// </summary>
	public void MouseSensitivity(float s)
	{
		ExampleCharacterCamera.instance.RotationSpeed = s;
		FileBasedPrefs.SetFloat("o_mousesensitivity", s);
	}

	/// <summary>
	/// Selector 0, 1 and 2 map to multisample counts 0, 2 and 4; for example, 2 sets
	/// QualitySettings.antiAliasing to 4. The choice is not stored by this method, and other values
	/// change nothing.
	/// </summary>
	public void ChangeAliasing(int sel)
	{
		switch (sel)
		{
		case 0:
			QualitySettings.antiAliasing = 0;
			Debug.Log("Aliasing set to none");
			switch (progressManager.instance.language)
			{
			case "English":
				antiAliasingSelection.text = "Anti-Aliasing Off";
				break;
			case "Spanish":
				antiAliasingSelection.text = "Desactivado";
				break;
			case "Portuguese":
				antiAliasingSelection.text = "Desligado";
				break;
			case "Russian":
				antiAliasingSelection.text = "Сглаживание отключено";
				break;
			case "French":
				antiAliasingSelection.text = "Désactivé";
				break;
			case "Turkish":
				antiAliasingSelection.text = "Kenar Yumuşatma Kapalı";
				break;
			case "Simplified Chinese":
				antiAliasingSelection.text = "抗锯齿关";
				break;
			case "Traditional Chinese":
				antiAliasingSelection.text = "關閉反鋸齒";
				break;
			case "Korean":
				antiAliasingSelection.text = "켜짐";
				break;
			case "Japanese":
				antiAliasingSelection.text = "アンチエイリアスオフ";
				break;
			case "Italian":
				antiAliasingSelection.text = "Antialiasing disattivato";
				break;
			case "German":
				antiAliasingSelection.text = "Anit-Aliasing aus";
				break;
			case "Polish":
				antiAliasingSelection.text = "Antyaliasing wyłączony";
				break;
			}
			break;
		case 1:
			QualitySettings.antiAliasing = 2;
			Debug.Log("Aliasing set to 2x multisampling");
			switch (progressManager.instance.language)
			{
			case "English":
				antiAliasingSelection.text = "2x Multisampling";
				break;
			case "Spanish":
				antiAliasingSelection.text = "2x Multisampling";
				break;
			case "Portuguese":
				antiAliasingSelection.text = "2x Multiamostragem";
				break;
			case "Russian":
				antiAliasingSelection.text = "Мультисемплинг 2x";
				break;
			case "French":
				antiAliasingSelection.text = "Multisampling x2";
				break;
			case "Turkish":
				antiAliasingSelection.text = "2x Çoklu Örnekleme";
				break;
			case "Simplified Chinese":
				antiAliasingSelection.text = "2x多重采样";
				break;
			case "Traditional Chinese":
				antiAliasingSelection.text = "2 倍取樣";
				break;
			case "Korean":
				antiAliasingSelection.text = "2x 멀티샘플링";
				break;
			case "Japanese":
				antiAliasingSelection.text = "2xマルチサンプリング";
				break;
			case "Italian":
				antiAliasingSelection.text = "Multisampling 2x";
				break;
			case "German":
				antiAliasingSelection.text = "2x Multisampling";
				break;
			case "Polish":
				antiAliasingSelection.text = "Próbkowanie wielokrotne ×2";
				break;
			}
			break;
		case 2:
			QualitySettings.antiAliasing = 4;
			Debug.Log("Aliasing set to 4x multisampling");
			switch (progressManager.instance.language)
			{
			case "English":
				antiAliasingSelection.text = "4x Multisampling";
				break;
			case "Spanish":
				antiAliasingSelection.text = "4x multisampling";
				break;
			case "Portuguese":
				antiAliasingSelection.text = "4x Multiamostragem";
				break;
			case "Russian":
				antiAliasingSelection.text = "Мультисемплинг 4x";
				break;
			case "French":
				antiAliasingSelection.text = "Multisampling x4";
				break;
			case "Turkish":
				antiAliasingSelection.text = "4x Çoklu Örnekleme";
				break;
			case "Simplified Chinese":
				antiAliasingSelection.text = "4x多重采样";
				break;
			case "Traditional Chinese":
				antiAliasingSelection.text = "4 倍取樣";
				break;
			case "Korean":
				antiAliasingSelection.text = "4x 멀티샘플링";
				break;
			case "Japanese":
				antiAliasingSelection.text = "4xマルチサンプリング";
				break;
			case "Italian":
				antiAliasingSelection.text = "Multisampling 4x";
				break;
			case "German":
				antiAliasingSelection.text = "4x Multisampling";
				break;
			case "Polish":
				antiAliasingSelection.text = "Próbkowanie wielokrotne ×4";
				break;
			}
			break;
		}
	}

	/// <summary>
	/// 0 disables and 1 enables anisotropic filtering for all textures; the choice is not stored
	/// here, and other values change nothing.
	/// </summary>
	public void ChangeAniso(int sel)
	{
		switch (sel)
		{
		case 0:
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
			Debug.Log("Aniso Disabled!");
			switch (progressManager.instance.language)
			{
			case "English":
				anisotropicSelection.text = "Disabled";
				break;
			case "Spanish":
				anisotropicSelection.text = "Desactivado";
				break;
			case "Portuguese":
				anisotropicSelection.text = "Desativado";
				break;
			case "Russian":
				anisotropicSelection.text = "Отключена";
				break;
			case "French":
				anisotropicSelection.text = "Désactivé";
				break;
			case "Turkish":
				anisotropicSelection.text = "Devre Dışı Bırakıldı";
				break;
			case "Simplified Chinese":
				anisotropicSelection.text = "关闭";
				break;
			case "Traditional Chinese":
				anisotropicSelection.text = "停用";
				break;
			case "Korean":
				anisotropicSelection.text = "꺼짐";
				break;
			case "Japanese":
				anisotropicSelection.text = "オフ";
				break;
			case "Italian":
				anisotropicSelection.text = "Disattivato";
				break;
			case "German":
				anisotropicSelection.text = "Aus";
				break;
			case "Polish":
				anisotropicSelection.text = "Wyłączone";
				break;
			}
			break;
		case 1:
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			Debug.Log("Aniso Enabled!");
			switch (progressManager.instance.language)
			{
			case "English":
				anisotropicSelection.text = "Enabled";
				break;
			case "Spanish":
				anisotropicSelection.text = "Activado";
				break;
			case "Portuguese":
				anisotropicSelection.text = "Ativado";
				break;
			case "Russian":
				anisotropicSelection.text = "Включена";
				break;
			case "French":
				anisotropicSelection.text = "Activé";
				break;
			case "Turkish":
				anisotropicSelection.text = "Etkinleştirildi";
				break;
			case "Simplified Chinese":
				anisotropicSelection.text = "开启";
				break;
			case "Traditional Chinese":
				anisotropicSelection.text = "啟用";
				break;
			case "Korean":
				anisotropicSelection.text = "켜짐";
				break;
			case "Japanese":
				anisotropicSelection.text = "オン";
				break;
			case "Italian":
				anisotropicSelection.text = "Attivato";
				break;
			case "German":
				anisotropicSelection.text = "An";
				break;
			case "Polish":
				anisotropicSelection.text = "Włączone";
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Turning captions off stores 0 and clears the text of the object named "Closed Captioning",
	/// which must be active for GameObject.Find to return it. Turning them on only stores 1.
	/// </summary>
	public void ClosedCaptioningToggle(bool sel)
	{
		if (!sel)
		{
			FileBasedPrefs.SetInt("o_CC", 0);
			GameObject.Find("Closed Captioning").GetComponent<TextMeshProUGUI>().text = "";
		}
		else if (sel)
		{
			FileBasedPrefs.SetInt("o_CC", 1);
		}
	}

	public void WishList()
	{
		// Opens the game's store page in the system's default browser.
		Application.OpenURL("https://store.steampowered.com/app/1433340/Happys_Humble_Burger_Farm/");
	}

	/// <summary>
	/// With save true, the current resolution, quality level and camera rotation speed are written.
	/// With save false, stored values are read and applied, with defaults of 1920x1080, quality 3,
	/// volume 1 and sensitivity 1.3 when keys are missing.
	/// </summary>
	private void WriteValues(bool save)
	{
		if (save)
		{
			if (save)
			{
				FileBasedPrefs.SetInt("o_resw", Screen.currentResolution.width);
				FileBasedPrefs.SetInt("o_resh", Screen.currentResolution.height);
				FileBasedPrefs.SetInt("o_quality", QualitySettings.GetQualityLevel());
				FileBasedPrefs.SetFloat("o_mousesensitivity", ExampleCharacterCamera.instance.RotationSpeed);
			}
		}
		else
		{
			// Fullscreen is always requested here, whatever mode FullscreenToggle last set.
			Screen.SetResolution(FileBasedPrefs.GetInt("o_resw", 1920), FileBasedPrefs.GetInt("o_resh", 1080), fullscreen: true);
			QualitySettings.SetQualityLevel(Convert.ToInt32(FileBasedPrefs.GetInt("o_quality", 3)));
			// The volume and frame-lock handlers also store the values they receive and refresh
			// the vsync label.
			ChangeMusic(FileBasedPrefs.GetFloat("o_music", 1f));
			ChangeSFX(FileBasedPrefs.GetFloat("o_sfx", 1f));
			ChangeFPSLock(FileBasedPrefs.GetInt("o_targetfps"));
			ExampleCharacterCamera instance = ExampleCharacterCamera.instance;
			// The UnityEngine.Object bool conversion is false for a null or destroyed camera, so
			// scenes without the character camera skip the mouse settings.
			if (instance)
			{
				instance.RotationSpeed = FileBasedPrefs.GetFloat("o_mousesensitivity", 1.3f);
				CheckMouseInversion();
			}
		}
	}

	/// <summary>
	/// A stored 1 turns the matching inversion on; any other value leaves the camera's current flag
	/// unchanged rather than setting it false.
	/// </summary>
	private static void CheckMouseInversion()
	{
		int invertX = FileBasedPrefs.GetInt("o_invertx");
		int invertY = FileBasedPrefs.GetInt("o_inverty");
		if (invertX == 1)
		{
			ExampleCharacterCamera.instance.InvertX = true;
		}
		if (invertY == 1)
		{
			ExampleCharacterCamera.instance.InvertY = true;
		}
	}

	/// <summary>
	/// Each known name picks a fixed index from 0 to 7 in the profiles list and is stored under
	/// "postprocessingprofile". An unknown name changes nothing, and the list needs at least eight
	/// entries for "THE VOID" to work.
	/// </summary>
	public void SelectPostProcessing(string stack)
	{
		switch (stack)
		{
		case "VHS":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[0];
			FileBasedPrefs.SetString("postprocessingprofile", "VHS");
			break;
		case "NORMAL":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[1];
			FileBasedPrefs.SetString("postprocessingprofile", "NORMAL");
			break;
		case "LOWRES":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[2];
			FileBasedPrefs.SetString("postprocessingprofile", "LOWRES");
			break;
		case "OLD TV":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[3];
			FileBasedPrefs.SetString("postprocessingprofile", "OLD TV");
			break;
		case "NOIR":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[4];
			FileBasedPrefs.SetString("postprocessingprofile", "NOIR");
			break;
		case "NORTHBURY":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[5];
			FileBasedPrefs.SetString("postprocessingprofile", "NORTHBURY");
			break;
		case "BOOMER SHOOTER":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[6];
			FileBasedPrefs.SetString("postprocessingprofile", "BOOMER SHOOTER");
			break;
		case "THE VOID":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[7];
			FileBasedPrefs.SetString("postprocessingprofile", "THE VOID");
			break;
		}
	}

	public void RefreshPostProcessing()
	{
		StartCoroutine(RefreshPPP());
	}

	/// <summary>
	/// After the frame ends, the stored profile name is applied again. A name matching no case
	/// falls back to index 0 and is stored as "VHS", so a misspelled stored name is replaced on the
	/// next refresh.
	/// </summary>
	private IEnumerator RefreshPPP()
	{
		yield return new WaitForEndOfFrame();
		switch (FileBasedPrefs.GetString("postprocessingprofile"))
		{
		case "VHS":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[0];
			FileBasedPrefs.SetString("postprocessingprofile", "VHS");
			break;
		case "NORMAL":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[1];
			FileBasedPrefs.SetString("postprocessingprofile", "NORMAL");
			break;
		case "LOWRES":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[2];
			FileBasedPrefs.SetString("postprocessingprofile", "LOWRES");
			break;
		case "OLD TV":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[3];
			FileBasedPrefs.SetString("postprocessingprofile", "OLD TV");
			break;
		case "NOIR":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[4];
			FileBasedPrefs.SetString("postprocessingprofile", "NOIR");
			break;
		case "NORTHBURY":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[5];
			FileBasedPrefs.SetString("postprocessingprofile", "NORTHBURY");
			break;
		case "BOOMER SHOOTER":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[6];
			FileBasedPrefs.SetString("postprocessingprofile", "BOOMER SHOOTER");
			break;
		case "THE VOID":
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[7];
			FileBasedPrefs.SetString("postprocessingprofile", "THE VOID");
			break;
		default:
			postProcessingControlScript.instance.volume.profile = postProcessingControlScript.instance.profiles[0];
			FileBasedPrefs.SetString("postprocessingprofile", "VHS");
			break;
		}
	}

	/// <summary>
	/// The filter is found on the object named "Camera" on every call, so that object must be
	/// active and carry a ColorBlindFilter. Unknown mode names change nothing and are not stored.
	/// </summary>
	public void SelectColorOption(string color)
	{
		ColorBlindFilter component = GameObject.Find("Camera").GetComponent<ColorBlindFilter>();
		switch (color)
		{
		case "Normal":
			component.mode = ColorBlindMode.Normal;
			FileBasedPrefs.SetString("colormode", "Normal");
			break;
		case "Protanopia":
			component.mode = ColorBlindMode.Protanopia;
			FileBasedPrefs.SetString("colormode", "Protanopia");
			break;
		case "Protanomaly":
			component.mode = ColorBlindMode.Protanomaly;
			FileBasedPrefs.SetString("colormode", "Protanomaly");
			break;
		case "Deuteranopia":
			component.mode = ColorBlindMode.Deuteranopia;
			FileBasedPrefs.SetString("colormode", "Deuteranopia");
			break;
		case "Deuteranomaly":
			component.mode = ColorBlindMode.Deuteranomaly;
			FileBasedPrefs.SetString("colormode", "Deuteranomaly");
			break;
		case "Tritanopia":
			component.mode = ColorBlindMode.Tritanopia;
			FileBasedPrefs.SetString("colormode", "Tritanopia");
			break;
		case "Tritanomaly":
			component.mode = ColorBlindMode.Tritanomaly;
			FileBasedPrefs.SetString("colormode", "Tritanomaly");
			break;
		case "Achromatopsia":
			component.mode = ColorBlindMode.Achromatopsia;
			FileBasedPrefs.SetString("colormode", "Achromatopsia");
			break;
		case "Achromatomaly":
			component.mode = ColorBlindMode.Achromatomaly;
			FileBasedPrefs.SetString("colormode", "Achromatomaly");
			break;
		}
	}

	public void RefreshColorFilter()
	{
		StartCoroutine(ColorRefresh());
	}

	/// <summary>
	/// Runs after the frame ends. If no active object named "Camera" exists, the component lookup
	/// throws; the exception is caught and logged, the component stays null and the coroutine ends.
	/// </summary>
	private IEnumerator ColorRefresh()
	{
		yield return new WaitForEndOfFrame();
		ColorBlindFilter component = null;
		try
		{
			component = GameObject.Find("Camera").GetComponent<ColorBlindFilter>();
		}
		catch
		{
			Debug.LogWarning("Could not find camera, skipping...");
		}
		if (component == null)
		{
			yield break;
		}
		// Unlike RefreshPPP there is no default case, so an unknown stored mode leaves the filter
		// as it is.
		switch (FileBasedPrefs.GetString("colormode"))
		{
		case "Normal":
			component.mode = ColorBlindMode.Normal;
			FileBasedPrefs.SetString("colormode", "Normal");
			break;
		case "Protanopia":
			component.mode = ColorBlindMode.Protanopia;
			FileBasedPrefs.SetString("colormode", "Protanopia");
			break;
		case "Protanomaly":
			component.mode = ColorBlindMode.Protanomaly;
			FileBasedPrefs.SetString("colormode", "Protanomaly");
			break;
		case "Deuteranopia":
			component.mode = ColorBlindMode.Deuteranopia;
			FileBasedPrefs.SetString("colormode", "Deuteranopia");
			break;
		case "Deuteranomaly":
			component.mode = ColorBlindMode.Deuteranomaly;
			FileBasedPrefs.SetString("colormode", "Deuteranomaly");
			break;
		case "Tritanopia":
			component.mode = ColorBlindMode.Tritanopia;
			FileBasedPrefs.SetString("colormode", "Tritanopia");
			break;
		case "Tritanomaly":
			component.mode = ColorBlindMode.Tritanomaly;
			FileBasedPrefs.SetString("colormode", "Tritanomaly");
			break;
		case "Achromatopsia":
			component.mode = ColorBlindMode.Achromatopsia;
			FileBasedPrefs.SetString("colormode", "Achromatopsia");
			break;
		case "Achromatomaly":
			component.mode = ColorBlindMode.Achromatomaly;
			FileBasedPrefs.SetString("colormode", "Achromatomaly");
			break;
		}
	}

	/// <summary>
	/// Reads every stored key with its default, so nothing in this snapshot depends on scene
	/// objects except the language default. Resolution defaults come from the current screen rather
	/// than 1920x1080, and the language falls back to progressManager's current value.
	/// </summary>
	public static OptionsCache CacheOptions()
	{
		OptionsCache optionsCache = new OptionsCache
		{
			hud_visibility = FileBasedPrefs.GetFloat("hud_visibility", 1f),
			o_sfx = FileBasedPrefs.GetFloat("o_sfx", 1f),
			o_music = FileBasedPrefs.GetFloat("o_music", 1f),
			o_mousesensitivity = FileBasedPrefs.GetFloat("o_mousesensitivity", 1.3f),
			Subtitles = FileBasedPrefs.GetInt("Subtitles"),
			o_CC = FileBasedPrefs.GetInt("o_CC"),
			o_invertx = FileBasedPrefs.GetInt("o_invertx"),
			o_inverty = FileBasedPrefs.GetInt("o_inverty")
		};
		optionsCache.o_resw = FileBasedPrefs.GetInt("o_resw", Screen.currentResolution.width);
		optionsCache.o_resh = FileBasedPrefs.GetInt("o_resh", Screen.currentResolution.height);
		optionsCache.o_quality = FileBasedPrefs.GetInt("o_quality", 3);
		optionsCache.o_targetfps = FileBasedPrefs.GetInt("o_targetfps");
		optionsCache.postprocessingprofile = FileBasedPrefs.GetString("postprocessingprofile", "VHS");
		optionsCache.colormode = FileBasedPrefs.GetString("colormode", "");
		optionsCache.language = FileBasedPrefs.GetString("language", progressManager.instance.language);
		optionsCache.o_graphicqualityHSelectorValue = FileBasedPrefs.GetInt("o_graphicqualityHSelectorValue", 3);
		optionsCache.o_graphicresolutionHSelectorValue = FileBasedPrefs.GetInt("o_graphicresolutionHSelectorValue");
		optionsCache.o_vsynctoggleHSelectorValue = FileBasedPrefs.GetInt("o_vsynctoggleHSelectorValue");
		optionsCache.o_antialiasingHSelectorValue = FileBasedPrefs.GetInt("o_antialiasingHSelectorValue");
		optionsCache.o_anisotropicHSelectorValue = FileBasedPrefs.GetInt("o_anisotropicHSelectorValue");
		optionsCache.subtitle_tagHSelectorValue = FileBasedPrefs.GetInt("subtitle_tagHSelectorValue");
		optionsCache.language_tagHSelectorValue = FileBasedPrefs.GetInt("language_tagHSelectorValue");
		optionsCache.language_tagHSelectorValue = FileBasedPrefs.GetInt("language_tagmenuHSelectorValue");
		optionsCache.o_mouseinversionHSelectorValue = FileBasedPrefs.GetInt("o_mouseinversionHSelectorValue");
		optionsCache.o_mousesensitivitySliderValue = FileBasedPrefs.GetFloat("o_mousesensitivitySliderValue");
		optionsCache.SFXSliderValue = FileBasedPrefs.GetFloat("SFXSliderValue", 1f);
		optionsCache.MUSICSliderValue = FileBasedPrefs.GetFloat("MUSICSliderValue", 1f);
		return optionsCache;
	}

	/// <summary>
	/// Only writes prefs and the in-memory language; the screen, quality, mixers, camera and
	/// filters are not changed until WriteValues(false), the refresh coroutines or the individual
	/// handlers run.
	/// </summary>
	public static void RestoreCache(OptionsCache options)
	{
		FileBasedPrefs.SetFloat("hud_visibility", options.hud_visibility);
		FileBasedPrefs.SetFloat("o_sfx", options.o_sfx);
		FileBasedPrefs.SetFloat("o_music", options.o_music);
		FileBasedPrefs.SetFloat("o_mousesensitivity", options.o_mousesensitivity);
		FileBasedPrefs.SetInt("Subtitles", options.Subtitles);
		FileBasedPrefs.SetInt("o_CC", options.o_CC);
		FileBasedPrefs.SetInt("o_invertx", options.o_invertx);
		FileBasedPrefs.SetInt("o_inverty", options.o_inverty);
		FileBasedPrefs.SetInt("o_resw", options.o_resw);
		FileBasedPrefs.SetInt("o_resh", options.o_resh);
		FileBasedPrefs.SetInt("o_quality", options.o_quality);
		FileBasedPrefs.SetInt("o_targetfps", options.o_targetfps);
		FileBasedPrefs.SetString("postprocessingprofile", options.postprocessingprofile);
		FileBasedPrefs.SetString("colormode", options.colormode);
		FileBasedPrefs.SetString("language", options.language);
		// The language is also set in memory so code reading progressManager.instance.language
		// sees the restored value at once, without a reload.
		progressManager.instance.language = options.language;
		FileBasedPrefs.SetInt("o_graphicqualityHSelectorValue", options.o_graphicqualityHSelectorValue);
		FileBasedPrefs.SetInt("o_graphicresolutionHSelectorValue", options.o_graphicresolutionHSelectorValue);
		FileBasedPrefs.SetInt("o_vsynctoggleHSelectorValue", options.o_vsynctoggleHSelectorValue);
		FileBasedPrefs.SetInt("o_antialiasingHSelectorValue", options.o_antialiasingHSelectorValue);
		FileBasedPrefs.SetInt("o_anisotropicHSelectorValue", options.o_anisotropicHSelectorValue);
		FileBasedPrefs.SetInt("subtitle_tagHSelectorValue", options.subtitle_tagHSelectorValue);
		FileBasedPrefs.SetInt("language_tagHSelectorValue", options.language_tagHSelectorValue);
		// The single cached language selector value is written to both language selector keys.
		FileBasedPrefs.SetInt("language_tagmenuHSelectorValue", options.language_tagHSelectorValue);
		FileBasedPrefs.SetInt("o_mouseinversionHSelectorValue", options.o_mouseinversionHSelectorValue);
		FileBasedPrefs.SetFloat("o_mousesensitivitySliderValue", options.o_mousesensitivitySliderValue);
		FileBasedPrefs.SetFloat("SFXSliderValue", options.SFXSliderValue);
		FileBasedPrefs.SetFloat("MUSICSliderValue", options.MUSICSliderValue);
	}
}
