/*
 * Checks the time clock in the BurgerFarm scene. A first timeClockInteraction.Interact clocks the
 * player in, setting hasClockedIn and showing the blocker. Once progressManager.hasWorked is set,
 * a second Interact clocks out, hides the blocker and clears the duty readout. Each punch fires
 * the Clock animation trigger and plays the clip. When neither punch applies, the popup gives the
 * reason in the chosen language and nothing is animated.
 */
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The time clock clocks the player in before the shift and out after it.
public class TimeClockTests : ProgressTest
{
    public TimeClockTests() : base("BurgerFarm") { }

    /// <summary>
    /// The blocker starts inactive and is handed back through out, so its state can be checked
    /// after each punch.
    /// </summary>
    static timeClockSystem Clock(out GameObject blocker)
    {
        GameObject stop = blocker = new GameObject("Time Clock Blocker");
        stop.SetActive(false);
        return Build("Time Clock", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>().clip = Clip();
            go.GetComponent<AudioSource>().playOnAwake = false;
            go.AddComponent<timeClockInteraction>();
            Set(go.AddComponent<timeClockSystem>(), "timeClockBlocker", stop);
        }).GetComponent<timeClockSystem>();
    }

    static TextMeshProUGUI DutyBoard()
    {
        // The readout starts with text so that clearing it on clock-out can be seen. The duty
        // manager holding it is disabled.
        TextMeshProUGUI readout = Label("Duty Readouts");
        readout.text = "Pick up trash";
        Build("Duty Board", go =>
        {
            var duties = go.AddComponent<dutyManagerScript>();
            duties.enabled = false;
            Set(duties, "dutyReadouts", readout);
        });
        return readout;
    }

    [Fact]
    public void ThePlayerClocksInForTheShiftAndOutAfterIt()
    {
        progressManager progress = Managers();
        timeClockSystem clock = Clock(out GameObject blocker);
        TextMeshProUGUI board = DutyBoard();
        Host.Step();
        var punch = clock.GetComponent<timeClockInteraction>();

        punch.Interact();
        Assert.True(clock.hasClockedIn && blocker.activeSelf);
        // Marks the shift as worked, so the second punch counts as clocking out.
        progress.hasWorked = 1;
        punch.Interact();

        Assert.False(clock.hasClockedIn || blocker.activeSelf);
        // Both punches fire the same Clock trigger and each plays the clip once.
        Assert.Equal(new[] { "Clock", "Clock" }, clock.GetComponent<Animator>().firedTriggers);
        Assert.Equal(2, clock.GetComponent<AudioSource>().played.Count);
        Assert.Equal("", board.text);
    }

    /// <summary>
    /// hasWorked 0 while clocked in gets the already-clocked-in message. hasWorked 1 or 2 gets the
    /// go-home message, so any nonzero value counts as worked.
    /// </summary>
    [Theory]
    [InlineData(0, true, "English", "Time Clock", "You're already clocked in, turn on the Open Sign")]
    [InlineData(0, true, "Turkish", "Kontrol Saati", "Zaten işe gelme saatini kaydettin, Açık Tabelasını çevir")]
    [InlineData(1, false, "English", "Time Clock", "You already worked today, go home!")]
    [InlineData(1, false, "Japanese", "タイムカード", "今日はこれでおしまい、お家に帰ろう")]
    [InlineData(2, false, "English", "Time Clock", "You already worked today, go home!")]
    public void OtherwiseTheClockSaysWhy(int hasWorked, bool clockedIn, string language, string title, string text)
    {
        progressManager progress = Managers();
        NotificationManager popup = Popup();
        timeClockSystem clock = Clock(out GameObject blocker);
        Host.Step();
        (progress.hasWorked, progress.language, clock.hasClockedIn) = (hasWorked, language, clockedIn);

        clock.GetComponent<timeClockInteraction>().Interact();

        Assert.Equal((title, text, true), Shown(popup));
        // A refused punch leaves hasClockedIn as it was, and no Clock trigger fires.
        Assert.Equal(clockedIn, clock.hasClockedIn);
        Assert.Empty(clock.GetComponent<Animator>().firedTriggers);
    }
}
