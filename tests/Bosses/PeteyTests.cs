/*
 * Runs the warehouse boss in a hand-built scene. Warehouse adds the player, a LOS marker, and
 * Petey with empty objects and audio sources in his private fields. It also adds the grill and
 * four power boxes under a powerBoxManager. Tests call Interact on boxes and doors, send
 * OnTriggerEnter to Petey's mouth, raise animation events and let time pass. They then read his
 * awake and dead flags, the Animator's fired triggers, saved prefs, health and the popup.
 */
using System.Linq;
using RootMotion.FinalIK;
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Petey in the warehouse: the power boxes wake him, he throws burgers and raises
// minions, three "Evil Pork" meals blow him up.
public class PeteyTests : BossTest
{
    public PeteyTests() : base("OoB_2") { }

    demonicPeteyAI petey;
    Animator anim;
    powerBoxScript[] boxes;
    grilltopScript grill;

    // The warehouse: Petey asleep behind his line of sight "LOS", four power boxes (IDs 1-4, the
    // manager listing them in the order to pull, 2-4-1-3) and the grill they switch on.
    void Warehouse()
    {
        Player();
        // LOS sits at height 1 and z 10; the throw test puts a wall at z 5, between it and the
        // origin.
        new GameObject("LOS").transform.position = new Vector3(0f, 1f, 10f);
        petey = Build("Demonic Petey", g =>
        {
            var p = g.AddComponent<demonicPeteyAI>();
            g.AddComponent<Animator>();
            Set(p, "lookatIk", g.AddComponent<LookAtIK>());
            foreach (string f in new[] { "fakeBurger", "healthyPetey", "deadPetey", "tunnel", "bellyExplosionFX", "deadBellySmoke", "sleepTarp", "wakeTarp", "thrownBurgerPosition" })
                Set(p, f, new GameObject(f));
            foreach (string f in new[] { "peteyLaugh", "peteyRoar", "peteyDeathSound", "peteyEatSource", "currentMusic", "resolution", "preMusic", "postMusic" })
                Set(p, f, g.AddComponent<AudioSource>());
            Set(p, "peteyEatSounds", Clips("Petey Eat"));
            Set(p, "minionSpawnLocs", new[] { new GameObject("Minion Spawn") });
        }).GetComponent<demonicPeteyAI>();
        anim = petey.GetComponent<Animator>();
        // deadPetey starts inactive, so the first test can see it turn on after the Explode event.
        Get<GameObject>(petey, "deadPetey").SetActive(false);
        grill = With<grilltopScript>("Grill");
        boxes = new powerBoxScript[4];
        Build("Power Boxes", g =>
        {
            var manager = g.AddComponent<powerBoxManager>();
            manager.correctInput = "2413";
            Set(manager, "grill", grill);
            Set(manager, "grillSound", g.AddComponent<AudioSource>());
            for (int i = 0; i < 4; i++)
            {
                // Box i gets ID i + 1, so boxes[0] is ID 1 and boxes[3] is ID 4.
                boxes[i] = With<powerBoxScript>("Power Box " + (i + 1), g.transform);
                boxes[i].boxID = i + 1;
                boxes[i].gameObject.AddComponent<Animator>();
                boxes[i].gameObject.AddComponent<AudioSource>();
                With<ParticleSystem>("Sparks", boxes[i].transform);
                var light = new GameObject("Box Light");
                // Each light starts off, and Lit reads it to see whether its box is on.
                light.SetActive(false);
                Set(boxes[i], "lightRef", new[] { light });
                Set(boxes[i], "shutoffSound", With<AudioSource>("Shutoff", boxes[i].transform));
            }
            // The list follows the pull order, IDs 2, 4, 1, 3, matching correctInput "2413".
            manager.boxes = new[] { boxes[1], boxes[3], boxes[0], boxes[2] };
        });
        Host.Step();
    }

