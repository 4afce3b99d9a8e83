/*
 * Acts as the blender at the malt station. It accepts ice cream by collision, and on interaction
 * pours blended contents into the cup on the assembly plate. All of its state lives in the
 * maltStationScript and maltAssemblyScript singletons, which other scripts also read and change.
 * Loading sets hasIceCream, the blender button starts blending, and a later interaction here
 * empties the blender and fills the cup. When a step is out of order, the player instead sees a
 * localized popup explaining what to do first.
 */
using UnityEngine;

public class blenderScript : MonoBehaviour,ICrosshair,IInteractive
{
    [SerializeField]private AudioSource iceCreamLoadSound;
    [SerializeField]private AudioSource iceCreamPourSound;
    private void OnCollisionEnter(Collision other)
    {
        // Matches the ice cream object both as placed in the scene and as spawned at runtime,
        // which Unity names with a "(Clone)" suffix.
        if (other.transform.name == "Ice Cream"||other.transform.name =="Ice Cream(Clone)")
        {
            // Ice cream that collides while the blender is already loaded is left in the world
            // rather than consumed.
            if (!maltStationScript.instance.hasIceCream)
            {
                iceCreamLoadSound.Play();
                // Setting this flag makes the blender button able to start blending, and showing
                // blenderLiq makes the load visible.
                maltStationScript.instance.hasIceCream = true;
                maltStationScript.instance.blenderLiq.SetActive(true);
                // Destroying the collided object keeps one scoop from loading twice.
                Destroy(other.transform.gameObject);
            }
        }
    }

    public void Interact()
    {
        // Pouring needs a finished blend; each failed condition below shows its own popup instead.
        if(maltStationScript.instance.hasBlendedContents)
        {
            if (maltAssemblyScript.instance.hasPlate)
            {
                // A cup that already has volume blocks the pour, so one blend fills at most one
                // cup.
                if (!maltAssemblyScript.instance.currentPlate.GetComponent<maltCupScript>().hasVolume)
                {
                    // Pouring hides the blender liquid, marks the cup as filled and shows its
                    // volume. It then clears both station flags so that new ice cream can be
                    // loaded and the cycle can start again.
                    maltStationScript.instance.blenderLiq.SetActive(false);
                    maltAssemblyScript.instance.currentPlate.GetComponent<maltCupScript>().hasVolume = true;
                    maltAssemblyScript.instance.currentPlate.GetComponent<maltCupScript>().volume.SetActive(true);
                    maltStationScript.instance.hasIceCream = false;
                    maltStationScript.instance.hasBlendedContents = false;
                    iceCreamPourSound.Play();
                }
                else
                {
                    // Reached when the plate's cup is already filled; the popup text is chosen by
                    // the language string, and a language matching no case shows nothing.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            GameManagement.UtilityScript.ContextPopup("Malt Station", "You already have a malt! Finish your current one first");
                            break;
                        case "Spanish":
                            GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Ya tienes un batido. Acábate ese primero.");
                            break;
                        case "Portuguese":
                            GameManagement.UtilityScript.ContextPopup("Estação do milk - shake", "Você já tem um milk-shake! Primeiro, termine o que você já tem");;
                            break;
                        case "Russian":
                            GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "У вас уже есть солод! Сначала расходуйте имеющийся.");
                            break;
                        case "French":
                            GameManagement.UtilityScript.ContextPopup("Machine à milk - shake", "Tu as déjà un milk-shake. Termine-le d\'abord");
                            break;
                        case "Turkish":
                            GameManagement.UtilityScript.ContextPopup("Süt İstasyonu", "Hala sütün var! Elindekini bitir önce");
                            break;
                        case "Simplified Chinese":
                            GameManagement.UtilityScript.ContextPopup("奶昔站", "你已经拿到一份麦芽了！先完成手上那份订单吧");
                            break;
                        case "Traditional Chinese":
                            GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "你已經有一份麥芽酒了！先完成目前這一份");
                            break;
                        case "Korean":
                            GameManagement.UtilityScript.ContextPopup("밀크셰이크 조리대", "이미 밀크셰이크가 있습니다! 우선 현재 밀크셰이크를 완성하세요.");
                            break;
                        case "Japanese":
                            GameManagement.UtilityScript.ContextPopup("ミルクステーション", "完成したミルクシェイクをもう持っています！");
                            break;
                        case "German":
                            GameManagement.UtilityScript.ContextPopup("Malzstation", "Du hast bereits einen Malzmix! Trink ihn zuerst leer");
                            break;
                        case "Italian":
                            GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Hai già un frappè! Finisci prima quello attuale");
                            break;
                        case "Polish":
                            GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Masz już mleko! Najpierw przygotuj pierwszy koktajl");
                            break;
                    }
                }
            }else
            {
                // Reached when a blend is ready but no plate is placed on the assembly.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Malt Station", "You need to place a cup before you empty the blender!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Necesitas un vaso para poder vaciar el contenido de la batidora.");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Estação do milk - shake", "Você deve colocar um copo antes de esvaziar o liquidificador!");;
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "Прежде чем опорожнить блендер, поставьте чашку!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Machine à milk - shake", "Il faut placer une tasse avant de vider le mixeur");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Süt İstasyonu", "Blenderı boşaltmadan önce bir bardak koymalısın!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("奶昔站", "在清空搅拌机之前必须先放置一个杯子！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "從搖搖杯將飲料倒出來之前，你必須先放一個杯子！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("밀크셰이크 조리대", "믹서기를 비우기 전에 우선 컵을 놓아야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("ミルクステーション", "ブレンザーを空にする前にコップを設置してください");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Malzstation", "Du musst einen Becher hier hinstellen, bevor du den Mixer leerst!");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Devi posizionare una tazza prima di svuotare il frullatore!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Zanim opróżnisz blender, musisz umieścić w nim kubek!");
                        break;
                }
            }
        }else
        {
            // Reached when nothing has been blended yet, whether or not ice cream is loaded.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Malt Station", "You need to blend up ice cream first");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Primero tienes que batir el helado.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Estação do milk - shake", "Primeiro, você precisa bater o sorvete");;
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "Сначала нужно смешать мороженое.");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Machine à milk - shake", "Commence par mélanger de la crème glacée dans le mixeur");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Süt İstasyonu", "İlk önce dondurmayı karıştırmalısın");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("奶昔站", "你必须先搅拌冰淇淋");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "你必須先攪拌冰淇淋");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("밀크셰이크 조리대", "우선 아이스크림을 믹서기에 돌려야 합니다!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("ミルクステーション", "アイスクリームを攪拌（かくはん）してください");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Malzstation", "Du musst zuerst Eiscreme aufschlagen.");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Devi prima frullare il gelato.");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Najpierw musisz wmieszać lody.");
                    break;
            }
        }
    }

    void PourMalt()
    {
        
    }
}
