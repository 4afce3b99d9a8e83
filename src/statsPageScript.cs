/*
 * Shows the player's lifetime totals, read from progressManager.instance, on a TextMeshPro label
 * in the language named by progressManager.instance.language. Awake caches the label and publishes
 * the component through the static instance. Each time the object is enabled, a coroutine waits
 * until the end of the frame and then writes the text. RefreshStats writes the same text
 * immediately when called. Both paths build eight newline-separated lines, one per counter, from a
 * switch holding a hard-coded template for each supported language, and a language value that
 * matches no case leaves the label's current text as it was.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Must sit on a GameObject that also carries a TextMeshProUGUI, because Awake looks for the label
/// on this same object and both writers use that one cached reference.
/// </summary>
public class statsPageScript : MonoBehaviour
{
    /// <summary>
    /// Cached once in Awake. Delay skips its write when this is null, while RefreshStats uses it
    /// without a check.
    /// </summary>
    private TextMeshProUGUI text;
    /// <summary>
    /// Holds the most recently awakened component. If several copies exist in a scene, only the
    /// last one to run Awake can be reached here, and nothing here ever clears it.
    /// </summary>
    public static statsPageScript instance;

    /// <summary>
    /// Runs before OnEnable on the same object, so both text and instance are set by the time the
    /// first Delay coroutine starts.
    /// </summary>
    private void Awake()
    {
        // Overwrites any earlier value, so the last copy of this component to wake owns the static
        // reference.
        instance = this;
        // Searches only this GameObject, not its children. If no TextMeshProUGUI is found, the
        // field stays null.
        text = base.GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Fires on every activation, not only the first, so the page is rebuilt with current counters
    /// each time it is shown.
    /// </summary>
    private void OnEnable()
    {
        // Each enable starts a new coroutine. Toggling the page several times within one frame
        // queues several writes, and they all produce the same text because they read the counters
        // at the same end-of-frame point.
        base.StartCoroutine(Delay());
    }
/// <summary>
/// A single deferred write that ends after one pass. It holds no state between runs, so starting it
/// again is harmless.
/// </summary>
private IEnumerator Delay()
{
    // Waits until all of this frame's Update and rendering work has finished. Counters changed by
    // other scripts earlier in the same frame are therefore already included when the text is
    // built.
    yield return new WaitForEndOfFrame();
    // Only the label is guarded here. progressManager.instance is still used without a check and
    // must exist by the end of the enabling frame.
    if (text != null)
    {
        // Matches the stored language name exactly and case-sensitively. A value such as
        // "english", or a null value, matches no case and leaves the label showing whatever it
        // showed before.
        switch (progressManager.instance.language)
        {
            // Every case builds the same eight lines in the same order: steps, days, income,
            // spent, sandwiches, correct orders, wrong orders, bagged items. For example,
            // totalSteps 1200, totalDays 3, totalIncome 450 and totalSpent 80 give the first lines
            // "Total Steps Walked: 1200", "Total Days Worked: 3", "Total Income Earned: $450" and
            // "Total Money Spent: $80".
            case "English":
                text.text = "";
                // Each value is joined in with its default string conversion and no format
                // specifier, so no thousands separators or fixed decimals are added. The string
                // ends with a trailing newline after the bagged-items count.
                text.text = "Total Steps Walked: " + progressManager.instance.totalSteps + "\nTotal Days Worked: " + progressManager.instance.totalDays + "\nTotal Income Earned: $" + progressManager.instance.totalIncome + "\nTotal Money Spent: $" + progressManager.instance.totalSpent + "\nTotal Sandwiches Made: " + progressManager.instance.sandwichesMade + "\nTotal Correct Orders: " + progressManager.instance.correctOrders + "\nTotal Wrong Orders: " + progressManager.instance.wrongOrders + "\nTotal Items Bagged: " + progressManager.instance.totalBagged + "\n";
                break;
            // The dollar sign comes before both money amounts in every language case and is not
            // localized.
            case "Spanish":
                text.text = "";
                text.text = "Total de pasos dados: " + progressManager.instance.totalSteps + "\nTotal de dias trabalhados: " + progressManager.instance.totalDays + "\nTotal de dinero ganado: $" + progressManager.instance.totalIncome + "\nTotal de dinero gastado: $" + progressManager.instance.totalSpent + "\nTotal de hamburguesas preparadas: " + progressManager.instance.sandwichesMade + "\nTotal de pedidos correctos: " + progressManager.instance.correctOrders + "\nTotal de pedidos incorrectos: " + progressManager.instance.wrongOrders + "\nTotal de artículos empaquetados: " + progressManager.instance.totalBagged + "\n";
                break;
            // Same eight counters in the same order as the other cases. Only the label wording
            // changes.
            case "Portuguese":
                text.text = "";
                text.text = "Total de passos caminhados: " + progressManager.instance.totalSteps + "\nTotal de dias trabalhados: " + progressManager.instance.totalDays + "\nTotal de dinheiro ganho: $" + progressManager.instance.totalIncome + "\nTotal de dinheiro gasto: $" + progressManager.instance.totalSpent + "\nTotal de sanduíches feitos: " + progressManager.instance.sandwichesMade + "\nTotal de pedidos corrigidos: " + progressManager.instance.correctOrders + "\nTotal de pedidos errados: " + progressManager.instance.wrongOrders + "\nTotal de itens empacotados: " + progressManager.instance.totalBagged + "\n";
                break;
            case "Russian":
                text.text = "";
                text.text = "Всего шагов пройдено: " + progressManager.instance.totalSteps + "\nВсего дней отработано: " + progressManager.instance.totalDays + "\nВсего заработано денег: $" + progressManager.instance.totalIncome + "\nВсего денег потрачено: $" + progressManager.instance.totalSpent + "\nВсего сделано сэндвичей: " + progressManager.instance.sandwichesMade + "\nВсего правильных заказов: " + progressManager.instance.correctOrders + "\nВсего неправильных заказов: " + progressManager.instance.wrongOrders + "\nВсего заказов упаковано: " + progressManager.instance.totalBagged + "\n";
                break;
            // The first two lines put a no-break space before the colon so it cannot wrap away
            // from its label, and they leave no space between the colon and the number.
            case "French":
                text.text = "";
                text.text = "Nombre total de pas effectués\u00A0:" + progressManager.instance.totalSteps + "\nNombre total de jours travaillés\u00A0:" + progressManager.instance.totalDays + "\nTotal d'argent gagné: $" + progressManager.instance.totalIncome + "\nTotal d'argent dépensé: $" + progressManager.instance.totalSpent + "\nNombre total de sandwichs préparés: " + progressManager.instance.sandwichesMade + "\nNombre total de commandes correctes: " + progressManager.instance.correctOrders + "\nNombre total de commandes erronées: " + progressManager.instance.wrongOrders + "\nNombre total d'objets mis en sac: " + progressManager.instance.totalBagged + "\n";
                break;
            case "Turkish":
                text.text = "";
                text.text = "Atılan Toplam Adım: " + progressManager.instance.totalSteps + "\nToplam Çalışma Günü: " + progressManager.instance.totalDays + "\nKazanılan Toplam Para: $" + progressManager.instance.totalIncome + "\nHarcanan Toplam Para: $" + progressManager.instance.totalSpent + "\nYapılan Toplam Sandviç: " + progressManager.instance.sandwichesMade + "\nToplam Doğru Sipariş: " + progressManager.instance.correctOrders + "\nToplam Hatalı Sipariş: " + progressManager.instance.wrongOrders + "\nTorbalanan Toplam Nesne: " + progressManager.instance.totalBagged + "\n";
                break;
            // The sandwich line in this case has no space after its colon, so the count follows it
            // directly. The Traditional Chinese and Japanese cases do the same.
            case "Simplified Chinese":
                text.text = "";
                text.text = "总计步数: " + progressManager.instance.totalSteps + "\n总计工作天数: " + progressManager.instance.totalDays + "\n总计收入: $" + progressManager.instance.totalIncome + "\n总计支出: $" + progressManager.instance.totalSpent + "\n总计三明治制作数:" + progressManager.instance.sandwichesMade + "\n总计正确订单数: " + progressManager.instance.correctOrders + "\n总计错误订单数: " + progressManager.instance.wrongOrders + "\n总计打包物品: " + progressManager.instance.totalBagged + "\n";
                break;
            case "Traditional Chinese":
                text.text = "";
                text.text = "總計步數: " + progressManager.instance.totalSteps + "\n總計工作天數: " + progressManager.instance.totalDays + "\n總計收入: $" + progressManager.instance.totalIncome + "\n總計支出: $" + progressManager.instance.totalSpent + "\n總計製作的三明治:" + progressManager.instance.sandwichesMade + "\n總計正確訂單數: " + progressManager.instance.correctOrders + "\n總計錯誤訂單數: " + progressManager.instance.wrongOrders + "\n總計裝袋物品: " + progressManager.instance.totalBagged + "\n";
                break;
            // Korean labels follow the same order. Only the two money lines carry the dollar sign.
            case "Korean":
                text.text = "";
                text.text = "걸음 수: " + progressManager.instance.totalSteps + "\n근로 일수: " + progressManager.instance.totalDays + "\n소득 금액: $" + progressManager.instance.totalIncome + "\n소비 금액: $" + progressManager.instance.totalSpent + "\n샌드위치 제작 개수: " + progressManager.instance.sandwichesMade + "\n정확한 주문 처리 횟수: " + progressManager.instance.correctOrders + "\n잘못된 주문 처리 횟수: " + progressManager.instance.wrongOrders + "\n아이템 포장 개수: " + progressManager.instance.totalBagged + "\n";
                break;
            case "Japanese":
                text.text = "";
                text.text = "行った手順の総数: " + progressManager.instance.totalSteps + "\n総労働日数: " + progressManager.instance.totalDays + "\n稼いだ総額: $" + progressManager.instance.totalIncome + "\n総支出額: $" + progressManager.instance.totalSpent + "\n作ったサンドイッチの総数:" + progressManager.instance.sandwichesMade + "\n正しくできた注文の総数: " + progressManager.instance.correctOrders + "\n間違えた注文の総数: " + progressManager.instance.wrongOrders + "\n袋に入れたアイテムの総数: " + progressManager.instance.totalBagged + "\n";
                break;
            case "Italian":
                text.text = "";
                text.text = "Passi compiuti totali: " + progressManager.instance.totalSteps + "\nGiorni di lavoro totali: " + progressManager.instance.totalDays + "\nSoldi guadagnati totali: $" + progressManager.instance.totalIncome + "\nSoldi spesi totali: $" + progressManager.instance.totalSpent + "\nSandwich preparati totali: " + progressManager.instance.sandwichesMade + "\nOrdini corretti totali: " + progressManager.instance.correctOrders + "\nOrdini sbagliati totali: " + progressManager.instance.wrongOrders + "\nOggetti insaccati totali: " + progressManager.instance.totalBagged + "\n";
                break;
            // German labels, same structure and field order as English.
            case "German":
                text.text = "";
                text.text = "Summe gelaufener Schritte: " + progressManager.instance.totalSteps + "\nSumme gearbeiteter Tage: " + progressManager.instance.totalDays + "\nVerdiente Geldsumme: $" + progressManager.instance.totalIncome + "\nAusgegebene Geldsumme: $" + progressManager.instance.totalSpent + "\nSumme zubereiteter Sandwiches: " + progressManager.instance.sandwichesMade + "\nSumme korrekter Bestellungen: " + progressManager.instance.correctOrders + "\nSumme falscher Bestellungen: " + progressManager.instance.wrongOrders + "\nSumme eingetüteter Objekte: " + progressManager.instance.totalBagged + "\n";
                break;
            // Last language in this switch. There is no default branch, so adding a language means
            // adding a case both here and in RefreshStats, because the two switches are separate
            // copies.
            case "Polish":
                text.text = "";
                text.text = "Zrobione kroki łącznie: " + progressManager.instance.totalSteps + "\nPrzepracowane dni łącznie: " + progressManager.instance.totalDays + "\nZarobione pieniądze łącznie: $" + progressManager.instance.totalIncome + "\nWydane pieniądze łącznie: $" + progressManager.instance.totalSpent + "\nZrobione kanapki łącznie: " + progressManager.instance.sandwichesMade + "\nPrawidłowe zamówienia łącznie: " + progressManager.instance.correctOrders + "\nBłędne zamówienia łącznie: " + progressManager.instance.wrongOrders + "\nSpakowane rzeczy łącznie: " + progressManager.instance.totalBagged + "\n";
                break;
        }
    }
}

    /// <summary>
    /// Synchronous counterpart of Delay. It writes the label at once, with no end-of-frame wait,
    /// and reads the counters as they stand at the moment of the call. It can be reached through
    /// the static instance. It expects Awake to have run and found a TextMeshProUGUI, and
    /// progressManager.instance to exist, because neither is checked here.
    /// </summary>
    public void RefreshStats()
    {
        // Same exact-match language lookup as in Delay. An unmatched name leaves the previous text
        // in place, even if the counters have changed since.
        switch (progressManager.instance.language)
        {
            // The templates match Delay's case for case. Any edit to a label has to be made in
            // both places, or the page will show different wording depending on whether it was
            // enabled or refreshed.
            case "English":
                text.text = "";
                text.text = "Total Steps Walked: " + progressManager.instance.totalSteps + "\nTotal Days Worked: " + progressManager.instance.totalDays + "\nTotal Income Earned: $" + progressManager.instance.totalIncome + "\nTotal Money Spent: $" + progressManager.instance.totalSpent + "\nTotal Sandwiches Made: " + progressManager.instance.sandwichesMade + "\nTotal Correct Orders: " + progressManager.instance.correctOrders + "\nTotal Wrong Orders: " + progressManager.instance.wrongOrders + "\nTotal Items Bagged: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Spanish":
                text.text = "";
                text.text = "Total de pasos dados: " + progressManager.instance.totalSteps + "\nTotal de dias trabalhados: " + progressManager.instance.totalDays + "\nTotal de dinero ganado: $" + progressManager.instance.totalIncome + "\nTotal de dinero gastado: $" + progressManager.instance.totalSpent + "\nTotal de hamburguesas preparadas: " + progressManager.instance.sandwichesMade + "\nTotal de pedidos correctos: " + progressManager.instance.correctOrders + "\nTotal de pedidos incorrectos: " + progressManager.instance.wrongOrders + "\nTotal de artículos empaquetados: " + progressManager.instance.totalBagged + "\n";

                break;
            // Portuguese template, mirrored in Delay's Portuguese case.
            case "Portuguese":
                text.text = "";
                text.text = "Total de passos caminhados: " + progressManager.instance.totalSteps + "\nTotal de dias trabalhados: " + progressManager.instance.totalDays + "\nTotal de dinheiro ganho: $" + progressManager.instance.totalIncome + "\nTotal de dinheiro gasto: $" + progressManager.instance.totalSpent + "\nTotal de sanduíches feitos: " + progressManager.instance.sandwichesMade + "\nTotal de pedidos corrigidos: " + progressManager.instance.correctOrders + "\nTotal de pedidos errados: " + progressManager.instance.wrongOrders + "\nTotal de itens empacotados: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Russian":
                text.text = "";
                text.text = "Всего шагов пройдено: " + progressManager.instance.totalSteps + "\nВсего дней отработано: " + progressManager.instance.totalDays + "\nВсего заработано денег: $" + progressManager.instance.totalIncome + "\nВсего денег потрачено: $" + progressManager.instance.totalSpent + "\nВсего сделано сэндвичей: " + progressManager.instance.sandwichesMade + "\nВсего правильных заказов: " + progressManager.instance.correctOrders + "\nВсего неправильных заказов: " + progressManager.instance.wrongOrders + "\nВсего заказов упаковано: " + progressManager.instance.totalBagged + "\n";

                break;
            // Keeps the same no-break-space-before-colon spacing as Delay's French case on the
            // steps and days lines.
            case "French":

                text.text = "";
                text.text = "Nombre total de pas effectués\u00A0:" + progressManager.instance.totalSteps + "\nNombre total de jours travaillés\u00A0:" + progressManager.instance.totalDays + "\nTotal d'argent gagné: $" + progressManager.instance.totalIncome + "\nTotal d'argent dépensé: $" + progressManager.instance.totalSpent + "\nNombre total de sandwichs préparés: " + progressManager.instance.sandwichesMade + "\nNombre total de commandes correctes: " + progressManager.instance.correctOrders + "\nNombre total de commandes erronées: " + progressManager.instance.wrongOrders + "\nNombre total d'objets mis en sac: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Turkish":
                text.text = "";
                text.text = "Atılan Toplam Adım: " + progressManager.instance.totalSteps + "\nToplam Çalışma Günü: " + progressManager.instance.totalDays + "\nKazanılan Toplam Para: $" + progressManager.instance.totalIncome + "\nHarcanan Toplam Para: $" + progressManager.instance.totalSpent + "\nYapılan Toplam Sandviç: " + progressManager.instance.sandwichesMade + "\nToplam Doğru Sipariş: " + progressManager.instance.correctOrders + "\nToplam Hatalı Sipariş: " + progressManager.instance.wrongOrders + "\nTorbalanan Toplam Nesne: " + progressManager.instance.totalBagged + "\n";

                break;
            // Chinese template. The sandwich line joins its count directly after the colon, as in
            // Delay.
            case "Simplified Chinese":
                text.text = "";
                text.text = "总计步数: " + progressManager.instance.totalSteps + "\n总计工作天数: " + progressManager.instance.totalDays + "\n总计收入: $" + progressManager.instance.totalIncome + "\n总计支出: $" + progressManager.instance.totalSpent + "\n总计三明治制作数:" + progressManager.instance.sandwichesMade + "\n总计正确订单数: " + progressManager.instance.correctOrders + "\n总计错误订单数: " + progressManager.instance.wrongOrders + "\n总计打包物品: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Traditional Chinese":
                text.text = "";
                text.text = "總計步數: " + progressManager.instance.totalSteps + "\n總計工作天數: " + progressManager.instance.totalDays + "\n總計收入: $" + progressManager.instance.totalIncome + "\n總計支出: $" + progressManager.instance.totalSpent + "\n總計製作的三明治:" + progressManager.instance.sandwichesMade + "\n總計正確訂單數: " + progressManager.instance.correctOrders + "\n總計錯誤訂單數: " + progressManager.instance.wrongOrders + "\n總計裝袋物品: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Korean":
                text.text = "";
                text.text = "걸음 수: " + progressManager.instance.totalSteps + "\n근로 일수: " + progressManager.instance.totalDays + "\n소득 금액: $" + progressManager.instance.totalIncome + "\n소비 금액: $" + progressManager.instance.totalSpent + "\n샌드위치 제작 개수: " + progressManager.instance.sandwichesMade + "\n정확한 주문 처리 횟수: " + progressManager.instance.correctOrders + "\n잘못된 주문 처리 횟수: " + progressManager.instance.wrongOrders + "\n아이템 포장 개수: " + progressManager.instance.totalBagged + "\n";

                break;
            case "Japanese":
                text.text = "";
                text.text = "行った手順の総数: " + progressManager.instance.totalSteps + "\n総労働日数: " + progressManager.instance.totalDays + "\n稼いだ総額: $" + progressManager.instance.totalIncome + "\n総支出額: $" + progressManager.instance.totalSpent + "\n作ったサンドイッチの総数:" + progressManager.instance.sandwichesMade + "\n正しくできた注文の総数: " + progressManager.instance.correctOrders + "\n間違えた注文の総数: " + progressManager.instance.wrongOrders + "\n袋に入れたアイテムの総数: " + progressManager.instance.totalBagged + "\n";

                break;
            // Italian template with the same eight counters in the same order.
            case "Italian":
                text.text = "";
                text.text = "Passi compiuti totali: " + progressManager.instance.totalSteps + "\nGiorni di lavoro totali: " + progressManager.instance.totalDays + "\nSoldi guadagnati totali: $" + progressManager.instance.totalIncome + "\nSoldi spesi totali: $" + progressManager.instance.totalSpent + "\nSandwich preparati totali: " + progressManager.instance.sandwichesMade + "\nOrdini corretti totali: " + progressManager.instance.correctOrders + "\nOrdini sbagliati totali: " + progressManager.instance.wrongOrders + "\nOggetti insaccati totali: " + progressManager.instance.totalBagged + "\n";

                break;

            // German template, mirrored in Delay's German case.
            case "German":
                text.text = "";
                text.text = "Summe gelaufener Schritte: " + progressManager.instance.totalSteps + "\nSumme gearbeiteter Tage: " + progressManager.instance.totalDays + "\nVerdiente Geldsumme: $" + progressManager.instance.totalIncome + "\nAusgegebene Geldsumme: $" + progressManager.instance.totalSpent + "\nSumme zubereiteter Sandwiches: " + progressManager.instance.sandwichesMade + "\nSumme korrekter Bestellungen: " + progressManager.instance.correctOrders + "\nSumme falscher Bestellungen: " + progressManager.instance.wrongOrders + "\nSumme eingetüteter Objekte: " + progressManager.instance.totalBagged + "\n";
                break;
            // Final case. When no case matches, control falls out of the switch without touching
            // the label.
            case "Polish":
                text.text = "";
                // Ends with a newline like every other template, so all languages produce eight
                // lines followed by one trailing line break.
                text.text = "Zrobione kroki łącznie: " + progressManager.instance.totalSteps + "\nPrzepracowane dni łącznie: " + progressManager.instance.totalDays + "\nZarobione pieniądze łącznie: $" + progressManager.instance.totalIncome + "\nWydane pieniądze łącznie: $" + progressManager.instance.totalSpent + "\nZrobione kanapki łącznie: " + progressManager.instance.sandwichesMade + "\nPrawidłowe zamówienia łącznie: " + progressManager.instance.correctOrders + "\nBłędne zamówienia łącznie: " + progressManager.instance.wrongOrders + "\nSpakowane rzeczy łącznie: " + progressManager.instance.totalBagged + "\n";

                break;
        }
    }
}
