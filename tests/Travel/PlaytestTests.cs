/*
 * Checks the two playtest endings. The first build shows its end canvas once and pauses the player
 * without leaving the scene. The second build runs a timed close that opens a survey link and
 * loads Apartment.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The ends of the playtest builds.
public class PlaytestTests : TravelTest
{
    public PlaytestTests() : base("OoB_3") { }

    [Fact]
    public void TheEndOfThePlaytestShowsItsCanvasOnceAndStopsThePlayer()
    {
        Player();
        // The first playtest's build held the canvas without the second playtest's flag.
        Resources.Load<GameObject>("UI/End Playtest Canvas").GetComponent<endOfPlaytestScript>().secondPlaytest = false;
        var trigger = With<endPlaytestTrigger>("End Playtest Trigger");
        Host.Step();

        // A collider that is not the player's does not fire the trigger, and two player entries
        // still give a single canvas instance.
        Enter(trigger.gameObject, With<BoxCollider>("Crate"));
        Assert.False(Exists("End Playtest Canvas(Clone)"));
        Enter(trigger);
        Enter(trigger);
        Host.Step();
        Assert.Single(Object.FindObjectsOfType<endOfPlaytestScript>());
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // Even after 14 s the first playtest stays in OoB_3 and opens no link.
        Host.Seconds(14f);
        Assert.Equal("OoB_3", Active);
        Assert.Empty(Host.OpenedUrls);
    }

    [Fact]
    public void TheSecondPlaytestOpensTheSurveyAndGoesBackToTheApartment()
    {
        var charlie = Hidden("Charlie");
        var cam = Build("Playtest Camera", g => Set(g.AddComponent<playtestCamScript>(), "charlie", charlie)).GetComponent<playtestCamScript>();
        AudioSource gasp = Sound("Gasp");
        var dummy = Build("Dummy Charlie", g => Set(g.AddComponent<dummyCharlieScript>(), "gasp", gasp)).GetComponent<dummyCharlieScript>();
        // The listener starts muted, so the fade to full volume within 1.1 s can be seen.
        AudioListener.volume = 0f;
        Host.Step();
        Host.Seconds(1.1f);
        Assert.True(AudioListener.volume >= 1f);

        cam.CharlieAppear();
        dummy.Gasp();
        Assert.True(charlie.activeSelf && gasp.isPlaying);
        // The loading screen and the single survey link come between 7.9 and 8.1 s after EndPlay.
        // The sound is at 0 by 9.2 s, and Apartment is active by 13.1 s.
        dummy.EndPlay();
        Host.Seconds(7.9f);
        Assert.False(Exists("Loading Screen(Clone)"));
        Host.Seconds(0.2f);
        Assert.True(Exists("Loading Screen(Clone)"));
        Assert.Equal(new[] { "https://feedback.example/playtest-survey" }, Host.OpenedUrls);
        Host.Seconds(1.1f);
        Assert.True(AudioListener.volume <= 0f);
        Host.Seconds(3.9f);
        Assert.Equal("Apartment", Active);
    }
}
