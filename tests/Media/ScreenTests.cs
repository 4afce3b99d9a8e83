/*
 * Checks the television, test TV, instructional TV and portal camera. Each test builds its objects
 * with Build and wires private fields by name with Set. It then moves the host clock with
 * Host.Seconds or Host.Step and asserts at those exact moments, so the order of steps and the
 * length of each wait carry the meaning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.Video;
using Xunit;

// The televisions and the portal's camera.
public class ScreenTests : MediaTest
{
    /// <summary>
    /// The tag clip lasts 3 s and the show 10 s. At 1.1 s the tag is playing; 4.2 s later, at 5.3
    /// s, the tag has ended and the show is on, which pins down the tag-then-show order.
    /// </summary>
    [Fact]
    public void TheTvAlternatesTagsAndShowsAndItsPowerButtonTurnsTheScreenOffAndOn()
    {
        Player();
        VideoPlayer video = null;
        GameObject screen = null;
        tvInteractionScript power = null;
        Build("TV", go =>
        {
            var tv = go.AddComponent<televisionScript>();
            screen = Child(go, "Screen");
            video = screen.AddComponent<VideoPlayer>();
            // With playOnAwake off, any playback seen below must have been started by
            // televisionScript.
            video.playOnAwake = false;
            Set(tv, "tags", new[] { new VideoClip("Station Tag", 3) });
            Set(tv, "content", new[] { new VideoClip("Cooking Show", 10) });
            GameObject button = Child(go, "Power");
            Source(button);
            Set(tv, "tvinter", power = button.AddComponent<tvInteractionScript>());
            Set(power, "screen", screen);
        });
        Host.Seconds(1.1f);
        Assert.Equal(("Station Tag", true), (video.clip.name, video.isPlaying));
        Host.Seconds(4.2f);
        Assert.Equal(("Cooking Show", true), (video.clip.name, video.isPlaying));

        // The first press turns the screen object off, stops the video and plays the button's own
        // AudioSource; one Host.Step lets the change settle before the asserts.
        power.Interact();
        Host.Step();
        Assert.False(screen.activeSelf);
        Assert.False(video.isPlaying);
        Assert.True(Played(power.GetComponent<AudioSource>()));
        power.Interact();
        Host.Step();
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void TheTvHoldsStillWhileThePlayerIsPaused()
    {
        Player();
        VideoPlayer video = null;
        Build("TV", go =>
        {
            var tv = go.AddComponent<televisionScript>();
            video = Child(go, "Screen").AddComponent<VideoPlayer>();
            Set(tv, "tags", new[] { new VideoClip("Station Tag", 3) });
            Set(tv, "content", new[] { new VideoClip("Cooking Show", 10) });
            Set(tv, "tvinter", Child(go, "Power").AddComponent<tvInteractionScript>());
        });
        Host.Seconds(1.1f);
        // Both the player pause and a zero time scale are applied, and a second of host time
        // passes with the video stopped; restoring only the time scale lets it play again one step
        // later.
        GameManagement.UtilityScript.PausePlayer();
        Time.timeScale = 0f;
        Host.Seconds(1f);
        Assert.False(video.isPlaying);
        Time.timeScale = 1f;
        Host.Step();
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void TheTestTvStartsSomewhereInItsTapeAndTheInstructionalTvShowsVideoOne()
    {
        VideoPlayer tape = null;
        Build("Test TV", go => { tape = go.AddComponent<VideoPlayer>(); go.AddComponent<testTvScript>(); });
        GameObject[] videos = null;
        Build("Instructional TV", go =>
        {
            var tv = go.AddComponent<instructionalTvScript>();
            videos = new[] { Child(go, "Video 0"), Child(go, "Video 1") };
            foreach (GameObject v in videos) v.SetActive(false);
            tv.videos = new List<GameObject>(videos);
        });
        Host.Step();
        // After one step the tape position lies between 0.1 and 5000 seconds, so the test TV does
        // not start at zero.
        Assert.InRange(tape.time, 0.1, 5000);

        // Per these asserts, PlayVideo(0) leaves both children inactive while PlayVideo(1)
        // activates the second one.
        instructionalTvScript.instance.PlayVideo(0);
        Assert.False(videos[0].activeSelf || videos[1].activeSelf);
        instructionalTvScript.instance.PlayVideo(1);
        Assert.True(videos[1].activeSelf);
    }

    /// <summary>
    /// Worked example: the player camera at (12, 1, -3) sits (2, 1, -3) from the entrance at (10,
    /// 0, 0), and that offset added to the exit at (0, 0, 50) gives (2, 1, 47). The portal camera
    /// looks opposite to the player camera and renders into a 1920×1080 texture shown on the
    /// entrance window.
    /// </summary>
    [Fact]
    public void ThePortalCameraSeesFromTheExitWhatThePlayerWouldSeeThroughTheEntrance()
    {
        Player();
        GameObject enter = new GameObject("Enter Portal");
        enter.transform.position = new Vector3(10, 0, 0);
        MeshRenderer window = enter.AddComponent<MeshRenderer>();
        window.sharedMaterial = new Material(Shader.Find("Standard"));
        new GameObject("Exit Portal").transform.position = new Vector3(0, 0, 50);
        Camera cam = null;
        Build("Portal Camera", go => { cam = go.AddComponent<Camera>(); go.AddComponent<portalCameraScript>(); });
        GameObject.Find("Camera").transform.position = new Vector3(12, 1, -3);
        Host.Step();

        Assert.Equal(new Vector3(2, 1, 47), cam.transform.position);
        Assert.Equal((1920, 1080), (cam.targetTexture.width, cam.targetTexture.height));
        Assert.Same(cam.targetTexture, window.material.mainTexture);
        Assert.Equal(-GameObject.Find("Camera").transform.forward, cam.transform.forward);
    }
}
