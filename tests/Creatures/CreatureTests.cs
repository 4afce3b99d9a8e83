/*
 * Checks the game's creature scripts by building each one in a scene, advancing the host clock
 * with Host.Step or Host.Seconds, and then asserting on positions, animator flags, health, sounds
 * played and which objects were destroyed. Scene sets the shared progress, hud and player fields,
 * so tests that read them call it before spawning anything. Creatures come either from Creature or
 * Spawn, which build an object and fill its references, or from Spawned, which loads the game's
 * Resources prefab. Unity's == null is true for destroyed objects, and that is how removal is
 * checked.
 */
using System.Linq;
using RayFire;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using Xunit;

// The other creatures: each goes for its target on the stand-in navigation, and its
// touch, blast or capture gives what its script names.
public class CreatureTests : CreatureTest
{
    /// <summary>
    /// Saved progress from Scene; health starts at 7, so one hit reads 6.
    /// </summary>
    progressManager progress;
    playerHudScript hud;
    /// <summary>
    /// The "Main Character" body, at the origin unless moved, which is where the creatures head.
    /// </summary>
    GameObject player;

    void Scene(string language = "English", int day = 1)
    {
        progress = Progress(language, day);
        hud = Hud();
        player = Player();
    }

    /// <summary>
    /// The object is named after the script type, and the extra components come before the agent,
    /// animator and capsule every creature gets.
    /// </summary>
    static T Creature<T>(Vector3 at, params System.Type[] with) where T : MonoBehaviour
        => Spawn<T>(typeof(T).Name, at, with.Concat(new[] { typeof(NavMeshAgent), typeof(Animator), typeof(CapsuleCollider) }).ToArray());

    [Fact]
    public void TheEvilFarmerChasesThePlayerAndHisScytheHurts()
    {
        Scene();
        var farmer = Creature<evilFarmerScript>(new Vector3(0, 0, -10));
        Host.Seconds(1);
        // From z = -10 toward the player at 0, one second must bring the farmer to between -7 and
        // -6, a pace of 3 to 4 units per second.
        Assert.InRange(farmer.transform.position.z, -7f, -6f);
        Host.Seconds(2);
        Assert.True(farmer.attacking && farmer.GetComponent<Animator>().GetBool("Attack"));
        // Called directly, so the hit lands without waiting for the attack animation.
        farmer.DamageQuery();
        Assert.Equal(6, progress.health);
        // The hit also lifts the player to y = 2, compared to three decimal places.
        Assert.Equal(2f, player.transform.position.y, 3);
    }

    [Fact]
    public void TheFarmersBodyTellsWhenHeIsInView()
    {
        Scene();
        var farmer = Creature<evilFarmerScript>(new Vector3(0, 0, 10));
        // The body child has a renderer for the view check; at z = 10 it is in front of the
        // camera, which starts out looking along +z.
        new GameObject("Body", typeof(MeshRenderer), typeof(lookdetectionscript)).transform.SetParent(farmer.transform, false);
        Host.Step();
        Assert.True(farmer.canBeSeen);
    }

    /// <summary>
    /// The plate's hit is sent to the farmer at its own position, and the step after lets the
    /// result play out. The returned farmer may already be destroyed.
    /// </summary>
    evilFarmerScript ServedFarmer(params string[] plate)
    {
        new GameObject("Order Trigger").AddComponent<dinerOrderTrigger>().enabled = false;
        var farmer = Creature<evilFarmerScript>(new Vector3(0, 0, -10));
        // All three of these must be on the plate; their order does not matter, as the winning
        // test serves them shuffled.
        farmer.properFood = new[] { "Burger", "Fries", "Shake" }.ToList();
        var dish = new GameObject("Plate", typeof(BoxCollider)).AddComponent<dinerPlateScript>();
        dish.foodItems = plate.ToList();
        Host.Step();
        Host.Collide(farmer.gameObject, dish.GetComponent<Collider>(), farmer.transform.position, Vector3.one);
        Host.Step();
        return farmer;
    }

    [Theory]
    [InlineData("English", "Wrong Order?", "He seems mad, maybe he needs all 3 sandwiches?")]
    [InlineData("French", "Commande erronée", "Il a l'air furieux, peut-être a-t-il besoin des 3 sandwiches")]
    public void AWrongPlateOnlyAngersTheFarmer(string language, string title, string text)
    {
        Scene(language);
        var popup = Popup();
        evilFarmerScript farmer = ServedFarmer("Burger");
        // One item out of three leaves the farmer alive.
        Assert.False(farmer == null);
        Assert.Equal((title, text, true), Shown(popup));
    }

