/*
 * A wall that shows a hint when interacted with and is removed by an explosion. Its removal is
 * saved under playerPrefID, so outside endless mode it stays gone on later loads.
 */
using GameManagement;
using UnityEngine;

public class iceWallScript : MonoBehaviour, ICrosshair, IExplodable, IInteractive
{
	/// <summary>
	/// Key of the saved flag; walls that share a key are all removed once any one of them is blown.
	/// </summary>
	public string playerPrefID;

	private bool hasBlown;

	private AudioSource explosionSound;

	/// <summary>
	/// Interacting never removes the wall; it only shows the localized hint, and an unlisted
	/// language shows nothing.
	/// </summary>
	public void Interact()
	{
		switch (progressManager.instance.language)
		{
		case "English":
			UtilityScript.ContextPopup("Frozen", "It's frozen solid, I'm gonna need to blow it up somehow");
			break;
		case "Spanish":
			UtilityScript.ContextPopup("Congelado", "Esto está congelado; habrá que volarlo por los aires.");
			break;
		case "Portuguese":
			UtilityScript.ContextPopup("Congelado", "Está puro gelo, vou ter que explodir de algum jeito");
			break;
		case "Russian":
			UtilityScript.ContextPopup("Замерзло", "Хорошо замерзло. Нужно чем-то подорвать.");
			break;
		case "French":
			UtilityScript.ContextPopup("Gelé", "C'est tout gelé, il va falloir faire sauter tout ça");
			break;
		case "Turkish":
			UtilityScript.ContextPopup("Donmuş", "Kaskatı donmuş, onu bir şekilde havaya uçurmam gerekecek");
			break;
		case "Simplified Chinese":
			UtilityScript.ContextPopup("冰冻", "冻得结结实实，得想办法炸开才行");
			break;
		case "Traditional Chinese":
			UtilityScript.ContextPopup("結凍", "結凍得超堅固，我需要想辦法炸掉它");
			break;
		case "Korean":
			UtilityScript.ContextPopup("얼음", "꽁꽁 얼어있습니다. 어떻게든 터뜨려야 합니다.");
			break;
		case "Japanese":
			UtilityScript.ContextPopup("凍っている", "凍ってカチカチ。何かで吹っ飛ばせないだろうか");
			break;
		case "Italian":
			UtilityScript.ContextPopup("Congelato", "È congelato, dovrò farlo esplodere in qualche modo.");
			break;
		case "German":
			UtilityScript.ContextPopup("Gefroren", "Komplett festgefroren. Ich muss es irgendwie in die Luft sprengen.");
			break;
		case "Polish":
			UtilityScript.ContextPopup("Zamrożone", "Zamarznięte na kość, muszę to jakoś wysadzić w powietrze.");
			break;
		}
	}

	public void OnExplosion()
	{
		FileBasedPrefs.SetInt(playerPrefID, 1);
		// The sound is a child of this object; detaching it first lets it keep playing after the
		// wall is destroyed below.
		explosionSound.transform.parent = null;
		explosionSound.Play();
		Object.Instantiate(Resources.Load<GameObject>("Particles/Glass Break"), base.transform.position, Quaternion.identity);
		Object.Destroy(base.gameObject);
	}

	private void Start()
	{
		explosionSound = GetComponentInChildren<AudioSource>();
		// In endless mode the saved flag is ignored, so the wall is always present.
		if (!burgerFarmManager.instance.EndlessMode)
		{
			// A saved 1 means the wall was already blown in an earlier session, so it is destroyed
			// before it can be seen.
			if (FileBasedPrefs.GetInt(playerPrefID, 0) == 1)
			{
				Object.Destroy(base.gameObject);
			}
		}
	}
}
