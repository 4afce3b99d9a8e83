/*
 * Runs the screen-space subtitle system on a bare text label and checks the shown line and the
 * in-use flag as simulated time passes. Cards pair a list of lines with a list of timings, and
 * setting the Subtitles pref to 1 turns the display on. The last test starts a card through the
 * utility, so the language in use decides which card list it reads.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The on-screen subtitle player.
public class SubtitleTests : MenuTest
{
    public SubtitleTests() : base("BurgerFarm") { }

    TextMeshProUGUI text;

    screenspaceSubtitleSystem Subtitles()
    {
        screenspaceSubtitleSystem system = null;
        Build("Subtitles", go => (system = go.AddComponent<screenspaceSubtitleSystem>()).subtitleText = text = go.AddComponent<TextMeshProUGUI>());
        return system;
    }

    static subtitleScript Card(string[] lines, params float[] seconds)
    {
        var card = ScriptableObject.CreateInstance<subtitleScript>();
        card.lines = new List<string>(lines);
        card.timingSeconds = new List<float>(seconds);
        return card;
    }

    [Fact]
    public void EachLineShowsForItsTimeWhenSubtitlesAreOn()
    {
        FileBasedPrefs.SetInt("Subtitles", 1);
        screenspaceSubtitleSystem system = Subtitles();
        // Two timings for three lines; the checks trace line one over 0 to 2 s, line two over 2 to
        // 3 s, line three over 3 to 4 s, then an empty line.
        system.StartSubtitle(Card(new[] { "Welcome to your shift.", "The grill is hot.", "Don't be late." }, 2f, 1f));

        Assert.True(text.enabled);
        Assert.Equal("Welcome to your shift.", text.text);
        Host.Seconds(1.9f);
        Assert.Equal("Welcome to your shift.", text.text);
        Host.Seconds(0.2f);
        Assert.Equal("The grill is hot.", text.text);
        Host.Seconds(1f);
        Assert.Equal("Don't be late.", text.text);
        Host.Seconds(1f);
        Assert.Equal("", text.text);
        Assert.False(system.isBeingUsed);
    }

    [Fact]
    public void WithSubtitlesOffNothingShowsUntilToggledAndStoppingClearsTheLine()
    {
        // The Subtitles pref is not set to 1 here, so starting a card leaves the text disabled.
        screenspaceSubtitleSystem system = Subtitles();
        system.StartSubtitle(Card(new[] { "Hello?", "Anyone there?" }, 1f));
        Assert.False(text.enabled);

        system.InstantSubtitleToggle(true);
        Assert.True(text.enabled);
        system.StopSubtitles();
        Host.Seconds(2f);
        Assert.Equal("", text.text);
        Assert.False(system.isBeingUsed);
    }

    [Fact]
    public void ACardStartedMidCardReplacesTheOneStillPlaying()
    {
        FileBasedPrefs.SetInt("Subtitles", 1);
        screenspaceSubtitleSystem system = Subtitles();
        system.StartSubtitle(Card(new[] { "Is this thing on?", "Hello?" }, 1f));
        Host.Seconds(0.5f);
        // Started at 0.5 s, this card replaces the first, so at 2.5 s its line still shows and at
        // 3.6 s, after its 3 s, the bar clears.
        system.StartSubtitle(Card(new[] { "Order up!" }, 3f));

        Host.Seconds(2f);
        Assert.Equal("Order up!", text.text);
        Assert.True(system.isBeingUsed);
        Host.Seconds(1.1f);
        Assert.Equal("", text.text);
        Assert.False(system.isBeingUsed);
    }

    [Theory]
    [InlineData("English", "Order up!")]
    [InlineData("French", "Commande prête !")]
    public void TheUtilityStartsTheCardOfTheLanguageInUse(string language, string shown)
    {
        FileBasedPrefs.SetInt("Subtitles", 1);
        Managers().language = language;
        screenspaceSubtitleSystem system = Subtitles();
        system.subtitleCards_English = new[] { Card(new[] { "Hi." }, 1f), Card(new[] { "Order up!" }, 1f) };
        system.subtitleCards_French = new[] { Card(new[] { "Salut." }, 1f), Card(new[] { "Commande prête !" }, 1f) };

        // Index 1 picks the second card from the list of the language set on the managers.
        GameManagement.UtilityScript.StartSubtitle(1);
        Assert.Equal(shown, text.text);
    }
}
