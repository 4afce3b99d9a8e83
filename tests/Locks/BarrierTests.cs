/*
 * Places an ice wall, a museum wall, a garage fence and a hidden hatch two units from the origin
 * on separate axes. Each test opens them with a bomb or with direct OnExplosion calls, then checks
 * what was destroyed, opened and saved under each barrier's preference key. The blast test reloads
 * the scene and rebuilds everything, expecting every barrier back already open. In endless mode
 * the ice wall returns. The fields hold the barriers from the latest Barriers call, and FenceBent
 * and HatchOpen read them.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// What a blast opens (the ice wall, the museum wall, the parking garage fence and the
// hidden hatch), kept open after a reload, and the hints they give before.
public class BarrierTests : LockTest
{
    iceWallScript ice;
    museumWall museum;
    parkingGarageFenceScript fence;
    hiddenHatchDoorScript hatch;

    // The farm's manager, idle: the ice wall asks it whether the game is in endless mode.
    static void Farm(bool endless = false)
    {
        FileBasedPrefs.SetInt("EndlessMode", endless ? 1 : 0);
        Build("Burger Farm Manager", go => go.AddComponent<burgerFarmManager>().enabled = false);
    }

    static iceWallScript IceWall(Vector3 at)
    {
        // The wall leaves the build callback through this local.
        iceWallScript wall = null;
        Build("Ice Wall", go =>
        {
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            Sound(go, "Ice Shatter");
            wall = go.AddComponent<iceWallScript>();
            // The key a blast sets to 1 and a later load reads.
            wall.playerPrefID = "IceWall";
        });
        return wall;
    }

    // The four barriers around the origin, within a bomb's reach of it.
    void Barriers(bool endless = false)
    {
        Game();
        Farm(endless);
        ice = IceWall(new Vector3(2f, 0f, 0f));
        museum = MuseumWall(new Vector3(-2f, 0f, 0f));
        Build("Parking Garage Fence", go =>
        {
            go.transform.position = new Vector3(0f, 0f, 2f);
            fence = go.AddComponent<parkingGarageFenceScript>();
            fence.playerPrefID = "GarageFence";
            Set(fence, "box", go.AddComponent<BoxCollider>());
            Set(fence, "leftanim", Child(go, "Left Gate").AddComponent<Animator>());
            Set(fence, "rightanim", Child(go, "Right Gate").AddComponent<Animator>());
            Set(fence, "fenceBendSFX", Sound(go, "Fence Bend"));
        });
        Build("Hidden Hatch", go =>
        {
            go.transform.position = new Vector3(0f, 0f, -2f);
            hatch = go.AddComponent<hiddenHatchDoorScript>();
            hatch.playerprefid = "HiddenHatch";
            Set(hatch, "bombCol", go.AddComponent<BoxCollider>());
            var opening = Child(go, "Hatch Opening").AddComponent<BoxCollider>();
            opening.enabled = false;
            Set(hatch, "col", opening);
            Set(hatch, "oldWood", Child(go, "Old Wood"));
            Set(hatch, "cue", Sound(go, "Secret Cue"));
        });
    }

    /// <summary>
    /// Bent means both gate animators have Blow set and the blocking box collider is off.
    /// </summary>
    bool FenceBent => Get<Animator>(fence, "leftanim").GetBool("Blow") && Get<Animator>(fence, "rightanim").GetBool("Blow") && !Get<BoxCollider>(fence, "box").enabled;

    /// <summary>
    /// Open is the reverse of how Barriers builds the hatch: flag set, old wood hidden, opening
    /// collider on, bomb collider off.
    /// </summary>
    bool HatchOpen => hatch.open && !Get<GameObject>(hatch, "oldWood").activeSelf && Get<BoxCollider>(hatch, "col").enabled && !Get<BoxCollider>(hatch, "bombCol").enabled;

    [Fact]
    public void ABlastOpensTheBarriersAroundItAndTheyStayOpenAfterAReload()
    {
        Barriers();
        burgerBombScript bomb = Bomb(Vector3.zero);
        Host.Step();
        // Taken before the blast, the shatter source is expected to outlive the wall and still be
        // playing 5.1 seconds later.
        AudioSource shatter = ice.GetComponentInChildren<AudioSource>();

        bomb.ForceExplosion();
        Host.Seconds(5.1f);

        Assert.True(ice == null && museum == null);
        Assert.True(FenceBent && HatchOpen);
        Assert.True(shatter != null && shatter.isPlaying);
        Assert.NotNull(GameObject.Find("Glass Break(Clone)"));
        foreach (string key in new[] { "IceWall", "MuseumWall", "GarageFence", "HiddenHatch" }) Assert.Equal(1, FileBasedPrefs.GetInt(key, 0));

        // After a reload, the rebuilt walls remove themselves within two steps, and the fence and
        // hatch come back open without replaying the hatch cue.
        Host.Reset("BurgerFarm");
        Barriers();
        Host.Step(2);

        Assert.True(ice == null && museum == null);
        Assert.True(FenceBent && HatchOpen);
        Assert.False(Heard(Get<AudioSource>(hatch, "cue")));
        NoErrors();
    }

    [Fact]
    public void InEndlessModeTheIceWallIsBackAfterAReloadAndABlastStillBreaksIt()
    {
        // With the key already saved, endless mode still keeps the ice wall after loading.
        FileBasedPrefs.SetInt("IceWall", 1);
        Barriers(endless: true);
        Host.Step(2);
        Assert.True(ice != null);

        ice.OnExplosion();
        Host.Step();

        Assert.True(ice == null);
        NoErrors();
    }

    [Fact]
    public void ABentFenceDoesNotBendAgain()
    {
        Barriers();
        Host.Step();

        fence.OnExplosion();
        // The second blast finds the fence already bent, so the bend sound plays once.
        fence.OnExplosion();

        Assert.Single(Get<AudioSource>(fence, "fenceBendSFX").played);
    }

    [Theory]
    [InlineData(false, "English", "Frozen", "It's frozen solid, I'm gonna need to blow it up somehow")]
    [InlineData(false, "Japanese", "凍っている", "凍ってカチカチ。何かで吹っ飛ばせないだろうか")]
    [InlineData(true, "English", "Secret Areas", "I need to find a way to blow up this old wood")]
    [InlineData(true, "Turkish", "Gizli Bölgeler", "Bu eski ahşap kirişi havaya uçurmanın bir yolunu bulmam gerek")]
    public void TheIceWallAndTheHatchHintAtABlast(bool atHatch, string language, string title, string text)
    {
        Barriers();
        Progress.language = language;
        Host.Step();

        // Both hints appear in the same Note popup, in the chosen language.
        if (atHatch) hatch.Interact(); else ice.Interact();

        Assert.Equal((title, text, true), Shown(Note));
    }

    [Fact]
    public void AnOpenHatchGivesNoHint()
    {
        Barriers();
        Host.Step();

        // Once blown open, the hatch gives no hint, and its cue has played.
        hatch.OnExplosion();
        hatch.Interact();

        Assert.False(Shown(Note).open);
        Assert.True(Heard(Get<AudioSource>(hatch, "cue")));
    }
}
