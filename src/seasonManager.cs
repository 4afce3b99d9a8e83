using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton holding the simulated month and day and the season derived from them.
/// </summary>
public class seasonManager : MonoBehaviour
{
    public static seasonManager instance;

    public int month;
    public int day;
    public string season;

    private void Awake()
    {
        // A duplicate from a reloaded scene destroys itself, so only the first instance survives
        // across loads.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(this);
        } else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Loads data from the file, if the data exists
    /// </summary>
    public void LoadData()
    {
        // Without saved values, month is random in 1..12 and day in 1..30, since Random.Range's
        // int maximum is exclusive.
        month = FileBasedPrefs.GetInt("month", Random.Range(1, 13));
        day = FileBasedPrefs.GetInt("day",Random.Range(1,31));
        CalculateSeason();
    }

    /// <summary>
    /// Calculate what season is, based on the month
    /// </summary>
    void CalculateSeason() {
        // Months 3-5 give Spring, 6-8 Summer, 9-11 Fall, and 12 or more, or 2 or less, Winter, so
        // a zero month still gives Winter.
        if (month > 2 && month < 6) {
            season = "Spring";
        }
        if (month > 5 && month < 9) {
            season = "Summer";
        }
        if (month > 8 && month < 12) {
            season = "Fall";
        }
        if (month >= 12) {
            season = "Winter";
        }
        if (month <= 2) {
            season = "Winter";
        }
        progressManager.instance.season = season;
    }

    /// <summary>
    /// Save data
    /// </summary>
    public void SaveData() {
        FileBasedPrefs.SetInt("month", month);
        FileBasedPrefs.SetInt("day",day);
    }

    /// <summary>
    /// Progresses time by 60 days
    /// </summary>
    public void ProgressTime() {
        // Carries into the next month in 31-day steps: day 20 becomes 80, then 49, then 18, so
        // month rises by 2.
        day += 60;

        while(day > 31) {
            month++;
            int remainder = day - 31;
            day = 0;
            day += remainder;
        }
        // Wraps past December, so month 13 or 14 becomes 1 or 2.
        if (month > 12) {
            month -= 12;
        }
    }

    /// <summary>
    /// Subscribes to scene loads when this script gets enabled
    /// </summary>
    private void OnEnable() {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// Invoked when this script gets disabled
    /// </summary>
    private void OnDisable() {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// Invoked when a scene is loaded
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        LoadData();
        Debug.Log("It is day number " + day + " of the month: " + month + ", and the season is " + season);
        // This rerolls only the fields in memory after the season is already computed; it is not
        // saved here.
        if (month == 0 || day == 0) {
            Debug.Log("Generated new seasonal data");
            month = UnityEngine.Random.Range(1,13);
            day = UnityEngine.Random.Range(1,32);
        }
    }

    /// <summary>
    /// Update per frame
    /// </summary>
    void Update() {

    }
}
