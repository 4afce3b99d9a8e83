/*
 * Handles a player's use of the horse race machine by checking the parent depot's mode and the
 * player's currency. In selection mode with at least 10 currency, it asks the depot to select a
 * horse, plays its sound and deducts the cost through the HUD. With less money it shows a popup,
 * chosen by language, saying there is not enough. In any other mode it shows a popup, also chosen
 * by language, telling the player to wait for the race. Start must run first, since it looks up
 * the depot and audio source that Interact uses.
 */
using UnityEngine;
using GameManagement;

/// <summary>
/// Crosshair-targetable machine that charges 10 currency to pick a horse, but only while the
/// depot is in its selection mode.
/// </summary>
public class horseRace_select : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Found in Start on this object or its parents; its mode decides which branch Interact takes.
    /// </summary>
    private horseRaceDepotScript depot;

    /// <summary>
    /// Audio source on this same GameObject, played only after a successful selection.
    /// </summary>
    private AudioSource source;

    public void Interact()
    {
        // Any mode other than selection is treated as a race in progress, so no money is taken and only
        // the wait notice is shown.
        if (depot.mode == horseRaceDepotScript.Mode.selection)
        {
            // The check is inclusive: currency 10 allows a selection, while 9 falls through to the
            // not-enough-money popup.
            if (progressManager.instance.currency >= 10)
            {
                // The depot selects the horse before the sound plays and the 10 is removed;
                // currency is read from progressManager but deducted through playerHudScript.
                depot.SelectHorse();
                source.Play();
                playerHudScript.instance.RemoveMoney(10);
                // Returning here skips both the money popup and the wait popup further down.
                return;
            }

            string language = progressManager.instance.language;
            // The switch has no default case, so a language not listed here shows no popup at all.
            switch (language)
            {
                case "English":
                    UtilityScript.ContextPopup("Money", "You don't have enough to use this machine!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Dinero", "No tienes suficiente dinero para usar esta máquina.");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Dinheiro", "Você não tem dinheiro suficiente para usar esta máquina");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Деньги", "У вас недостаточно средств для использования автомата.");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Argent", "Tu n'as pas assez d'argent pour pouvoir utiliser cette machine");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Para", "Bu makineyi kullanmak için yeterli paraya sahip değilsin");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("金钱", "现金不足，无法使用机器");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("錢", "你的錢不夠，無法使用此機器");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("돈", "돈이 부족해 이 기계를 사용할 수 없습니다.");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("所持金", "お金が足りません");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Soldi", "Non hai abbastanza soldi per usare questa macchina");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Geld", "Du hast nicht genug Geld, um diese Maschine zu verwenden.");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Pieniądze", "Masz za mało pieniędzy, żeby użyć tej maszyny.");
                    break;
            }
            // Without this return, the wait popup below would also show after the money popup.
            return;
        }

        string language2 = progressManager.instance.language;
        // This switch also has no default case, so an unlisted language leaves the interaction
        // with no visible response.
        switch (language2)
        {
            case "English":
                UtilityScript.ContextPopup("Horse Race", "Wait until the race is finished!");
                break;
            case "Spanish":
                UtilityScript.ContextPopup("Carrera de caballos", "Espera a que termine la carrera");
                break;
            case "Portuguese":
                UtilityScript.ContextPopup("Corrida de cavalos", "Aguarde até a corrida terminar!");
                break;
            case "Russian":
                UtilityScript.ContextPopup("Скачки", "Дождитесь окончания скачек!");
                break;
            case "French":
                UtilityScript.ContextPopup("Course de chevaux", "Attends qu'elle soit terminée !");
                break;
            case "Turkish":
                UtilityScript.ContextPopup("At Yarışı", "Yarış bitene dek bekle!");
                break;
            case "Simplified Chinese":
                UtilityScript.ContextPopup("赛马", "请等待比赛结束");
                break;
            case "Traditional Chinese":
                UtilityScript.ContextPopup("賽馬", "等到這場比賽結束");
                break;
            case "Korean":
                UtilityScript.ContextPopup("경마", "경주가 끝날 때까지 기다리세요!");
                break;
            case "Japanese":
                UtilityScript.ContextPopup("競馬", "レースが終わるまで待ってください！");
                break;
            case "German":
                UtilityScript.ContextPopup("Pferderennen", "Warte, bis das Rennen beendet ist!");
                break;
            case "Italian":
                UtilityScript.ContextPopup("Corsa di cavalli", "Aspetta che la corsa sia finita!");
                break;
            case "Polish":
                UtilityScript.ContextPopup("Gonitwa", "Poczekaj do zakończenia wyścigu!");
                break;
        }
    }

    private void Start()
    {
        source = GetComponent<AudioSource>();
        // GetComponentInParent also checks this GameObject itself, so the depot can be on this
        // object or any ancestor; Interact reads depot.mode without a null check, so a depot must
        // exist there.
        depot = GetComponentInParent<horseRaceDepotScript>();
    }
}
