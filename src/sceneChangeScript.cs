using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameManagement;

/// <summary>
/// Door that saves progress, fades the screen and sound, then loads the scene set in sceneToGoTo.
/// </summary>
public class sceneChangeScript : MonoBehaviour, ICrosshair, IInteractive
{
	public enum Scenes
	{
		apartment,
		city,
		restaurant,
		bossvents,
		warehouse,
		oob_misc_1,
		museum,
		breakroom,
		sewers,
		studio,
		burgerbarn,
		incinerator,
		trophyroom
	}

	private bool isChanging;

	public bool enableBespokeEntrance; //If true, sets the last scene to "entranceName"
	public string entranceName;
	//If true, when this script is added to the scene, we run a "destroy"
	//on the object, as it's not needed.
	public bool useless;
    public Scenes sceneToGoTo;

	// Start is called before the first frame update
	void Start()
	{
		//Make this destroy its respective script unless the player has
		//beaten the game if "useless" is true.
		if (useless)
		{
			// The door stays only when "defeatcharlie" is 1. Otherwise the component removes
			// itself and the door does nothing.
			if (FileBasedPrefs.GetInt("defeatcharlie", 0) == 1)
				return;
			else
				Destroy(this);

		}
	}

	public void Interact()
	{
		//Do not allow if the player is holding a bomb.
		if (newPlayerInteraction.instance.currentItem != null)
		{
			var bomb = newPlayerInteraction.instance.currentItem.GetComponent<burgerBombScript>();
			if (bomb != null)
			{
				if (bomb.armed)
					return;

			}
		}
		// SceneChange sets isChanging before its first yield, so a second press during the fade
		// starts no second load.
		if (!isChanging)
		{
			StartCoroutine(SceneChange());

			if (progressManager.instance.workRetrieval == 1)
			{
				Destroy(GameObject.Find("Get To Work Happy(Clone)"));
			}
		}

	}

	#region Scene Changes
	IEnumerator SceneChange()
	{
		// Keeps the player invincible through the five-second transition.
		playerHudScript.instance.invTimer = 100;
		playerHudScript.instance.invincible = true;
		if (enableBespokeEntrance)
		{

			// An empty entranceName leaves lastScene as it was.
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
		StartCoroutine(VolFade());
		//Place item saving for object drop off in the apartment.
		if (SceneManager.GetActiveScene().name == "Apartment")
		{
			try
			{
				newSavableItemManagerScript.instance.SaveItems();

			}
			catch { Debug.LogError("Could not save items to savable item manager, as it's missing?"); }

		}
		// Progress is saved 3 seconds in, and the scene loads 2 seconds after that.
		yield return new WaitForSeconds(3f);
		//SAVE PROGRESS on scene change!
		progressManager.instance.SaveData();
		collectibleManager.instance.SaveData();

		yield return new WaitForSeconds(2);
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
			case Scenes.breakroom:
				SceneManager.LoadSceneAsync("Break_Room");
				break;
            case Scenes.sewers:
                SceneManager.LoadSceneAsync("Sewers");
                break;
			case Scenes.studio:
				SceneManager.LoadSceneAsync("RadioStation");
				break;
			case Scenes.burgerbarn:
				SceneManager.LoadSceneAsync("Drivethrough");
				break;
			case Scenes.incinerator:
				SceneManager.LoadSceneAsync("Keyroom");
				break;
			case Scenes.trophyroom:
				SceneManager.LoadSceneAsync("TrophyRoom");
				break;


		}
	}

	IEnumerator VolFade()
	{
		// Lowers the volume by the frame time each step. From full volume it is silent after about
		// one second.
		while (AudioListener.volume > 0)
		{
			yield return new WaitForSeconds(.01f);
			AudioListener.volume -= Time.deltaTime;
		}
	}
	#endregion

}
