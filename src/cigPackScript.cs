/*
 * An equipped item whose left click shows a no-smoking popup in the current language and then has
 * the player throw the item.
 */
using GameManagement;
using UnityEngine;

public class cigPackScript : MonoBehaviour, ICrosshair, IUsable
{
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
		// The popup text is chosen by an exact match on the language name; a language that is not
		// listed shows no popup, but the throw below still happens.
		switch (progressManager.instance.language)
		{
		case "English":
			UtilityScript.ContextPopup("No Smoking", "Smoking is bad, m'kay?");
			break;
		case "Spanish":
			UtilityScript.ContextPopup("Prohibido fumar", "Fumar está mal, ¿vale?");
			break;
		case "Portuguese":
			UtilityScript.ContextPopup("Proibido fumar", "Fumar faz mal, tá?");
			break;
		case "Russian":
			UtilityScript.ContextPopup("Не курить!", "Курить вредно, понятненько?");
			break;
		case "French":
			UtilityScript.ContextPopup("Défense de fumer", "Le tabac, c'est mauvais pour la santé");
			break;
		case "Turkish":
			UtilityScript.ContextPopup("Sigara İçilmez", "Sigara içmek kötüdür, tamam mı?");
			break;
		case "Simplified Chinese":
			UtilityScript.ContextPopup("禁止吸烟", "吸烟有害健康，懂？");
			break;
		case "Traditional Chinese":
			UtilityScript.ContextPopup("禁菸", "抽菸有害健康，懂嗎？");
			break;
		case "Korean":
			UtilityScript.ContextPopup("금연", "담배는 몸에 해롭습니다.");
			break;
		case "Japanese":
			UtilityScript.ContextPopup("禁煙", "タバコは体に悪いですよ");
			break;
		case "Italian":
			UtilityScript.ContextPopup("Vietato fumare", "Fumare fa male, ok?");
			break;
		case "German":
			UtilityScript.ContextPopup("Rauchen verboten", "Hallo? Rauchen ist schlecht für die Gesundheit, ja?");
			break;
		case "Polish":
			UtilityScript.ContextPopup("Zakaz palenia", "Palenie szkodzi zdrowiu, kumasz?");
			break;
		}
		// Runs for every language, including unmatched ones, so each click while usable ends the
		// item's use.
		newPlayerInteraction.instance.ThrowFood();
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Usage is only polled while usable, which OnEquip sets and OnThrow clears.
		if (usable && Input.GetMouseButtonDown(0))
		{
			Usage();
		}
	}
}
