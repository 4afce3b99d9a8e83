/*
 * Shows a localized reminder to clock out whenever the object named "Main Character" enters this
 * trigger collider. It reads only the language string from progressManager and does not check
 * whether the player has clocked in or out, so the popup appears on every entry. Each language has
 * its own popup title and message, and a language with no matching case shows nothing.
 */
using UnityEngine;

public class timeclockReminder : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // The match is on the exact GameObject name, so renaming the player object or entering
        // with a child collider that has a different name will not trigger the popup.
        if (other.transform.name == "Main Character")
        {
            // The same language strings as the time clock are used; adding a language here needs a
            // new case, or that language gets no reminder.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Time Clock", "You need to clock out before you leave!");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Reloj de fichar", "Tienes que fichar antes de irte.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Relógio-ponto", "Você precisa bater o ponto antes de sair!");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Таймер", "Нужно отметиться перед уходом!");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Pointeuse", "Tu dois pointer avant de partir");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Kontrol Saati", "Ayrılmadan önce işten gitme saatini kaydetmen gerek!");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("打卡钟", "离开前不要忘记打卡！");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("時鐘", "你需要打卡完成才能離開！");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("출퇴근 기록기", "떠나기 전에 출퇴근 기록기로 퇴근해야 합니다!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("タイムカード", "退勤前にタイムカードを押してください！");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Marcatempo", "Devi timbrare il cartellino prima di andare via!");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Stempeluhr", "Du musst dich ausstempeln, bevor du gehst!");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Zegar kontrolny", "Przed wyjściem musisz odbić kartę!");
                    break;
            }
        }
    }
}
