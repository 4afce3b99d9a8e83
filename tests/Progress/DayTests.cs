/*
 * Covers the day cycle: beds end the day or refuse before work, dream scenes advance CurrentDay
 * and load the next scene, and the objective helper and triggers set the objective and the scene
 * layout. Each test seeds FileBasedPrefs before calling Scene, builds the script under test, and
 * steps once so its start code runs. It then acts and checks the saved keys, the active build
 * index and the HUD objective. Host.Seconds carries each test across fade and load delays.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// Sleeping ends the day, dreams lead to the next one, and the objective follows the day.
public class DayTests : ProgressTest
{
    public DayTests() : base("Apartment") { }

    /// <summary>
    /// This is the build index of the active scene, used to follow the two-step load after a fade.
    /// </summary>
    static int SceneIndex => SceneManager.GetActiveScene().buildIndex;

    [Theory]
    [InlineData(2, 4)]
    [InlineData(1, 1)]
    [InlineData(0, 6)]
    public void AfterWorkTheBedFadesToTheNightsScene(int day, int index)
    {
        // HasWorked at 1 marks the workday as done, so the bed ends the day.
        FileBasedPrefs.SetInt("HasWorked", 1);
        FileBasedPrefs.SetInt("CurrentDay", day);
        Scene();
        var bed = new GameObject("Bed").AddComponent<bedScript>();
        Host.Step();

        bed.Interact();
        Host.Step();

        // The bed records bed as the entrance and clears HasWorked.
        Assert.Equal(("bed", 0), (FileBasedPrefs.GetString("Entrance"), FileBasedPrefs.GetInt("HasWorked")));
        Assert.NotNull(GameObject.Find("Fade Out Canvas(Clone)"));
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // Build index 6 is active just before five seconds and the day's own scene a moment after:
        // day 2 leads to 4, day 1 to 1 and day 0 stays at 6.
        Host.Seconds(4.9f);
        Assert.Equal(6, SceneIndex);
        Host.Seconds(0.2f);
        Assert.Equal(index, SceneIndex);
    }

    [Theory]
    [InlineData("English", "Sleeping", "You're not tired, go to work instead!")]
    [InlineData("Korean", "잠자기", "피곤하지 않습니다. 가서 일이나 하세요!")]
    public void BeforeWorkTheBedSendsThePlayerToWork(string language, string title, string text)
    {
        FileBasedPrefs.SetInt("CurrentDay", 2);
        FileBasedPrefs.SetString("language", language);
        Scene();
        var bed = new GameObject("Bed").AddComponent<bedScript>();
        Host.Step();

        bed.Interact();
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        // Before work the bed only shows the popup, and within six seconds build index 6 is
        // active.
        Host.Seconds(6);
        Assert.Equal(6, SceneIndex);
    }

    [Fact]
    public void SleepingInThePlayersBedStartsTheNextDay()
    {
        FileBasedPrefs.SetInt("HasWorked", 1);
        FileBasedPrefs.SetInt("Energy", 2);
        FileBasedPrefs.SetInt("month", 12);
        FileBasedPrefs.SetInt("day", 20);
        FileBasedPrefs.SetInt("totalsolditems", 9);
        FileBasedPrefs.SetString("notes", "• Buy buns\n");
        FileBasedPrefs.SetString("language", "German");
        progressManager progress = Scene();
        var bed = new GameObject("Bed").AddComponent<playerBedScript>();
        // A player is built for the scene the bed loads, so the objective can be read afterwards.
        Host.SceneContents = s => Player();
        Host.Step();
        // With the work done, the objective before sleeping is GO TO SLEEP.
        Assert.Equal("GO TO SLEEP", Objective);

        bed.Interact();
        Host.Seconds(5.1f);

        Assert.Equal(("", 0), (FileBasedPrefs.GetString("notes"), FileBasedPrefs.GetInt("totalsolditems")));
        // Sleeping refills Energy to 5 and clears HasWorked, and the saved month and day change
        // from 12 and 20 to 2 and 18.
        Assert.Equal((2, 18, 5, 0), (FileBasedPrefs.GetInt("month"), FileBasedPrefs.GetInt("day"), FileBasedPrefs.GetInt("Energy"), FileBasedPrefs.GetInt("HasWorked")));
        // The new objective is stored in German, following the saved language.
        Assert.Equal(("Apartment", "Geh zur Arbeit."), (progress.lastScene, FileBasedPrefs.GetString("objectivetext")));
        Assert.True(bed == null);
        Host.Step();
        Assert.Equal("Geh zur Arbeit.", Objective);
    }

    [Theory]
    [InlineData("English", "Sleeping", "You're not tired!")]
    [InlineData("Polish", "Sen", "Jeszcze nie czujesz zmęczenia!")]
    public void BeforeWorkThePlayersBedSaysNotTiredAndSetsWork(string language, string title, string text)
    {
        FileBasedPrefs.SetString("language", language);
        Scene();
        var bed = new GameObject("Bed").AddComponent<playerBedScript>();
        Host.Step();
        // The objective is read before the interaction, so the check below shows that the start
        // step already set the work objective in English or Polish.
        string objective = Objective;

        bed.Interact();
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        Assert.Equal(language == "English" ? "GO TO WORK" : "Idź do pracy", objective);
        Host.Seconds(6);
        // This bed is not destroyed after the not-tired popup.
        Assert.False(bed == null);
    }

    static GameObject[] Dream(out dreamDayHelperScript helper)
    {
        // Five day objects are made. The first three start inactive and become the dayOne to
        // dayThree groups, and the fifth is daythreeHide, which starts active.
        var days = Enumerable.Range(1, 5).Select(i => new GameObject("Day " + i)).ToArray();
        foreach (GameObject d in days.Take(3)) d.SetActive(false);
        helper = Build("Dream Day Helper", go =>
        {
            var h = go.AddComponent<dreamDayHelperScript>();
            Set(h, "dayOne", new[] { days[0] });
            Set(h, "dayTwo", new[] { days[1] });
            Set(h, "dayThree", new[] { days[2] });
            Set(h, "daythreeHide", new[] { days[4] });
        }).GetComponent<dreamDayHelperScript>();
        return days;
    }

    [Fact]
    public void TheFirstDreamStartsDayOneAndGoesOnAfterFiftySeconds()
    {
        Scene();
        GameObject[] days = Dream(out _);
        Host.Step();

        // With no saved day, the first dream shows only dayOne and sets CurrentDay, ApartmentCall
        // and RestaurantCall to 1.
        Assert.Equal(new[] { true, false, false }, days.Take(3).Select(d => d.activeSelf));
        Assert.Equal((1, 1, 1), (FileBasedPrefs.GetInt("CurrentDay"), FileBasedPrefs.GetInt("ApartmentCall"), FileBasedPrefs.GetInt("RestaurantCall")));
        // The fade appears after 45 seconds, index 6 is active just under 50 seconds and index 2
        // just after.
        Host.Seconds(45.1f);
        Assert.NotNull(GameObject.Find("Fade Out Canvas(Clone)"));
        Host.Seconds(4.8f);
        Assert.Equal(6, SceneIndex);
        Host.Seconds(0.2f);
        Assert.Equal(2, SceneIndex);
    }

    [Theory]
    [InlineData(1, 2, 45, 1)]
    [InlineData(2, 3, 45, 2)]
    [InlineData(3, 4, 10, -1)]
    [InlineData(4, 4, 10, -1)]
    public void EachDreamMovesTheDayOnUpToFour(int day, int next, float seconds, int shown)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        Scene();
        GameObject[] days = Dream(out _);
        Host.Step();

        // shown is the index of the one group expected to be active, or -1 for none: day 1 shows
        // dayOne, day 2 shows dayTwo, and days 3 and 4 show none.
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == shown), days.Take(3).Select(d => d.activeSelf));
        // daythreeHide is hidden only on day 2.
        Assert.Equal(day != 2, days[4].activeSelf);
        // CurrentDay goes up by one but stops at 4, so 4 stays 4, and ApartmentCall is set only by
        // the day 1 dream.
        Assert.Equal((next, day == 1 ? 1 : 0, 0), (FileBasedPrefs.GetInt("CurrentDay"), FileBasedPrefs.GetInt("ApartmentCall"), FileBasedPrefs.GetInt("RestaurantCall")));
        // The dream lasts 45 seconds on days 1 and 2 and 10 seconds after that: index 6 is active
        // 0.2 seconds before the end and index 2 right after.
        Host.Seconds(seconds - 0.2f);
        Assert.Equal(6, SceneIndex);
        Host.Seconds(0.3f);
        Assert.Equal(2, SceneIndex);
    }

    static dreamManagerScript DreamManager(out GameObject door)
    {
        // The final door starts hidden so the test can tell whether the dream opens it, and Fade
        // From White exists so its removal can be checked.
        GameObject finalDoor = door = new GameObject("Final Door");
        finalDoor.SetActive(false);
        new GameObject("Fade From White");
        return Build("Dream Manager", go =>
        {
            var dream = go.AddComponent<dreamManagerScript>();
            dream.sceneToGoTo = dreamManagerScript.Scenes.sewers;
            Set(dream, "finalDoor", finalDoor);
        }).GetComponent<dreamManagerScript>();
    }

    [Fact]
    public void ADreamWakesInItsSceneAfterFortyFiveSeconds()
    {
        // Woke is set beforehand so the test can see the dream reset it to 0, both in the prefs
        // and in progressManager.
        FileBasedPrefs.SetInt("Woke", 1);
        progressManager progress = Scene();
        DreamManager(out GameObject door);
        Host.Step(2);

        Assert.Equal((0, 0), (FileBasedPrefs.GetInt("Woke"), progress.woke));
        Assert.Null(GameObject.Find("Fade From White"));
        Host.Seconds(45);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // At 45 seconds the player is paused and a loading screen appears, and about five seconds
        // later the Sewers scene chosen by sceneToGoTo is active.
        Assert.NotNull(GameObject.Find("Loading Screen(Clone)"));
        Host.Seconds(5.1f);
        Assert.Equal("Sewers", SceneManager.GetActiveScene().name);
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void WithTheFinalItemTheDreamOpensTheFinalDoor()
    {
        // With FinalItem saved, the door opens within five seconds, the fade object stays, and the
        // dream ends in the Apartment rather than the sewers.
        FileBasedPrefs.SetInt("FinalItem", 1);
        Scene();
        DreamManager(out GameObject door);
        Host.Step();

        Host.Seconds(5);

        Assert.True(door.activeSelf);
        Assert.NotNull(GameObject.Find("Fade From White"));
        Host.Seconds(50);
        Assert.Equal("Apartment", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(2, 0, "Drive to work and open the restaurant", "day")]
    [InlineData(3, 0, "Drive to work and open the restaurant", "day3")]
    [InlineData(3, 1, "Get some sleep", "night3")]
    [InlineData(4, 0, "Drive to work and open the restaurant", "night3")]
    [InlineData(0, 0, "FREE TIME", "day")]
    public void TheObjectiveAndLayoutFollowTheDayAndWork(int day, int worked, string objective, string layout)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        FileBasedPrefs.SetInt("HasWorked", worked);
        Scene();
        var set = new[] { "happy", "demon", "day3disappear", "day3appear", "night3disappear", "night3appear" }.Select(n => new GameObject(n)).ToArray();
        // Indices 1, 3 and 5 are the demon and the two appear groups, which start hidden while the
        // others start shown.
        foreach (int i in new[] { 1, 3, 5 }) set[i].SetActive(false);
        Build("Objective Helper", go =>
        {
            var helper = go.AddComponent<objectiveHelperScript>();
            Set(helper, "happy", set[0]);
            Set(helper, "demon", set[1]);
            // Set takes the object's own name as the field name, and each of these fields holds a
            // one-element array.
            for (int i = 2; i < 6; i++) Set(helper, set[i].name, new[] { set[i] });
        });

        Host.Step();

        Assert.Equal(objective, Objective);
        // Happy turns demonic when work is not done from day 3 on. For example, day 3 with
        // HasWorked 0 shows the demon, while day 3 with HasWorked 1 keeps Happy.
        bool demonic = worked == 0 && day >= 3;
        Assert.Equal((!demonic, demonic), (set[0].activeSelf, set[1].activeSelf));
        // The day3 layout appears only on day 3 before work. Day 3 after work and day 4 before
        // work use night3, and days 0 and 2 leave the starting layout.
        Assert.Equal((layout != "day3", layout == "day3"), (set[2].activeSelf, set[3].activeSelf));
        Assert.Equal((layout != "night3", layout == "night3"), (set[4].activeSelf, set[5].activeSelf));
    }

    static objectiveTrigger Trigger(bool goHome, bool goToWork) => Build("Objective Trigger", go =>
    {
        var trigger = go.AddComponent<objectiveTrigger>();
        (trigger.goHomeCheck, trigger.goToWorkCheck) = (goHome, goToWork);
        (trigger.objective, trigger.spanObj) = ("GO TO YOUR APARTMENT", "Ve a tu apartamento");
    }).GetComponent<objectiveTrigger>();

    [Theory]
    [InlineData(true, false, "GO HOME", 1, "Spanish", "Ve a tu apartamento")]
    [InlineData(true, false, "FREE TIME", 1, "Spanish", "FREE TIME")]
    [InlineData(false, true, "FREE TIME", 0, "Polish", "Idź do pracy")]
    [InlineData(false, true, "GO HOME", 1, "Polish", "GO HOME")]
    [InlineData(false, false, "FREE TIME", 1, "Spanish", "GO TO YOUR APARTMENT")]
    public void AnObjectiveTriggerSetsItsObjectiveOnce(bool goHome, bool goToWork, string current, int worked, string language, string shown)
    {
        // current is the objective already stored when the trigger is entered.
        FileBasedPrefs.SetString("objectivetext", current);
        FileBasedPrefs.SetInt("HasWorked", worked);
        FileBasedPrefs.SetString("language", language);
        progressManager progress = Scene();
        objectiveTrigger trigger = Trigger(goHome, goToWork);
        Host.Step();

        // goHome sets the Spanish objective only while GO HOME is current with work done. goToWork
        // sets the Polish work objective only when HasWorked is 0. With neither check set, the
        // English objective appears even though the language is Spanish.
        Enter(trigger);
        Assert.Equal(shown, Objective);
        playerHudScript.instance.SetObjective("GO HOME");
        // Entering again after the objective becomes GO HOME leaves it unchanged, so the trigger
        // acts only once.
        Enter(trigger);

        Assert.Equal("GO HOME", progress.objectivetext);
    }
}