    [Fact]
    public void TheRightPlateBlowsTheFarmerUpAndSendsThePlayerBack()
    {
        Scene();
        var label = Label("Objective Text");
        var diner = new GameObject("Retro Simulation Manager").AddComponent<retroSimulationManager>();
        diner.enabled = false;
        Fill(diner);
        // The player field holds the body, which carries the motor, so the diner moves the same
        // object the test then checks.
        Set(diner, "motor", player.GetComponent<KinematicCharacterController.KinematicCharacterMotor>());
        Set(diner, "telephoneDoorScript", new GameObject("Phone Door").AddComponent<doorScript>());
        // The position the player must end up at.
        Get<GameObject>(diner, "farmyardTeleportEnd").transform.position = new Vector3(50, 0, 50);
        evilFarmerScript farmer = ServedFarmer("Shake", "Burger", "Fries");
        Assert.True(farmer == null);
        // Exactly one explosion clone is spawned for the blown-up farmer.
        Assert.Equal(1, Count("Large Explosion(Clone)"));
        Assert.Equal(new Vector3(50, 0, 50), player.transform.position);
        Assert.Equal("ANSWER THE PHONE", label.text);
    }

    [Fact]
    public void TheStillFarmerWalksOnlyUnseenAfterThirtySecondsAway()
    {
        Scene();
        // The renderer gives the script something it can test for visibility.
        var farmer = Creature<evilFarmerAI>(new Vector3(0, 0, 10), typeof(MeshRenderer));
        // Two steps first let the script take its start state while the farmer is still in view.
        Host.Step(2);
        // Turning the camera to look along -z puts the farmer at +z behind it.
        Eye.rotation = Quaternion.Euler(0, 180, 0);
        Host.Seconds(29);
        // Still unmoved after 29 unseen seconds; by 31 it has moved, so the threshold lies in
        // between.
        Assert.Equal(new Vector3(0, 0, 10), farmer.transform.position);
        Host.Seconds(2);
        Assert.NotEqual(new Vector3(0, 0, 10), farmer.transform.position);
        Eye.LookAt(farmer.transform);
        // Looking straight at it again, it must stop within two steps and stay put for the next
        // second.
        Host.Step(2);
        Vector3 seen = farmer.transform.position;
        Host.Seconds(1);
        Assert.Equal(seen, farmer.transform.position);
        Assert.False(farmer.isLiving);
    }

    [Fact]
    public void TheBurntGhostComesUnseenAndItsTouchSickensThePlayer()
    {
        Scene();
        new GameObject("Post Processing").AddComponent<postProcessingControlScript>().enabled = false;
        // Gives the post-processing script the effect objects it switches, among them "sickPP".
        Fill(postProcessingControlScript.instance);
        var ghost = Spawned<burntGhostAI>("AI/Burnt Ghost AI", new Vector3(0, 0, -40));
        Host.Step();
        // Spawned 40 units away, one step must bring the ghost within 15 units of the player.
        Assert.InRange(Vector3.Distance(ghost.transform.position, player.transform.position), 0f, 15f);
        ghost.transform.position = new Vector3(0, 0, -10);
        // Behind the camera, the ghost closes 3 to 4 units in one second.
        Host.Seconds(1);
        Assert.InRange(ghost.transform.position.z, -7f, -6f);
        // Facing it freezes it, as with the still farmer.
        Eye.rotation = Quaternion.Euler(0, 180, 0);
        Host.Step(2);
        Vector3 seen = ghost.transform.position;
        Host.Seconds(1);
        Assert.Equal(seen, ghost.transform.position);
        // The blast is read before the touch because afterwards the ghost is gone.
        GameObject blast = Get<GameObject>(ghost, "explosion");
        Enter(ghost, player);
        Host.Step();
        Assert.True(ghost == null);
        Assert.True(blast != null && blast.activeSelf);
        // The touch gives the HUD 15 seconds of invincibility and plays the gag sound.
        Assert.True(hud.invincible && hud.invTimer == 15f && Played(Sound(hud, "gagSource")));
        Assert.True(Get<GameObject>(postProcessingControlScript.instance, "sickPP").activeSelf);
    }

