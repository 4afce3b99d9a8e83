/*
 * Controls a set of sprinklers with a limited supply of run time. While water remains, Interact
 * toggles them through ToggleSprinkers, which plays or stops every particle system and sound and
 * sets the animator's Toggle flag. Update drains sprinklerSauce only while they are on. When it
 * reaches zero, Empty shuts everything off and latches empty; after that, Interact shows a
 * localized popup and ToggleSprinkers does nothing.
 */
using UnityEngine;

public class sprinklerSystemScript : MonoBehaviour, ICrosshair, IInteractive
{

    #region Declares
    private Animator anim;

    [SerializeField] private ParticleSystem[] particles;

    [SerializeField] private AudioSource[] sprinklerSounds;

    /// <summary>
    /// Set in Awake so other scripts can reach the sprinkler system from Start onward; the last one
    /// to wake wins.
    /// </summary>
    public static sprinklerSystemScript instance;

    [SerializeField] private AudioSource switchSound;

    private eventSystemScript eventsystem;

    private grillFireEvent grillfire;

    /// <summary>
    /// Once Empty sets this, nothing in this class clears it, so the sprinklers stay off for the
    /// rest of the object's life.
    /// </summary>
    private bool empty;

    public bool sprinklersEnabled;

    /// <summary>
    /// Seconds of run time left. Start sets it to 15, so the sprinklers can run 15 seconds in total
    /// across all toggles; for example, 10 seconds on and then off leaves 5.
    /// </summary>
    public float sprinklerSauce;

    #endregion


    #region MonoBehaviours

    void Awake()
    {
        instance = this;
    }



    void Update()
    {
       if (sprinklersEnabled)
        {
            sprinklerSauce -= Time.deltaTime;
            // Empty runs on the frame the supply first reaches zero; because it turns
            // sprinklersEnabled off, it is not called again.
            if (sprinklerSauce <= 0)
            {
                Empty();
            }
        }
    }

    private void Start()
    {
        eventsystem = eventSystemScript.instance;
        grillfire = grillFireEvent.instance;
        anim = GetComponent<Animator>();
        sprinklerSauce = 15;
    }
    #endregion

    #region Methods

    void Empty()
    {
        sprinklersEnabled = false;
        anim.SetBool("Toggle", false);
        foreach (ParticleSystem p in particles) { p.Stop(); }
        foreach (AudioSource s in sprinklerSounds) { s.Stop(); }
        empty = true;
    }

    /// <summary>
    /// Public and guarded on empty by itself, so it does nothing once the supply is gone, even when
    /// called directly.
    /// </summary>
    public void ToggleSprinkers()
    {
        if (!empty)
        {
            switchSound.Play();
            // Flipping first and then testing the new value with two separate ifs means exactly
            // one branch runs per call.
            sprinklersEnabled = !sprinklersEnabled;
            if (sprinklersEnabled)
            {
                anim.SetBool("Toggle", true);
                foreach (ParticleSystem p in particles) { p.Play(); }
                foreach (AudioSource s in sprinklerSounds) { s.Play(); }
            }

            if (!sprinklersEnabled)
            {
                anim.SetBool("Toggle", false);
                foreach(ParticleSystem p in particles) { p.Stop(); }
                foreach (AudioSource s in sprinklerSounds) { s.Stop(); }
            }
        }
    }

    public void Interact()
    {
        if (!empty)
        {
            ToggleSprinkers();
        }

        else
        {
            // Any language not listed shows no popup.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Water Conservation", "There's no more water left for today");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Conservación de agua", "Hoy ya no queda nada de agua.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Economia de água", "Acabou a água por hoje");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Экономия воды", "На сегодня воды больше не осталось.");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Réserve d'eau", "Il ne reste plus d'eau pour aujourd'hui");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Su Muhafazası", "Bugün kalan daha fazla su yok");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("用水限额", "今天的水量已经用完了");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("儲水", "今天的水一滴也不剩了");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("물 절약", "오늘은 물이 다 떨어졌습니다.");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("水を大切に", "今日の分の水はもう残っていません");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Conservazione dell'acqua", "Oggi non c'è più acqua");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Wasser sparen", "Für heute ist das Wasser aufgebraucht.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Oszczędzanie wody", "Dziś nie będzie już więcej wody.");
                    break;
            }
        }
    }
    #endregion
}
