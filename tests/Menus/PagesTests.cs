/*
 * Checks the manual's stats and notes pages, the achievement counters and the achievement trigger
 * in a BurgerFarm scene. Page<T> builds a text object with a page script on it. Each page test
 * then changes progressManager fields and calls RefreshStats through the script's static instance,
 * to see the text rebuilt from the new values. The counter test seeds a saved value before the
 * manager starts. The trigger test sends OnTriggerEnter messages directly rather than running
 * physics.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The stats and notes pages of the manual, the achievement counters and triggers.
public class PagesTests : MenuTest
{
    public PagesTests() : base("BurgerFarm") { }

    /// <summary>
    /// The text component is added before T, so it already exists on the object when T is added.
    /// The caller steps the host before reading it.
    /// </summary>
    static TextMeshProUGUI Page<T>(string name) where T : MonoBehaviour
    {
        TextMeshProUGUI text = null;
        Build(name, go =>
        {
            text = go.AddComponent<TextMeshProUGUI>();
            go.AddComponent<T>();
        });
        return text;
    }

    [Fact]
    public void TheStatsPageShowsTheEightTotalsInTheLanguage()
    {
        progressManager p = Managers();
        p.language = "English";
        (p.totalSteps, p.totalDays, p.totalIncome, p.totalSpent, p.sandwichesMade, p.correctOrders, p.wrongOrders, p.totalBagged)
            = (1200, 4, 1250, 300, 37, 30, 7, 55);
        // Eight totals go in. The expected text has one line per total, each ending in a newline,
        // with income and money spent prefixed by $.
        TextMeshProUGUI page = Page<statsPageScript>("Stats");
        Host.Step();
        Assert.Equal("Total Steps Walked: 1200\nTotal Days Worked: 4\nTotal Income Earned: $1250\nTotal Money Spent: $300\n" +
            "Total Sandwiches Made: 37\nTotal Correct Orders: 30\nTotal Wrong Orders: 7\nTotal Items Bagged: 55\n", page.text);

        // Switching to French and raising totalBagged to 56 shows that RefreshStats rebuilds the
        // whole text from current values and does not keep the English string.
        p.language = "French";
        p.totalBagged = 56;
        statsPageScript.instance.RefreshStats();
        Assert.Equal("Nombre total de pas effectués\u00A0:1200\nNombre total de jours travaillés\u00A0:4\nTotal d'argent gagné: $1250\n" +
            "Total d'argent dépensé: $300\nNombre total de sandwichs préparés: 37\nNombre total de commandes correctes: 30\n" +
            "Nombre total de commandes erronées: 7\nNombre total d'objets mis en sac: 56\n", page.text);

        // An unknown language must not throw, and the text must still end with the bagged total of
        // 56.
        p.language = "Klingon";
        statsPageScript.instance.RefreshStats();
        Assert.EndsWith("56\n", page.text);
    }

    [Fact]
    public void TheNotesPageShowsTheNotesTakenSoFar()
    {
        progressManager p = Managers();
        // Notes are held as one string of bullet lines, each ending in a newline.
        p.notes = "• The code is 4411\n";
        Popup();
        TextMeshProUGUI page = Page<notesPageScript>("Notes");
        Host.Step();
        Assert.Equal("• The code is 4411\n", page.text);

        // ContextPopup is expected to append its body to the notes as a new bullet line. The page
        // only shows the new line after RefreshStats.
        GameManagement.UtilityScript.ContextPopup("Receipt", "Two burgers, no pickles");
        notesPageScript.instance.RefreshStats();
        Assert.Equal("• The code is 4411\n• Two burgers, no pickles\n", page.text);
    }

    [Fact]
    public void AchievementCountersAreReadBackAndEachAdditionIsSaved()
    {
        // The count is saved before the manager exists, so the manager must read 2 into cds when
        // it starts.
        FileBasedPrefs.SetInt("A_Cds", 2);
        var achievements = new GameObject("Achievement Manager").AddComponent<achievementManager>();
        Host.Step();
        Assert.Equal(2, achievements.cds);

        // Expected results: A_Cds goes from 2 to 3 although both "CD" and "cd" are passed, so only
        // one spelling counts. windowsBroken counts twice, to 2. firstShift stays at 1 after two
        // calls. customersServed and beatenGame each reach 1. Every value is read back from
        // FileBasedPrefs, so each addition must be saved as it happens.
        foreach (string key in new[] { "CD", "windowsBroken", "windowsBroken", "customersServed", "beatenGame", "firstShift", "firstShift", "cd" })
            achievements.AddAchievement(key);
        Assert.Equal((3, 2, 1, 1, 1), (FileBasedPrefs.GetInt("A_Cds"), FileBasedPrefs.GetInt("A_WindowsBroken"),
            FileBasedPrefs.GetInt("A_CustomersServed"), FileBasedPrefs.GetInt("A_BeatenGame"), FileBasedPrefs.GetInt("A_FirstShift")));
    }

    [Fact]
    public void AnAchievementTriggerSetsItsSteamAchievementForThePlayerOnly()
    {
        var trigger = new GameObject("Trigger").AddComponent<standaloneAchievementTriggerScript>();
        trigger.ach = "ACH_CLOCK_IN";
        // The two colliders differ only in their object names, so the trigger must tell the player
        // apart by the name "Main Character".
        Collider customer = new GameObject("Customer").AddComponent<BoxCollider>();
        Collider player = new GameObject("Main Character").AddComponent<BoxCollider>();

        trigger.SendMessage("OnTriggerEnter", customer);
        // A customer entering leaves the achieved set empty. Only the player's entry puts
        // ACH_CLOCK_IN into stored.
        Assert.Empty(SteamUserStats.achieved);
        trigger.SendMessage("OnTriggerEnter", player);
        Assert.Contains("ACH_CLOCK_IN", SteamUserStats.stored);
    }
}