    [Theory]
    [InlineData(2f, true)]
    [InlineData(1f, false)]
    public void AFastThrownObjectDestroysTheBurntGhost(float speed, bool destroyed)
    {
        Scene();
        var ghost = Spawned<burntGhostAI>("AI/Burnt Ghost AI", new Vector3(0, 0, -10));
        var can = new GameObject("Can", typeof(BoxCollider)).AddComponent<Rigidbody>();
        can.velocity = new Vector3(0, 0, -speed);
        Enter(ghost, can);
        Host.Step();
        Assert.Equal(destroyed, ghost == null);
    }

    /// <summary>
    /// A breakable prop that can take damage and is its own root. The layer lets a test make one
    /// the blast must not break: layer 29 survives below, layer 0 does not.
    /// </summary>
    static RayfireRigid Breakable(Vector3 at, int layer = 0)
    {
        var rigid = new GameObject("Shelf", typeof(BoxCollider)) { layer = layer }.AddComponent<RayfireRigid>();
        rigid.transform.position = at;
        rigid.rootParent = rigid.transform;
        rigid.damage.enable = true;
        return rigid;
    }

    [Fact]
    public void AWarehouseMinionChasesAttacksAndItsBlastHurtsAndBreaks()
    {
        Scene();
        var minion = Spawned<oldWarehouseAI>("AI/Old Warehouse AI", new Vector3(0, 0, -10));
        RayfireRigid shelf = Breakable(new Vector3(0, 0, -5)), wall = Breakable(new Vector3(0, 0, -5), 29);
        Host.Seconds(1);
        // Same 3 to 4 units per second as the farmer.
        Assert.InRange(minion.transform.position.z, -7f, -6f);
        // By 2.5 seconds in, the minion is close enough to start exploding.
        Host.Seconds(1.5f);
        Assert.True(minion.exploding && minion.GetComponent<Animator>().GetBool("Attack"));
        GameObject blast = Get<GameObject>(minion, "explosion");
        minion.SelfDestruct();
        Host.Step();
        // Both props stand at z = -5, but only the layer 0 shelf breaks.
        Assert.True(minion == null && shelf == null);
        Assert.False(wall == null);
        Assert.True(blast.activeSelf);
        // At the origin the player is in reach and loses one point of health.
        Assert.Equal(6, progress.health);
    }

    [Fact]
    public void AWarehouseMinionsBlastTakesItOffPeteysCountOnce()
    {
        // This count lives in the "OoB_2" scene, so the host reloads it before the shared set-up.
        Host.Reset("OoB_2");
        Scene();
        var minion = Spawned<oldWarehouseAI>("AI/Old Warehouse AI", new Vector3(0, 0, -20));
        var petey = new GameObject("Demonic Petey").AddComponent<demonicPeteyAI>();
        petey.enabled = false;
        petey.totalMinions = 5;
        petey.customers = new[] { minion.gameObject }.ToList();
        // Three crates sit beside the minion at z = -20, inside its blast; the count still falls
        // by one, from 5 to 4.
        for (int i = 0; i < 3; i++) new GameObject("Crate", typeof(BoxCollider)).transform.position = new Vector3(i, 0, -19);
        Host.Step();
        minion.SelfDestruct();
        Host.Step();
        Assert.Equal(4, petey.totalMinions);
        // The minion is also taken out of Petey's list of customers.
        Assert.Empty(petey.customers);
    }

    [Fact]
    public void AParkingGarageMinionsBlastSparesThePlayerOutOfReach()
    {
        Scene();
        // Five units from the player, while the breakable car at z = -3 is two units away.
        var minion = Spawn<parkingGarageAI>("Parking Minion", new Vector3(0, 0, -5), typeof(AudioSource), typeof(CapsuleCollider));
        RayfireRigid car = Breakable(new Vector3(0, 0, -3));
        Host.Step();
        // The scream must be played before the blast for the sound check below.
        minion.Scream();
        minion.SelfDestruct();
        Host.Step();
        Assert.True(minion == null && car == null);
        // The player is out of reach, so health stays 7.
        Assert.Equal(7, progress.health);
        // The sound source is still read through the field of the destroyed minion.
        Assert.True(Played(Sound(minion, "explosionScreamSource")));
    }

