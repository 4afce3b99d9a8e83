/*
 * A wall switch that toggles a set of light fixtures. Interact flips lightsEnabled and the
 * animator's Toggle bool, plays a click and calls ToggleLight on every fixture. It then blocks
 * further presses until Update has counted interactionTimer down from one second. While canBeUsed
 * is false, a press shows a popup in the language from progressManager instead. KillLights forces
 * all fixtures off and either locks the switch (true) or unlocks it (false).
 */
using UnityEngine;

public class lightSwitchScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private lightFixtureScript[] lightFixtures;

    public bool startOn;

    private float interactionTimer, interactionTimerMem;
    private bool hasBeenInteractedWith;
    public bool lightsEnabled;

    Animator anim;
    AudioSource source;

    public bool canBeUsed;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Sets a one-second lockout between presses; Update restores interactionTimer from this
        // value when it expires.
        interactionTimerMem = 1f;
        interactionTimer = interactionTimerMem;
        source = GetComponentInChildren<AudioSource>();
        canBeUsed = true;
        if(startOn)
        {
            // canBeUsed is set first, so the start-on press is never refused with the hint popup.
            Interact();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (hasBeenInteractedWith)
        {
            interactionTimer -= Time.deltaTime;
            if (interactionTimer <= 0)
            {
                // Resetting here lets the next press start a fresh one-second countdown.
                interactionTimer = interactionTimerMem;
                hasBeenInteractedWith = false;
            }
        }
    }

    public void Interact()
    {
        if(canBeUsed)
        {
            if (!hasBeenInteractedWith)
            {
                lightsEnabled = !lightsEnabled;
                // The animator bool is flipped from its current value rather than set from
                // lightsEnabled, so the two stay in step only while every change goes through this
                // method or KillLights.
                anim.SetBool("Toggle", !anim.GetBool("Toggle"));
                hasBeenInteractedWith = true;
                source.Play();
                foreach (lightFixtureScript temp in lightFixtures)
                {
                    // Each fixture flips its own isOn, so fixtures that differ from one another
                    // stay opposite after a toggle.
                    temp.ToggleLight();
                }
            }
        }
        else
        {
            // Languages not listed here fall through the switch and show no popup.
            switch (progressManager.instance.language)
            {
                case "English":     // English
                    GameManagement.UtilityScript.ContextPopup("Lights", "It won't budge! Use your flashlight");
                    break;

                case "Spanish": // Spanish
                    GameManagement.UtilityScript.ContextPopup("Luces", "No funciona; usa la linterna.");
                    break;

                case "Portuguese":  // Portuguese
                    GameManagement.UtilityScript.ContextPopup("Luzes", "Não quer ceder, use sua lanterna");
                    break;

                case "Russian":     // Russian
                    GameManagement.UtilityScript.ContextPopup("Освещение", "Не работает, используйте фонарик.");
                    break;

                case "French":     // French
                    GameManagement.UtilityScript.ContextPopup("Lumière", "L'interrupteur est coincé\u00A0! Utilise ta lampe-torche");
                    break;

                case "Turkish":     // Turkish
                    GameManagement.UtilityScript.ContextPopup("Işıklar", "Yerinden oynamayacak, el fenerini kullan");
                    break;

                case "Korean":     // Korean
                    GameManagement.UtilityScript.ContextPopup("조명", "꿈쩍도 안 합니다! 손전등을 사용하세요.");
                    break;

                case "Simplified Chinese":     // Simplified Chinese
                    GameManagement.UtilityScript.ContextPopup("灯", "没反应！打开手电筒吧");
                    break;

                case "Traditional Chinese":     // Traditional Chinese
                    GameManagement.UtilityScript.ContextPopup("電燈", "一點反應也沒有，快用你的手電筒");
                    break;

                case "Japanese":     // Japanese
                    GameManagement.UtilityScript.ContextPopup("電気", "電気がつきません！懐中電灯を使ってください");
                    break;

                case "German":     // German
                    GameManagement.UtilityScript.ContextPopup("Licht", "Geht nicht! Benutze deine Taschenlampe.");
                    break;

                case "Italian":     // Italian
                    GameManagement.UtilityScript.ContextPopup("Luci", "Non funziona! Usa la tua torcia.");
                    break;

                case "Polish":     // Polish
                    GameManagement.UtilityScript.ContextPopup("Światła", "Ani drgnie, użyj latarki.");
                    break;
            }
        }
    }

    public void KillLights(bool mode)
    {
        lightsEnabled = false;
        // Forcing Toggle false puts the switch graphic in the off position, so the next press
        // flips it to on.
        anim.SetBool("Toggle", false);
        // Both branches turn every fixture off; mode only decides whether the switch stays usable
        // afterward.
        if(mode == true)
        {
            canBeUsed = false;
            foreach (lightFixtureScript temp in lightFixtures)
            {
                temp.KillLighting();
            }
        }
        if (mode == false)
        {
            canBeUsed = true;
            foreach (lightFixtureScript temp in lightFixtures)
            {
                temp.KillLighting();
            }
        }
    }


}
