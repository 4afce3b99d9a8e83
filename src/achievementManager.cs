/*
 * Keeps persistent achievement counters. Start loads each one from FileBasedPrefs under an "A_"
 * key, defaulting to 0. AddAchievement bumps the matching field and writes it straight back, so
 * the stored value matches the field after each call.
 */
using UnityEngine;

public class achievementManager : MonoBehaviour
{
    public static achievementManager instance;

    public int windowsBroken;
    public int customersServed;
    public int cds;
    public int firstShift;
    public int beatenGame;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }
    void Start()
    {
        windowsBroken = FileBasedPrefs.GetInt("A_WindowsBroken", 0);
        customersServed = FileBasedPrefs.GetInt("A_CustomersServed", 0);
        cds = FileBasedPrefs.GetInt("A_Cds", 0);
        beatenGame = FileBasedPrefs.GetInt("A_BeatenGame", 0);
        firstShift = FileBasedPrefs.GetInt("A_FirstShift", 0);
    }

    void Update()
    {

    }

    /// <summary>
    /// di picks the counter. Because of the pre-increment, the new count is saved: customersServed
    /// 4 becomes 5, and 5 is stored. "firstShift" is set to 1 rather than counted, and an unmatched
    /// string changes nothing before UpdateAchievement runs.
    /// </summary>
    public void AddAchievement(string di)
    {
        switch (di)
        {
            case "windowsBroken":
                FileBasedPrefs.SetInt("A_WindowsBroken", ++windowsBroken);
                break;

            case "customersServed":
                FileBasedPrefs.SetInt("A_CustomersServed", ++customersServed);
                break;

            case "CD":
                FileBasedPrefs.SetInt("A_Cds", ++cds);
                break;

            case "beatenGame":
                FileBasedPrefs.SetInt("A_BeatenGame", ++beatenGame);
                break;

            case "firstShift":
                firstShift = 1;
                FileBasedPrefs.SetInt("A_FirstShift", 1);
                break;
        }
        UpdateAchievement();
    }

    void UpdateAchievement()
    {

    }

    void OnApplicationQuit()
    {

    }
}
