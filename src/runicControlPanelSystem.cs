/*
 * Runs a four-letter code puzzle. A random code is shown, and the letters the player enters
 * through InputLetter are checked one position at a time. A wrong letter plays the error sound and
 * rolls a new code. A full match plays the success sound and makes a new code, then switches the
 * evil farm off, closes the lever and removes a strike. Awake stores the static instance so other
 * scripts can call the panel.
 */
using UnityEngine;
using TMPro;

public class runicControlPanelSystem : MonoBehaviour
{
    public static runicControlPanelSystem instance;

    public string correctCombo;
    public string enteredCombo;
    public int inputIndex;

    private Animator anim;

    [SerializeField] TextMeshProUGUI code;
    [SerializeField] TextMeshProUGUI enteredCode;

    [SerializeField] public GameObject redlight;
    [SerializeField] public GameObject greenlight;
    /// <summary>
    /// Each code letter is drawn from these twelve entries and repeats are allowed, so a code such
    /// as "zzab" is possible.
    /// </summary>
    string[] letters = { "z", "v", "b", "n", "m", "p", "l", "g", "j", "f", "s", "a" };

    public bool canOpen;

    [Header("Audio References")]
    AudioSource source;
    [SerializeField] AudioClip correctSound;
    [SerializeField] AudioClip incorrectSound;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();

        InitializeACM();
    }

    /// <summary>
    /// Appends rather than replaces, which is why Clear runs before every later call; otherwise the
    /// code would grow past four letters.
    /// </summary>
    public void InitializeACM()
    {
        for (int i = 0;  i < 4; i++)
        {
            string l = letters[Random.Range(0, letters.Length)];
            correctCombo += l;
            code.text += l;
        }
    }
    public void InputLetter(string letter)
    {
        //check for letter

        enteredCombo += letter;
        enteredCode.text += letter;

        // Only the newest letter is compared, at the current position. For code "zvbn", entering
        // "z" then "b" fails at index 1 and resets everything.
        if (enteredCombo[inputIndex] == correctCombo[inputIndex])
        {
            inputIndex++;
            if (inputIndex >= 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (enteredCombo[i] != correctCombo[i])
                    {
                        //unhappy buzz
                        InputError();
                        return;
                    }
                }
                //happy buzz
                source.clip = correctSound;
                source.Play();
                Clear();
                CorrectCombo();
            }

        } else
        {
            InputError();
        }
    }

    public void InputError()
    {
        print("Input ERROR");
        source.clip = incorrectSound;
        source.Play();
        Clear();
        InitializeACM();
    }
    /// <summary>
    /// A new code is generated here because Clear has just emptied it.
    /// </summary>
    public void CorrectCombo()
    {
        InitializeACM();
        burgerFarmManager.instance.ToggleEvilFarm(false);
        runicControlPanelLeverScript.instance.Close();
        dailyInfractionBoardScript.instance.RemoveStrike();
    }
    public void Clear()
    {
        inputIndex = 0;
        correctCombo = "";
        code.text = "";
        enteredCombo = "";
        enteredCode.text = "";
    }
    public void Open()
    {
        anim.SetBool("Open", true);
    }
    public void Close()
    {
        anim.SetBool("Open", false);
    }
}
