/*
 * Exercises the antagonist scripts in the shared creature scene. Scene builds progress (day 4, a
 * language and a health), the farm manager, HUD, player and popup, and resets the host first for
 * any scene other than BurgerFarm. Each test then spawns a creature, advances simulated time with
 * Host.Seconds or Host.Step, and checks the creature's state, the player's camera and health, or
 * the farm and strike board. The timings sit just around thresholds. Forms are reread about once a
 * second, so tests wait 1.1 s. Teleports are checked at 10.5 s and again at 11.5 s, and mutation
 * at 5.9 s and again at 6.9 s.
 */
using InControl;
using KinematicCharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;
using States = antagonistAI.States;

// The antagonist in her forms, from the statue to the kidnap and the game over.
public class AntagonistTests : CreatureTest
{
    /// <summary>
    /// Set by Scene; tests that skip Scene leave these null.
    /// </summary>
    progressManager progress;
    burgerFarmManager farm;
    playerHudScript hud;
    GameObject player;
    Michsky.UI.ModernUIPack.NotificationManager popup;

    void Scene(int health = 7, string language = "English", string scene = "BurgerFarm")
    {
        // BurgerFarm is the base constructor's scene, so only other scenes reset the host.
        if (scene != "BurgerFarm") Host.Reset(scene);
        progress = Progress(language, 4, health);
        farm = Farm();
        hud = Hud();
        player = Player();
        popup = Popup();
    }

    /// <summary>
    /// Player returns the Main Character body, so the camera is found as a sibling under its
    /// parent, the Player root.
    /// </summary>
    GameObject PlayerCamera => player.transform.parent.Find("Camera").gameObject;

