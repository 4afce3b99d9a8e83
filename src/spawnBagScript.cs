/*
 * Serves as an interactable bag dispenser. Start finds the bagging system in the parents, and
 * Interact asks it to spawn a bag, or shows a localized popup when the player already holds one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class spawnBagScript : MonoBehaviour, ICrosshair, IInteractive
{
	private baggingSystemScript bs;

	public void Interact()
	{
		if (!bs.hasBag)
		{
			bs.SpawnBag();
		}

        else
        {
			// The language string must match one of these names exactly; any other value shows no
			// popup at all.
			switch (progressManager.instance.language)
			{
				case "English":
					GameManagement.UtilityScript.ContextPopup("Bagging", "You already have a bag!");
					break;

				case "Spanish": 
					GameManagement.UtilityScript.ContextPopup("Empaquetado", "Ya tienes una bolsa.");
					break;

				case "Portuguese":
					GameManagement.UtilityScript.ContextPopup("Embalagem", "Você já pegou uma embalagem!");
                    break;

				case "Russian": 
					GameManagement.UtilityScript.ContextPopup("Упаковка", "У вас уже есть пакет!");
					break;

				case "French": 
					GameManagement.UtilityScript.ContextPopup("Mettre en sac", "Tu as déjà un sac\u00A0!");
                    break;

				case "Turkish":
					GameManagement.UtilityScript.ContextPopup("Torbalıyorsun", "Zaten bir torban var!");
					break;

				case "Simplified Chinese":
					GameManagement.UtilityScript.ContextPopup("打包", "已经放了包装！");
					break;

				case "Traditional Chinese":
					GameManagement.UtilityScript.ContextPopup("打包", "你已經有一個袋子了！");
					break;

				case "Korean":
					GameManagement.UtilityScript.ContextPopup("포장", "이미 봉투가 있습니다!");
					break;

				case "Japanese":
					GameManagement.UtilityScript.ContextPopup("袋詰め", "もう袋は持っています！");
					break;

				case "Italian":
					GameManagement.UtilityScript.ContextPopup("Confezionamento", "Hai già un sacchetto!");
					break;

				case "German":
					GameManagement.UtilityScript.ContextPopup("Einpacken", "Du hast schon einen Beutel!");
					break;

				case "Polish":
					GameManagement.UtilityScript.ContextPopup("Pakowanie", "Masz już torbę!");
					break;
			}
		}
	}

	private void Start()
	{
		// Interact depends on this parent lookup, so the object must sit under a
		// baggingSystemScript.
		bs = GetComponentInParent<baggingSystemScript>();
	}
}