    void PullInOrder()
    {
        // Maps ID n to boxes[n - 1]: 2 to boxes[1], 4 to boxes[3], 1 to boxes[0], 3 to boxes[2].
        foreach (int id in new[] { 2, 4, 1, 3 }) boxes[id - 1].Interact();
    }

    static bool Lit(powerBoxScript box) => Get<GameObject[]>(box, "lightRef")[0].activeSelf;

    [Fact]
    public void PulledInOrderTheBoxesWakePeteyAndThreeEvilPorkMealsBlowHimUp()
    {
        Warehouse();
        PullInOrder();
        Assert.True(petey.awake);
        Assert.Contains("Wake", anim.firedTriggers);
        Assert.True(grill.grillOn);
        Assert.Equal(1, FileBasedPrefs.GetInt("AwokePetey", 0));

        var mouth = With<peteyEatTriggerScript>("Petey Mouth").gameObject;
        // Three Evil Pork colliders in a row; after one step Petey is expected dead, with Explode
        // fired and defeatpetey saved.
        for (int i = 0; i < 3; i++) mouth.SendMessage("OnTriggerEnter", Food("Evil Pork").GetComponent<Collider>());
        Host.Step();
        Assert.True(petey.dead);
        Assert.Contains("Explode", anim.firedTriggers);
        Assert.Equal(1, FileBasedPrefs.GetInt("defeatpetey", 0));
        Assert.Equal(1, Progress.defeatPetey);

        // The dead and healthy models swap on the Explode animation event rather than on the
        // trigger, so the event is raised by hand.
        anim.RaiseAnimationEvent("Explode");
        Assert.True(Get<GameObject>(petey, "deadPetey").activeSelf);
        Assert.False(Get<GameObject>(petey, "healthyPetey").activeSelf);
        Assert.Contains("ACH_Petey", SteamUserStats.achieved);
        Assert.True(GameObject.Find("Evil Pork") == null);
        NoErrors();
    }

    [Fact]
    public void AWrongBoxShocksForTwoAndResetsTheBoxesAfterTwoSeconds()
    {
        Warehouse();
        boxes[1].Interact();
        // ID 2 is right first, but ID 1 is wrong second, since 4 was due: health drops from 7 to 5
        // and the wrong box stays lit.
        boxes[0].Interact();
        Assert.Equal(5, Progress.health);
        Assert.True(Lit(boxes[0]));

        // Just past two seconds every box is dark and Petey still sleeps, and the full order then
        // works from scratch.
        Host.Seconds(2.1f);
        Assert.False(Lit(boxes[0]) || Lit(boxes[1]));
        Assert.False(petey.awake);

        PullInOrder();
        Assert.True(petey.awake);
        NoErrors();
    }

    [Fact]
    public void ASaveThatWokePeteyReplaysTheBoxesAndWakesHimAgain()
    {
        // A saved wake replays the boxes on load: at 4.5 s he still sleeps, and by 5.5 s every box
        // is lit and he is awake.
        FileBasedPrefs.SetInt("AwokePetey", 1);
        Warehouse();
        Host.Seconds(4.5f);
        Assert.False(petey.awake);
        Host.Seconds(1f);
        Assert.True(boxes.All(Lit));
        Assert.True(petey.awake);
        NoErrors();
    }