    /// <summary>
    /// Drops height so only horizontal movement is compared.
    /// </summary>
    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    antagonistAI Antagonist(Vector3 at)
    {
        // Fill would give head an inactive, unparented object; the active child set below moves
        // with the antagonist instead.
        var ai = Spawn<antagonistAI>("Demonic Happy", at, typeof(NavMeshAgent), typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider), typeof(MeshRenderer));
        var head = new GameObject("Head");
        head.transform.SetParent(ai.transform, false);
        Set(ai, "head", head);
        return ai;
    }

    [Theory]
    [InlineData(7, States.statue, false)]
    [InlineData(3, States.teleport, false)]
    [InlineData(2, States.slasher, true)]
    public void HealthReadEverySecondSetsTheAntagonistsForm(int health, States form, bool containment)
    {
        Scene();
        var ai = Antagonist(new Vector3(0, 0, -10));
        // Starting from peek, which no row expects, shows that each row's form comes from the
        // health read.
        ai.behavior = States.peek;
        Host.Step();
        progress.health = health;
        // 1.1 s covers one read at the once-a-second rate.
        Host.Seconds(1.1f);
        Assert.Equal(form, ai.behavior);
        Assert.Equal(containment, farm.acm);
        // Back at full health, the form returns to statue and containment clears.
        progress.health = 7;
        Host.Seconds(1.1f);
        Assert.Equal(States.statue, ai.behavior);
        Assert.False(farm.acm);
    }

    /// <summary>
    /// The camera sits at height 1.6 looking along +z. A marker at z 10 and the antagonist at (3,
    /// 0, 12) are in view, while (10, 0, -5) and z -10 are behind. Only the row with both out of
    /// view teleports.
    /// </summary>
    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    public void UnseenItTeleportsToAMarkerThePlayerCantSee(bool markerInView, bool aiInView, bool teleports)
    {
        Scene(health: 5);
        var ai = Antagonist(aiInView ? new Vector3(3, 0, 12) : new Vector3(0, 0, -10));
        Vector3 from = ai.transform.position;
        var spot = new GameObject("Teleport Spot");
        spot.transform.position = markerInView ? new Vector3(0, 0, 10) : new Vector3(10, 0, -5);
        // The expected landing point is the parent spot's position, so the marker is placed
        // through its parent.
        var marker = new GameObject("Marker", typeof(BoxCollider), typeof(MeshRenderer), typeof(teleportMarkerScript)) { tag = "Teleport" };
        marker.transform.SetParent(spot.transform, false);
        // At 10.5 s nothing has moved yet; by 11.5 s a teleport has had its chance.
        Host.Seconds(10.5f);
        Assert.Equal(from, ai.transform.position);
        Host.Seconds(1);
        Assert.Equal(teleports ? spot.transform.position : from, ai.transform.position);
    }

    /// <summary>
    /// Relies on Scene's health of 2, so the form becomes slasher within 1.1 s; touching the player
    /// then sets kidnap.
    /// </summary>
    antagonistAI Captured()
    {
        var ai = Antagonist(new Vector3(0, 0, -10));
        Host.Seconds(1.1f);
        Assert.Equal(States.slasher, ai.behavior);
        Enter(ai, player);
        Assert.True(ai.kidnap);
        return ai;
    }

    /// <summary>
    /// In Dream Scene no popup appears, so the row expects empty text and no prompt.
    /// </summary>
    [Theory]
    [InlineData("BurgerFarm", "English", "Get out of there!", "Mash SPACEBAR to escape!", true)]
    [InlineData("BurgerFarm", "Spanish", "¡Sal corriendo!", "¡Revienta la BARRA ESPACIADORA para huir!", true)]
    [InlineData("Dream Scene", "English", "", "", false)]
    public void ItCapturesOnTouchAndMashingSpaceFreesThePlayer(string scene, string language, string title, string text, bool prompt)
    {
        Scene(2, language, scene);
        antagonistAI ai = Captured();
        Assert.Equal((title, text, prompt), Shown(popup));
        Assert.True(Get<GameObject>(ai, "captureCamera").activeSelf);
        Assert.False(PlayerCamera.activeSelf);
        Assert.True(playerFunctionHelper.instance.playerIsPaused);
        // At most 30 presses, stopping as soon as kidnap clears.
        for (int i = 0; i < 30 && ai.kidnap; i++) Host.Press(KeyCode.Space);
        Assert.False(ai.kidnap);
        Assert.True(PlayerCamera.activeSelf);
        Assert.False(Get<GameObject>(ai, "captureCamera").activeSelf);
        Assert.True(player.GetComponent<KinematicCharacterMotor>().enabled);
        // The freed player is placed between 0.4 and 0.6 units from the antagonist.
        Assert.InRange(Vector3.Distance(player.transform.position, ai.transform.position), 0.4f, 0.6f);
        Assert.Equal(5, ai.kidnapModifier);
    }

    [Fact]
    public void SlowPressesDecayAndNeverFreeThePlayer()
    {
        Scene(2);
        antagonistAI ai = Captured();
        // Twenty presses, each 0.4 s apart, let the count decay between presses, so kidnapButton
        // stays within 0 to 1 and kidnap never ends.
        for (int i = 0; i < 20; i++)
        {
            Host.Press(KeyCode.Space);
            Host.Seconds(0.4f);
        }
        Assert.True(ai.kidnap);
        Assert.InRange(ai.kidnapButton, 0f, 1f);
    }

    [Fact]
    public void AtLowHealthSheDragsTheCapturedPlayerAndAfterAnEscapeStaysFrozenTenSeconds()
    {
        Scene(2);
        antagonistAI ai = Captured();
        // A second 1.1 s wait lets the health read switch her to the kidnap form while she holds
        // the player.
        Host.Seconds(1.1f);
        Assert.Equal(States.kidnap, ai.behavior);
        for (int i = 0; i < 30 && ai.kidnap; i++) Host.Press(KeyCode.Space);
        Host.Seconds(1.1f);
        // Touching the player again right after the escape captures nothing and leaves her in
        // powerdown.
        Enter(ai, player);
        Assert.False(ai.kidnap);
        Assert.Equal(States.powerdown, ai.behavior);
        // About ten seconds after the escape in total (1.1 s plus 9 s), she is back to slasher
        // with powerDown cleared.
        Host.Seconds(9);
        Assert.Equal(States.slasher, ai.behavior);
        Assert.False(ai.powerDown);
    }

    [Fact]
    public void DraggedToTheCaptureTriggerItIsGameOver()
    {
        Scene(2);
        var ai = Antagonist(new Vector3(0, 0, -10));
        var capture = Spawn<happyCaptureScript>("Happy Capture", Vector3.zero);
        Set(capture, "player", player.transform.parent.gameObject);
        Set(capture, "ai", ai);
        GameObject gameOver = Get<GameObject>(capture, "gameOverCanvas");
        Host.Seconds(1.1f);
        // Without a captured player, the antagonist reaching the trigger shows no game over.
        Enter(capture, ai);
        Assert.False(gameOver.activeSelf);
        Enter(ai, player);
        Enter(capture, ai);
        Assert.True(gameOver.activeSelf);
        Assert.False(player.activeInHierarchy);
        // A key at 4 s is not yet taken; one at 4.6 s destroys the canvas and loads BurgerFarm
        // again.
        Host.Seconds(4);
        Host.Press(KeyCode.A);
        Assert.True(gameOver != null);
        Host.Seconds(0.6f);
        Host.Press(KeyCode.A);
        Assert.True(gameOver == null);
        Assert.Equal("BurgerFarm", SceneManager.GetActiveScene().name);
    }

    // Evil Happy, with her teleport positions and exit point: as the evil farm spawns her, or, to
    // mutate (nothing turns the spawned one), as a scene places her with her animator and capture.
    demonicHappyAI Happy(Vector3 at, bool mutates = false)
    {
        // The exit point and a single teleport position at (20, 0, -20); because there is one
        // position, every teleport lands there.
        new GameObject("Evil Happy Exit Point").transform.position = new Vector3(0, 0, -30);
        new GameObject("Spot").transform.SetParent(new GameObject("Happy Teleport Positions").transform);
        GameObject.Find("Spot").transform.position = new Vector3(20, 0, -20);
        // Spawn places a bare script with Fill; Spawned instantiates the Resources prefab as the
        // game does.
        return mutates ? Spawn<demonicHappyAI>("Demonic Happy", at, typeof(NavMeshAgent), typeof(MeshRenderer), typeof(CapsuleCollider))
            : Spawned<demonicHappyAI>("AI/Demonic Happy", at);
    }

    [Theory]
    [InlineData("English", "Don't Take Your Eyes Off Her!", "Evil Happy is here, quickly make her a rotten burger sandwich, you can find rotten patties in the lobby")]
    [InlineData("German", "Lass sie nicht aus den Augen!", "Evil Happy ist da! Bereite schnell einen verfaulten Burger zu!")]
    public void EvilHappyStandsStillWhileSeenAndTeleportsAfterTenSecondsOfIt(string language, string title, string text)
    {
        Scene(language: language);
        demonicHappyAI happy = Happy(new Vector3(0, 0, 10));
        Host.Step();
        Assert.Equal((title, text, true), Shown(popup));
        // Watched for 10.1 s, she has not moved.
        Host.Seconds(10.1f);
        Assert.Equal(new Vector3(0, 0, 10), happy.transform.position);
        // Turning the camera 180 degrees puts her behind it; within two steps she is at the
        // teleport spot, with the glitch shown and the moo played.
        Eye.rotation = Quaternion.Euler(0, 180, 0);
        Host.Step(2);
        Assert.Equal(new Vector3(20, 0, -20), happy.transform.position);
        Assert.True(Glitch(hud).activeSelf);
        Assert.True(Played(Sound(happy, "angryMooSource")));
    }

    demonicHappyAI Mutated(Vector3 at)
    {
        demonicHappyAI happy = Happy(at, true);
        happy.behavior = demonicHappyAI.Behavior.mutate;
        // 6.1 s passes the mutation delay; the chase test shows she is still in place at 5.9 s.
        Host.Seconds(6.1f);
        return happy;
    }

    [Fact]
    public void MutatedSheChasesWhenUnseenAndFreezesWhenWatchedFromAfar()
    {
        Scene();
        demonicHappyAI happy = Happy(new Vector3(0, 0, -20), true);
        happy.behavior = demonicHappyAI.Behavior.mutate;
        Host.Seconds(5.9f);
        Assert.Equal(new Vector3(0, 0, -20), happy.transform.position);
        Host.Seconds(1);
        // One second after mutating, she has moved toward the player to between z -19 and -10.
        Assert.InRange(Flat(happy.transform.position).z, -19f, -10f);
        // Facing her freezes her while she is far away.
        Eye.rotation = Quaternion.Euler(0, 180, 0);
        Host.Step(2);
        Vector3 seen = happy.transform.position;
        Host.Seconds(1);
        Assert.Equal(seen, happy.transform.position);
        // At 2.5 units she keeps closing in even while watched.
        happy.transform.position = new Vector3(0, 0, -2.5f);
        Host.Seconds(0.2f);
        Assert.True(happy.transform.position.z > -2.5f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CaughtThePlayerLosesHealthUntilEscapingWithJumpOrThePad(bool pad)
    {
        Scene();
        // Only the pad row sets the device; escape uses Space on keyboard and Action3 on the pad.
        var device = new InputDevice("Pad");
        if (pad) Host.SetDevice(device);
        demonicHappyAI happy = Mutated(new Vector3(0, 0, -2));
        Enter(happy, player);
        // Capture costs two health (7 to 5), and 4.1 s more costs one (to 4). After the escape, 8
        // s pass with no further loss.
        Assert.Equal(5, progress.health);
        Assert.True(happy.playerCaptured && Get<GameObject>(happy, "captureCamera").activeSelf && !PlayerCamera.activeSelf);
        Assert.Equal(1, Count("Get Out of Happy Canvas(Clone)"));
        Host.Seconds(4.1f);
        Assert.Equal(4, progress.health);
        Vector3 at = default;
        for (int i = 0; i < 30 && happy.playerCaptured; i++)
        {
            // Records her position before each press, so the check after the loop compares the
            // player with where she stood at the final press.
            at = happy.transform.position;
            if (!pad) Host.Press(KeyCode.Space);
            else { device.Action3.SetPressed(true); Host.Step(); device.Action3.SetPressed(false); Host.Step(); }
        }
        Assert.False(happy.playerCaptured);
        Assert.True(PlayerCamera.activeSelf);
        Assert.Equal(0, Count("Get Out of Happy Canvas(Clone)"));
        Assert.InRange(Vector3.Distance(at, player.transform.position), 0f, 0.1f);
        // After the escape she goes to the only teleport position.
        Assert.Equal(new Vector3(20, 0, -20), happy.transform.position);
        Host.Seconds(8);
        Assert.Equal(4, progress.health);
    }

    [Fact]
    public void AnEvilDeluxeEndsTheEvilFarmAndTakesAStrikeOff()
    {
        Scene();
        var board = Board();
        // Three strikes fill the board, so strikeIndex starts at 3.
        for (int i = 0; i < 3; i++) board.AddStrike();
        farm.isEvilFarm = true;
        demonicHappyAI happy = Happy(new Vector3(0, 0, -10));
        var burger = new GameObject("Evil Deluxe(Clone)", typeof(BoxCollider));
        // While the burger is a child of the player, touching her removes no strike.
        burger.transform.SetParent(player.transform);
        Host.Step();
        Enter(happy, burger);
        Assert.Equal(3, board.strikeIndex);
        // Dropped and touched, the burger is destroyed within 0.6 s, the farm turns normal, a
        // strike is removed and the achievement is set.
        burger.transform.SetParent(null);
        Enter(happy, burger);
        Host.Seconds(0.6f);
        Assert.True(burger == null);
        Assert.False(farm.isEvilFarm);
        Assert.Equal(2, board.strikeIndex);
        Assert.Contains("ACH_3rdShift", Steamworks.SteamUserStats.achieved);
    }

    [Fact]
    public void CaughtInTheTutorialThePlayerWakesInTheApartment()
    {
        Scene();
        demonicHappyAI happy = Mutated(new Vector3(0, 0, -2));
        // In the tutorial, capture costs no health, saves Dream as the last scene, and loads
        // Apartment within 5.1 s.
        happy.tutorial = true;
        Enter(happy, player);
        Assert.Equal(7, progress.health);
        Assert.Equal("Dream", FileBasedPrefs.GetString("lastScene", ""));
        Host.Seconds(5.1f);
        Assert.Equal("Apartment", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheVentOpensWhileHappyIsInIt()
    {
        // Fill gives the vent its anim animator as a child.
        var vent = Spawn<happyVentToggle>("Vent", Vector3.zero);
        var happy = new GameObject("Evil Happy Root", typeof(CapsuleCollider));
        Enter(vent, happy);
        Assert.True(Get<Animator>(vent, "anim").GetBool("Open"));
        Enter(vent, happy, "OnTriggerExit");
        Assert.False(Get<Animator>(vent, "anim").GetBool("Open"));
    }

    [Fact]
    public void HappysWalkBlendFollowsHerSpeed()
    {
        var motor = new GameObject("Happy").AddComponent<KinematicCharacterMotor>();
        var model = Spawn<happyMovementScript>("Model", Vector3.zero, typeof(Animator));
        model.transform.SetParent(motor.transform);
        motor.BaseVelocity = new Vector3(0, 0, 6);
        Host.Step();
        // A forward speed of 6 gives a Blend of 0.8 to three decimals.
        Assert.Equal(0.8f, model.GetComponent<Animator>().floats["Blend"], 3);
    }

    [Fact]
    public void WorkHappyChasesThePlayerAndHurtsEverySecondOfTouch()
    {
        Scene();
        var happy = Spawned<workHappyScript>("AI/Get To Work Happy", new Vector3(0, 0, -20));
        Host.Seconds(1);
        // Within a second she moves 3 to 4 units toward the player from z -20.
        Assert.InRange(happy.transform.position.z, -17f, -16f);
        Enter(happy, player);
        Assert.True(Glitch(hud, true).activeSelf);
        // 62 stay messages, one per step, cost exactly one health, 7 to 6.
        for (int i = 0; i < 62; i++) { Enter(happy, player, "OnTriggerStay"); Host.Step(); }
        Assert.Equal(6, progress.health);
    }

    [Fact]
    public void TheGhostIsTouchableWhileStoppedLeavesFadingFootprintsAndItsTouchTurnsTheFarmEvil()
    {
        Scene();
        var ghost = Spawned<ghostHappyAI>("AI/Ghost Happy", new Vector3(0, 0, -10));
        Host.Seconds(0.2f);
        Assert.True(ghost.GetComponent<CapsuleCollider>().enabled);
        // A footprint appears within 15 s and is gone after 210 more steps.
        Host.Seconds(15);
        GameObject footprint = GameObject.Find("Bloody Footprint(Clone)");
        Assert.NotNull(footprint);
        Host.Step(210);
        Assert.True(footprint == null);
        // Its touch destroys the ghost, sets containment and shows the bad glitch.
        Enter(ghost, player);
        Host.Step();
        Assert.True(ghost == null);
        Assert.True(farm.acm && Glitch(hud, true).activeSelf);
    }

    [Fact]
    public void TheGhostStaysAwayInEndlessMode()
    {
        Scene();
        // With EndlessMode set to 1, the ghost is destroyed by the first step.
        FileBasedPrefs.SetInt("EndlessMode", 1);
        var ghost = Spawned<ghostHappyAI>("AI/Ghost Happy", new Vector3(0, 0, -10));
        Host.Step();
        Assert.True(ghost == null);
    }

    [Fact]
    public void TheVentChaseStartsOnceAndHappyCrawlsFromWaypointToWaypoint()
    {
        Scene();
        var chase = new GameObject("Happy Vent Scene");
        // The chase root starts inactive, so the crawler moves only after the trigger.
        chase.SetActive(false);
        var happy = Spawn<ventHappy>("Evil Happy Root", new Vector3(0, 0, -10), typeof(NavMeshAgent), typeof(CapsuleCollider));
        happy.transform.SetParent(chase.transform);
        Transform first = Get<GameObject>(happy, "firstWaypoint").transform;
        first.position = new Vector3(0, 0, -5);
        var point = Spawn<ventHappyNavPointScript>("Nav Point", first.position, typeof(BoxCollider));
        Set(point, "happy", happy.GetComponent<NavMeshAgent>());
        Transform next = Get<GameObject>(point, "nextWaypoint").transform;
        next.position = new Vector3(5, 0, -5);
        var start = Spawn<startHappyVentChaseTrigger>("Vent Chase Trigger", Vector3.zero);
        Set(start, "happyVentScene", chase);
        Enter(start, player);
        Host.Seconds(2);
        Assert.Equal(first.position, happy.transform.position);
        // Reaching the nav point sends it on to nextWaypoint.
        Enter(point, happy);
        Host.Seconds(2);
        Assert.Equal(next.position, happy.transform.position);
    }

    [Fact]
    public void TheSewerHappyIsLetLooseAndTakesSevenHealthOnContact()
    {
        Scene();
        var sewer = new GameObject("Sewer Happy");
        // The sewer group starts inactive and the antagonist disabled. The trigger turns the
        // antagonist into slasher, and within a second the gate is off and the kaiju has moved
        // from z -30 to between -23 and -21.
        sewer.SetActive(false);
        var kaiju = Spawn<sewerHappyScript>("Kaiju", new Vector3(0, 0, -30), typeof(CapsuleCollider));
        kaiju.transform.SetParent(sewer.transform);
        GameObject gate = Get<GameObject>(kaiju, "gate");
        gate.SetActive(true);
        var ai = new GameObject("Sewer Antagonist").AddComponent<antagonistAI>();
        ai.enabled = false;
        var trigger = Spawn<sewerHappyTrigger>("Sewer Trigger", Vector3.zero);
        Set(trigger, "sewerH", sewer);
        Set(trigger, "sewerHappy", ai);
        Enter(trigger, player);
        Assert.Equal(States.slasher, ai.behavior);
        Host.Seconds(1);
        Assert.False(gate.activeSelf);
        Assert.InRange(kaiju.transform.position.z, -23f, -21f);
        Enter(kaiju, player);
        // Contact drops health from 7 to 0.
        Assert.Equal(0, progress.health);
    }
}
