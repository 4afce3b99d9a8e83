/*
 * Drives the diner boss in a hand-built scene. Diner makes the player, the farmer, the shift lever
 * and a retroSimulationManager whose private fields are filled by name. A test then pulls the
 * lever, sends OnTriggerEnter to the counter, bin and teleport triggers, or sets
 * totalCustomersServed and calls ScareSeqControl directly. Results are read from saved prefs, the
 * objective text, which stage objects are active, where the player body stands and the music
 * sources' volume. A saved stage goes into prefs before Diner runs, so that it is in place for
 * setup's last step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.StandIn;
using Xunit;

// The 50s diner: the shift lever, customers and their orders, the scare stages that
// follow the customers served, the trash, the teleports and the music.
public class DinerTests : BossTest
{
    public DinerTests() : base("50s_Diner") { }

    retroSimulationManager diner;
    simStartLeverScript lever;
    GameObject counter;
    Animator farmer;

    /// <summary>
    /// Markers differ only in z, so position asserts can tell spots apart; active false lets stage
    /// objects start hidden, so that activeSelf shows what the manager turned on.
    /// </summary>
    static GameObject Spot(string name, float z, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(0f, 0f, z);
        go.SetActive(active);
        return go;
    }

    // The diner: the shift lever (started before the manager, which pulls it on a saved stage),
    // the manager with its music, stages, teleport points and trash bags, the order counter and the
    // farmer out in the farmyard.
    void Diner(string language = "English")
    {
        // Player comes first because the manager's objectiveText is looked up with
        // GameObject.Find, which finds only an object already in the scene.
        Player(language);
        Spot("Exit Position", -20f);
        // The farmer stands far off at z 400. The Animator whose Alive triggers are counted is the
        // one added to the object Build returns.
        farmer = Build("Evil Farmer", g =>
        {
            g.transform.position = new Vector3(0f, 0f, 400f);
            g.AddComponent<UnityEngine.AI.NavMeshAgent>();
            var f = g.AddComponent<evilFarmerScript>();
            Set(f, "los", g);
            Set(f, "grumblingSource", g.AddComponent<AudioSource>());
            Set(f, "grumbles", Clips("Grumble"));
        }).AddComponent<Animator>();
        lever = Build("Shift Lever", g =>
        {
            g.AddComponent<Animator>();
            g.AddComponent<AudioSource>();
            Set(g.AddComponent<simStartLeverScript>(), "buzzing", With<AudioSource>("Buzzing"));
        }).GetComponent<simStartLeverScript>();
        diner = Build("Diner Manager", g =>
        {
            var m = g.AddComponent<retroSimulationManager>();
            Set(m, "blackandwhite", g.AddComponent<PostProcessVolume>());
            m.customerSpawnPoints = new[] { Spot("Diner Door", -10f) };
            m.orderPosition = Spot("Order Spot", 2f);
            Set(m, "orderableItems", new[] { "Milkshake" });
            Set(m, "orderableSandwiches", new[] { "Patty Melt" });
            m.dinerTicket = Spot("Ticket", 0f);
            m.ticketText = Label("Ticket Text");
            // Each sound field gets its own child AudioSource named after the field, with a clip
            // loaded from Sounds/ by that same name; stage tests read these sources' volume and
            // isPlaying.
            foreach (string f in new[] { "registerSound", "shiftStartSound", "bigBandNormal", "bigBandLofi", "scarySong1", "scarySong2", "scarySong3", "flashbulb", "magmaFloodSFX", "weirdSound", "farmAmbience", "telephoneRing" })
            {
                Set(m, f, With<AudioSource>(f, g.transform));
                Get<AudioSource>(m, f).clip = Clip(f);
            }
            Set(m, "flashbulbLight", With<Light>("Flashbulb"));
            // Stage objects start inactive, so each test can see which one the manager switches
            // on.
            foreach (string f in new[] { "seq1", "seq2", "scaryPP", "fakeLever", "mazeTeleport", "junkyardTeleport" }) Set(m, f, Spot(f, 0f, false));
            Set(m, "iceCream", Spot("Ice Cream", 0f));
            // z is raised before each use, so the six teleport spots land at 60, 70, 80, 90, 100
            // and 110, from mazeTeleportStart up to farmyardTeleportEnd.
            float z = 50f;
            foreach (string f in new[] { "mazeTeleportStart", "mazeTeleportEnd", "junkyardTeleportStart", "junkyardTeleportEnd", "farmyardTeleportStart", "farmyardTeleportEnd" }) Set(m, f, Spot(f, z += 10f));
            // Bags named Trash Bag 1 to 3, all inactive; a saved stage 3 is expected to activate
            // them and tag them Equippable.
            Set(m, "trashbags", Enumerable.Range(1, 3).Select(i => Spot("Trash Bag " + i, 0f, false)).ToArray());
            Set(m, "objectiveText", GameObject.Find("Objective Text").GetComponent<TMPro.TextMeshProUGUI>());
        }).GetComponent<retroSimulationManager>();
        counter = With<dinerOrderTrigger>("Order Counter").gameObject;
        Host.Step();
    }

    /// <summary>
    /// Position of one of the manager's GameObject fields, looked up by field name, for comparing
    /// the player body with a teleport spot.
    /// </summary>
    Vector3 At(string spot) => Get<GameObject>(diner, spot).transform.position;

    // The plate the player makes from the ticket's lines.
    GameObject Plate(params string[] extra)
    {
        var plate = With<BoxCollider>("Diner Plate").gameObject;
        // Only lines starting with "• " count, with those two characters cut off, so a line "•
        // Milkshake" gives "Milkshake"; any extra names are appended after them.
        var items = diner.ticketText.text.Split('\n').Where(l => l.StartsWith("• ")).Select(l => l.Substring(2));
        plate.AddComponent<dinerPlateScript>().foodItems = items.Concat(extra).ToList();
        return plate;
    }

    /// <summary>
    /// The first customer appears between 4.9 s after the lever (the first test finds none) and 5.1
    /// s (the wrong-plate test calls this right after the lever). It is then sent to the counter by
    /// its collider and given 2.6 s to put up its ticket.
    /// </summary>
    GameObject CustomerOrders()
    {
        Host.Seconds(5.1f);
        // Find returns a single match, so this relies on customers coming one at a time.
        var customer = GameObject.Find("50s Customer(Clone)");
        counter.SendMessage("OnTriggerEnter", customer.GetComponent<Collider>());
        Host.Seconds(2.6f);
        return customer;
    }

    [Fact]
    public void TheLeverOpensTheShiftAndARightPlateServesTheCustomerForATip()
    {
        Diner();
        lever.Interact();
        Host.Seconds(4.9f);
        Assert.Null(GameObject.Find("50s Customer(Clone)"));
        var customer = CustomerOrders();
        Assert.True(diner.dinerTicket.activeSelf);
        Assert.Contains("• Milkshake\n", diner.ticketText.text);

        // The plate holds exactly the ticket's items, and the ticket is expected to close at once,
        // before any time passes.
        counter.SendMessage("OnTriggerEnter", Plate().GetComponent<Collider>());
        Assert.False(diner.dinerTicket.activeSelf);
        Host.Seconds(1.1f);
        // InRange is inclusive, so the tip is anywhere from 15 to 29, and the money text must show
        // the same amount; 20, for example, gives "$20.00".
        Assert.InRange(Progress.currency, 15, 29);
        Assert.Equal("$" + Progress.currency + ".00", GameObject.Find("Money Text").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(1, diner.totalCustomersServed);
        Host.Seconds(3f);
        // Unity's == treats a destroyed customer as null.
        Assert.True(customer == null);
        Assert.NotNull(GameObject.Find("Large Explosion(Clone)"));
        NoErrors();
    }

    [Theory]
    [InlineData("English", "Lever", "It's broken, it won't work anymore!")]
    [InlineData("French", "Levier", "Il est cassé, impossible de le faire fonctionner")]
    public void TheLeverWorksOnceAndCustomersComeOneAtATime(string language, string title, string text)
    {
        Diner(language);
        lever.Interact();
        // The second pull is refused: the popup shows the title and text for the chosen language,
        // and the lever's Animator has fired just one trigger.
        lever.Interact();
        Assert.Equal((title, text, true), Shown(Note));
        Assert.Single(lever.GetComponent<Animator>().firedTriggers);
        // Sixteen seconds is well past the first spawn, yet a single retroCustomerScript is
        // expected.
        Host.Seconds(16f);
        Assert.Single(Object.FindObjectsOfType<retroCustomerScript>());
        NoErrors();
    }

    [Fact]
    public void AWrongOrHeldPlateServesNoOne()
    {
        Diner();
        lever.Interact();
        CustomerOrders();
        // A plate whose only item, Cold Fries, is not on the ticket.
        var wrong = With<BoxCollider>("Diner Plate").gameObject;
        wrong.AddComponent<dinerPlateScript>().foodItems = new System.Collections.Generic.List<string> { "Cold Fries" };
        counter.SendMessage("OnTriggerEnter", wrong.GetComponent<Collider>());
        var held = Plate();
        // A correct plate, but parented under the player body as if still carried; the counter
        // must turn it down too.
        held.transform.SetParent(Body.transform);
        counter.SendMessage("OnTriggerEnter", held.GetComponent<Collider>());
        // The same 1.1 s the served case waits before its tip check; here the ticket stays open
        // and nothing is paid or counted.
        Host.Seconds(1.1f);
        Assert.True(diner.dinerTicket.activeSelf);
        Assert.Equal(0, diner.totalCustomersServed);
        Assert.Equal(0, Progress.currency);
        NoErrors();
    }

    [Theory]
    [InlineData(3, "English", "TAKE OUT THE TRASH", "seq1")]
    [InlineData(4, "English", "INVESTIGATE THE NOISE", "junkyardTeleport")]
    [InlineData(5, "French", "Le nourrir", "seq2")]
    public void EachScareStageFollowsTheCustomersServedAndIsSaved(int served, string language, string objective, string stage)
    {
        Diner(language);
        // Alive triggers are counted before ScareSeqControl, so any fired during setup are left
        // out of the one extra expected at stage 5.
        int woke = farmer.firedTriggers.Count(t => t == "Alive");
        // Setting the count by hand jumps straight to a stage. 3 opens seq1, 4 the junkyard
        // teleport and 5 seq2, and only 5 also moves the player, saves DefeatFarmer and fires
        // Alive.
        diner.totalCustomersServed = served;
        diner.ScareSeqControl();
        // The count reached is saved as dinercustomers, the value the resume test loads.
        Assert.Equal(served, FileBasedPrefs.GetInt("dinercustomers", 0));
        Assert.Equal(objective, Objective);
        Assert.True(Get<GameObject>(diner, stage).activeSelf);
        Assert.True(diner.busy);
        // True only at 5, where the body is expected on farmyardTeleportStart at z 100; for 3 and
        // 4 it must be elsewhere.
        Assert.Equal(served == 5, Body.transform.position == At("farmyardTeleportStart"));
        Assert.Equal(served == 5 ? 1 : 0, FileBasedPrefs.GetInt("DefeatFarmer", 0));
        Assert.Equal(served == 5 ? woke + 1 : woke, farmer.firedTriggers.Count(t => t == "Alive"));
        NoErrors();
    }

    [Fact]
    public void ASavedStageResumesWithTheLeverPulledAndAFarmerSaveInTheFarmyard()
    {
        FileBasedPrefs.SetInt("dinercustomers", 3);
        Diner();
        // A resumed stage treats the lever as already pulled, and the three bags are out and
        // tagged Equippable.
        Assert.True(lever.broken);
        Assert.True(Get<GameObject[]>(diner, "trashbags").All(b => b.activeSelf && b.CompareTag("Equippable")));
        Assert.Equal("TAKE OUT THE TRASH", Objective);

        // The new prefs are set after the reset and before the second Diner.
        Host.Reset("50s_Diner");
        FileBasedPrefs.SetInt("dinercustomers", 5);
        FileBasedPrefs.SetInt("DefeatFarmer", 1);
        Diner();
        Assert.Equal(At("farmyardTeleportStart"), Body.transform.position);
        Assert.Equal("FEED HIM", Objective);
        Assert.Equal(0.19f, Get<AudioSource>(diner, "scarySong3").volume);
        NoErrors();
    }

    [Fact]
    public void InEndlessModeTheShiftRunsWithoutTheStory()
    {
        // Endless mode with a saved stage 3: the lever is expected unbroken despite the save, and
        // five customers served leave seq1 hidden and DefeatFarmer unset.
        FileBasedPrefs.SetInt("EndlessMode", 1);
        FileBasedPrefs.SetInt("dinercustomers", 3);
        Diner();
        Assert.False(lever.broken);
        lever.Interact();
        Assert.Equal("ENDLESS MODE", Objective);
        diner.totalCustomersServed = 5;
        diner.ScareSeqControl();
        Assert.Equal(0, FileBasedPrefs.GetInt("DefeatFarmer", 0));
        Assert.False(Get<GameObject>(diner, "seq1").activeSelf);
        NoErrors();
    }

    [Fact]
    public void ThreeBagsInTheBinOpenTheMazeAndItsTeleportsTakeThePlayerThereAndBack()
    {
        Diner();
        // A Mop is sent first and the count still ends at 3 after three bags, so the Mop does not
        // count.
        var bin = With<dinerTrashTrigger>("Dumpster");
        Set(bin, "trashSounds", Clips("Trash"));
        bin.SendMessage("OnTriggerEnter", Food("Mop").GetComponent<Collider>());
        for (int i = 0; i < 3; i++) bin.SendMessage("OnTriggerEnter", Food("Trash Bag").GetComponent<Collider>());
        Host.Step();
        Assert.Equal(3, bin.trashCount);
        Assert.True(diner.mazeTeleport.activeSelf);
        Assert.Equal("CONTINUE WORKING", Objective);

        // busy is set true by hand so the return trip can be seen to clear it.
        diner.busy = true;
        var into = With<trashTeleportScript>("Maze Entrance");
        Set(into, "scaryCue", into.gameObject.AddComponent<AudioSource>());
        into.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(At("mazeTeleportStart"), Body.transform.position);
        Assert.True(Get<GameObject>(diner, "scaryPP").activeSelf);
        Assert.Equal(0.22f, Get<AudioSource>(diner, "scarySong1").volume);

        var back = With<trashTeleportScript>("Maze Exit");
        Set(back, "scaryCue", back.gameObject.AddComponent<AudioSource>());
        // hashap and teleportBack make this trigger the way back: the player lands on
        // mazeTeleportEnd at z 70, busy clears and the normal big band returns at 0.19.
        back.hashap = true;
        back.teleportBack = true;
        back.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(At("mazeTeleportEnd"), Body.transform.position);
        Assert.False(diner.busy);
        Assert.Equal(0.19f, diner.bigBandNormal.volume);
        NoErrors();
    }

    [Fact]
    public void TheJunkyardTeleportGoesOutOnceAndItsReturnBringsTheIceCreamBack()
    {
        Diner();
        diner.totalCustomersServed = 4;
        // Stage 4 is entered by hand so the junkyard teleport is in play.
        diner.ScareSeqControl();
        var door = Build("Junkyard Door", g => g.AddComponent<doorScript>()).GetComponent<doorScript>();
        var into = With<junkyardTeleportTrigger>("Junkyard Portal");
        // The door is handed to the portal; entering is expected to move the player to z 80 and
        // open it.
        Set(into, "door", door);
        Set(into, "wind", into.gameObject.AddComponent<AudioSource>());
        into.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(At("junkyardTeleportStart"), Body.transform.position);
        Assert.True(door.isOpen);
        Assert.Equal(0.2f, Get<AudioSource>(diner, "scarySong2").volume);
        // A second entry leaves the door open.
        into.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(door.isOpen);

        var back = With<junkyardTeleportTrigger>("Junkyard Return");
        Set(back, "wind", back.gameObject.AddComponent<AudioSource>());
        Set(back, "hashap", true);
        // hashap with switchBack marks the return: the player lands on junkyardTeleportEnd at z
        // 90, the ice cream comes back, the junkyard teleport hides and the big band plays.
        back.switchBack = true;
        back.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(At("junkyardTeleportEnd"), Body.transform.position);
        Assert.False(diner.busy);
        Assert.True(Get<GameObject>(diner, "iceCream").activeSelf);
        Assert.False(Get<GameObject>(diner, "junkyardTeleport").activeSelf);
        Assert.Equal("CONTINUE WORKING", Objective);
        Assert.True(diner.bigBandNormal.isPlaying);
        NoErrors();
    }
}
