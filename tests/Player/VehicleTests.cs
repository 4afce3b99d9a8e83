// The vehicles: getting in and out of the car (newVehicleScript with vehicleDoorCheckScript)
// and of the old truck (vehicleScript) with its lights and radio.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Tests getting in and out of vehicles with the player from PlayerTest. Vehicle builds a rigidbody
/// car at (10,1,0) with the RCC controller, the chosen vehicle script and a door check child, plus
/// an inactive pillar that the tests switch on to block the door. The player leaves with the E key,
/// and refusals are read from the popup's shown description.
/// </summary>
public class VehicleTests : PlayerTest
{
    /// <summary>
    /// Set fresh by Vehicle in each test.
    /// </summary>
    GameObject car, pillar;

    T Vehicle<T>(System.Action<T> fields) where T : MonoBehaviour
    {
        Player();
        car = new GameObject("Truck");
        car.transform.position = new Vector3(10f, 1f, 0f);
        car.AddComponent<Rigidbody>();
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<AudioSource>();
        var vehicle = car.AddComponent<T>();
        // The callback runs before Wire, so the references it sets are kept and only the rest are
        // filled.
        fields(vehicle);
        Wire(vehicle);
        Child(car.transform, "Door Check").AddComponent<vehicleDoorCheckScript>();
        // The pillar stands 1.2 units beside the car, the spot the door check is expected to test.
        // It stays inactive until a test wants the door blocked.
        pillar = Make<BoxCollider>("Pillar", new Vector3(8.8f, 1f, 0f)).gameObject;
        pillar.SetActive(false);
        return vehicle;
    }

    RCC_CarControllerV3 Rcc => car.GetComponent<RCC_CarControllerV3>();

    [Fact]
    public void TheCarIsEnteredByInteractAndLeftWithEWhenSlowAndTheDoorIsFree()
    {
        // Both objects exist before the vehicle so they can be found by name.
        var light = Make<Light>("First Time Interior Light");
        Make<Transform>("Get Out Position", new Vector3(10f, 1f, -3f));
        var v = Vehicle<newVehicleScript>(c => Set(c, "headlights", new[] { new GameObject("Headlight") }));
        Set(car.GetComponentInChildren<vehicleDoorCheckScript>(), "vehicle", v);
        GameObject player = GameObject.Find("Player"), headlight = GameObject.Find("Headlight"), box = Item("Box", Vector3.zero);
        Host.Step();
        // The box is held when the player enters, and the test expects entering to put it in
        // Progress.inventory.
        Hands.ForceEquip(box);
        Host.Seconds(0.5f);
        v.Interact();
        Assert.Equal((true, true, false), (v.isInVehicle, Get<GameObject>(v, "rcc_camera").activeSelf, player.activeSelf));
        Assert.Equal((true, true, true, true), (Rcc.engineRunning, Rcc.canControl, light.enabled, headlight.activeSelf));
        Assert.Equal(1, Progress.inVehicle);
        Assert.Contains(box, Progress.inventory);

        // 0.6 seconds pass before any attempt to leave.
        Host.Seconds(0.6f);
        pillar.SetActive(true);
        Host.Step();
        Host.Press(KeyCode.E);
        // A blocked door keeps the player inside and shows the message.
        Assert.Equal((true, true, "The door is blocked! Park elsewhere"), (v.doorIsBlocked, v.isInVehicle, Shown(Note).description));
        pillar.SetActive(false);
        // Moving at 3 along x is expected to refuse the exit even with the door free, and the
        // player only gets out once the car is at rest.
        car.GetComponent<Rigidbody>().velocity = new Vector3(3f, 0f, 0f);
        Host.Press(KeyCode.E);
        Assert.True(v.isInVehicle);

        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Press(KeyCode.E);
        // Leaving puts the body exactly at the Get Out Position and shuts down the engine, the
        // interior light and the headlights.
        Assert.Equal((false, true, new Vector3(10f, 1f, -3f)), (v.isInVehicle, player.activeSelf, Body.transform.position));
        Assert.Equal((false, false, false, false, 0), (Rcc.engineRunning, Rcc.canControl, light.enabled, headlight.activeSelf, Progress.inVehicle));
        Clean();
    }

