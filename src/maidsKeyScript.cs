/*
 * An interactive key pickup. It plays a sound at the key's position, stores MaidsKey = 1 through
 * FileBasedPrefs, shows a localized popup describing the key, unlocks the linked hotelDoorScript
 * and destroys itself.
 */
using GameManagement;
using UnityEngine;

public class maidsKeyScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private AudioClip equipSound;

    /// <summary>
    /// The door whose locked flag this pickup clears; it must be assigned, or Interact throws
    /// before Destroy and the key stays in the scene.
    /// </summary>
    [SerializeField] private hotelDoorScript door;

    public void Interact()
    {
        // PlayClipAtPoint makes its own temporary source, so the sound keeps playing after this
        // object is destroyed.
        AudioSource.PlayClipAtPoint(equipSound, transform.position, 0.6f);
        // The flag is written before the popup and before the unlock, so the pickup is recorded
        // even if a later step throws.
        FileBasedPrefs.SetInt("MaidsKey", 1);

        // The popup is picked by exact match on the saved language name. With an unlisted language
        // no popup appears, but the door is still unlocked and the key removed.
        switch (progressManager.instance.language)
        {
            case "English":
                UtilityScript.ContextPopup("The Key", "This key says 'Stairwell' on it");
                break;

            case "Spanish":
                UtilityScript.ContextPopup("Llave", "En ella pone «Hueco de la escalera».");
                break;

            case "Portuguese":
                UtilityScript.ContextPopup("A chave", "Está escrito 'escadaria' nesta chave");
                break;

            case "Russian":
                UtilityScript.ContextPopup("Ключ", "На этом ключе написано «лестница».");
                break;

            case "French":
                UtilityScript.ContextPopup("Clé", "Il y a le mot 'escalier' inscrit sur cette clé");
                break;

            case "Turkish":
                UtilityScript.ContextPopup("Anahtar", "Bu anahtarın üzerinde 'merdiven boşluğu' yazıyor»");
                break;

            case "Simplified Chinese":
                UtilityScript.ContextPopup("钥匙", "这把钥匙上面有「楼梯井」三个小字");
                break;

            case "Traditional Chinese":
                UtilityScript.ContextPopup("鑰匙", "這把鑰匙上面寫著「樓梯間」");
                break;

            case "Korean":
                UtilityScript.ContextPopup("열쇠", "열쇠에 '계단실'이라고 적혀 있습니다.");
                break;

            case "Japanese":
                UtilityScript.ContextPopup("カギ", "『階段の吹き抜け』と書かれている");
                break;

            case "Italian":
                UtilityScript.ContextPopup("La chiave", "Su questa chiave c'è scritto 'tromba delle scale'.");
                break;

            case "German":
                UtilityScript.ContextPopup("Der Schlüssel", "Auf diesem Schlüssel steht „Treppenhaus“.");
                break;

            case "Polish":
                UtilityScript.ContextPopup("Klucz", "Klucz z napisem „klatka schodowa”.");
                break;
        }

        door.locked = false;
        Destroy(gameObject);
    }
}
