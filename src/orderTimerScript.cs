/*
 * Runs a countdown for lobby orders and shows it as minutes and seconds. StartOrderTimer sets 120
 * seconds, or 150 once the upgrade is owned. Update counts down and plays a tick each second. On
 * expiry outside film mode, it plays an error, charges 3 money, logs a localized infraction and a
 * strike, then restarts at 90 seconds. ClearOrderTimer stops the countdown and blanks the text.
 */
using UnityEngine;
using TMPro;
using GameManagement;

public class orderTimerScript : MonoBehaviour
{
    public static orderTimerScript instance;

    public float timer;
    public bool timerStarted;

    [SerializeField] TextMeshProUGUI timerText;

    public bool filmMode;

    [Header("Time")]
    public int minutes;
    public int seconds;

    [SerializeField] AudioSource errorSound;
    [SerializeField] AudioSource tick;

    /// <summary>
    /// Seconds left until the next tick sound; it carries over between orders, since
    /// StartOrderTimer does not reset it.
    /// </summary>
    float tickTimer;

    public bool upgrade;

    private void Awake()
    {
        // The last instance to wake becomes the shared instance.
        instance = this;
    }

    void Start()
    {
        tickTimer = 1;

        // The upgrade state is loaded from the saved upgrade_order1 flag; Upgrade sets it for the
        // current session without saving it.
        if (FileBasedPrefs.GetInt("upgrade_order1", 0) == 1)
        {
            upgrade = true;
        }
    }

    public void Upgrade()
    {
        upgrade = true;
    }

    void Update()
    {
        if (timerStarted)
        {
            timer -= Time.deltaTime;

            // Example: a timer of 75.4 gives minutes 1 and seconds 15, shown as 1:15.
            minutes = Mathf.FloorToInt(timer / 60);
            seconds = Mathf.FloorToInt(timer % 60);

            tickTimer -= Time.deltaTime;
            if(tickTimer <= 0)
            {
                tick.Play();
                tickTimer = 1;
            }

            // The timer resets to 90 instead of stopping, so an order left open costs another
            // penalty every 90 seconds until ClearOrderTimer is called.
            if(timer <= 0)
            {
                if(filmMode == false)
                {
                    errorSound.Play();
                    timer = 90;
                    playerHudScript.instance.RemoveMoney(3);

                    // A language outside these cases adds no infraction text, but the strike below
                    // is still added.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            dailyInfractionBoardScript.instance.AddInfractions("• Took too long on a lobby order");
                            break;
                        case "Spanish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Has tardado demasiado en atender un pedido.");
                            break;
                        case "Portuguese":
                            dailyInfractionBoardScript.instance.AddInfractions("• Demorou demais em um pedido do saguão");
                            break;
                        case "Russian":
                            dailyInfractionBoardScript.instance.AddInfractions("• Слишком долго выполняли заказ в вестибюле");
                            break;
                        case "French":
                            dailyInfractionBoardScript.instance.AddInfractions("• Trop lent pour livrer une commande de la salle");
                            break;
                        case "Turkish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Lobi siparişi çok uzun sürdü");
                            break;
                        case "Simplified Chinese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 堂食订单花费时间过长");
                            break;
                        case "Traditional Chinese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 大廳訂單耗時太久");
                            break;
                        case "Korean":
                            dailyInfractionBoardScript.instance.AddInfractions("• 로비 주문 지연");
                            break;
                        case "Japanese":
                            dailyInfractionBoardScript.instance.AddInfractions("• 注文を渡すまでに時間がかかりすぎ");
                            break;
                        case "German":
                            dailyInfractionBoardScript.instance.AddInfractions("• Zu langsam bei Lobby-Bestellung");
                            break;
                        case "Italian":
                            dailyInfractionBoardScript.instance.AddInfractions("• Hai impiegato troppo tempo per un ordine all'ingresso");
                            break;
                        case "Polish":
                            dailyInfractionBoardScript.instance.AddInfractions("• Zbyt długa realizacja zamówienia z sali");
                            break;
                    }

                    dailyInfractionBoardScript.instance.AddStrike();
                    
                }
                else
                {
                    timer = 90;
                }
            }

            // Values of 10 or less get a leading 0, so 5 seconds shows as 1:05, while exactly 10
            // seconds becomes 1:010 and is corrected below.
            if (seconds > 10)
            {
                timerText.text = minutes + ":" + seconds;
            }
            else
            {
                timerText.text = minutes + ":0" + seconds;
            }

            // Timers never start above 150 seconds, so minutes stay between 0 and 2, and these
            // three cases cover every 10-second reading.
            if(timerText.text == "1:010")
            {
                timerText.text = "1:10";
            }
            if(timerText.text == "2:010")
            {
                timerText.text = "2:10";
            }
            if(timerText.text == "0:010")
            {
                timerText.text = "0:10";
            }
        }
        else
        {
            timerText.text = "";
        }
    }

    /// <summary>
    /// Ignored while the timer is running, so a second call does not restart the countdown.
    /// </summary>
    public void StartOrderTimer()
    {
        if (timerStarted == false)
        {
            timerStarted = true;
            if(upgrade == false)
            {
                timer = 120;
            }
            else
            {
                timer = 150;
            }
        }
    }

    public void ClearOrderTimer()
    {
        if (timerStarted == true)
        {
            // Clearing only stops the countdown; timer keeps its remaining value until the next
            // start overwrites it.
            timerStarted = false;
            timerText.text = "";
        }
    }

}
