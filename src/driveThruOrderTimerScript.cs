/*
 * Counts down a drive-thru order and shows it as minutes:seconds, playing a tick every second.
 * StartOrderTimer sets 120 seconds only if no countdown is running, and ClearOrderTimer stops it
 * and blanks the text. When the count reaches zero the player loses money and gets an infraction
 * and a strike, and the count restarts at 90 seconds while the timer keeps running.
 */
using UnityEngine;
using TMPro;

public class driveThruOrderTimerScript : MonoBehaviour
{
    public static driveThruOrderTimerScript instance;
    public float timer;
    public bool timerStarted = false;
    [SerializeField]TextMeshProUGUI timerText;
    [Header("Time")]
    public int minutes;
    public int seconds;
    [SerializeField] AudioSource errorSound;
    [SerializeField] AudioSource tick;
    float tickTimer;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        tickTimer = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if(timerStarted == true)
        {
            // minutes and seconds are recomputed every frame from the remaining float: 75.4 gives
            // 1 and 15.
            timer -= Time.deltaTime;

            minutes = Mathf.FloorToInt(timer / 60);
            seconds = Mathf.FloorToInt(timer % 60);

            // Separate one-second accumulator for the tick sound, started at 1 in Start and reset
            // after each tick.
            tickTimer -= Time.deltaTime;

            if(tickTimer <= 0f)
            {
                tick.Play();
                tickTimer = 1f;
            }

            if(timer <= 0f)
            {
                //infraction for taking too long on an order
                errorSound.Play();
                // Restarting at 90 instead of stopping means an open order is penalised again
                // every 90 seconds until ClearOrderTimer is called.
                timer = 90f;
                playerHudScript.instance.RemoveMoney(3);
                dailyInfractionBoardScript.instance.AddInfractions("• Took too long on a drive thru order");
                dailyInfractionBoardScript.instance.AddStrike();
            }

            // Ten seconds and below get a leading zero, so exactly 10 becomes "x:010"; the two
            // checks below turn that back into "1:10" or "0:10". Nine seconds shows as "1:09".
            if(seconds > 10)
            {
                timerText.text = minutes + ":" + seconds;
            }
            else
            {
                timerText.text = minutes + ":0" + seconds;
            }

            if(timerText.text == "1:010")
            {
                timerText.text = "1:10";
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

    public void StartOrderTimer()
    {
        if(timerStarted == false)
        {
            timerStarted = true;
            timer = 120f;
        }
    }

    public void ClearOrderTimer()
    {
        if(timerStarted == true)
        {
            timerStarted = false;
            timerText.text = "";
        }
    }
}
