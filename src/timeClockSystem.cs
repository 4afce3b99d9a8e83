/*
 * Handles the workplace time clock: clocking in starts a shift and clocking out ends it, each
 * decided from this object's own hasClockedIn flag and the hasWorked value read from
 * progressManager. A successful clock-in or clock-out plays the clock sound, fires the "Clock"
 * animator trigger and toggles timeClockBlocker, which is on only while clocked in. A refused
 * clock-in shows a popup in the language named by progressManager, as does a clock-out attempt
 * while not clocked in. Awake publishes the static instance and Start fetches the Animator and
 * AudioSource, so UseClock and ClockOut should only run after Start.
 */
using UnityEngine;
using TMPro;

public class timeClockSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened timeClockSystem, so with several in a scene only
    /// the last one is reachable through this field.
    /// </summary>
    public static timeClockSystem instance;

    Animator anim;

    bool isBeingUsed;

    [Header("General Information")]
    public bool hasClockedIn;

    /// <summary>
    /// Activated on clock-in and deactivated on clock-out, so its active state mirrors hasClockedIn
    /// after either successful call.
    /// </summary>
    [SerializeField] GameObject timeClockBlocker;

    [Header("Audio References")]
    AudioSource timeClockSource;

    private void Awake()
	{
        instance = this;
	}

	// Start is called before the first frame update

	void Start()
    {
        anim = GetComponent<Animator>();
        // GetComponentInChildren checks this GameObject first and then its children, taking the
        // first AudioSource found, so the clock sound must be the first one in that order.
        timeClockSource = GetComponentInChildren<AudioSource>();
    }

    public void UseClock()
	{
        if (!hasClockedIn)
        {
            // Clock-in is allowed only when hasWorked is exactly 0; any other value, such as 1,
            // falls through to the "already worked today" popup below.
            if (progressManager.instance.hasWorked == 0)
            {
                hasClockedIn = true;
                timeClockSource.Play();
                anim.SetTrigger("Clock");
                timeClockBlocker.SetActive(true);
                // Returning here keeps a successful clock-in from also showing the refusal popup.
                return;
            }

            // A language string not matched by any case shows no popup at all, and nothing else
            // changes.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Time Clock", "You already worked today, go home!");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Reloj de fichar", "Hoy ya has trabajado; ¡vete a casa!");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Relógio-ponto", "Você já trabalhou por hoje, vá para casa!");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Таймер", "Сегодня вы уже поработали, идите домой!");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Pointeuse", "Tu as déjà travaillé aujourd'hui, rentre chez toi");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Kontrol Saati", "Bugün zaten çalıştın, eve git!");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("打卡钟", "今天的工作已经结束了，回家吧!");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("時鐘", "你今天已經下班了，回家吧！");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("출퇴근 기록기", "오늘은 이미 일을 했습니다. 집에 가세요!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("タイムカード", "今日はこれでおしまい、お家に帰ろう");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Marcatempo", "Hai già lavorato oggi, vai a casa!");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Stempeluhr", "Genug gearbeitet für heute. Geh nach Hause!");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Zegar kontrolny", "Twój dzień pracy minął, idź do domu!");
                    break;
            }
        }
        else
        {
            // Reached when hasClockedIn is already true; the state is left alone and the player is
            // pointed to the open sign instead.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Time Clock", "You're already clocked in, turn on the Open Sign");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Reloj de fichar", "Ya has fichado. Ahora enciende el cartel de la entrada.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Relógio-ponto", "Você já bateu o ponto, vire a placa 'Aberto'");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Таймер", "Вы уже отметились, зажгите вывеску «Открыто».");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Pointeuse", "Tu as déjà pointé, retourne la pancarte sur Ouvert");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Kontrol Saati", "Zaten işe gelme saatini kaydettin, Açık Tabelasını çevir");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("打卡钟", "你已经打过卡了，打开招牌灯吧");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("時鐘", "你已經打卡了，打開營業招牌吧");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("출퇴근 기록기", "이미 출근했습니다. 영업 중 간판을 켜세요.");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("タイムカード", "タイムカードは既に押しました、開店サインを出してください");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Marcatempo", "Sei hai già timbrato, attiva l'insegna Aperto");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Stempeluhr", "Du hast dich bereits eingestempelt. Schalte das „OPEN“-Schild ein.");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Zegar kontrolny", "Karta została już odbita, włącz neon „Otwarte”.");
                    break;
            }
        }
    }


    public void ClockOut()
    {
        // Clock-out needs both an active clock-in and hasWorked equal to 1; this class never sets
        // hasWorked itself.
        if (hasClockedIn)
        {
            // If clocked in but hasWorked is not 1, the call does nothing and shows no message.
            if (progressManager.instance.hasWorked == 1)
            {
                // Clearing the flag first means a repeated ClockOut call drops into the else
                // branch and shows the popup instead of clocking out twice.
                hasClockedIn = false;
                anim.SetTrigger("Clock");
                timeClockSource.Play();
                timeClockBlocker.SetActive(false);
                // Clearing the duty board comes last, after the clock's own state, sound and
                // blocker are reset.
                dutyManagerScript.instance.ClearBoard();
            }
        }
        else
        {
            // Shown when ClockOut is called while not clocked in; a language without a case shows
            // nothing.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Time Clock", "You already worked today, go home!");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Reloj de fichar", "Hoy ya has trabajado; ¡vete a casa!");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Relógio-ponto", "Você já trabalhou por hoje, vá para casa!");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Таймер", "Сегодня вы уже поработали, идите домой!");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Pointeuse", "Tu as déjà travaillé aujourd'hui, rentre chez toi");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Kontrol Saati", "Bugün zaten çalıştın, eve git!");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("打卡钟", "今天的工作已经结束了，回家吧!");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("時鐘", "你今天已經下班了，回家吧！");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("출퇴근 기록기", "오늘은 이미 일을 했습니다. 집에 가세요!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("タイムカード", "今日はこれでおしまい、お家に帰ろう");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Marcatempo", "Hai già lavorato oggi, vai a casa!");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Stempeluhr", "Genug gearbeitet für heute. Geh nach Hause!");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Zegar kontrolny", "Twój dzień pracy minął, idź do domu!");
                    break;
            }
        }
    }
}
