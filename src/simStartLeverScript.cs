/*
 * Drives the lever that starts a simulated shift. Start caches the animator and audio and reads
 * the EndlessMode preference. The first Interact marks the lever broken, animates it, calls
 * StartShift and ToggleRestaurant(true) on retroSimulationManager, stops the buzzing, plays the
 * pull sound and, in endless mode, sets an objective. Every later Interact only shows a localized
 * popup. Switch replaces the lever with a loose handle flung by a random impulse and shows an
 * explosion object.
 */
using UnityEngine;

public class simStartLeverScript : MonoBehaviour,ICrosshair, IInteractive
{
    #region Declares
    public bool broken;

    private Animator anim;

    [SerializeField] private Rigidbody leverRB;

    [SerializeField] private GameObject lever;

    private AudioSource source;

    [SerializeField] private GameObject falseHandle;

    [SerializeField] private GameObject explosion;

    private bool endlessMode;



    [SerializeField] private AudioSource buzzing;


    /// <summary>
    /// Set in Awake, which runs before Start, so it refers to the last lever to wake.
    /// </summary>
    public static simStartLeverScript instance;
    #endregion


    #region MonoBehaviours

    private void Awake()
    {
        instance = this;
    }

   

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        // Any stored value other than 0 turns on endless mode; a missing key reads as 0 and leaves
        // it off.
        if (FileBasedPrefs.GetInt("EndlessMode", 0) == 0) { return; }
        endlessMode = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion


    #region Methods
    public void Interact()
    {
        if (!broken)
        {
            // Setting broken first makes the pull happen once; the field is public, so clearing it
            // elsewhere would allow another pull.
            broken = true;
            anim.SetTrigger("Pull");
            retroSimulationManager.instance.StartShift();
            retroSimulationManager.instance.ToggleRestaurant(true);
            source.Play();
            buzzing.Stop();
            // The endless objective is assigned only after the shift has been started.
            if (endlessMode) { GameManagement.UtilityScript.AssignObjective("ENDLESS MODE"); }
        }
        else
        {
            // An unlisted language value shows no popup.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Lever", "It's broken, it won't work anymore!");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Palanca", "Está rota; ya no volverá a funcionar.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Alavanca", "Está quebrada, não funciona mais!");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Рычаг", "Он сломан и больше работать не будет!");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Levier", "Il est cassé, impossible de le faire fonctionner");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Kaldıraç", "Kırık, çalışmıyor artık!");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("把手", "坏了，不能用了！");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("控制桿", "它故障了，已經無法使用！");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("레버", "부러져서 더는 작동하지 않습니다!");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("レバー", "壊れているようです");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Leva", "È rotta, non funziona più!");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Hebel", "Funktioniert nicht mehr. Der ist wohl kaputt!");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Dźwignia", "Nie działa i już do niczego się nie nada.");
                    break;

            }
        }
    }


    public void Switch()
    {
        lever.SetActive(false);
        falseHandle.SetActive(true);
        // Random.insideUnitSphere has length at most 1 and the int Range returns 5 to 9, so the
        // impulse magnitude is at most 9; for example, a vector of length 0.5 times 6 gives an
        // impulse of 3.
        falseHandle.GetComponent<Rigidbody>().AddForce(Random.insideUnitSphere * Random.Range(5, 10), ForceMode.Impulse);
        explosion.SetActive(true);
    }


    #endregion
}
