/*
 * A collectible page that deletes itself at load if the save already marks it found. Otherwise,
 * when interacted with, it plays a pickup sound, flags its number on progressManager, adds its
 * material to the collection, shows a localized popup and destroys itself. Start only removes the
 * page once the save holds 1 under its key, and Interact does not write that key itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class findablePageScript : MonoBehaviour, ICrosshair, IInteractive
{
    public int pageID;

    [SerializeField]
    private Material page;

    [SerializeField]
    private AudioClip foundPageSound;

    void Start()
    {
        // The key is "page" followed by pageID, so pageID 7 reads "page7". Any stored value other
        // than 1 leaves the page in the scene.
        if(FileBasedPrefs.GetInt("page" + pageID) == 1)
        {
            Destroy(gameObject);
        }
    }

    public void Interact()
    {
        // PlayClipAtPoint plays through its own temporary object at this position, so the sound
        // keeps going after this page is destroyed at the end of Interact.
        AudioSource.PlayClipAtPoint(foundPageSound, transform.position, 0.45f);
        PageID();
        // The collection receives whatever Material is assigned to page in the inspector,
        // independent of pageID.
        GameManagement.UtilityScript.AddPage(page);

        // The popup needs an exact match on the language string. A language with no case shows no
        // popup, but the page is still flagged, added and destroyed.
        switch (progressManager.instance.language)
        {
            case "English":
                GameManagement.UtilityScript.ContextPopup("Collectibles", "A page was added to your collection");
                break;

            case "Spanish":
                GameManagement.UtilityScript.ContextPopup("Artículos coleccionables", "Se ha añadido una página a tu colección.");
                break;

            case "Portuguese":
                GameManagement.UtilityScript.ContextPopup("Colecionáveis", "Uma página foi adicionada à sua coleção");
                break;

            case "Russian":
                GameManagement.UtilityScript.ContextPopup("Коллекции", "В вашу коллекцию добавлена страница.");
                break;

            case "French":
                GameManagement.UtilityScript.ContextPopup("Objets à collectionner", "Une page a été ajoutée à ta collection");
                break;

            case "Turkish":
                GameManagement.UtilityScript.ContextPopup("Koleksiyon Ürünleri", "Koleksiyonuna bir sayfa eklendi");
                break;

            case "Simplified Chinese":
                GameManagement.UtilityScript.ContextPopup("收藏品", "收藏列表中已添加新条目");
                break;

            case "Traditional Chinese":
                GameManagement.UtilityScript.ContextPopup("收藏品", "已新增一頁至你的收藏");
                break;

            case "Korean":
                GameManagement.UtilityScript.ContextPopup("수집품", "컬렉션에 페이지가 추가되었습니다.");
                break;

            case "Japanese":
                GameManagement.UtilityScript.ContextPopup("アイテム獲得", "コレクションにページが追加されました");
                break;

            case "Italian":
                GameManagement.UtilityScript.ContextPopup("Collezionabili", "Una pagina è stata aggiunta alla tua raccolta");
                break;

            case "German":
                GameManagement.UtilityScript.ContextPopup("Sammlerstücke", "Deiner Sammlung wurde eine Seite hinzugefügt.");
                break;

            case "Polish":
                GameManagement.UtilityScript.ContextPopup("Przedmioty do zebrania", "Do twojej kolekcji dodano stronę.");
                break;
        }

        // Unity defers Destroy to the end of the frame, so every step above has already run when
        // the object goes.
        Destroy(this.gameObject);
    }

    void Update()
    {
 
    }

    /// <summary>
    /// Maps pageID 1 to 24 onto the matching pageN field of progressManager and sets it to 1, so
    /// pageID 13 sets page13. Any other pageID matches no case and sets nothing, though Interact
    /// still adds the page and destroys the object.
    /// </summary>
    private void PageID()
    {
        switch (pageID)
        {
            case 1:
                progressManager.instance.page1 = 1;
                break;

            case 2:
                progressManager.instance.page2 = 1;
                break;

            case 3:
                progressManager.instance.page3 = 1;
                break;

            case 4:
                progressManager.instance.page4 = 1;
                break;

            case 5:
                progressManager.instance.page5 = 1;
                break;

            case 6:
                progressManager.instance.page6 = 1;
                break;

            case 7:
                progressManager.instance.page7 = 1;
                break;

            case 8:
                progressManager.instance.page8 = 1;
                break;

            case 9:
                progressManager.instance.page9 = 1;
                break;

            case 10:
                progressManager.instance.page10 = 1;
                break;

            case 11:
                progressManager.instance.page11 = 1;
                break;

            case 12:
                progressManager.instance.page12 = 1;
                break;

            case 13:
                progressManager.instance.page13 = 1;
                break;

            case 14:
                progressManager.instance.page14 = 1;
                break;

            case 15:
                progressManager.instance.page15 = 1;
                break;

            case 16:
                progressManager.instance.page16 = 1;
                break;

            case 17:
                progressManager.instance.page17 = 1;
                break;

            case 18:
                progressManager.instance.page18 = 1;
                break;

            case 19:
                progressManager.instance.page19 = 1;
                break;

            case 20:
                progressManager.instance.page20 = 1;
                break;

            case 21:
                progressManager.instance.page21 = 1;
                break;

            case 22:
                progressManager.instance.page22 = 1;
                break;

            case 23:
                progressManager.instance.page23 = 1;
                break;

            case 24:
                progressManager.instance.page24 = 1;
                break;

        }
    }
}
