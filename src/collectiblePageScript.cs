/*
 * A pickup page. On interaction it saves its pageID as 1, plays a page-turn sound where it stands,
 * shows a localized popup, adds to the note count and destroys itself. Start removes pages already
 * saved as collected, so each pageID can be picked up once across sessions. collectedPageScript
 * reads the same key.
 */
using GameManagement;
using UnityEngine;

public class collectiblePageScript : MonoBehaviour, ICrosshair, IInteractive
{
	public string pageID;

	public void Interact()
	{
		FileBasedPrefs.SetInt(pageID, 1);
		// PlayClipAtPoint plays through its own temporary source, so the sound outlasts the
		// Destroy below.
		AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Page Turn"), base.transform.position, 0.5f);
		LanguageFilter();
		progressManager.instance.totalNotes++;
		Object.Destroy(base.gameObject);
	}

	private void LanguageFilter()
	{
		// The saved language falls back to English when no language is stored. Unlisted names
		// reach the default case, which shows the English text.
		switch (FileBasedPrefs.GetString("language", "English"))
		{
		default:
			UtilityScript.ContextPopup("You found a collectible", "Find and view it at your apartment");
			break;
		case "English":
			UtilityScript.ContextPopup("You found a collectible", "Find and view it at your apartment");
			break;
		case "Spanish":
			UtilityScript.ContextPopup("Objeto coleccionable", "Podrás examinarlo en tu apartamento.");
			break;
		case "Portuguese":
			UtilityScript.ContextPopup("Você encontrou um item colecionável", "Ele vai estar no seu apartamento");
			break;
		case "Russian":
			UtilityScript.ContextPopup("Вы нашли коллекционную вещь", "Собирайте и храните коллекцию предметов в квартире.");
			break;
		case "French":
			UtilityScript.ContextPopup("Tu as trouvé un objet à collectionner", "Admire-le autant que tu veux dans ton appartement");
			break;
		case "Turkish":
			UtilityScript.ContextPopup("Bir koleksiyon parçası buldun", "Onu bul ve dairende incele");
			break;
		case "Simplified Chinese":
			UtilityScript.ContextPopup("你找到了一件收藏品", "你可以前往公寓查看它");
			break;
		case "Traditional Chinese":
			UtilityScript.ContextPopup("你找到收藏品了", "你可以前往公寓查看");
			break;
		case "Korean":
			UtilityScript.ContextPopup("수집품을 찾았습니다", "찾은 수집품은 아파트에서 확인하세요.");
			break;
		case "Japanese":
			UtilityScript.ContextPopup("アイテム発見！", "アパートに置いてみましょう");
			break;
		case "German":
			UtilityScript.ContextPopup("Du hast ein Sammelobjekt gefunden", "Eingesammelte Gegenstände kannst du dir später in deiner Wohnung ansehen.");
			break;
		case "Italian":
			UtilityScript.ContextPopup("Hai trovato un oggetto da collezione", "Trovalo e guardalo nel tuo appartamento.");
			break;
		case "Polish":
			UtilityScript.ContextPopup("Znajdujesz przedmiot do zebrania", "Znajdź go i obejrzyj w swoim mieszkaniu.");
			break;
		}
	}

	private void Start()
	{
		// A page already marked collected is removed at load so it cannot be picked up or counted
		// twice.
		if (FileBasedPrefs.GetInt(pageID, 0) == 1)
		{
			Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
	}
}
