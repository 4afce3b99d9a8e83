/*
 * Checks that loading City reads month and day from the save into seasonManager and sets
 * progressManager.season. seasonalData then switches on the one prop group of four that matches
 * the season. LoadCity makes the loaded scene build the player and the four groups, all inactive,
 * and returns them in spring, summer, fall, winter order. Without a saved date one is picked at
 * random and saved, and ProgressTime moves the date 60 days on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The season clock is read on each scene load and turns on the season's props.
public class SeasonTests : ProgressTest
{
    static GameObject[] SeasonalProps()
    {
        var groups = new GameObject[4];
        Build("Seasonal Data", go =>
        {
            var data = go.AddComponent<seasonalData>();
            string[] fields = { "springObjects", "summerObjects", "fallObjects", "winterObjects" };
            for (int i = 0; i < 4; i++)
            {
                groups[i] = new GameObject(fields[i]);
                // Every group starts inactive, so an active group can only have been switched on
                // by the season logic.
                groups[i].SetActive(false);
                Set(data, fields[i], groups[i]);
            }
        });
        return groups;
    }

    static GameObject[] LoadCity()
    {
        GameObject[] groups = null;
        Host.SceneContents = s => { Player(); groups = SeasonalProps(); };
        SceneManager.LoadScene("City");
        // Two steps let the loaded scene's managers and props start before the groups are read.
        Host.Step(2);
        return groups;
    }

    [Fact]
    public void ASceneLoadReadsTheDateAndShowsTheSeasonsProps()
    {
        FileBasedPrefs.SetInt("month", 7);
        FileBasedPrefs.SetInt("day", 3);
        Managers();

        GameObject[] groups = LoadCity();

        // Month 7 is summer, so only index 1 of the four groups is active.
        Assert.Equal((7, 3, "Summer"), (seasonManager.instance.month, seasonManager.instance.day, progressManager.instance.season));
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(groups, g => g.activeSelf));
    }

    /// <summary>
    /// Each row maps a month to a group index: April to spring 0, October to fall 2, and December
    /// and February to winter 3.
    /// </summary>
    [Theory]
    [InlineData(4, 0)]
    [InlineData(10, 2)]
    [InlineData(12, 3)]
    [InlineData(2, 3)]
    public void EachMonthHasItsSeason(int month, int group)
    {
        FileBasedPrefs.SetInt("month", month);
        Managers();

        GameObject[] groups = LoadCity();

        for (int i = 0; i < 4; i++) Assert.Equal(i == group, groups[i].activeSelf);
    }

    [Fact]
    public void WithoutADateOneIsPickedAndSaved()
    {
        // A fixed seed makes the randomly picked date the same on every run.
        Random.InitState(7);
        progressManager progress = Managers();

        LoadCity();
        progress.SaveData();

        int month = FileBasedPrefs.GetInt("month"), day = FileBasedPrefs.GetInt("day");
        Assert.InRange(month, 1, 12);
        Assert.InRange(day, 1, 30);
        // Winter is December to February, spring March to May, summer June to August and fall
        // September to November, so month 7 gives Summer.
        string season = month < 3 || month == 12 ? "Winter" : month < 6 ? "Spring" : month < 9 ? "Summer" : "Fall";
        Assert.Equal(season, progress.season);
    }

    [Fact]
    public void WithoutTheManagerNoPropsAreShown()
    {
        // Only the data object is built, with no managers, and all four groups stay off after a
        // step.
        GameObject[] groups = SeasonalProps();
        Host.Step();
        Assert.All(groups, g => Assert.False(g.activeSelf));
    }

    /// <summary>
    /// Rows use real month lengths. December 20 plus 60 days is February 18, because 31 + 31 days
    /// would reach February 20. March 1 plus 60 days is April 30, which is 31 + 29 days.
    /// </summary>
    [Theory]
    [InlineData(12, 20, 2, 18)]
    [InlineData(3, 1, 4, 30)]
    public void SleepingMovesTheDate60DaysOn(int month, int day, int newMonth, int newDay)
    {
        Managers();
        seasonManager.instance.month = month;
        seasonManager.instance.day = day;

        seasonManager.instance.ProgressTime();

        Assert.Equal((newMonth, newDay), (seasonManager.instance.month, seasonManager.instance.day));
    }
}
