/*
 * Bell that completes a hot dog order through the shared hotdogAssemblyScript instance. Each press
 * plays its sound, then calls FinishOrder when the assembly holds both a dog and a bun, and
 * otherwise shows a popup, chosen by language, saying both are needed. Start caches the assembly
 * instance and the audio source that Interact relies on.
 */
using UnityEngine;
using GameManagement;

public class hotDogBellScript : MonoBehaviour, ICrosshair, IInteractive
{
    private AudioSource source;

    private hotdogAssemblyScript hotdogs;

    public void Interact()
    {
        // Played before the check, so the bell rings on every press, whether or not the order
        // completes.
        source.Play();
        // Both flags must be true; a dog without a bun, or a bun without a dog, falls through to
        // the popup.
        if (hotdogs.hasDog && hotdogs.hasBun)
        {
            hotdogs.FinishOrder();
            // Returns so the missing-ingredients popup is not shown after a finished order.
            return;
        }
        string language = progressManager.instance.language;
        // No default case: a language not listed here gives only the bell sound and no popup.
        switch (language)
        {
            case "English":
                UtilityScript.ContextPopup("Happy-Dog Assembly", "You need a bun and cooked hotdog to finish the order");
                break;
            case "Spanish":
                UtilityScript.ContextPopup("Preparación de Perrito feliz", "Necesitas un panecillo y una salchicha cocinada para completar el pedido.");
                break;
            case "Portuguese":
                UtilityScript.ContextPopup("Montagem do Happy-Dog", "Você precisa de um pão e uma salsicha pronta para finalizar o pedido");
                break;
            case "Russian":
                UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Чтобы выполнить заказ, нужна булочка и приготовленный хот-дог.");
                break;
            case "French":
                UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Il te faut un pain et une saucisse cuite pour finaliser cette commande");
                break;
            case "Turkish":
                UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Siparişi tamamlamak için bir ekmeğe ve pişmiş sosislere ihtiyacın var.");
                break;
            case "Simplified Chinese":
                UtilityScript.ContextPopup("制作开心宝热狗", "需要面包和做熟了的开心宝热狗才能完成订单");
                break;
            case "Traditional Chinese":
                UtilityScript.ContextPopup("製作Happy熱狗餐", "你需要一個漢堡麵包和烹製完成的熱狗來完成此點單");
                break;
            case "Korean":
                UtilityScript.ContextPopup("해피도그 조립", "주문을 완료하려면 번과 익힌 해피도그가 필요합니다.");
                break;
            case "Japanese":
                UtilityScript.ContextPopup("Happyドッグの作成", "注文を完了させるために、焼けたソーセージとパンが必要です");
                break;
            case "Italian":
                UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai bisogno di un panino e di un hot dog cotto per completare l'ordine");
                break;
            case "German":
                UtilityScript.ContextPopup("Happy-Dog anrichten", "Du brauchst ein Brötchen und ein aufgewärmtes Würstchen für die Bestellung.");
                break;
            case "Polish":
                UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Do wykonania zamówienia potrzebujesz bułki i gotowej parówki.");
                break;
        }
    }

    private void Start()
    {
        // Read once here, so Interact keeps using the instance that was set when this Start ran.
        hotdogs = hotdogAssemblyScript.instance;
        source = GetComponent<AudioSource>();
    }
}