    [Fact]
    public void TheOldTruckTakesThePlayerWithLightsAndRadioWhenNotOnShift()
    {
        vehicleScript truck = Vehicle<vehicleScript>(t =>
        {
            t.playerCamera = Cam;
            Set(t, "player", Motor);
            Set(t, "lights", new[] { Make<Light>("Truck Light") });
        });
        // The truck's door sound plays on the car's own AudioSource.
        AudioSource radio = Get<AudioSource>(truck, "truckRadio"), door = car.GetComponent<AudioSource>();
        Host.Step();
        truck.Interact();
        Assert.Equal((true, false, false, true), (truck.playerInVehicle, Motor.enabled, Cam.activeSelf, Get<GameObject>(truck, "vehicleCamera").activeSelf));
        Assert.Equal((true, true, true), (Rcc.engineRunning, Rcc.canControl, GameObject.Find("Truck Light").GetComponent<Light>().enabled));
        // doorSounds0 is the first clip Wire made for the door list. The radio starts with a DJ
        // spot and is expected to move on to a song within 1.6 seconds.
        Assert.Equal(("doorSounds0", true), (door.clip.name, radio.isPlaying));
        Assert.StartsWith("djSpots", radio.clip.name);
        Host.Seconds(1.6f);
        Assert.StartsWith("truckRadioSongs", radio.clip.name);

        pillar.SetActive(true);
        Host.Step();
        Host.Press(KeyCode.E);
        Assert.Equal((true, "The door is blocked! Try parking elsewhere"), (truck.playerInVehicle, Shown(Note).description));
        pillar.SetActive(false);
        Host.Step();
        Host.Press(KeyCode.E);
        Assert.Equal((false, true, true), (truck.playerInVehicle, Motor.enabled, Cam.activeSelf));
        Assert.Equal(Get<GameObject>(truck, "getOutPos").transform.position, Body.transform.position);
        // Getting out puts the body at getOutPos, plays the second door clip and stops the radio.
        Assert.Equal((false, false, "doorSounds1", false), (Rcc.engineRunning, GameObject.Find("Truck Light").GetComponent<Light>().enabled, door.clip.name, radio.isPlaying));

        // While isWorking is set, the truck refuses the player and shows the shift message.
        truck.isWorking = true;
        truck.Interact();
        Assert.Equal((false, "Finish your shift first!"), (truck.playerInVehicle, Shown(Note).description));
        // The door check reports to a newVehicleScript, which the old truck has none of.
        Assert.All(Host.Exceptions, e => Assert.Contains("vehicleDoorCheckScript.Update", e));
    }

    [Fact]
    public void AnOverspeedTruckIsPutBackWhereItStartedAtRestSoThePlayerCanGetOut()
    {
        vehicleScript truck = Vehicle<vehicleScript>(t =>
        {
            t.playerCamera = Cam;
            Set(t, "player", Motor);
            Set(t, "lights", new[] { Make<Light>("Truck Light") });
        });
        Host.Step();
        truck.Interact();
        // The car is thrown to x 30 at 50 units per second. Two steps later it is expected back at
        // its start, (10,1,0).
        car.transform.position = new Vector3(30f, 1f, 0f);
        car.GetComponent<Rigidbody>().velocity = new Vector3(50f, 0f, 0f);
        Host.Step(2);
        Assert.Equal(new Vector3(10f, 1f, 0f), car.transform.position);

        // Back at its start with the pillar inactive, the door is free, so E lets the player out.
        Host.Press(KeyCode.E);
        Assert.False(truck.playerInVehicle);
        // Only exceptions from the door check's Update are accepted.
        Assert.All(Host.Exceptions, e => Assert.Contains("vehicleDoorCheckScript.Update", e));
    }
}