    // He throws at the player when "LOS" sees the "Main Character", else he roars.
    [Theory]
    [InlineData(false, "Throw")]
    [InlineData(true, "Roar")]
    public void AwakeHeThrowsEvery7_4SecondsAndRaisesMinionsUpToTheCap(bool wall, string act)
    {
        Warehouse();
        // The wall at (0,1,5) lies between LOS at (0,1,10) and the origin; with it the expected
        // act is Roar instead of Throw.
        if (wall) With<BoxCollider>("Wall").transform.position = new Vector3(0f, 1f, 5f);
        PullInOrder();
        // Counted after the boxes are pulled, so only acts after waking are compared.
        int before = anim.firedTriggers.Count(t => t == act);

        // No new act at 7.3 s and exactly one by 7.5 s, so the interval falls between the two; two
        // minions are listed by then.
        Host.Seconds(7.3f);
        Assert.Equal(before, anim.firedTriggers.Count(t => t == act));
        Host.Seconds(0.2f);
        Assert.Equal(before + 1, anim.firedTriggers.Count(t => t == act));
        Assert.Equal(2, petey.customers.Count);

        anim.RaiseAnimationEvent("SpawnThrownBurger");
        Assert.NotNull(GameObject.Find("Throwable Burger(Clone)"));
        // Fifteen more seconds bring the list and the scene to five minions each, the cap the test
        // expects.
        Host.Seconds(15f);
        Assert.Equal(5, petey.customers.Count);
        Assert.Equal(5, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Old Warehouse AI(Clone)"));
        NoErrors();
    }

    [Fact]
    public void HeRefusesUnfinishedFoodAndPorkStillHeld()
    {
        Warehouse();
        PullInOrder();
        var mouth = With<peteyEatTriggerScript>("Petey Mouth").gameObject;

        // A finished food item other than Evil Pork is refused with the incomplete-burger popup.
        mouth.SendMessage("OnTriggerEnter", Food("Happys Deluxe", "Finished Food Item").GetComponent<Collider>());
        Assert.Equal(("Incomplete Burger!", "You need a sandwich with all 5 toppings!", true), Shown(Note));

        var held = Food("Evil Pork");
        // Evil Pork still parented under the player body is not eaten: no meal is counted and the
        // object stays.
        held.transform.SetParent(Body.transform);
        mouth.SendMessage("OnTriggerEnter", held.GetComponent<Collider>());
        Host.Step();
        Assert.Equal(0, petey.totalMeals);
        Assert.NotNull(GameObject.Find("Evil Pork"));
        NoErrors();
    }

    // The thrown burger's blast (2.1) hurts the player, blows up a minion in reach and makes
    // Petey laugh; the minion stands out of the player's reach of its own blast (3.8).
    [Fact]
    public void AThrownBurgerBlastHurtsThePlayerAndBlowsUpAMinion()
    {
        Warehouse();
        Body.transform.position = new Vector3(-2.5f, 0f, 0f);
        var minion = Object.Instantiate(Resources.Load<GameObject>("AI/Old Warehouse AI"), new Vector3(2.1f, 0f, 0f), Quaternion.identity);
        petey.customers.Add(minion);
        var burger = Object.Instantiate(Resources.Load<GameObject>("Throwable Burger"));
        Host.Step();

        // The burger hits a collider at a downward speed of 20. One step later health is 6 (from
        // 7), the burger and minion are destroyed, the minion list is empty and Petey has laughed.
        Host.Collide(burger, Food("Floor").GetComponent<Collider>(), Vector3.zero, Vector3.down * 20f);
        Host.Step();
        Assert.Equal(6, Progress.health);
        Assert.True(burger == null);
        Assert.True(minion == null);
        Assert.Empty(petey.customers);
        Assert.Contains("Laugh", anim.firedTriggers);
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Locked Doors", "It won't budge!")]
    [InlineData("Spanish", "Luces", "No funciona; usa la linterna.")]
    public void TheDoorOutStaysShutWhilePeteyIsAwake(string language, string title, string text)
    {
        Warehouse();
        // Setup set English, so the language is changed afterwards for the door's popup to follow
        // the theory's language.
        Progress.language = language;
        PullInOrder();
        var door = With<peteySceneChangeDoor>("Warehouse Door");
        door.sceneToGoTo = peteySceneChangeDoor.Scenes.city;

        door.Interact();
        Assert.Equal((title, text, true), Shown(Note));
        // Six seconds later the active scene is still OoB_2: the locked door loads nothing.
        Host.Seconds(6f);
        Assert.Equal("OoB_2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        NoErrors();
    }
}
