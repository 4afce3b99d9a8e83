/*
 * Tests the Restaurant-namespace manager on a small scene that Manager builds by hand. The scene
 * holds a door tagged as spawn point at x 40, an exit at x -40, five line slots, a wait spot, a
 * register screen, a tagged light switch, shutters, alarms and two lighting fixtures. Each test
 * calls Manager first, then calls the manager or its customers directly. It advances time with
 * Host.Step and Host.Seconds before checking destinations, texts, components and logged errors.
 * Orders are compared with the shared restaurantManager asset loaded from Resources and with the
 * register text.
 */
using System.Linq;
using Restaurant;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The restaurant manager of namespace Restaurant: its queue, orders, customers and shutters.
public class RestaurantManagementTests : RestaurantTest
{
    restaurantManagement manager;
    Text screen;
    GameObject shutters, happyText;
    lightSwitchScript lights;

    /// <summary>
    /// Writes the day to the save before building anything; the order test's cases depend on it,
    /// with day 0 expecting one to three items and day 3 three to five.
    /// </summary>
    void Manager(int day = 0)
    {
        FileBasedPrefs.SetInt("CurrentDay", day);
        At("Customer Door", 40f).tag = "Spawnpoint";
        At("Exit Position", -40f);
        Label("Objective Text");
        screen = Screen<registerScreenScript>("Register");
        lights = With<lightSwitchScript>("Light Switch");
        // No field hands this switch to the manager, yet the containment test expects its
        // canBeUsed to change, so the tag is the shown link between them.
        lights.tag = "Light Switch";
        shutters = new GameObject("Shutters", typeof(Animator), typeof(MeshCollider), typeof(MeshRenderer));
        happyText = Off("Happy Text");
        manager = Build("Restaurant Manager", go =>
        {
            var m = go.AddComponent<restaurantManagement>();
            Set(m, "registerScreens", new[] { GameObject.Find("Register").GetComponent<registerScreenScript>() });
            // Five slots at x = 2i, z = 4, so slot 3 sits at (6, 0, 4); a sixth customer has no
            // slot to walk to.
            m.customerLinePositions = Enumerable.Range(0, 5).Select(i => At("Line " + i, 2f * i, 4f)).ToArray();
            m.waitPosition = At("Wait Here", 0f, 10f);
            Set(m, "assetContainmentShutters", shutters);
            Set(m, "reflectionProbes", new[] { new GameObject("Probe") });
            Set(m, "alarms", new[] { Sound("Alarm") });
            Set(m, "lightingFixtures", new[] { new GameObject("Normal Lighting"), Off("Containment Lighting") });
            Set(m, "happyText", happyText);
        }).GetComponent<restaurantManagement>();
        // The clip is set after building because an AudioSource without a clip does not report
        // isPlaying, which the containment test checks.
        Get<AudioSource[]>(manager, "alarms")[0].clip = Clip("Siren");
        Host.Step();
    }

    [Fact]
    public void CustomersQueueInTheOrderTheyCameThenWaitAndLeave()
    {
        Manager();
        for (int i = 0; i < 6; i++)
        {
            Build("Customer " + i, go =>
            {
                go.AddComponent<NavMeshAgent>();
                go.AddComponent<testCustomerScript>();
            });
            Host.Step();
        }
        var customers = Object.FindObjectsOfType<testCustomerScript>().OrderBy(c => c.linePosition).ToArray();
        Assert.Equal(Enumerable.Range(0, 6), customers.Select(c => c.linePosition));
        for (int i = 0; i < 5; i++)
            Assert.Equal(manager.customerLinePositions[i].transform.position, customers[i].GetComponent<NavMeshAgent>().destination);
        Assert.False(customers[5].GetComponent<NavMeshAgent>().hasPath);

        customers[0].MoveToWait();
        float patience = customers[0].waitingTime;
        Host.Seconds(1f);
        Assert.Equal(manager.waitPosition.transform.position, customers[0].GetComponent<NavMeshAgent>().destination);
        // The countdown must drop by one second within ±0.05: a patience of 30 has to end between
        // 28.95 and 29.05.
        Assert.InRange(customers[0].waitingTime, patience - 1.05f, patience - 0.95f);
        customers[0].FindTable();
        Assert.Equal(new Vector3(-40f, 0f, 0f), customers[0].GetComponent<NavMeshAgent>().destination);
    }

    [Theory]
    [InlineData(0, 1, 3)]
    [InlineData(3, 4, 5)]
    public void AnOrderIsAFewMenuItemsSortedForTheKitchen(int day, int least, int most)
    {
        Manager(day);
        if (day == 3)
        {
            // Every customer for the day counts as spawned and one is still inside: the state in
            // which the day-3 case is checked.
            manager.totalCustomersSpawned = manager.totalCustomersToSpawn;
            manager.totalCustomersInRestaurant = 1;
        }
        // The stale bullet must vanish, because the check below skips only the header line, so
        // GenerateOrder is expected to replace earlier lines rather than append.
        screen.text = "Current Order:\n•  Old";
        var order = manager.GenerateOrder();
        var rm = Resources.Load<restaurantManager>("Scriptable Assets/Restaurant Manager");
        Assert.InRange(order.Count, least, most);
        Assert.All(order, item => Assert.Contains(item, rm.foodItems));
        Assert.Equal(order.OrderBy(i => i, System.StringComparer.CurrentCulture), rm.currentOrder);
        // Each line after the header is "•  item", and Substring(3) drops the bullet and two
        // spaces, so "•  Fries" becomes "Fries"; sorting makes the check ignore display order.
        var shown = screen.text.Split('\n').Skip(1).Select(l => l.Substring(3)).OrderBy(i => i, System.StringComparer.CurrentCulture);
        Assert.Equal(rm.currentOrder, shown);
    }

    [Fact]
    public void ContainmentShutsTheRestaurantAndTurnsNoCustomerAwayOnceLifted()
    {
        Manager();
        manager.Contain(true);
        Assert.True(shutters.GetComponent<Animator>().GetBool("Close"));
        Assert.True(shutters.GetComponent<MeshCollider>().enabled && happyText.activeSelf);
        Assert.True(Get<AudioSource[]>(manager, "alarms")[0].isPlaying);
        Assert.False(lights.canBeUsed);
        Assert.True(Shows("Containment Lighting") && !Shows("Normal Lighting"));
        Assert.Equal("Escape Happy by completing the order!", Objective);
        manager.SpawnCustomer(true);
        Host.Step();
        Assert.Contains("Cannot spawn customer because: Asset Containment Mode Enabled", Host.Errors);
        Assert.False(Shows("Male Customer(Clone)"));

        manager.Contain(false);
        // Lifting containment clears the Close bool and the happy text at once, but the collider
        // stays on until the shutter delay passes; 2.1 s later the collider and renderer are both
        // off.
        Assert.False(shutters.GetComponent<Animator>().GetBool("Close") || happyText.activeSelf);
        Assert.True(shutters.GetComponent<MeshCollider>().enabled);
        Host.Seconds(2.1f);
        Assert.False(shutters.GetComponent<MeshCollider>().enabled || shutters.GetComponent<MeshRenderer>().enabled);
        Assert.True(lights.canBeUsed);
        manager.SpawnCustomer(true);
        Assert.Equal(new Vector3(40f, 0f, 0f), GameObject.Find("Male Customer(Clone)").transform.position);
    }
}
