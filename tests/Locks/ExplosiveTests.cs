/*
 * Drives the thrown burger bomb, the armed burger bomb and the egg through objects built with the
 * LockTest helpers, then checks what each blast destroys, pushes, damages and saves. Game runs
 * before Player in each test, because Player writes health and energy into the progress manager
 * that Game creates. The player stands at the origin, so each object's distance from the blast can
 * be read off its position. Destroyed objects are checked with == null, which holds under Unity's
 * object equality once an object is gone.
 */
using System.Linq;
using RayFire;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The burger bomb thrown from the hand, the armed burger bomb set off where it lies,
// and Charlie's egg.
public class ExplosiveTests : LockTest
{
    // A fresh run, with no Charlie left from another test.
    public ExplosiveTests() => evilCharlieAI.instance = null;

    /// <summary>
    /// In front of and slightly to the right of the player, below the camera at height 1.6. Held
    /// bombs are spawned here so they start beside the player.
    /// </summary>
    static readonly Vector3 InHand = new Vector3(0.3f, 1.3f, 0.6f);

    /// <summary>
    /// A box-collided RayfireRigid with damage switched on. The car test puts one on layer 29 to
    /// show that a blast leaves that layer undamaged.
    /// </summary>
    static RayfireRigid Breakable(string name, Vector3 at, int layer = 0)
    {
        // This local is assigned inside the Build callback, so the callback must have run by the
        // time Build returns.
        RayfireRigid rigid = null;
        Build(name, go =>
        {
            go.layer = layer;
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            rigid = go.AddComponent<RayfireRigid>();
            rigid.damage.enable = true;
        });
        return rigid;
    }

    /// <summary>
    /// A plain body with a collider and a non-kinematic Rigidbody. Its velocity shows whether a
    /// blast reached it.
    /// </summary>
    static Rigidbody Barrel(Vector3 at)
    {
        var barrel = new GameObject("Barrel");
        barrel.transform.position = at;
        barrel.AddComponent<BoxCollider>();
        return barrel.AddComponent<Rigidbody>();
    }

    [Fact]
    public void AnArmedBurgerBombIsThrownAndBlastsEverythingWithinSevenUnitsFiveSecondsLater()
    {
        Game();
        Player();
        // The second bomb lies about 4.2 units from the player (sqrt(3² + 3²)), inside the
        // seven-unit radius, so the first blast takes it out too.
        burgerBombScript bomb = Bomb(InHand), other = Bomb(new Vector3(3f, 0f, 3f));
        Hold(bomb.gameObject);
        RayfireRigid crate = Breakable("Crate", new Vector3(0f, 0.5f, 4f));
        // The near barrel sits three units to the +x side. The far barrel is twelve units ahead,
        // out of reach even if the throw carries the bomb a little forward.
        Rigidbody barrel = Barrel(new Vector3(3f, 1.3f, 0.6f)), farBarrel = Barrel(new Vector3(0f, 1f, 12f));
        museumWall wall = MuseumWall(new Vector3(-3f, 1f, 3f));
        Host.Step();

        // Use throws the bomb: it becomes armed, its tag changes, the hand empties and its body
        // stops being kinematic.
        Press(KeybindingActions.Use);
        Assert.True(bomb.armed);
        Assert.Equal("NO", bomb.tag);
        Assert.Null(Hands.currentItem);
        Assert.False(bomb.GetComponent<Rigidbody>().isKinematic);
        // At 4.8 seconds nothing has gone off. The next 0.3 seconds take the run past five, which
        // brackets the fuse.
        Host.Seconds(4.8f);
        Assert.True(bomb != null && other != null && wall != null);
        Host.Seconds(0.3f);

        Assert.True(bomb == null && other == null && crate == null && wall == null);
        // The barrel lies on the +x side of the blast, so it is pushed toward +x.
        Assert.True(barrel.velocity.x > 0f);
        Assert.Equal(Vector3.zero, farBarrel.velocity);
        // The player stands next to the blast and drops from 7 to 4 health.
        Assert.Equal(4, Progress.health);
        Assert.Equal(1, FileBasedPrefs.GetInt("MuseumWall", 0));
        NoErrors();
    }

    [Fact]
    public void ABlastSparesCarsAndAPlayerANoDamageBombIsMeantToSpare()
    {
        Game();
        Player();
        // With noDamage set, the player three units away keeps all 7 health.
        burgerBombScript bomb = Bomb(new Vector3(0f, 0f, 3f), noDamage: true);
        RayfireRigid car = Breakable("Car", new Vector3(2f, 0f, 3f), layer: 29);
        Host.Step();

        // The fuse is started directly, with no throw, so the bomb stays where it was placed.
        bomb.ForceExplosion();
        Host.Seconds(5.1f);

        Assert.True(bomb == null);
        Assert.True(car != null);
        Assert.Equal(0f, car.damage.currentDamage);
        Assert.Equal(7, Progress.health);
    }

