/*
 * Drives each customer script and the two door triggers through a built scene, checking where each
 * NavMeshAgent is sent and what animators, screens and doors show afterwards. Objects come from
 * the shared RestaurantTest helpers. Most tests advance the clock with Host.Seconds or Host.Step
 * before asserting, so the waits between steps decide which phase of a customer's routine is being
 * checked. Trigger callbacks are fired with SendMessage and a collider rather than through
 * physics. Heading reads the agent's destination, which is how most tests tell where a customer is
 * walking.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The customers of the restaurant and of the other places, and the doors they open.
public class CustomerTests : RestaurantTest
{
    /// <summary>
    /// Gives where the agent was last told to go, not where the object stands. At places its object
    /// on x, or on x and z, so At("Counter", 7f) is compared as (7, 0, 0).
    /// </summary>
    static Vector3 Heading(Component c) => c.GetComponent<NavMeshAgent>().destination;

    [Fact]
    public void ACustomerOrdersAtTheCounterGoesToTheWindowAndLeaves()
    {
        Restaurant();
        Open();
        var customer = Customer();
        // Entering the order zone fires the Order trigger on the customer's animator at once,
        // before any time passes.
        orderZone.SendMessage("OnTriggerEnter", Collider(customer));
        Assert.Contains("Order", customer.GetComponent<Animator>().firedTriggers);

        // The order, register text and timer are checked only after just over three seconds, so
        // the order is expected to appear after that wait and not on entry.
        Host.Seconds(3.1f);
        Assert.NotEmpty(farm.currentOrder);
        Assert.StartsWith("Current Order:\n•  ", register.text);
        Assert.True(orderTimer.timerStarted);

        // Three seconds later the customer is heading for index 1 of linePositions, the second
        // spot in line.
        Host.Seconds(3f);
        Assert.Equal(farm.linePositions[1].transform.position, Heading(customer));
        customer.LeaveRestaurant();
        // The position check needs the customer to have actually reached the despawn point within
        // these 25 seconds, not just to be heading there.
        Host.Seconds(25f);
        Assert.Equal(despawn.transform.position, customer.transform.position);
        NoErrors();
    }

    [Fact]
    public void ACoffeeShopCustomerOrdersThenLeavesWhenTiredOfWaiting()
    {
        // One business spot at x 7 and one exit at x -10; the test later reads
        // coffeeShopManager.instance, so this component is expected to register itself there.
        Build("Coffee Shop Manager", go =>
        {
            var shop = go.AddComponent<coffeeShopManager>();
            shop.customerBusinessPositions = new[] { At("Counter", 7f) };
            shop.customerExitPositions = new[] { At("Street", -10f) };
        });
        var customer = Build("Coffee Customer", go =>
        {
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<coffeeShopCustomerScript>();
        });
        // After three seconds the manager counts one customer, and the customer stands exactly on
        // the counter spot, (7, 0, 0).
        Host.Seconds(3f);
        Assert.Equal(1, coffeeShopManager.instance.totalCustomers);
        Assert.Equal(new Vector3(7f, 0f, 0f), customer.transform.position);
        // After 25 more seconds the customer is heading for the only exit, (-10, 0, 0).
        Host.Seconds(25f);
        Assert.Equal(new Vector3(-10f, 0f, 0f), Heading(customer.transform));
    }

    [Fact]
    public void ADinerCustomerGoesToTheOrderSpotAndLeavesByTheExit()
    {
        Hud();
        // The exit at x -20 is placed before the manager and is only referenced by the Leave check
        // at the end.
        At("Exit Position", -20f);
        var diner = Build("Retro Simulation Manager", go =>
        {
            var m = go.AddComponent<retroSimulationManager>();
            m.dinerTicket = new GameObject("Diner Ticket");
            m.customerSpawnPoints = new[] { At("Diner Door", 20f) };
            m.orderPosition = At("Diner Counter", 4f);
            Set(m, "objectiveText", Label("Diner Objective"));
        }).GetComponent<retroSimulationManager>();
        // One step before SpawnCustomer lets the manager start, and one after lets the spawned
        // clone run before it is looked up by its clone name.
        Host.Step();
        diner.SpawnCustomer();
        Host.Step();
        var customer = GameObject.Find("50s Customer(Clone)").GetComponent<retroCustomerScript>();
        // A new diner customer heads for the order position at x 4, not back to its spawn point at
        // x 20.
        Assert.Equal(new Vector3(4f, 0f, 0f), Heading(customer));
        // Leave changes the destination at once, with no step in between, to the exit at x -20.
        customer.Leave();
        Assert.Equal(new Vector3(-20f, 0f, 0f), Heading(customer));
    }

    [Fact]
    public void AWeirdCustomerLingersAtAWeirdSpotThenLeaves()
    {
        // Only the tag links this spot to the customer, which is never given it directly yet heads
        // to (6, 0, 6).
        At("Weird Spot", 6f, 6f).tag = "Weird Spot";
        var customer = Build("Weird Customer", go =>
        {
            go.AddComponent<NavMeshAgent>();
            Set(go.AddComponent<weirdCustomerScript>(), "exitPoint", At("Weird Exit", -30f));
        });
        Host.Step();
        Assert.Equal(new Vector3(6f, 0f, 6f), Heading(customer.transform));
        // Time runs ten times faster from here. The customer still lingers after 3 seconds of host
        // time and is bound for the exit at x -30 after 4.6 more.
        Time.timeScale = 10f;
        Host.Seconds(3f);
        Assert.Equal(new Vector3(6f, 0f, 6f), Heading(customer.transform));
        Host.Seconds(4.6f);
        Assert.Equal(new Vector3(-30f, 0f, 0f), Heading(customer.transform));
    }

    /// <summary>
    /// With a cap of three, exactly one wanderer appears in the 14.1 seconds; with a cap of zero,
    /// none does.
    /// </summary>
    [Theory]
    [InlineData(3, 1)]
    [InlineData(0, 0)]
    public void TheCityBringsWanderersFromItsSpawnPointsToItsEnds(int maxCustomers, int spawned)
    {
        Add<cityChaosScript>("City Chaos");
        Build("City Customer Manager", go =>
        {
            var city = go.AddComponent<cityCustomerManagerScript>();
            city.maxCustomers = maxCustomers;
            Set(city, "spawnPoints", new[] { At("Bus Stop", 50f) });
            Set(city, "endPoints", new[] { At("Park", -50f) });
        });
        Host.Seconds(14.1f);
        var wanderers = Object.FindObjectsOfType<cityCustomerScript>();
        Assert.Equal(spawned, wanderers.Length);
        // Each wanderer is headed for the park at x -50, not the bus stop at x 50. With none
        // spawned, this loop checks nothing.
        foreach (var w in wanderers) Assert.Equal(new Vector3(-50f, 0f, 0f), Heading(w));
    }

    [Fact]
    public void TheTutorialCustomerTurnsIntoHappyWhenGivenTheBag()
    {
        Hud();
        // After the handover the test expects the first step hidden and the second shown.
        var steps = new[] { new GameObject("Step 1"), new GameObject("Step 2"), new GameObject("Step 3") };
        Build("Tutorial Manager", go => Set(go.AddComponent<tutorialManager>(), "tutorialSteps", steps));
        // evilHappy, the song and the body renderer are all checked after the bag is handed over:
        // the evil form active, the song playing, the body off.
        var evilHappy = Off("Evil Happy");
        var song = Sound("Tutorial Song");
        song.clip = Clip("Happy Song");
        var body = Add<SkinnedMeshRenderer>("Tutorial Customer Body");
        var customer = Build("Tutorial Customer", go =>
        {
            var t = go.AddComponent<tutorialCustomerScript>();
            Set(t, "song", song);
            Set(t, "evilHappy", evilHappy);
            Set(t, "self", body);
        });
        Host.Step();
        // Two separate To Go Bag colliders enter; the assertions only look at the state after
        // both.
        customer.SendMessage("OnTriggerEnter", Add<BoxCollider>("To Go Bag"));
        customer.SendMessage("OnTriggerEnter", Add<BoxCollider>("To Go Bag"));
        Assert.True(evilHappy.activeSelf && song.isPlaying);
        Assert.False(body.enabled);
        Assert.True(Shows("Glitch Effect Profile"));
        Assert.False(steps[0].activeSelf);
        Assert.True(steps[1].activeSelf);
    }

    /// <summary>
    /// Builds a door with an animator and a lock in the given state, with doorScript added after
    /// the components it sits beside.
    /// </summary>
    static doorScript Door(bool locked) => Build("Door", go =>
    {
        go.AddComponent<Animator>();
        go.AddComponent<doorLockScript>().locked = locked;
        go.AddComponent<doorScript>();
    }).GetComponent<doorScript>();

    /// <summary>
    /// Only the tag tells these walkers apart; the object name just repeats it.
    /// </summary>
    static Collider Walker(string tag)
    {
        var c = Add<CapsuleCollider>(tag + " Walker");
        c.tag = tag;
        return c;
    }

    [Fact]
    public void DoorsOpenForCustomersAndOnlyNpcDoorsWhenLocked()
    {
        var door = Door(locked: false);
        var trigger = Build("Door Trigger", go => Set(go.AddComponent<customerDoorTrigger>(), "door", door));
        // An untagged walker leaves the door shut.
        trigger.SendMessage("OnTriggerEnter", Walker("Untagged"));
        Assert.False(door.isOpen);
        trigger.SendMessage("OnTriggerEnter", Walker("Customer"));
        // Both Customer and Weird Customer open an unlocked door, and opening also sets the
        // animator's Open bool.
        trigger.SendMessage("OnTriggerEnter", Walker("Weird Customer"));
        Assert.True(door.isOpen);
        Assert.True(door.GetComponent<Animator>().GetBool("Open"));
        // One Weird Customer leaving closes the door, even though the Customer walker that entered
        // earlier never sent an exit.
        trigger.SendMessage("OnTriggerExit", Walker("Weird Customer"));
        Assert.False(door.isOpen);

        var locked = Door(locked: true);
        // The same trigger is pointed at a locked door, which a Customer walker no longer opens.
        Set(trigger.GetComponent<customerDoorTrigger>(), "door", locked);
        trigger.SendMessage("OnTriggerEnter", Walker("Customer"));
        Assert.False(locked.isOpen);

        // The NPC trigger acts on that locked door. A Weird Customer doesn't open it; after NPC
        // and Customer walkers enter it stands open; a Customer leaving shuts it.
        var npcDoor = Build("NPC Door Trigger", go => Set(go.AddComponent<npcDoorScript>(), "door", locked));
        npcDoor.SendMessage("OnTriggerEnter", Walker("Weird Customer"));
        Assert.False(locked.isOpen);
        npcDoor.SendMessage("OnTriggerEnter", Walker("NPC"));
        npcDoor.SendMessage("OnTriggerEnter", Walker("Customer"));
        Assert.True(locked.isOpen);
        npcDoor.SendMessage("OnTriggerExit", Walker("Customer"));
        Assert.False(locked.isOpen);
    }


    [Fact]
    public void ACustomerWalksIdlesAndHoldsATrayInItsAnimation()
    {
        var customer = Build("Animated Customer", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<NavMeshAgent>();
            go.AddComponent<customerAnimationScript>();
        });
        var anim = customer.GetComponent<Animator>();
        Host.Step();
        customer.GetComponent<NavMeshAgent>().SetDestination(new Vector3(3f, 0f, 0f));
        // While the agent moves toward x 3, Walk is set and idle is cleared.
        Host.Step(3);
        Assert.True(anim.GetBool("Walk"));
        Assert.False(anim.GetBool("idle"));
        // After two seconds the short walk is over and the two flags have swapped.
        Host.Seconds(2f);
        Assert.True(anim.GetBool("idle"));
        Assert.False(anim.GetBool("Walk"));
        // Holding a tray clears both Walk and idle within two steps.
        customer.GetComponent<customerAnimationScript>().hasTray = true;
        Host.Step(2);
        Assert.False(anim.GetBool("idle") || anim.GetBool("Walk"));
    }
}