    [Theory]
    [InlineData(false, ai_securityGuard.Behavior.chase)]
    [InlineData(true, ai_securityGuard.Behavior.patrol)]
    public void TheGuardPatrolsItsRouteAndGivesChaseOnSight(bool wall, ai_securityGuard.Behavior seen)
    {
        Scene();
        new GameObject("Visibility").AddComponent<playerVisibilityScript>().enabled = false;
        // The light level the guard reads when the player is in sight.
        playerVisibilityScript.instance.playerLightLevel = 0.7f;
        // The guard finds its route by this tag; the three children are its waypoints.
        var route = new GameObject("Route") { tag = "Guard_Waypoints" };
        for (int i = 0; i < 3; i++) new GameObject("Waypoint " + i).transform.SetParent(route.transform);
        // The guard stands four units in front of the player at the origin.
        var guard = Spawn<ai_securityGuard>("Guard", new Vector3(0, 1, -4));
        guard.behavior = ai_securityGuard.Behavior.patrol;
        // The sight object starts where the guard stands, so the wall at z = -2 sits between it
        // and the player.
        Get<GameObject>(guard, "LineOfSight").transform.position = guard.transform.position;
        if (wall) new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(0, 1, -2);
        Host.Step();
        // Skip(1) drops the route itself, as GetComponentsInChildren also returns the parent; the
        // waypoints must be the children in order.
        Assert.Equal(route.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject), guard.waypoints);
        Enter(guard, player);
        Host.Step();
        Assert.Equal(seen, guard.behavior);
        // A blocked line of sight leaves the light level at 0 and the guard on patrol.
        Assert.Equal(wall ? 0f : 0.7f, Get<float>(guard, "lightLevel"));
    }

    [Fact]
    public void AVentCrawlerWandersAndItsTouchHurtsOnce()
    {
        Scene();
        var crawler = Spawned<ventCustomerAI>("AI/Vent Customer", new Vector3(0, 0, -10));
        Host.Seconds(1);
        // The crawler moves within a second even though nothing is chasing it.
        Assert.NotEqual(new Vector3(0, 0, -10), crawler.transform.position);
        // Read before the touch, as the crawler is destroyed by it.
        AudioSource scare = Sound(crawler, "jumpScare");
        Enter(crawler, player);
        Host.Step();
        // One touch removes the crawler, plays its scare and shows the bad glitch.
        Assert.True(crawler == null && Played(scare) && Glitch(hud, true).activeSelf);
        Assert.Equal(6, progress.health);
        Assert.True(Played(Sound(hud, "horrorSource")));
    }

    [Fact]
    public void TheScaryVentCustomerRunsAtThePlayerAndDiesToAThrow()
    {
        Scene();
        var customer = Spawned<scaryVentCustomerAI>("AI/Scary Vent Customer", new Vector3(0, 0, -10));
        Host.Seconds(1);
        Assert.InRange(customer.transform.position.z, -7f, -6f);
        var can = new GameObject("Can", typeof(BoxCollider)).AddComponent<Rigidbody>();
        // A throw with velocity (1,1,1), about 1.73 units per second, is enough to kill this
        // customer.
        can.velocity = Vector3.one;
        Enter(customer, can);
        Host.Step();
        Assert.True(customer == null);
        // A new customer for the touch case, as the first was destroyed.
        customer = Spawned<scaryVentCustomerAI>("AI/Scary Vent Customer", new Vector3(0, 0, -10));
        Enter(customer, player);
        Host.Step();
        Assert.True(customer == null);
        Assert.Equal(6, progress.health);
    }

    [Fact]
    public void AWeirdCustomerSeenStingsOnceAndHeadsForTheDoor()
    {
        // The weird customer looks for this object by name as its way out.
        Scene();
        var door = new GameObject("Despawn Customer");
        door.transform.position = new Vector3(30, 0, 30);
        // At z = 8 it starts in front of the camera, so it is seen.
        var weird = Spawned<weirdCustomerAI>("AI/Weird Customer", new Vector3(0, 0, 8));
        Host.Step(3);
        Assert.True(weird.stinger);
        // After three steps in view, the stinger has played exactly once.
        Assert.Single(Sound(hud, "horrorSource").played);
        float far = Vector3.Distance(weird.transform.position, door.transform.position);
        Host.Seconds(1);
        // In one second it must get more than three units closer to the door.
        Assert.True(Vector3.Distance(weird.transform.position, door.transform.position) < far - 3f);
        Enter(weird, player);
        // No step follows the touch; the scare sound is played at once.
        Assert.True(Played(Sound(weird, "jumpScare")));
    }

    [Fact]
    public void ARetroCustomerWalksIsServedAndExplodes()
    {
        var customer = Creature<retroCustomerAnimationScript>(Vector3.zero);
        Host.Step();
        // One step first lets the agent settle before it is given a goal.
        customer.GetComponent<NavMeshAgent>().SetDestination(new Vector3(0, 0, 10));
        Host.Step(2);
        Assert.True(customer.GetComponent<Animator>().GetBool("Walk"));
        customer.Served();
        Assert.True(customer.GetComponent<Animator>().GetBool("Served"));
        customer.Explode();
        // The customer is still there at 2.9 seconds and gone by 3.1, so it is removed about 3
        // seconds after Explode.
        Host.Seconds(2.9f);
        Assert.False(customer == null);
        Host.Seconds(0.2f);
        Assert.True(customer == null);
        Assert.Equal(1, Count("Large Explosion(Clone)"));
    }

    [Fact]
    public void TheCatSitsWhenStillAndRoamsToItsWaypoints()
    {
        var cat = Creature<catAI>(Vector3.zero);
        // Fill turned the empty waypoint array into two objects, and the test places both.
        GameObject[] spots = Get<GameObject[]>(cat, "kittyWaypoints");
        spots[0].transform.position = new Vector3(3, 0, 0);
        spots[1].transform.position = new Vector3(0, 0, 3);
        // Standing still, the cat fires "Sit" within 1.1 seconds.
        Host.Seconds(1.1f);
        Assert.Contains("Sit", cat.GetComponent<Animator>().firedTriggers);
        Host.Seconds(8);
        // After eight more seconds it must be standing exactly on one of the two waypoints.
        Assert.Contains(cat.transform.position, spots.Select(s => s.transform.position));
    }

    [Fact]
    public void TheRoombaWandersAndBlowsUpOnlyWhenDropped()
    {
        var roomba = Creature<roombaAI>(Vector3.zero, typeof(Rigidbody));
        var floor = new GameObject("Floor", typeof(BoxCollider)).GetComponent<Collider>();
        Host.Seconds(1);
        // After one second the roomba is more than 0.01 and at most 5 units from where it started.
        Assert.InRange(roomba.transform.position.magnitude, 0.01f, 5f);
        Host.Collide(roomba.gameObject, floor, Vector3.zero, Vector3.one);
        // While its agent is on, hitting the floor does nothing.
        Host.Step();
        Assert.False(roomba == null);
        // The agent turned off, as it is when the roomba is not on the ground, makes the next
        // floor hit fatal.
        roomba.GetComponent<NavMeshAgent>().enabled = false;
        Host.Collide(roomba.gameObject, floor, Vector3.zero, Vector3.one);
        Host.Step();
        Assert.True(roomba == null);
        Assert.Equal(1, Count("Small Explosion(Clone)"));
    }

    [Fact]
    public void TheDroneFliesAtThePlayerItSeesAndKeepsOffTheGround()
    {
        Scene();
        // Five units behind the player and one unit up.
        var drone = Spawn<droneTest>("Drone", new Vector3(0, 1, -5), typeof(Rigidbody));
        Host.Step(2);
        Rigidbody body = drone.GetComponent<Rigidbody>();
        // The drone heads toward the player along +z and climbs along +y at the same time.
        Assert.True(body.velocity.z > 0 && body.velocity.y > 0);
        // At z = -20 and five units up, with its speed zeroed, the drone gives itself no new
        // velocity.
        drone.transform.position = new Vector3(0, 5, -20);
        body.velocity = Vector3.zero;
        Host.Step();
        Assert.Equal(Vector3.zero, body.velocity);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void TheMascotMovesWhenUnwatchedAfterTheFirstDay(int day, bool moves)
    {
        Scene(day: day);
        var mascot = Spawn<movingMascotScript>("Mascot", new Vector3(0, 0, 10), typeof(MeshRenderer));
        Host.Step(2);
        // The mascot at +z is now behind the camera for three minutes.
        Eye.rotation = Quaternion.Euler(0, 180, 0);
        Host.Seconds(180);
        Assert.Equal(moves, mascot.transform.position != new Vector3(0, 0, 10));
    }

    [Fact]
    public void AFollowerKeepsToItsTarget()
    {
        var follower = Creature<aiFollowScript>(Vector3.zero);
        Get<GameObject>(follower, "followTarget").transform.position = new Vector3(3, 0, 0);
        Host.Seconds(1);
        // A target three units away is reached exactly within one second.
        Assert.Equal(new Vector3(3, 0, 0), follower.transform.position);
    }

    [Fact]
    public void EvilSammyEasesTowardsTheWaypoint()
    {
        // Sammy finds its waypoint by this name.
        new GameObject("Waypoint").transform.position = new Vector3(0, 0, 100);
        var sammy = Spawn<evilSammyAI>("Evil Sammy", Vector3.zero);
        Host.Seconds(1);
        // One second covers just over three units of the hundred to the waypoint.
        Assert.InRange(sammy.transform.position.z, 3f, 3.2f);
    }

    [Fact]
    public void TheCaveChaseEndsInACaveInWhenThePlayerGetsOut()
    {
        Scene();
        var cave = Spawn<caveSceneScript>("Cave Exit", new Vector3(0, 0, 20));
        GameObject sammy = Get<GameObject>(cave, "sammy");
        sammy.transform.position = new Vector3(0, 0, -20);
        // Music, roar and explosion all start at once, before any time passes.
        cave.StartSequence();
        Assert.True(Played(Sound(cave, "chasemusic")) && Played(Sound(cave, "roar")) && Get<GameObject>(cave, "explosion").activeSelf);
        Host.Seconds(1);
        // From z = -20, Sammy advances about four units per second.
        Assert.InRange(sammy.transform.position.z, -16.1f, -15.9f);
        Enter(cave, player);
        Host.Step();
        // The player reaching the exit destroys Sammy, shows the cave-in and stops the music.
        Assert.True(sammy == null && Get<GameObject>(cave, "cavein").activeSelf);
        Assert.False(Sound(cave, "chasemusic").isPlaying);
    }

    [Fact]
    public void AfterTheCaveInThePursuerRoarsNoMore()
    {
        Scene();
        var cave = Spawn<caveSceneScript>("Cave Exit", new Vector3(0, 0, 20));
        cave.StartSequence();
        Host.Seconds(1.5f);
        Enter(cave, player);
        // Counted right after the cave-in; three more seconds must add no roar.
        int roars = Sound(cave, "roarSource").played.Count;
        Host.Seconds(3);
        Assert.Equal(roars, Sound(cave, "roarSource").played.Count);
    }

    [Theory]
    [InlineData(0, "workDest")]
    [InlineData(1, "homeDest")]
    public void TheCityGirlRunsToWorkOrHomeAsTheDayGoes(int worked, string goal)
    {
        Scene();
        // 0 sends her to work at (5,0,0), and 1 sends her home at (0,0,5).
        progress.hasWorked = worked;
        var girl = Spawn<cityGirlToeScript>("City Girl", Vector3.zero, typeof(NavMeshAgent));
        // Points the agent field at the NavMeshAgent on her own object, the one that moves her.
        Set(girl, "agent", girl.GetComponent<NavMeshAgent>());
        // She only moves once this flag is set.
        girl.goToWork = true;
        Get<GameObject>(girl, "workDest").transform.position = new Vector3(5, 0, 0);
        Get<GameObject>(girl, "homeDest").transform.position = new Vector3(0, 0, 5);
        Host.Seconds(3);
        Assert.Equal(Get<GameObject>(girl, goal).transform.position, girl.transform.position);
        // Her run also plays the toe sound.
        Assert.True(Played(Sound(girl, "toeSource")));
    }

    [Fact]
    public void TheSewerSpawnerLetsOutTwentyFiveMinions()
    {
        Scene();
        new GameObject("Spawner").AddComponent<enemySpawnerScriptSewer>();
        Host.Step();
        Transform[] minions = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Old Warehouse AI(Clone)").ToArray();
        // A single step is enough to spawn all twenty-five minions.
        Assert.Equal(25, minions.Length);
        // Every minion lands within 50 units of the origin.
        Assert.All(minions, m => Assert.InRange(m.position.magnitude, 0f, 50f));
    }
}