    [Fact]
    public void AStoppedBombNeverGoesOff()
    {
        Game();
        Player();
        burgerBombScript bomb = Bomb(new Vector3(0f, 0f, 3f));
        Host.Step();

        bomb.ForceExplosion();
        // The bomb is stopped two seconds in, and five more seconds pass. That is seven seconds in
        // total, well beyond the fuse.
        Host.Seconds(2f);
        bomb.StopBomb();
        Host.Seconds(5f);

        Assert.True(bomb != null);
        Assert.Equal(7, Progress.health);
    }

    [Fact]
    public void APausedPlayerCannotArmTheBomb()
    {
        Game();
        Player();
        burgerBombScript bomb = Bomb(InHand);
        Hold(bomb.gameObject);
        // The helper is disabled in Player, so the pause flag is set by hand here.
        playerFunctionHelper.instance.playerIsPaused = true;
        Host.Step();

        Press(KeybindingActions.Use);
        Host.Seconds(5.5f);

        Assert.False(bomb.armed);
        Assert.Same(bomb.gameObject, Hands.currentItem);
    }

    [Fact]
    public void UseWhileTheBombIsStillComingIntoTheHandNeitherArmsNorSetsItOff()
    {
        Game();
        Player();
        burgerBombScript bomb = Bomb(InHand);
        Hold(bomb.gameObject);
        // Marks the hands as still bringing the item up, the state in which Use must do nothing.
        Hands.isEquipping = true;
        Host.Step();

        Press(KeybindingActions.Use);
        Host.Seconds(5.5f);

        Assert.True(bomb != null);
        Assert.False(bomb.armed);
        Assert.Equal(7, Progress.health);
    }

    /// <summary>
    /// Builds the armed bomb, setting its serialized sounds, indicator lights and blast effect by
    /// reflection.
    /// </summary>
    armedBurgerBombScript ArmedBomb(Vector3 at)
    {
        armedBurgerBombScript bomb = null;
        Build("Armed Burger Bomb", go =>
        {
            go.transform.position = at;
            go.AddComponent<BoxCollider>();
            bomb = go.AddComponent<armedBurgerBombScript>();
            Set(bomb, "explosionSounds", new[] { Clip("boom") });
            // Each of the four audio fields gets its own child source, named after the field.
            foreach (string s in new[] { "idleTick", "countdownSound", "armSound", "explosionSource" }) Set(bomb, s, Sound(go, s));
            Set(bomb, "indicators", new[] { Child(go, "Safe Light").AddComponent<MeshRenderer>(), Child(go, "Armed Light").AddComponent<MeshRenderer>() });
            Fx(go, "Blast");
        });
        return bomb;
    }

    [Fact]
    public void ABombSetOffWhereItLiesBlastsAfterFiveSecondsAndEarnsTheBarnEscape()
    {
        Game();
        Player();
        armedBurgerBombScript bomb = ArmedBomb(new Vector3(0f, 0f, 4f));
        museumWall wall = MuseumWall(new Vector3(0f, 1f, 6f), "BarnWall");
        Host.Step();

        // Interact arms the bomb where it lies and disables its box collider.
        bomb.Interact();
        Assert.True(bomb.armed);
        Assert.False(bomb.GetComponent<BoxCollider>().enabled);
        Host.Seconds(5.1f);

        // The wall keyed BarnWall stands two units beyond the bomb, and it falls with it.
        Assert.True(bomb == null && wall == null);
        Assert.Equal(4, Progress.health);
        Assert.Contains("ACH_BarnEscape", Steamworks.SteamUserStats.stored);
    }

    [Theory]
    [InlineData("English", "Draining the Basement", "I need to drain the water first!")]
    [InlineData("Russian", "Осушение подвала", "Сначала избавьтесь от воды!")]
    public void ABombInTheWaterCannotBeSetOffUntilItIsOut(string language, string title, string text)
    {
        Game(language);
        armedBurgerBombScript bomb = ArmedBomb(new Vector3(0f, 0f, 4f));
        var water = Build("Basement Water", go => { go.tag = "Water"; go.AddComponent<BoxCollider>().isTrigger = true; }).GetComponent<BoxCollider>();
        Host.Step();

        // SendMessage calls the bomb's trigger handlers directly, standing in for the water
        // volume's contact.
        bomb.SendMessage("OnTriggerEnter", water);
        bomb.Interact();
        // While the bomb is in the water, the refusal note is shown in the chosen language and the
        // bomb stays unarmed.
        Assert.Equal((title, text, true), Shown(Note));
        Assert.False(bomb.armed);

        bomb.SendMessage("OnTriggerExit", water);
        bomb.Interact();
        Assert.True(bomb.armed);
    }

