/*
 * Runs timed restaurant emergencies. StartEvent sets a countdown, triggers the matching hazard in
 * another system through its static instance, sets a localized instruction and starts a background
 * flash. Update then counts the timer down, and TimeAdjustments redraws it and keeps the alarm
 * looping. An event ends either through FinishEvent(true), called from outside, or through
 * Update's timeout path, which records an infraction and a strike before calling
 * FinishEvent(false). The eventActive flag and timer are the shared state read by Update,
 * TimeAdjustments, the autopilot coroutine and FinishEvent, and the autopilot starts random events
 * after waits of 40 to 69 whole seconds whenever none is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Expects an AudioSource on the same GameObject for the success sound, and the serialized text,
/// audio and image references to be assigned. TimeAdjustments touches timerText and eventAlarm
/// every frame, even when no event is running.
/// </summary>
public class eventSystemScript : MonoBehaviour
{
    //timer
    public float timer;
    /// <summary>
    /// Both are recomputed from timer every frame by TimeAdjustments, so writing them from outside
    /// has no lasting effect. Timer itself counts down in Update, is set to 70 or 40 by StartEvent
    /// and is set to 0 by FinishEvent.
    /// </summary>
    public int minutes;
    public int seconds;
    /// <summary>
    /// Shows the countdown as minutes:seconds and is cleared once timer reaches zero.
    /// </summary>
    [SerializeField] private TextMeshProUGUI timerText;
    /// <summary>
    /// Holds the localized instruction for the current event; it is blanked together with timerText
    /// when timer is at or below zero.
    /// </summary>
    [SerializeField] private TextMeshProUGUI timerTaskName;

    /// <summary>
    /// True from the end of StartEvent until FinishEvent or the timeout in Update clears it. It
    /// gates the countdown, the alarm loop and the autopilot's choice to start a new event.
    /// </summary>
    public bool eventActive;

    //instance
    public static eventSystemScript instance;
    /// <summary>
    /// Fetched in Start from this GameObject and played only on successful completion.
    /// </summary>
    private AudioSource source;
    /// <summary>
    /// Set true inside the autopilot coroutine once it gets past the endless-mode check, and
    /// cleared by StopEventAutopilot. StartEventSystem checks it to avoid starting a second
    /// autopilot.
    /// </summary>
    public bool eventSystemAuto;
    /// <summary>
    /// Handle from StartEventSystem, which StopEventAutopilot uses to stop that coroutine.
    /// </summary>
    private Coroutine eventSystemAutoCo;

    /// <summary>
    /// Looping is done by TimeAdjustments, which restarts the clip whenever it is not playing
    /// during an active event that has time left.
    /// </summary>
    [SerializeField] private AudioSource eventAlarm;
    /// <summary>
    /// Played once when an event times out.
    /// </summary>
    [SerializeField] private AudioSource strike;
    /// <summary>
    /// Toggled between white and black by ScreenFlash and reset to black by FinishEvent.
    /// </summary>
    [SerializeField] private Image screenBG;
    /// <summary>
    /// Only the most recently started ScreenFlash handle is kept here, and FinishEvent stops that
    /// one.
    /// </summary>
    Coroutine eventTimerFlashing;

    /// <summary>
    /// The random value is not a hazard of its own; StartEvent resolves it into one of the other
    /// four.
    /// </summary>
    public enum Events { trash, rat, toilet, grillfire, random }
    /// <summary>
    /// Holds the event being run. After a random start it holds the concrete event chosen, because
    /// the nested StartEvent call overwrites it.
    /// </summary>
    public Events events;
    

    private void Awake()
    {
        // If there are several instances, the last one to wake replaces the reference that other
        // scripts use.
        instance = this;
    }

    void Start()
    {
        // Assigned in Start, so source is only set once Start has run; FinishEvent(true) plays it.
        source = GetComponent<AudioSource>();
    }


    void Update()
    {
        // Runs before the countdown step, so the displayed value lags the timer by one frame's
        // decrement.
        TimeAdjustments();


        // The timer only decreases while an event is active; the timeout check below runs in the
        // same frame.
        if (eventActive && timer > -1)
        {
            timer -= Time.deltaTime;
        }

        // This is the timeout path, reached in the frame the countdown crosses zero. For example,
        // with 40 seconds at 60 frames per second it fires about 2400 frames after StartEvent,
        // unless FinishEvent(true) runs first.
        if (timer <= 0 && eventActive)
        {
            eventAlarm.Stop();
            // Records the failure on the daily board and adds a strike before the strike sound
            // plays.
            dailyInfractionBoardScript.instance.AddInfractions("Failed to complete a Restaurant Event");
            dailyInfractionBoardScript.instance.AddStrike();
            strike.Play();
            eventActive = false;
            // eventActive is already false here. FinishEvent clears it again, resets timer to 0,
            // stops the alarm and the flash, and resets the background.
            FinishEvent(false);

           
        }
    }
    
    /// <summary>
    /// Loops until StopCoroutine ends it, on a 1.5 second cycle: the current color stays for 1
    /// second, white shows for half a second, then black returns.
    /// </summary>
    IEnumerator ScreenFlash()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            screenBG.color = Color.white;
            yield return new WaitForSeconds(.5f);
            screenBG.color = Color.black;
        }
    }

    /// <summary>
    /// Called every frame from Update regardless of eventActive. It formats timer into timerText
    /// and keeps the alarm running while an event has time left.
    /// </summary>
    void TimeAdjustments()
    {
        // A timer of 65.3 gives minutes 1 and seconds 5, and a timer of 70 gives minutes 1 and
        // seconds 10.
        minutes = Mathf.FloorToInt(timer / 60F);
        seconds = Mathf.FloorToInt(timer % 60F);
        timerText.text = minutes + ":" + seconds;
        // Only values above 10 skip the leading zero, so seconds 5 gives "1:05". Seconds of
        // exactly 10 fall into the else branch as "1:010" or "0:010" and are rewritten by the two
        // checks below.
        if (seconds > 10)
        {
            timerText.text = minutes + ":" + seconds;
        }
        else
        {
            timerText.text = minutes + ":" + "0" + seconds;
        }

        // Only minutes 0 and 1 are rewritten, which covers the 70 and 40 second starting values,
        // since minutes never exceeds 1 with either.
        if (timerText.text == "1:010")
        {
            timerText.text = "1:10";
        }
        if (timerText.text == "0:010")
        {
            timerText.text = "0:10";
        }
        // At or below zero both texts are blanked, which is why the display stays empty between
        // events after FinishEvent sets timer to 0.
        if (timer <= 0f)
        {
            timerText.text = "";
            timerTaskName.text = "";
        }

        // Restarts the alarm each time a play finishes, so it repeats for the whole event until
        // FinishEvent or the timeout path stops it.
        if(!eventAlarm.isPlaying && timer > 0f && eventActive == true)
        {
            eventAlarm.Play();
        }
    }

    /// <summary>
    /// This is what starts the event
    /// </summary>
    public void StartEvent(Events e)
    {
        // Sets the countdown, starts the flash, triggers the hazard in its own system and sets the
        // text, with eventActive set last. The hasEventTimer upgrade gives 70 seconds instead of
        // 40, first shown as 1:10 rather than 0:40.
        timer = restaurantUpgradeSystem.instance.hasEventTimer ? 70f : 40f;
        events = e;

        // Started before the switch, so for a random event this handle is stopped just below and
        // replaced by the nested call.
        eventTimerFlashing = StartCoroutine(ScreenFlash());

        switch (events)
        {
            case Events.trash:

                // Hands the hazard itself to the trash system; this script only times it and
                // labels it.
                trashSystemScript.instance.Initiate();
                // A language name not listed here leaves timerTaskName with whatever text it held
                // before.
                switch (progressManager.instance.language)
                {
                    case "English":
                        timerTaskName.text = "Take out the trash near the back door!";
                        break;
                    case "Spanish":
                        timerTaskName.text = "Saca la basura que hay junto a la puerta de atrás";
                        break;
                    case "Portuguese":
                        timerTaskName.text = "Leve o lixo perto da porta dos fundos!";
                        break;
                    case "Russian":
                      timerTaskName.text = "Возьмите мусор возле черного хода и вынесите его!";
                        break;
                    case "French":
                        timerTaskName.text = "Sors les poubelles près de la porte de derrière\u00A0!";
                        break;
                    case "Turkish":
                       timerTaskName.text = "Çöpü arka kapının yanından dışarı çıkart!";
                        break;
                    case "Simplified Chinese":
                       timerTaskName.text = "把后门附近的垃圾倒了！";
                        break;
                    case "Traditional Chinese":
                        timerTaskName.text = "將後門附近的垃圾拿去倒！";
                        break;
                    case "Korean":
                       timerTaskName.text = "쓰레기를 뒷문 근처에 내다 버리세요!";
                        break;
                    case "Japanese":
                      timerTaskName.text = "ゴミは裏口近くに出そう！";
                        break;
                    case "German":
                      timerTaskName.text = "Nimm den Müll in der Nähe der Hintertür und bring ihn raus!";
                        break;
                    case "Italian":
                        timerTaskName.text = "Porta fuori la spazzatura vicino alla porta sul retro!";
                        break;
                    case "Polish":
                       timerTaskName.text = "Wynieś śmieci i zostaw je obok tylnych drzwi!";
                        break;
                }
                break;
            case Events.rat:
                // Spawns the Resources prefab at the position of the scene object found by that
                // exact name, so both the prefab and the object must exist.
                Instantiate(Resources.Load<GameObject>("AI/Ratburg"), GameObject.Find("Customer Spawn (1)").transform.position, Quaternion.identity);
                switch (progressManager.instance.language)
                {
                    case "English":
                        timerTaskName.text = "Find and dispose of the live rat in the restaurant!";
                        break;
                    case "Spanish":
                        timerTaskName.text = "Deshazte de la rata que hay en el restaurante!";
                        break;
                    case "Portuguese":
                        timerTaskName.text = "Encontre e livre-se do rato vivo no restaurante!";
                        break;
                    case "Russian":
                        timerTaskName.text = "Найдите живую крысу в ресторане и избавьтесь от нее!";
                        break;
                    case "French":
                        timerTaskName.text = "Attrape le rat qui traîne dans le restaurant et débarrasse-toi de lui\u00A0!";
                        break;
                    case "Turkish":
                        timerTaskName.text = "Restorandaki canlı fareyi bul ve imha et!";
                        break;
                    case "Simplified Chinese":
                        timerTaskName.text = "找到餐厅里的老鼠，然后处理掉！";
                        break;
                    case "Traditional Chinese":
                        timerTaskName.text = "找出餐廳的老鼠，然後處理掉！";
                        break;
                    case "Korean":
                        timerTaskName.text = "식당에서 살아있는 쥐를 찾아 처리하세요!";
                        break;
                    case "Japanese":
                        timerTaskName.text = "ネズミを見つけて駆除しよう！";
                        break;
                    case "German":
                        timerTaskName.text = "Finde die Ratte im Restaurant und entsorge sie!";
                        break;
                    case "Italian":
                        timerTaskName.text = "Trova e sbarazzati del topo vivo nel ristorante!";
                        break;
                    case "Polish":
                        timerTaskName.text = "Znajdź żywego szczura i pozbądź się go z restauracji!";
                        break;
                }
                break;
            case Events.toilet:
                // The toilet system's Backup starts this hazard; the countdown and the text stay
                // here.
                toiletClogEventScript.instance.Backup();
                switch (progressManager.instance.language)
                {
                    case "English":
                        timerTaskName.text = "The toilet is flooding! Plunge it!";
                        break;
                    case "Spanish":
                        timerTaskName.text = "Se ha atascado el váter. ¡Arréglalo!";
                        break;
                    case "Portuguese":
                        timerTaskName.text = "O banheiro está inundado! Desentupa!";
                        break;
                    case "Russian":
                        timerTaskName.text = "В туалете засор! Устраните его!";
                        break;
                    case "French":
                        timerTaskName.text = "Les toilettes débordent\u00A0! Débouche-les\u00A0!";
                        break;
                    case "Turkish":
                        timerTaskName.text = "Tuvalet taşıyor! Pompala!";
                        break;
                    case "Simplified Chinese":
                        timerTaskName.text = "厕所堵了！赶紧去解决！";
                        break;
                    case "Traditional Chinese":
                        timerTaskName.text = "馬桶淹水了！快去通馬桶！";
                        break;
                    case "Korean":
                        timerTaskName.text = "변기가 넘치고 있습니다! 뚫으세요!";
                        break;
                    case "Japanese":
                        timerTaskName.text = "トイレが水漏れ中！修理しよう！";
                        break;
                    case "German":
                        timerTaskName.text = "Die Toilette läuft über! Benutze die Gummiglocke!";
                        break;
                    case "Italian":
                        timerTaskName.text = "Il water sta straripando! Asciugalo!";
                        break;
                    case "Polish":
                        timerTaskName.text = "Wybiła toaleta! Udrożnij ją!";
                        break;
                }
                break;
            case Events.grillfire:
                // Starts the burn in the grill system; the countdown and the text stay here.
                grillFireEvent.instance.StartBurn();
                switch (progressManager.instance.language)
                {
                    case "English":
                        timerTaskName.text = "The grill is on fire! Turn the appliances off!";
                        break;
                    case "Spanish":
                        timerTaskName.text = "¡La plancha está ardiendo! Apaga las máquinas.";
                        break;
                    case "Portuguese":
                        timerTaskName.text = "A grelha está pegando fogo! Desligue os aparelhos!";
                        break;
                    case "Russian":
                        timerTaskName.text = "Гриль горит! Отключите приборы!";
                        break;
                    case "French":
                        timerTaskName.text = "Le gril brûle\u00A0! Éteins les appareils\u00A0!";
                        break;
                    case "Turkish":
                        timerTaskName.text = "Izgara alev aldı! Aletleri kapat!";
                        break;
                    case "Simplified Chinese":
                        timerTaskName.text = "烧烤架着火了！赶紧关掉电器！";
                        break;
                    case "Traditional Chinese":
                        timerTaskName.text = "烤架著火了！快關閉電器！";
                        break;
                    case "Korean":
                        timerTaskName.text = "그릴에 불이 붙었습니다! 기기의 전원을 끄세요!";
                        break;
                    case "Japanese":
                        timerTaskName.text = "グリルが火事です！主電源をオフにしろ！";
                        break;
                    case "German":
                        timerTaskName.text = "Der Grill steht in Flammen! Schalte die Geräte (Appliances) aus!";
                        break;
                    case "Italian":
                        timerTaskName.text = "La griglia è in fiamme! Spegni le attrezzature!";
                        break;
                    case "Polish":
                        timerTaskName.text = "Grill się pali! Wyłącz urządzenia!";
                        break;
                }
                break;
            // UnityEngine.Random.Range with integer arguments excludes the upper bound, so i here
            // is 0, 1, 2 or 3. The nested StartEvent call runs the chosen event's setup, and the text
            // set afterwards repeats the same instruction.
            case Events.random:
                // Stops the flash started a few lines above, because the nested StartEvent below
                // starts its own flash and overwrites the handle.
                StopCoroutine(eventTimerFlashing);
                int i = UnityEngine.Random.Range(0, 4);
                switch (i)
                {
                    case 0:
                        // The nested call sets timer, events, the flash, the hazard and the text,
                        // and sets eventActive to true before control returns here.
                        StartEvent(Events.trash);
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                timerTaskName.text = "Take out the trash near the back door!";
                                break;
                            case "Spanish":
                                timerTaskName.text = "Saca la basura que hay junto a la puerta de atrás";
                                break;
                            case "Portuguese":
                                timerTaskName.text = "Leve o lixo perto da porta dos fundos!";
                                break;
                            case "Russian":
                                timerTaskName.text = "Возьмите мусор возле черного хода и вынесите его!";
                                break;
                            case "French":
                                timerTaskName.text = "Sors les poubelles près de la porte de derrière\u00A0!";
                                break;
                            case "Turkish":
                                timerTaskName.text = "Çöpü arka kapının yanından dışarı çıkart!";
                                break;
                            case "Simplified Chinese":
                                timerTaskName.text = "把后门附近的垃圾倒了！";
                                break;
                            case "Traditional Chinese":
                                timerTaskName.text = "將後門附近的垃圾拿去倒！";
                                break;
                            case "Korean":
                                timerTaskName.text = "쓰레기를 뒷문 근처에 내다 버리세요!";
                                break;
                            case "Japanese":
                                timerTaskName.text = "ゴミは裏口近くに出そう！";
                                break;
                            case "German":
                                timerTaskName.text = "Nimm den Müll in der Nähe der Hintertür und bring ihn raus!";
                                break;
                            case "Italian":
                                timerTaskName.text = "Porta fuori la spazzatura vicino alla porta sul retro!";
                                break;
                            case "Polish":
                                timerTaskName.text = "Wynieś śmieci i zostaw je obok tylnych drzwi!";
                                break;
                        }
                        break;
                    case 1:
                        StartEvent(Events.rat);
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                timerTaskName.text = "Find and dispose of the live rat in the restaurant!";
                                break;
                            case "Spanish":
                                timerTaskName.text = "Deshazte de la rata que hay en el restaurante!";
                                break;
                            case "Portuguese":
                                timerTaskName.text = "Encontre e livre-se do rato vivo no restaurante!";
                                break;
                            case "Russian":
                                timerTaskName.text = "Найдите живую крысу в ресторане и избавьтесь от нее!";
                                break;
                            case "French":
                                timerTaskName.text = "Attrape le rat qui traîne dans le restaurant et débarrasse-toi de lui\u00A0!";
                                break;
                            case "Turkish":
                                timerTaskName.text = "Restorandaki canlı fareyi bul ve imha et!";
                                break;
                            case "Simplified Chinese":
                                timerTaskName.text = "找到餐厅里的老鼠，然后处理掉！";
                                break;
                            case "Traditional Chinese":
                                timerTaskName.text = "找出餐廳的老鼠，然後處理掉！";
                                break;
                            case "Korean":
                                timerTaskName.text = "식당에서 살아있는 쥐를 찾아 처리하세요!";
                                break;
                            case "Japanese":
                                timerTaskName.text = "ネズミを見つけて駆除しよう！";
                                break;
                            case "German":
                                timerTaskName.text = "Finde die Ratte im Restaurant und entsorge sie!";
                                break;
                            case "Italian":
                                timerTaskName.text = "Trova e sbarazzati del topo vivo nel ristorante!";
                                break;
                            case "Polish":
                                timerTaskName.text = "Znajdź żywego szczura i pozbądź się go z restauracji!";
                                break;
                        }
                        break;
                    case 2:
                        StartEvent(Events.toilet);
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                timerTaskName.text = "The toilet is flooding! Plunge it!";
                                break;
                            case "Spanish":
                                timerTaskName.text = "Se ha atascado el váter. ¡Arréglalo!";
                                break;
                            case "Portuguese":
                                timerTaskName.text = "O banheiro está inundado! Desentupa!";
                                break;
                            case "Russian":
                                timerTaskName.text = "В туалете засор! Устраните его!";
                                break;
                            case "French":
                                timerTaskName.text = "Les toilettes débordent\u00A0! Débouche-les\u00A0!";
                                break;
                            case "Turkish":
                                timerTaskName.text = "Tuvalet taşıyor! Pompala!";
                                break;
                            case "Simplified Chinese":
                                timerTaskName.text = "厕所堵了！赶紧去解决！";
                                break;
                            case "Traditional Chinese":
                                timerTaskName.text = "馬桶淹水了！快去通馬桶！";
                                break;
                            case "Korean":
                                timerTaskName.text = "변기가 넘치고 있습니다! 뚫으세요!";
                                break;
                            case "Japanese":
                                timerTaskName.text = "トイレが水漏れ中！修理しよう！";
                                break;
                            case "German":
                                timerTaskName.text = "Die Toilette läuft über! Benutze die Gummiglocke!";
                                break;
                            case "Italian":
                                timerTaskName.text = "Il water sta straripando! Asciugalo!";
                                break;
                            case "Polish":
                                timerTaskName.text = "Wybiła toaleta! Udrożnij ją!";
                                break;
                        }
                        break;
                    case 3:
                        StartEvent(Events.grillfire);
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                timerTaskName.text = "The grill is on fire! Turn the appliances off!";
                                break;
                            case "Spanish":
                                timerTaskName.text = "¡La plancha está ardiendo! Apaga las máquinas.";
                                break;
                            case "Portuguese":
                                timerTaskName.text = "A grelha está pegando fogo! Desligue os aparelhos!";
                                break;
                            case "Russian":
                                timerTaskName.text = "Гриль горит! Отключите приборы!";
                                break;
                            case "French":
                                timerTaskName.text = "Le gril brûle\u00A0! Éteins les appareils\u00A0!";
                                break;
                            case "Turkish":
                                timerTaskName.text = "Izgara alev aldı! Aletleri kapat!";
                                break;
                            case "Simplified Chinese":
                                timerTaskName.text = "烧烤架着火了！赶紧关掉电器！";
                                break;
                            case "Traditional Chinese":
                                timerTaskName.text = "烤架著火了！快關閉電器！";
                                break;
                            case "Korean":
                                timerTaskName.text = "그릴에 불이 붙었습니다! 기기의 전원을 끄세요!";
                                break;
                            case "Japanese":
                                timerTaskName.text = "グリルが火事です！主電源をオフにしろ！";
                                break;
                            case "German":
                                timerTaskName.text = "Der Grill steht in Flammen! Schalte die Geräte (Appliances) aus!";
                                break;
                            case "Italian":
                                timerTaskName.text = "La griglia è in fiamme! Spegni le attrezzature!";
                                break;
                            case "Polish":
                                timerTaskName.text = "Grill się pali! Wyłącz urządzenia!";
                                break;
                        }
                        break;
                }
                // Logs the concrete event, since the nested call replaced the value of events.
                print("chose: " + events.ToString());
                break;
        }
        // Set last, so the countdown and the alarm loop only begin once setup is done. The first
        // decrement happens on the next Update.
        eventActive = true;
    }

    /// <summary>
    /// A true value plays the success sound from source. Both branches clear eventActive, zero the
    /// timer and stop the alarm, and then the flash is stopped and the background reset. Update
    /// calls this with false on timeout; a true call comes from outside.
    /// </summary>
    public void FinishEvent(bool success)
    {
        if (success)
        {
            eventActive = false;
            timer = 0f;
            source.Play();
            eventAlarm.Stop();
        }
        else
        {
            eventActive = false;
            timer = 0f;
            eventAlarm.Stop();
        }
        // Stops only the latest flash handle, which StartEvent must have created first.
        StopCoroutine(eventTimerFlashing);
        screenBG.color = Color.black;
    }

    /// <summary>
    /// Starts the autopilot unless one has already set eventSystemAuto. In endless mode the flag is
    /// never set, so each call starts a coroutine that ends after one frame.
    /// </summary>
    public void StartEventSystem()
    {
        if (!eventSystemAuto)
        {
            eventSystemAutoCo = StartCoroutine(EventSystemAutoPilot());
        }
    }

    /// <summary>
    /// Stops the coroutine started by StartEventSystem and clears the flag so the autopilot can be
    /// started again. It expects StartEventSystem to have stored a handle.
    /// </summary>
    public void StopEventAutopilot()
    {
        StopCoroutine(eventSystemAutoCo);
        eventSystemAuto = false;
    }

    /// <summary>
    /// Loops forever: waits until no event is active, waits a random interval, checks again, and
    /// then starts a random hazard unless the evil farm flag is set.
    /// </summary>
    IEnumerator EventSystemAutoPilot()
    {
        // In endless mode the coroutine yields once and ends without setting eventSystemAuto, so
        // no events are scheduled.
        if (burgerFarmManager.instance.EndlessMode)
        {
            yield return null;
        }
        else
        {
            eventSystemAuto = true;
            while (true)
            {
                // Yields on every pass, so the infinite loop never blocks a frame.
                yield return new WaitForEndOfFrame();
                if (eventActive)
                {
                    // While an event runs, the loop only polls, and it never stacks a second event
                    // on top.
                    yield return null;
                }
                else
                {
                    // Integer Random.Range excludes the upper bound, so the wait is 40 to 69 whole
                    // seconds.
                    yield return new WaitForSeconds(UnityEngine.Random.Range(40, 70));
                    // Checked again because an event may have been started by another caller
                    // during the wait.
                    if (eventActive == false)
                    {
                        // On the evil farm nothing starts, and the loop goes back to waiting
                        // another interval.
                        if (burgerFarmManager.instance.isEvilFarm == false)
                        {
                            // There are five outcomes and one of them is empty, so each hazard has
                            // a one in five chance per interval and one interval in five passes
                            // without an event. The random value is never chosen here.
                            int i = UnityEngine.Random.Range(0, 5);
                            switch (i)
                            {
                                case 0:
                                    StartEvent(Events.trash);
                                    break;
                                case 1:
                                    StartEvent(Events.rat);
                                    break;
                                // This case is empty, so this draw starts nothing and the loop
                                // schedules a new wait.
                                case 2:
                                    break;
                                case 3:
                                    StartEvent(Events.toilet);
                                    break;
                                case 4:
                                    StartEvent(Events.grillfire);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
