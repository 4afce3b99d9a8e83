/*
 * Lets the player squeeze ketchup or mustard onto the hot dog held by the shared assembly
 * singleton. If there is no dog, it instead tells the player in their chosen language why nothing
 * happened. Interact applies the condiment and locks the pump, and Update releases the lock one
 * second later, so presses inside that window do nothing. Start must run before the first press,
 * because Interact uses the Animator and AudioSource it caches.
 */
using GameManagement;
using UnityEngine;

public class condimentPumpScript : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Sets which condiment this pump dispenses. The ketchup and mustard branches are independent,
    /// so with both flags set one press applies ketchup and then mustard.
    /// </summary>
    public bool ketchup;
    public bool mustard;
    /// <summary>
    /// Seconds left on the lock. It is reset to 1 on each release, so every lock lasts one second.
    /// </summary>
    private float pumpTimer;
    /// <summary>
    /// True while the pump is locked after a press; Update counts the lock down.
    /// </summary>
    private bool pump;
    private Animator anim;
    private AudioSource source;

    public void Interact()
    {

        if (!pump)
        {
            // The lock is taken before the dog check. A failed press that only shows a popup still
            // blocks presses for one second, which also stops the popup repeating on rapid clicks.
            pump = true;
            if (ketchup)
            {
                // Only a dog registered with the assembly singleton can take condiment, and hasDog
                // chooses between applying it and warning the player.
                if (hotdogAssemblyScript.instance.hasDog)
                {
                    anim.SetTrigger("Pump");
                    // Showing the ketchup child on the held dog's hotdogScript is the visible
                    // result, and the hasKetchup flag set next records the same fact on the
                    // assembly singleton.
                    hotdogAssemblyScript.instance.currentDog.GetComponent<hotdogScript>().ketchup.SetActive(true);
                    hotdogAssemblyScript.instance.hasKetchup = true;
                    source.Play();
                    
                } else
                {
                    // The popup text is chosen by the exact language string in the progress
                    // manager. A language not listed here falls through the switch, and the press
                    // gives no feedback beyond the lock.
                    switch (progressManager.instance.language) 
                    { 
                        case "English":
                            UtilityScript.ContextPopup("Happy-Dog Assembly", "You need a cooked Happy-Dog");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("Preparación de Perrito feliz", "Necesitas un Perrito feliz cocinado.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Montagem do Happy-Dog", "Você precisa de um Happy-Dog pronto");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Вам нужен приготовленный «Счастье-дог».");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Il te faut un Happy-Dog cuit");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Pişmiş bir Happy-Dog’a ihtiyacın var");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("制作开心宝热狗", "你需要一根做熟了的开心宝热狗");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("Happy熱狗餐組裝", "你需要一個烹製完成的Happy熱狗");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("해피도그 조립", "익힌 해피도그가 필요합니다.");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("Happyドッグの作成", "出来上がったHappyドッグが必要です");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai bisogno di un Happy-Dog cotto");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Happy-Dog anrichten", "Du brauchst einen aufgewärmten Happy-Dog.");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Potrzebujesz przyrządzonego Happy-Doga.");
                            break;
                    
                    }
                }
            }

            // Checked separately rather than as an else of the ketchup branch, so one pump can
            // serve both condiments.
            if (mustard)
            {
                if (hotdogAssemblyScript.instance.hasDog)
                {
                    anim.SetTrigger("Pump");
                    // Mirrors the ketchup branch: the mustard child becomes visible on the held
                    // dog, and hasMustard records it on the assembly singleton.
                    hotdogAssemblyScript.instance.currentDog.GetComponent<hotdogScript>().mustard.SetActive(true);
                    hotdogAssemblyScript.instance.hasMustard = true;
                    source.Play();



                } else
                {
                    // Uses the same language table as the ketchup branch, so a change to the
                    // wording has to be made in both switches.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            UtilityScript.ContextPopup("Happy-Dog Assembly", "You need a cooked Happy-Dog");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("Preparación de Perrito feliz", "Necesitas un Perrito feliz cocinado.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Montagem do Happy-Dog", "Você precisa de um Happy-Dog pronto");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Вам нужен приготовленный «Счастье-дог».");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Il te faut un Happy-Dog cuit");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Pişmiş bir Happy-Dog’a ihtiyacın var");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("制作开心宝热狗", "你需要一根做熟了的开心宝热狗");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("Happy熱狗餐組裝", "你需要一個烹製完成的Happy熱狗");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("해피도그 조립", "익힌 해피도그가 필요합니다.");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("Happyドッグの作成", "出来上がったHappyドッグが必要です");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai bisogno di un Happy-Dog cotto");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Happy-Dog anrichten", "Du brauchst einen aufgewärmten Happy-Dog.");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Potrzebujesz przyrządzonego Happy-Doga.");
                            break;

                    }
                }
            }
        }

    }

    

    // Start is called before the first frame update
    void Start()
    {
        // Starts the countdown at one second, the same value Update restores after each release.
        pumpTimer = 1f;
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (pump)
        {
            // Counts down only while locked. At 60 fps each frame removes about 0.0167, so the
            // lock ends after roughly 60 frames. The timer then snaps back to 1 rather than
            // carrying over the overshoot.
            pumpTimer -= Time.deltaTime;
            if (pumpTimer <= 0)
            {
                pump = false;
                pumpTimer = 1f;
            }
        }
    }
}