    static charlieEggScript Egg(Vector3 at)
        => Object.Instantiate(Resources.Load<GameObject>("Objects/Charlie Egg"), at, Quaternion.identity).GetComponent<charlieEggScript>();

    [Fact]
    public void CharliesEggBlastsWhenThePlayerComesNear()
    {
        Game();
        Player();
        // The egg lies 1.2 units ahead of the player, and nothing else is done before the steps,
        // so closeness alone sets it off.
        charlieEggScript egg = Egg(new Vector3(0f, 0f, 1.2f));
        var blast = Get<GameObject>(egg, "explosion").GetComponent<ParticleSystem>();
        burgerBombScript bomb = Bomb(new Vector3(0f, 0f, 5f));
        // The near wall is about 3.2 units from the egg and the bomb 3.8; both go. The far wall is
        // 6.8 units away and stays, so the egg's reach lies between those distances.
        museumWall wall = MuseumWall(new Vector3(3f, 0f, 0f), "EggWall"), farWall = MuseumWall(new Vector3(0f, 0f, 8f), "FarWall");

        Host.Step(2);

        Assert.True(egg == null && bomb == null && wall == null);
        Assert.True(farWall != null);
        Assert.Equal(6, Progress.health);
        Assert.True(blast.isPlaying);
        // The constructor cleared the AI instance, so the blast logs that no one was found.
        Assert.Contains("Could not find charlie, ignoring...", Host.Log);
    }

    [Fact]
    public void CharlieComesToInvestigateAnEggBlast()
    {
        Game();
        Player();
        // The AI is disabled so that its own frames don't move it. Only its behavior field is
        // read.
        var charlie = Build("Evil Charlie", go => go.AddComponent<evilCharlieAI>().enabled = false).GetComponent<evilCharlieAI>();
        Set(charlie, "agent", charlie.gameObject.AddComponent<NavMeshAgent>());
        charlieEggScript egg = Egg(new Vector3(10f, 0f, 0f));

        // The egg is ten units away and exploded directly, so the player plays no part in this
        // test.
        egg.Explode();

        Assert.Equal(evilCharlieAI.Behaviors.investigate, charlie.behavior);
    }

    [Theory]
    [InlineData(2f, true)]
    [InlineData(0.9f, false)]
    public void AnEquippableHittingTheEggHardSetsItOff(float speed, bool blasts)
    {
        Game();
        Player();
        charlieEggScript egg = Egg(new Vector3(10f, 0f, 0f));
        var pan = Build("Frying Pan", go => { go.tag = "Equippable"; go.transform.position = new Vector3(10.5f, 0f, 0f); go.AddComponent<BoxCollider>(); }).GetComponent<BoxCollider>();
        Host.Step();

        // The pan meets the egg at x = 10.2, moving at -speed along x. A relative speed of 2 sets
        // the egg off and 0.9 does not, so the threshold lies between them.
        Host.Collide(egg.gameObject, pan, new Vector3(10.2f, 0f, 0f), new Vector3(-speed, 0f, 0f));
        Host.Step();

        Assert.Equal(blasts, egg == null);
    }

    [Fact]
    public void TheEggRollsTowardThePlayerOnlyWhileThePlayerIsInItsTrigger()
    {
        Game();
        Player();
        charlieEggScript egg = Egg(new Vector3(0f, 0f, 10f));
        Rigidbody body = egg.GetComponent<Rigidbody>();
        Host.Step();
        // The velocity after one step is the baseline, so anything the egg already does on its own
        // cancels out.
        Vector3 before = body.velocity;

        egg.SendMessage("OnTriggerEnter", Body.GetComponent<Collider>());
        Host.Step(30);
        Vector3 rolled = body.velocity;
        egg.SendMessage("OnTriggerExit", Body.GetComponent<Collider>());
        Host.Step(30);

        // The egg starts at z = 10 with the player at the origin. Thirty steps inside the trigger
        // add 1.5 units per second toward -z, checked to three decimals.
        Assert.Equal(-1.5f, (rolled - before).z, 3);
        // After the exit, thirty more steps leave the velocity exactly as it was, so no further
        // push is applied.
        Assert.Equal(rolled, body.velocity);
    }
}
