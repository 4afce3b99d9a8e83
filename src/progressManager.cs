/*
 * Keeps the player's progress in one object that survives scene loads, and mirrors that progress
 * to FileBasedPrefs. Whenever a scene finishes loading (except build index 0), LoadData reads
 * every saved value back into the public fields. It also places the player, restores carried items
 * and asks the season and collectible managers to load their own data. Scenes above build index 4
 * also get a fade-in, an optional truck and a freshly chosen objective. SaveData writes the same
 * keys back, and is called on quit and by other code. Carried items cross a scene change by being
 * reparented under this persistent object in SaveInventory and handed back to the player in
 * LoadInventory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameManagement;
using KinematicCharacterController;
using Steamworks;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Other scripts reach the progress fields through the static instance, so every field here is
/// effectively global game state.
/// </summary>
public class progressManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first copy to run Awake; later copies destroy themselves, so this always points
    /// at the oldest surviving object.
    /// </summary>
    public static progressManager instance;
    /// <summary>
    /// Holding area for items carried across a scene change. SaveInventory appends to it and
    /// LoadInventory drains it back into the player's inventory and then clears it.
    /// </summary>
    [SerializeField]
    public List<GameObject> inventory;
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable ties the scene-load callback to this
	/// component being enabled, so a disabled or destroyed copy stops reacting to loads.
	/// </summary>
	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// Reads the active scene rather than the scene argument, so with additive loads the checks
	/// follow whichever scene is active. For example, build index 0 does nothing, index 3 only
	/// reloads data, and index 5 also fades in, spawns the truck and sets the objective.
	/// </summary>
	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (SceneManager.GetActiveScene().buildIndex != 0)
		{
			// currentScene must be set before LoadData, because LoadData's work-retrieval branch
			// compares against it.
			currentScene = SceneManager.GetActiveScene().name;
			LoadData();
		}
		// LoadData has already run by this point, so StartInVehicle and DecideObjective see the
		// saved inVehicle, hasWorked and language values rather than stale ones.
		if (SceneManager.GetActiveScene().buildIndex > 4)
		{
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Fade In From Black"), base.transform.position, Quaternion.identity);
			StartInVehicle();
			DecideObjective();
		}
	}

	/// <summary>
	/// Chosen by the DecideObjective switches; a value matching none of their cases leaves the
	/// objective untouched.
	/// </summary>
	public string language;

	public int month = 0;

	public int day = 0;

	public int godmode = 0;

	public string lastScene;

	public int currentDay = 0;

	public string currentScene;

	public int totalCds = 0;

	public int totalPages = 0;

	public int totalBooks = 0;

	public int totalTools = 0;

	/// <summary>
	/// Defaults to 7 when no save exists, like energy.
	/// </summary>
	public int health;

	public int energy;

	public int flashlightOn = 0;

	public int currency = 0;

	/// <summary>
	/// Used as a 0/1 flag: 1 makes StartInVehicle spawn and enter the truck. OnApplicationQuit
	/// forces it to 0 before saving.
	/// </summary>
	public int inVehicle = 0;

	public int totalAcceptableDays = 0;

	public string objectivetext;

	public string iBlakeConvo;

	public string season;

	public int spotted = 0;

	public int hasWorked = 0;

	public int woke = 0;

	public int hour = 0;

	public int minute = 0;

	/// <summary>
	/// Reset to 600 in Start when not positive, and again when work retrieval is cleared in
	/// BurgerFarm. It is not written to or read from FileBasedPrefs here.
	/// </summary>
	public float workTimer;

	/// <summary>
	/// When 1, each load outside BurgerFarm spawns the "Get To Work Happy" prefab near the player.
	/// Only loading into BurgerFarm clears it.
	/// </summary>
	public int workRetrieval = 0;

	public int rec0 = 0;

	public int rec1 = 0;

	public int rec2 = 0;

	public int rec3 = 0;

	/// <summary>
	/// page1 to page24 are saved and loaded by SavePages and LoadPages under the keys "page1" to
	/// "page24".
	/// </summary>
	public int page1 = 0;

	public int page2 = 0;

	public int page3 = 0;

	public int page4 = 0;

	public int page5 = 0;

	public int page6 = 0;

	public int page7 = 0;

	public int page8 = 0;

	public int page9 = 0;

	public int page10 = 0;

	public int page11 = 0;

	public int page12 = 0;

	public int page13 = 0;

	public int page14 = 0;

	public int page15 = 0;

	public int page16 = 0;

	public int page17 = 0;

	public int page18 = 0;

	public int page19 = 0;

	public int page20 = 0;

	public int page21 = 0;

	public int page22 = 0;

	public int page23 = 0;

	public int page24 = 0;

	public int e7Page1 = 0;

	public int e7Page2 = 0;

	public int e7Page3 = 0;

	public int e7Page4 = 0;

	public int defeatPetey = 0;

	public int defeatCharlie = 0;

	public int fireWorksHappened = 0;

	/// <summary>
	/// Built up by UpdateGameRecap and persisted under "gamerecap"; a new save starts with a fixed
	/// opening line.
	/// </summary>
	public string gameRecap;

	private KeyCode forward;

	private KeyCode backward;

	private KeyCode strafeLeft;

	private KeyCode strafeRight;

	private KeyCode jump;

	private KeyCode crouch;

	private KeyCode sprint;

	private KeyCode manual;

	private KeyCode rotate;

	private KeyCode bckpck;

	private KeybindingActions action_forward;

	private KeybindingActions action_backward;

	private KeybindingActions action_strafeLeft;

	private KeybindingActions action_strafeRight;

	private KeybindingActions action_jump;

	private KeybindingActions action_crouch;

	private KeybindingActions action_sprint;

	private KeybindingActions action_manual;

	private KeybindingActions action_rotate;

	private KeybindingActions action_bckpck;

	[SerializeField]
	public List<KeyCode> keys;

	[SerializeField]
	public List<KeybindingActions> actions;

	[SerializeField]
	public Keybindings keybindings;

	public int hasBackpack = 0;

	[SerializeField]
	public GameObject backpack;

	[SerializeField]
	public List<GameObject> backpackContents;

	public int totalDays = 0;

	public int totalSteps = 0;

	public int totalIncome = 0;

	public int totalSpent = 0;

	public int sandwichesMade = 0;

	public int correctOrders = 0;

	public int wrongOrders = 0;

	public int totalBagged = 0;

	public int totalNotes = 0;

	public int totalCassettes = 0;

	public int totalAI = 0;

	public int slasherbux = 0;

	public int mulecoin = 0;

	public int mastcoin = 0;

	public int shipcoin = 0;

	public int pudpot = 0;

	public int safetynet = 0;

	public int slakeum = 0;

	public int dariaz = 0;

	public int obscura = 0;

	public int paragon = 0;

	public int twomoon = 0;

	public string notes;

	public int tokens = 0;

	/// <summary>
	/// Stays false when the Steamworks call in Start throws.
	/// </summary>
	public bool onDeck = false;

	/// <summary>
	/// DontDestroyOnLoad keeps this object and its children alive across scene loads. This is what
	/// lets the fields, and items parented here by SaveInventory, survive a scene change.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			// The duplicate goes away so that the first instance's in-memory progress is never
			// replaced by a fresh copy's defaults.
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	/// <summary>
	/// SteamUtils throws when the Steam API is not initialized; the catch lets the game run without
	/// Steam, leaving onDeck false.
	/// </summary>
	private void Start() {
		//Check if the game is/was running on a steam deck
		try
		{
			onDeck = SteamUtils.IsSteamRunningOnSteamDeck();
		}
		catch
		{
			Debug.Log("Could not find steamworks API, skipping...");
		}
		Debug.Log("Running on steam deck: " + onDeck.ToString());
		currentScene = SceneManager.GetActiveScene().name;
		// A fresh object has workTimer 0, so this gives it the 600 starting value. A positive
		// value set in the Inspector is kept.
		if (workTimer <= 0f)
		{
			workTimer = 600f;
		}
		// Runs once, because Start runs only on the surviving singleton. The backup therefore
		// captures the save as it was when the game started.
		SaveBackup();
	}

	/// <summary>
	/// Copies the current save, as JSON from FileBasedPrefs, into Backup/savebackup.txt,
	/// overwriting any earlier backup.
	/// </summary>
	public void SaveBackup()
	{
		if (!File.Exists(Application.persistentDataPath + "/Backup"))
		{
			// CreateDirectory does nothing when the folder already exists, so repeated calls are
			// harmless.
			Directory.CreateDirectory(Application.persistentDataPath + "/Backup");
		}
		// The backup is only written when saveData.txt has content, so an empty save file never
		// overwrites an existing backup.
		if (new FileInfo(Application.persistentDataPath + "/saveData.txt").Length > 0)
		{
			string saveJson = FileBasedPrefs.GetSaveFileAsJson();
			File.WriteAllText(Application.persistentDataPath + "/Backup/savebackup.txt", saveJson);
		}
	}

	/// <summary>
	/// Each key has a default that defines the new-game state, for example lastScene "Dream",
	/// objective "FREE TIME" and health 7. Key strings are case-sensitive and must match SaveData
	/// exactly ("ttldys", "CurrentDay", "Woke"), or a value silently falls back to its default.
	/// </summary>
	public void LoadData()
	{
		tokens = FileBasedPrefs.GetInt("tokens", 0);
		language = FileBasedPrefs.GetString("language", "English");
		totalDays = FileBasedPrefs.GetInt("ttldys", 0);
		totalSpent = FileBasedPrefs.GetInt("ttlspent", 0);
		sandwichesMade = FileBasedPrefs.GetInt("ttlsandwich", 0);
		correctOrders = FileBasedPrefs.GetInt("ttlcorrect", 0);
		wrongOrders = FileBasedPrefs.GetInt("ttlwrong", 0);
		totalBagged = FileBasedPrefs.GetInt("ttlbagged", 0);
		totalNotes = FileBasedPrefs.GetInt("ttlnote", 0);
		totalCassettes = FileBasedPrefs.GetInt("ttlcass", 0);
		totalAI = FileBasedPrefs.GetInt("ttlai", 0);
		lastScene = FileBasedPrefs.GetString("lastScene", "Dream");
		objectivetext = FileBasedPrefs.GetString("objectivetext", "FREE TIME");
		currentDay = FileBasedPrefs.GetInt("CurrentDay", 0);
		totalCds = FileBasedPrefs.GetInt("TotalCds", 0);
		totalPages = FileBasedPrefs.GetInt("TotalPages", 0);
		totalBooks = FileBasedPrefs.GetInt("TotalBooks", 0);
		totalTools = FileBasedPrefs.GetInt("TotalTools", 0);
		currency = FileBasedPrefs.GetInt("Currency", 0);
		spotted = FileBasedPrefs.GetInt("Spotted", 0);
		hasWorked = FileBasedPrefs.GetInt("HasWorked", 0);
		hour = FileBasedPrefs.GetInt("Hour", 0);
		minute = FileBasedPrefs.GetInt("Minute", 0);
		health = FileBasedPrefs.GetInt("Health", 7);
		energy = FileBasedPrefs.GetInt("Energy", 7);
		flashlightOn = FileBasedPrefs.GetInt("FlashlightOn", 0);
		rec0 = FileBasedPrefs.GetInt("rec0", 0);
		rec1 = FileBasedPrefs.GetInt("rec1", 0);
		rec2 = FileBasedPrefs.GetInt("rec2", 0);
		rec3 = FileBasedPrefs.GetInt("rec3", 0);
		totalAcceptableDays = FileBasedPrefs.GetInt("acceptabledays", 0);
		inVehicle = FileBasedPrefs.GetInt("inVehicle", 0);
		defeatPetey = FileBasedPrefs.GetInt("defeatpetey", 0);
		defeatCharlie = FileBasedPrefs.GetInt("defeatcharlie", 0);
		fireWorksHappened = FileBasedPrefs.GetInt("fireworkshappened", 0);
		woke = FileBasedPrefs.GetInt("Woke", 0);
		iBlakeConvo = FileBasedPrefs.GetString("iblake", "bombdrop");
		gameRecap = FileBasedPrefs.GetString("gamerecap", "Your adventure is just beginning!");
		hasBackpack = FileBasedPrefs.GetInt("hasbackpack", 0);
		workRetrieval = FileBasedPrefs.GetInt("workRetrieval", 0);
		// In BurgerFarm the flag is cleared, the timer restarted at 600 and the evil-farm effect
		// turned off. Anywhere else the prefab is spawned and the flag stays 1, so it spawns again
		// on every later load until the player reaches BurgerFarm.
		if (workRetrieval == 1)
		{
			if (currentScene == "BurgerFarm")
			{
				postProcessingControlScript.instance.ToggleEvilFarm(on: false);
				workRetrieval = 0;
				workTimer = 600f;
			}
			else
			{
				UnityEngine.Object.Instantiate(Resources.Load<GameObject>("AI/Get To Work Happy"), spawnpos(), Quaternion.identity);
			}
		}
		// The season and collectible managers load their own data from the same store. Their
		// instances must already exist in the scene for these calls to succeed.
		LoadPages();
		seasonManager.instance.LoadData();
		collectibleManager.instance.LoadData();
		// Spawn placement is keyed on the saved lastScene and only happens in scenes above build
		// index 4.
		if (SceneManager.GetActiveScene().buildIndex > 4)
		{
			SetSpawnPoint(lastScene);
		}
		// Runs after placement and before the HUD and stats reads below.
		LoadInventory();

		// A missing pause controller is skipped by the null-conditional call; the default
		// visibility is 1.
		float hudVisibility = FileBasedPrefs.GetFloat("hud_visibility", 1f);
		pauseControllerScript.instance?.ChangeHudVisibility(hudVisibility);
		totalSteps = FileBasedPrefs.GetInt("stats_totalsteps", 0);
		totalIncome = FileBasedPrefs.GetInt("stats_income", 0);
		notes = FileBasedPrefs.GetString("notes", "");
	}

	/// <summary>
	/// Each case finds "Main Character" and a named marker, then teleports the
	/// KinematicCharacterMotor to the marker's position and rotation. The true argument bypasses
	/// the motor's interpolation so the jump is not smoothed. Some names share a marker: "Flashback
	/// Surgery" uses the sewer point, and "Surgery", "" and any unknown name use the bed point.
	/// </summary>
	private void SetSpawnPoint(string last)
	{
		try
		{
			switch (last)
			{
				default:
					// The default case handles names that aren't listed, including the "Dream"
					// default from LoadData, and sends them to the bed.
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Bed Spawn Point").transform.position, GameObject.Find("Bed Spawn Point").transform.rotation, true);
					break;
				case "":
				case "Dream Scene":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Bed Spawn Point").transform.position, GameObject.Find("Bed Spawn Point").transform.rotation, true);
					break;
				case "Apartment":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Apartment Spawn Point").transform.position, GameObject.Find("Apartment Spawn Point").transform.rotation, true);
					break;
				case "Apartment Back":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Apartment Back Spawn Point").transform.position, GameObject.Find("Apartment Back Spawn Point").transform.rotation, true);
					break;
				case "MuseumInterior":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Museum Spawn Point").transform.position, GameObject.Find("Museum Spawn Point").transform.rotation, true);
					break;
				case "City":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("City Spawn Point").transform.position, GameObject.Find("City Spawn Point").transform.rotation, true);
					break;
				case "Sewers":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Sewer Spawn Point").transform.position, GameObject.Find("Sewer Spawn Point").transform.rotation, true);
					break;
				case "Flashback Surgery":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Sewer Spawn Point").transform.position, GameObject.Find("Sewer Spawn Point").transform.rotation, true);
					break;
				case "BurgerFarm":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Restaurant Spawn Point").transform.position, GameObject.Find("Restaurant Spawn Point").transform.rotation, true);
					break;
				case "Zoo":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Zoo Spawn Point").transform.position, GameObject.Find("Zoo Spawn Point").transform.rotation, true);
					break;
				case "OOB_Boss":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Boss Vent Spawn Point").transform.position, GameObject.Find("Boss Vent Spawn Point").transform.rotation, true);
					break;
				case "OOB_Misc_1":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("OOB_Misc_1 Spawn Point").transform.position, GameObject.Find("OOB_Misc_1 Spawn Point").transform.rotation, true);
					break;
				case "OoB_2":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("OoB_2 Spawn Point").transform.position, GameObject.Find("OoB_2 Spawn Point").transform.rotation, true);
					break;
				case "Surgery":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Bed Spawn Point").transform.position, GameObject.Find("Bed Spawn Point").transform.rotation, true);
					break;
				case "OoB_3":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("OoB_3 Spawn Point").transform.position, GameObject.Find("OoB_3 Spawn Point").transform.rotation, true);
					break;
				case "Break_Room":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Break_Room Spawn Point").transform.position, GameObject.Find("Break_Room Spawn Point").transform.rotation, true);
					break;
				case "Burger Barn":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Burger Barn Spawn Point").transform.position, GameObject.Find("Burger Barn Spawn Point").transform.rotation, true);
					break;
				case "ParkingGarage":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Parking Garage Spawn Point").transform.position, GameObject.Find("Parking Garage Spawn Point").transform.rotation, true);
					break;
				case "Studio":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Studio Spawn Point").transform.position, GameObject.Find("Studio Spawn Point").transform.rotation, true);
					break;
				case "KeyRoom":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Keyroom Spawn Point").transform.position, GameObject.Find("Keyroom Spawn Point").transform.rotation, true);
					break;
				case "Hotel":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Hotel Spawn Point").transform.position, GameObject.Find("Hotel Spawn Point").transform.rotation, true);
					break;
				case "TrophyRoom":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Trophy Room Spawn Point").transform.position, GameObject.Find("Trophy Room Spawn Point").transform.rotation, true);
					break;
				case "Toes Room":
					GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(GameObject.Find("Toes Room Spawn Point").transform.position, GameObject.Find("Toes Room Spawn Point").transform.rotation, true);
					break;
			}
		}
		catch
		{
			Debug.Log("Couldn't properly place player, resorting to default position...");
		}
	}

	/// <summary>
	/// Spawns the truck at the player's current position; if inVehicle is anything other than 1,
	/// the player starts on foot.
	/// </summary>
	public void StartInVehicle()
	{
		if (inVehicle == 1)
		{
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Vehicles/T100 Player Truck"), GameObject.Find("Main Character").transform.position, Quaternion.identity);
			StartCoroutine(EnterVehicleDelay());
		}
	}

	/// <summary>
	/// The end-of-frame wait lets the newly instantiated truck initialize before Interact is called
	/// on whatever newVehicleScript.instance refers to.
	/// </summary>
	private IEnumerator EnterVehicleDelay()
	{
		yield return new WaitForEndOfFrame();
		newVehicleScript.instance.Interact();
	}

	private void LoadInventory()
	{
		// This makes carriedItems the same object as inventory, not a copy, so the Clear at the end
		// empties both.
		List<GameObject> carriedItems = inventory;
		// Nothing happens when no items were carried over, including the first scene of a session.
		if (carriedItems.Count > 0)
		{
			GameObject equipPosition = GameObject.Find("Equip Position");
			playerHudScript playerHud = GameObject.Find("Player HUD").GetComponent<playerHudScript>();
			List<GameObject> playerInventory = GameObject.Find("Camera").GetComponent<newPlayerInteraction>().inventory;
			foreach (GameObject item in carriedItems)
			{
				// Each item goes under the equip position's parent at its position. The temporary
				// persistence component is removed so the item belongs to the new scene, it is
				// added to the player's own list, and it is hidden until equipped.
				item.transform.parent = equipPosition.transform.parent;
				item.transform.position = equipPosition.transform.position;
				UnityEngine.Object.Destroy(item.GetComponent<dontDestroyOnLoadTemp>());
				playerInventory.Add(item);
				item.transform.rotation = Quaternion.identity;
				item.SetActive(false);
			}
			// FindGameObjectsWithTag returns only active objects, and the carried items were
			// deactivated above. So only scene-placed copies whose names match a carried item are
			// destroyed; the carried items themselves survive.
			GameObject[] equippables = GameObject.FindGameObjectsWithTag("Equippable");
			foreach (GameObject equippable in equippables)
			{
				for (int j = 0; j < inventory.Count; j++)
				{
					if (equippable.transform.name == inventory[j].transform.name)
					{
						UnityEngine.Object.Destroy(equippable.transform.gameObject);
					}
				}
			}
			// The HUD gets one AddInventory call per carried item; with two items it is called
			// twice. This must happen before the Clear below, since the count comes from the same
			// list.
			for (int k = 0; k < inventory.Count; k++)
			{
				playerHud.AddInventory();
			}
			inventory.Clear();
		}
	}

	/// <summary>
	/// Writes the same keys LoadData reads, then the pages, the season manager (if present) and the
	/// collectible manager.
	/// </summary>
	public void SaveData()
	{
		FileBasedPrefs.SetInt("tokens", tokens);
		FileBasedPrefs.SetString("language", language);
		FileBasedPrefs.SetInt("ttldys", totalDays);
		FileBasedPrefs.SetInt("ttlspent", totalSpent);
		FileBasedPrefs.SetInt("ttlsandwich", sandwichesMade);
		FileBasedPrefs.SetInt("ttlcorrect", correctOrders);
		FileBasedPrefs.SetInt("ttlwrong", wrongOrders);
		FileBasedPrefs.SetInt("ttlbagged", totalBagged);
		FileBasedPrefs.SetInt("ttlnote", totalNotes);
		FileBasedPrefs.SetInt("ttlcass", totalCassettes);
		FileBasedPrefs.SetInt("ttlai", totalAI);
		FileBasedPrefs.SetString("lastScene", lastScene);
		FileBasedPrefs.SetString("objectivetext", objectivetext);
		FileBasedPrefs.SetInt("CurrentDay", currentDay);
		FileBasedPrefs.SetInt("TotalCds", totalCds);
		FileBasedPrefs.SetInt("TotalPages", totalPages);
		FileBasedPrefs.SetInt("TotalBooks", totalBooks);
		FileBasedPrefs.SetInt("TotalTools", totalTools);
		FileBasedPrefs.SetInt("Currency", currency);
		FileBasedPrefs.SetInt("Spotted", spotted);
		FileBasedPrefs.SetInt("HasWorked", hasWorked);
		FileBasedPrefs.SetInt("Hour", hour);
		FileBasedPrefs.SetInt("Minute", minute);
		FileBasedPrefs.SetInt("Energy", energy);
		FileBasedPrefs.SetInt("Health", health);
		FileBasedPrefs.SetInt("FlashlightOn", flashlightOn);
		FileBasedPrefs.SetInt("rec0", rec0);
		FileBasedPrefs.SetInt("rec1", rec1);
		FileBasedPrefs.SetInt("rec2", rec2);
		FileBasedPrefs.SetInt("rec3", rec3);
		FileBasedPrefs.SetInt("acceptabledays", totalAcceptableDays);
		FileBasedPrefs.SetInt("inVehicle", inVehicle);
		FileBasedPrefs.SetInt("defeatpetey", defeatPetey);
		FileBasedPrefs.SetInt("defeatcharlie", defeatCharlie);
		FileBasedPrefs.SetInt("fireworkshappened", fireWorksHappened);
		FileBasedPrefs.SetInt("Woke", woke);
		FileBasedPrefs.SetString("iblake", iBlakeConvo);
		FileBasedPrefs.SetString("gamerecap", gameRecap);
		FileBasedPrefs.SetInt("hasbackpack", hasBackpack);
		FileBasedPrefs.SetInt("workRetrieval", workRetrieval);
		SavePages();
		if (seasonManager.instance != null)
		{
			seasonManager.instance.SaveData();
		}
		collectibleManager.instance.SaveData();
		// While a demonicHappyAI instance exists, the inventory, step and income stats, notes and
		// the hint quip time are not saved. Their previously stored values remain.
		if (demonicHappyAI.instance == null)
		{
			SaveInventory();
			FileBasedPrefs.SetInt("stats_totalsteps", totalSteps);
			FileBasedPrefs.SetInt("stats_income", totalIncome);
			FileBasedPrefs.SetString("notes", notes);

			// A missing V.I.C. hint manager is logged as an error, and the rest of the save still
			// stands.
			try
            {
				vicHintManagerScript.instance.SetQuipTime();
            }
			catch
            {
				Debug.LogError("Could not find V.I.C. Hint Manager, disregarding...");
            }
		}
	}

	/// <summary>
	/// Menu scenes are skipped. Elsewhere each item in the player's interaction inventory is
	/// appended here and parented under this persistent object so it survives the unload. Items are
	/// not removed from the player's list, and this list is only emptied by LoadInventory.
	/// </summary>
	public void SaveInventory()
	{
		string name = SceneManager.GetActiveScene().name;
		if (name != "Main Menu" && name != "Language Select Screen")
		{
			try
			{
				foreach (GameObject item in GameObject.Find("Camera").GetComponent<newPlayerInteraction>().inventory)
				{
					inventory.Add(item);
					item.transform.parent = base.transform;
				}
			}
			catch
			{
				Debug.Log("Hey dumbass, your inventory system stopped working!");
			}
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Picks a random point near the player and snaps it to the nearest NavMesh position in area
	/// mask 1. Random.Range with ints excludes the upper bound, giving 10 to 14. An
	/// insideUnitSphere offset scaled by 12, for example, lands up to 12 units away, and the search
	/// radius is another independent 10 to 14. The success result of SamplePosition is ignored.
	/// </summary>
	private Vector3 spawnpos()
	{
		GameObject gameObject = GameObject.Find("Main Character");
		NavMesh.SamplePosition(UnityEngine.Random.insideUnitSphere * (float)UnityEngine.Random.Range(10, 15) + gameObject.transform.position, out var hit, UnityEngine.Random.Range(10, 15), 1);
		return hit.position;
	}

	/// <summary>
	/// Appends on a new line or replaces the recap outright. For example, a recap of "A" followed
	/// by adding "B" becomes "A\nB", while replacing with "B" gives just "B".
	/// </summary>
	public void UpdateGameRecap(string recap, bool addOnToCurrent)
	{
		if (addOnToCurrent)
		{
			gameRecap = gameRecap + "\n" + recap;
		}
		else
		{
			gameRecap = "";
			gameRecap = recap;
		}
	}

	private void OnApplicationQuit()
	{
		// Outside endless mode the current scene becomes lastScene, so the next session's
		// SetSpawnPoint places the player by this scene's name.
		if (FileBasedPrefs.GetInt("EndlessMode", 0) == 0)
		{
			lastScene = SceneManager.GetActiveScene().name;
		}
		// Cleared before saving so a restarted game never begins inside the truck.
		inVehicle = 0;
		SaveData();
	}

	public void SavePages()
	{
		FileBasedPrefs.SetInt("page1", page1);
		FileBasedPrefs.SetInt("page2", page2);
		FileBasedPrefs.SetInt("page3", page3);
		FileBasedPrefs.SetInt("page4", page4);
		FileBasedPrefs.SetInt("page5", page5);
		FileBasedPrefs.SetInt("page6", page6);
		FileBasedPrefs.SetInt("page7", page7);
		FileBasedPrefs.SetInt("page8", page8);
		FileBasedPrefs.SetInt("page9", page9);
		FileBasedPrefs.SetInt("page10", page10);
		FileBasedPrefs.SetInt("page11", page11);
		FileBasedPrefs.SetInt("page12", page12);
		FileBasedPrefs.SetInt("page13", page13);
		FileBasedPrefs.SetInt("page14", page14);
		FileBasedPrefs.SetInt("page15", page15);
		FileBasedPrefs.SetInt("page16", page16);
		FileBasedPrefs.SetInt("page17", page17);
		FileBasedPrefs.SetInt("page18", page18);
		FileBasedPrefs.SetInt("page19", page19);
		FileBasedPrefs.SetInt("page20", page20);
		FileBasedPrefs.SetInt("page21", page21);
		FileBasedPrefs.SetInt("page22", page22);
		FileBasedPrefs.SetInt("page23", page23);
		FileBasedPrefs.SetInt("page24", page24);
	}

	public void LoadPages()
	{
		page1 = FileBasedPrefs.GetInt("page1", 0);
		page2 = FileBasedPrefs.GetInt("page2", 0);
		page3 = FileBasedPrefs.GetInt("page3", 0);
		page4 = FileBasedPrefs.GetInt("page4", 0);
		page5 = FileBasedPrefs.GetInt("page5", 0);
		page6 = FileBasedPrefs.GetInt("page6", 0);
		page7 = FileBasedPrefs.GetInt("page7", 0);
		page8 = FileBasedPrefs.GetInt("page8", 0);
		page9 = FileBasedPrefs.GetInt("page9", 0);
		page10 = FileBasedPrefs.GetInt("page10", 0);
		page11 = FileBasedPrefs.GetInt("page11", 0);
		page12 = FileBasedPrefs.GetInt("page12", 0);
		page13 = FileBasedPrefs.GetInt("page13", 0);
		page14 = FileBasedPrefs.GetInt("page14", 0);
		page15 = FileBasedPrefs.GetInt("page15", 0);
		page16 = FileBasedPrefs.GetInt("page16", 0);
		page17 = FileBasedPrefs.GetInt("page17", 0);
		page18 = FileBasedPrefs.GetInt("page18", 0);
		page19 = FileBasedPrefs.GetInt("page19", 0);
		page20 = FileBasedPrefs.GetInt("page20", 0);
		page21 = FileBasedPrefs.GetInt("page21", 0);
		page22 = FileBasedPrefs.GetInt("page22", 0);
		page23 = FileBasedPrefs.GetInt("page23", 0);
		page24 = FileBasedPrefs.GetInt("page24", 0);
	}
    /// <summary>
    /// Picks the objective text for the saved language. After work it is "go home", or "go to
    /// sleep" when already in the Apartment, sent through UtilityScript.AssignObjective. Otherwise
    /// it is "go to work" through playerHudScript.SetObjective. A language matching no case assigns
    /// nothing.
    /// </summary>
    public void DecideObjective()
    {
		string name = SceneManager.GetActiveScene().name;
		// hasWorked is loaded from the save, so this branch holds for any load after a completed
		// shift until another script resets the flag.
		if (hasWorked == 1)
		{
			if (name != "Apartment")
			{
				switch (language)
				{
				case "English":
					UtilityScript.AssignObjective("GO HOME");
					break;
				case "Spanish":
					UtilityScript.AssignObjective("Vete a casa");
					break;
				case "Portuguese":
					UtilityScript.AssignObjective("Vá para casa");
					break;
				case "Russian":
					UtilityScript.AssignObjective("Идите домой");
					break;
				case "French":
					UtilityScript.AssignObjective("Rentrer à la maison");
					break;
				case "Turkish":
					UtilityScript.AssignObjective("Eve git");
					break;
				case "Simplified Chinese":
					UtilityScript.AssignObjective("回家");
					break;
				case "Traditional Chinese":
					UtilityScript.AssignObjective("回家");
					break;
				case "Korean":
					UtilityScript.AssignObjective("집에 가기");
					break;
				case "Japanese":
					UtilityScript.AssignObjective("アパートに帰ろう");
					break;
				case "German":
					UtilityScript.AssignObjective("Geh nach Hause");
					break;
				case "Italian":
					UtilityScript.AssignObjective("Vai a casa");
					break;
				case "Polish":
					UtilityScript.AssignObjective("Idź do domu");
					break;
				}
			}
			else
			{
				switch (language)
				{
				case "English":
					UtilityScript.AssignObjective("GO TO SLEEP");
					break;
				case "Spanish":
					UtilityScript.AssignObjective("Vete a dormir");
					break;
				case "Portuguese":
					UtilityScript.AssignObjective("Vá dormir");
					break;
				case "Russian":
					UtilityScript.AssignObjective("Ложитесь спать");
					break;
				case "French":
					UtilityScript.AssignObjective("Aller dormir");
					break;
				case "Turkish":
					UtilityScript.AssignObjective("Uyu");
					break;
				case "Simplified Chinese":
					UtilityScript.AssignObjective("睡觉");
					break;
				case "Traditional Chinese":
					UtilityScript.AssignObjective("睡覺");
					break;
				case "Korean":
					UtilityScript.AssignObjective("잠자기");
					break;
				case "Japanese":
					UtilityScript.AssignObjective("寝る");
					break;
				case "German":
					UtilityScript.AssignObjective("Leg dich schlafen");
					break;
				case "Italian":
					UtilityScript.AssignObjective("Vai a dormire");
					break;
				case "Polish":
					UtilityScript.AssignObjective("Idź spać");
					break;
				}
			}
		}
		else if (name == "BurgerFarm")
		{
			// During a shift the objective is "FINISH YOUR SHIFT" whatever the language, and the
			// language switch is skipped by the return.
			if (burgerFarmManager.instance.isOnTheClock)
			{
				UtilityScript.AssignObjective("FINISH YOUR SHIFT");
				return;
			}
			switch (instance.language)
			{
			case "English":
				playerHudScript.instance.SetObjective("GO TO WORK");
				break;
			case "Spanish":
				playerHudScript.instance.SetObjective("Ve a trabajar");
				break;
			case "Portuguese":
				playerHudScript.instance.SetObjective("Vá trabalhar");
				break;
			case "Russian":
				playerHudScript.instance.SetObjective("Идите на работу");
				break;
			case "French":
				playerHudScript.instance.SetObjective("Aller au travail");
				break;
			case "Turkish":
				playerHudScript.instance.SetObjective("İşe git");
				break;
			case "Simplified Chinese":
				playerHudScript.instance.SetObjective("前去工作");
				break;
			case "Traditional Chinese":
				playerHudScript.instance.SetObjective("去上班");
				break;
			case "Korean":
				playerHudScript.instance.SetObjective("출근하기");
				break;
			case "Japanese":
				playerHudScript.instance.SetObjective("仕事に向かおう");
				break;
			case "German":
				playerHudScript.instance.SetObjective("Geh zur Arbeit.");
				break;
			case "Italian":
				playerHudScript.instance.SetObjective("Vai a lavorare");
				break;
			case "Polish":
				playerHudScript.instance.SetObjective("Idź do pracy");
				break;
			}
		}
		else
		{
			// This is the same text as the BurgerFarm branch; scenes other than BurgerFarm simply
			// never have an on-the-clock check.
			switch (instance.language)
			{
			case "English":
				playerHudScript.instance.SetObjective("GO TO WORK");
				break;
			case "Spanish":
				playerHudScript.instance.SetObjective("Ve a trabajar");
				break;
			case "Portuguese":
				playerHudScript.instance.SetObjective("Vá trabalhar");
				break;
			case "Russian":
				playerHudScript.instance.SetObjective("Идите на работу");
				break;
			case "French":
				playerHudScript.instance.SetObjective("Aller au travail");
				break;
			case "Turkish":
				playerHudScript.instance.SetObjective("İşe git");
				break;
			case "Simplified Chinese":
				playerHudScript.instance.SetObjective("前去工作");
				break;
			case "Traditional Chinese":
				playerHudScript.instance.SetObjective("去上班");
				break;
			case "Korean":
				playerHudScript.instance.SetObjective("출근하기");
				break;
			case "Japanese":
				playerHudScript.instance.SetObjective("仕事に向かおう");
				break;
			case "German":
				playerHudScript.instance.SetObjective("Geh zur Arbeit.");
				break;
			case "Italian":
				playerHudScript.instance.SetObjective("Vai a lavorare");
				break;
			case "Polish":
				playerHudScript.instance.SetObjective("Idź do pracy");
				break;
			}
		}
	}
}
