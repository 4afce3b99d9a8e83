/*
 * Tests the bus stop call button against the player's currency. The constructor builds the player,
 * the HUD and a button bound to the apartment scene, with separate bus and error sounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The bus stop's call button.
public class BusStopTests : MediaTest
{
    busStopCallButton button;
    AudioSource bus, error;

    public BusStopTests()
    {
        Player();
        Hud();
        Build("Bus Stop", go =>
        {
            button = go.AddComponent<busStopCallButton>();
            // The bus sound is eight seconds long, matching the wait before the scene changes.
            Set(button, "bus", bus = Source("Bus", go.transform, 8f));
            Set(button, "error", error = Source("Error", go.transform));
            button.sceneToGoTo = busStopCallButton.Scenes.apartment;
        });
        Host.Step();
    }

    [Fact]
    public void TwoDollarsCallTheBusThatTakesThePlayerAwayAfterEightSeconds()
    {
        Progress.currency = 2;
        button.Interact();
        // Pressed twice, currency still ends at exactly 0, so the two dollars are taken once.
        button.Interact();
        Assert.Equal(0, Progress.currency);
        Assert.True(bus.isPlaying);
        Assert.Equal(0, FileBasedPrefs.GetInt("Currency", -1));
        Assert.Equal("City", FileBasedPrefs.GetString("lastScene"));
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // At 7.9 seconds the city is still loaded; by 8.1 seconds the apartment is.
        Host.Seconds(7.9f);
        Assert.Equal("City", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        Assert.Equal("Apartment", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("English", "Money", "You don't have enough to call a bus!")]
    [InlineData("Turkish", "Para", "Bir otobüs çağırmak için yeterli paraya sahip değilsin!")]
    public void WithLessTheErrorSoundsAndThePopupSaysSo(string language, string title, string text)
    {
        Progress.language = language;
        Progress.currency = 1;
        button.Interact();
        Assert.True(error.isPlaying);
        Assert.Equal((title, text, true), Shown(Box));
        Assert.Equal(1, Progress.currency);
        // With one dollar, nothing is charged and nine seconds later the scene has not changed.
        Host.Seconds(9f);
        Assert.Equal("City", SceneManager.GetActiveScene().name);
    }
}
