/*
 * Handles a door that takes the player to another scene, or shows a "locked" popup once the lock
 * is on. Interact either starts the SceneChange coroutine or, when locked, picks popup text by the
 * language string held in progressManager. SceneChange records where the player came from, shows
 * fade and loading UI, saves progress and collectible data, and starts VolFade. It then waits five
 * seconds and loads the scene chosen by the sceneToGoTo enum.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;

public class sceneChangeScriptWarehouse : MonoBehaviour, ICrosshair, IInteractive
{
	public enum Scenes
	{
		apartment,
		city,
		restaurant,
		bossvents,
		warehouse,
		oob_misc_1,
		museum
	}

	/// <summary>
	/// Set when the transition starts and never cleared here, so further interactions during the
	/// transition start no second load.
	/// </summary>
	private bool isChanging;

	public bool enableBespokeEntrance; //If true, sets the last scene to "entranceName"
	public string entranceName;
	/// <summary>
	/// Can be ticked in the Inspector, and Start also turns it on once progress says the event has
	/// happened.
	/// </summary>
	public bool lockAfterEvent;
	public Scenes sceneToGoTo;
	// Start is called before the first frame update
	void Start()
	{
		// Once rec1 equals 1, the door is locked on every later load of this scene, whatever the
		// Inspector value.
		if (progressManager.instance.rec1 == 1)
		{
			lockAfterEvent = true;
		}
	}

	public void Interact()
	{
		if (!lockAfterEvent)
		{
			if (!isChanging)
			{
				StartCoroutine(SceneChange());
				return;
			}

		}
		else
		{
			// Matching is on the exact language string; a language not listed here shows no popup
			// at all.
			switch (progressManager.instance.language)
			{
				case "English":
					UtilityScript.ContextPopup("Door Locked", "It's sealed shut!");
					break;
				case "Spanish":
					UtilityScript.ContextPopup("Puerta cerrada", "Está cerrada a cal y canto.");
					break;
				case "Portuguese":
					UtilityScript.ContextPopup("Porta trancada", "Está absolutamente trancada!");
					break;
				case "Russian":
					UtilityScript.ContextPopup("Дверь заперта", "Она закрыта наглухо!");
					break;
				case "French":
					UtilityScript.ContextPopup("Porte fermée", "Elle est fermée à clé\u00A0!");
					break;
				case "Turkish":
					UtilityScript.ContextPopup("Kapı Kilitli", "Sımsıkı kapalı!");
					break;
				case "Simplified Chinese":
					UtilityScript.ContextPopup("门已锁", "锁死了！");
					break;
				case "Traditional Chinese":
					UtilityScript.ContextPopup("上鎖的門", "這封得密不透風！");
					break;
				case "Korean":
					UtilityScript.ContextPopup("문 잠김", "꽉 잠겨 있습니다!");
					break;
				case "Japanese":
					UtilityScript.ContextPopup("カギが掛かっている", "開きそうにありません！");
					break;
				case "Italian":
					UtilityScript.ContextPopup("Porta chiusa", "È sigillata!");
					break;
				case "German":
					UtilityScript.ContextPopup("Tür verschlossen", "Fest verschlossen!");
					break;
				case "Polish":
					UtilityScript.ContextPopup("Drzwi są zamknięte", "Zamknięte na cztery spusty!");
					break;
			}
		}
	}

	#region Scene Changes
	IEnumerator SceneChange()
	{
		playerHudScript.instance.invincible = true;
		// With the bespoke entrance on but entranceName empty, lastScene keeps whatever value it
		// already had.
		if (enableBespokeEntrance)
		{
			if (entranceName.Length > 0)
			{
				progressManager.instance.lastScene = entranceName;
			}
		}
		else
		{
			progressManager.instance.lastScene = SceneManager.GetActiveScene().name;
		}
		isChanging = true;
		UtilityScript.FadeScene();
		UtilityScript.PausePlayer();
		
		UtilityScript.StartLoading();
		Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
		//SAVE PROGRESS on scene change!
		progressManager.instance.SaveData();
		collectibleManager.instance.SaveData();
		StartCoroutine(VolFade());
		// Saving and the volume fade start before this wait, so both happen while the old scene is
		// still loaded.
		yield return new WaitForSeconds(5);
		switch (sceneToGoTo)
		{
			case Scenes.apartment:
				SceneManager.LoadSceneAsync("Apartment");
				break;
			case Scenes.city:
				SceneManager.LoadSceneAsync("City");
				break;
			case Scenes.restaurant:
				SceneManager.LoadSceneAsync("BurgerFarm");
				break;
			case Scenes.bossvents:
				SceneManager.LoadSceneAsync("OOB_Boss");
				break;
			case Scenes.warehouse:
				SceneManager.LoadSceneAsync("OoB_2");
				break;
			case Scenes.oob_misc_1:
				SceneManager.LoadSceneAsync("OOB_Misc_1");
				break;
			case Scenes.museum:
				SceneManager.LoadSceneAsync("MuseumInterior");
				break;

		}
	}

	IEnumerator VolFade()
	{
		// Each pass subtracts the last frame's delta time, so a volume of 1 reaches zero after
		// roughly one second of game time.
		while (AudioListener.volume > 0)
		{
			yield return new WaitForSeconds(.01f);
			AudioListener.volume -= Time.deltaTime;
		}
	}
	#endregion
}
