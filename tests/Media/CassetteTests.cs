/*
 * Builds the HUD's recording box, recording source and subtitle label, then makes cassettes whose
 * contents hold a 20-second clip. The tests check that a tape plays through the HUD, is counted
 * and saved, and can be stopped. They also check that a second tape waits for the first to finish,
 * and that taken tapes and their replay copies behave differently. Tape steps the host once after
 * building, so a tape that removes itself at start is already gone when it is returned.
 */
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The audio logs on cassette and the HUD that plays them.
public class CassetteTests : MediaTest
{
    readonly NotificationManager recordingBox;
    readonly AudioSource recording;
    readonly TextMeshProUGUI subtitle;

    public CassetteTests()
    {
        Hud();
        subtitle = Subtitles();
        recordingBox = new GameObject("Audio Recording Box").AddComponent<NotificationManager>();
        recording = Source("Audio Recording Source");
    }

    /// <summary>
    /// The replay flag sets the tape's collectible field.
    /// </summary>
    cassetteScript Tape(string key, bool replay = false)
    {
        cassetteScript tape = null;
        Build("Cassette " + key, go =>
        {
            tape = go.AddComponent<cassetteScript>();
            var contents = ScriptableObject.CreateInstance<CassetteContents>();
            contents.clip = Clip("Log " + key, 20f);
            contents.inGameCassetteTitle = "Tape " + key;
            Set(tape, "cassette", contents);
            tape.playerprefid = key;
            tape.collectible = replay;
            Set(tape, "equipSound", Clip("Equip", 0.5f));
            Set(tape, "englishCard", Card("English tape"));
            Set(tape, "spanishCard", Card("Spanish tape"));
            // The tape's own speaker sits on the cassette object, apart from the HUD's recording
            // source.
            Source("Tape Speaker", go.transform);
        });
        Host.Step();
        return tape;
    }

    [Fact]
    public void ATapePlaysThroughTheHudIsCountedAndSavedAndTheManualKeyStopsIt()
    {
        // Subtitles are switched on for this test, so the English card's text appears in the
        // subtitle label.
        FileBasedPrefs.SetInt("Subtitles", 1);
        cassetteScript tape = Tape("tape1");
        tape.Interact();
        Host.Step();
        // Interacting plays the tape, and the cassette object is gone after one step.
        Assert.True(tape == null);
        Assert.Equal(("Tape tape1", "Press the manual button to stop listening to the recording", true), Shown(recordingBox));
        Assert.Equal(("Log tape1", true), (recording.clip.name, recording.isPlaying));
        Assert.Equal(1, Progress.totalCassettes);
        Assert.Equal(1, FileBasedPrefs.GetInt("tape1"));
        Assert.Equal("English tape", subtitle.text);

        Host.Seconds(5f);
        // Tab is the manual key. Pressing it five seconds in stops the log, closes the box and
        // clears the subtitle.
        Host.Press(KeyCode.Tab);
        Assert.False(recording.isPlaying);
        Assert.False(Shown(recordingBox).open);
        Assert.Equal("", subtitle.text);
        Assert.False(playerHudScript.instance.isPlayingRecording);
    }

    [Theory]
    [InlineData("English", "Audio Recordings", "Wait until the current audio log is finished playing!")]
    [InlineData("Spanish", "Grabaciones de audio", "Espera a que acabe de reproducirse la entrada de audio actual")]
    public void AnotherTapeWaitsUntilTheLogPlayingHasEnded(string language, string title, string text)
    {
        Progress.language = language;
        Tape("tape1").Interact();
        cassetteScript second = Tape("tape2");
        // While the first log plays, the second tape shows the wait note and is neither counted
        // nor saved.
        second.Interact();
        Assert.Equal((title, text, true), Shown(Box));
        Assert.Equal(1, Progress.totalCassettes);
        Assert.Equal(0, FileBasedPrefs.GetInt("tape2"));
        Assert.Equal("", subtitle.text);

        // Twenty seconds is the length of the first clip, after which the second tape plays and is
        // counted.
        Host.Seconds(20f);
        second.Interact();
        Assert.Equal(("Log tape2", true), (recording.clip.name, recording.isPlaying));
        Assert.Equal(2, Progress.totalCassettes);
    }

    [Fact]
    public void ATakenTapeIsGoneAndItsReplayCopyPlaysWithoutCounting()
    {
        // An untaken tape's replay copy removes itself. After the key is saved, the original
        // removes itself and the copy stays.
        Assert.True(Tape("tape1", replay: true) == null);
        FileBasedPrefs.SetInt("tape1", 1);
        Assert.True(Tape("tape1") == null);
        cassetteScript copy = Tape("tape1", replay: true);
        copy.Interact();
        Host.Step();
        Assert.True(recording.isPlaying);
        Assert.True(copy != null);
        // The copy plays without raising the cassette count.
        Assert.Equal(0, Progress.totalCassettes);
    }
}
