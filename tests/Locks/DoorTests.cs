/*
 * Builds doors and switches from bare objects, sets the fields their scripts read, then calls
 * Interact. Each test checks the Animator's Open bool, the clips played, the popups and the saved
 * preference keys. Locked doors stay shut until their lock opens, and the trap door lever,
 * elevator button and vent switch act only once. Saved levers are restored at load. Delays are
 * checked by stepping Host.Seconds to just short of and just past each one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Doors and their locks, the hotel's maid key, the boss's trap door and door, the
// elevator button and the vent fan switch.
public class DoorTests : LockTest
{
    /// <summary>
    /// Door state is read from the Animator's Open bool, not from the door script.
    /// </summary>
    static bool Open(Component door) => door.GetComponent<Animator>().GetBool("Open");

    static doorScript Door(bool withLock)
    {
        doorScript door = null;
        Build("Door", go =>
        {
            go.AddComponent<Animator>();
            Source(go);
            if (withLock) Set(go.AddComponent<doorLockScript>(), "unlockSound", Sound(go, "Unlock"));
            door = go.AddComponent<doorScript>();
            // One clip per list, so the source's current clip shows whether the open or the close
            // sound played.
            Set(door, "openSounds", new[] { Clip("creak open") });
            Set(door, "closeSounds", new[] { Clip("creak shut") });
        });
        return door;
    }

    [Fact]
    public void ALockedDoorStaysShutUntilItsLockIsOpenedThenOpensAndCloses()
    {
        Game();
        doorScript door = Door(withLock: true);
        var doorLock = door.GetComponent<doorLockScript>();
        Host.Step();

        // While locked, Interact leaves the door shut. After the lock plays its sound, the next
        // Interact opens the door and the one after closes it.
        door.Interact();
        Assert.False(Open(door));
        doorLock.Interact();
        Assert.True(Heard(Get<AudioSource>(doorLock, "unlockSound")));
        door.Interact();
        Assert.True(Open(door));
        Assert.Equal("creak open", door.GetComponent<AudioSource>().clip.name);
        door.Interact();
        Assert.False(Open(door));
        Assert.Equal("creak shut", door.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void AScriptOpensALockedDoorButADisabledOneIgnoresThePlayer()
    {
        Game();
        doorScript locked = Door(withLock: true), disabled = Door(withLock: false);
        disabled.enabled = false;
        Host.Step();

        // InteractOverride opens even a locked door, while a disabled script ignores Interact
        // until it is enabled again.
        locked.InteractOverride();
        disabled.Interact();

        Assert.True(Open(locked));
        Assert.False(Open(disabled));
        disabled.enabled = true;
        disabled.Interact();
        Assert.True(Open(disabled));
    }

    [Fact]
    public void ABasicDoorTogglesButIgnoresPressesForHalfASecond()
    {
        Game();
        var door = Build("Shed Door", go => { go.AddComponent<Animator>(); go.AddComponent<basicDoorScript>(); }).GetComponent<basicDoorScript>();
        Host.Step();

        door.Interact();
        // The press at 0.3 seconds is ignored and the one at 0.6 closes the door, so the rest lies
        // between those times.
        Host.Seconds(0.3f);
        door.Interact();
        Assert.True(Open(door));
        Host.Seconds(0.3f);
        door.Interact();
        Assert.False(Open(door));
    }

    static slidingDoorScript SlidingDoor()
    {
        slidingDoorScript door = null;
        Build("Sliding Door", go =>
        {
            go.AddComponent<Animator>();
            Source(go);
            door = go.AddComponent<slidingDoorScript>();
            Set(door, "sliderOpen", new[] { Clip("slide open") });
            Set(door, "sliderClose", new[] { Clip("slide shut") });
        });
        return door;
    }

    [Theory]
    [InlineData("English", "Door Jam!", "This door won't open right now, try again tomorrow")]
    [InlineData("Polish", "Drzwi są zablokowane!", "Teraz te drzwi się nie otworzą, spróbuj ponownie jutro.")]
    public void OnDayZeroTheSlidingDoorIsJammed(string language, string title, string text)
    {
        Game(language);
        IInteractive door = SlidingDoor();
        Host.Step();

        // On day zero the door shows a jam note in the chosen language and stays shut.
        door.Interact();

        Assert.Equal((title, text, true), Shown(Note));
        Assert.False(Open((Component)door));
    }

    [Fact]
    public void AfterDayZeroTheSlidingDoorSlidesOpenAndShut()
    {
        Game();
        // From day 1 the door opens and closes on alternate presses with its slide clips, and no
        // note appears.
        Progress.currentDay = 1;
        slidingDoorScript door = SlidingDoor();
        Host.Step();

        ((IInteractive)door).Interact();
        Assert.True(Open(door));
        Assert.Equal("slide open", door.GetComponent<AudioSource>().clip.name);
        ((IInteractive)door).Interact();
        Assert.False(Open(door));
        Assert.Equal("slide shut", door.GetComponent<AudioSource>().clip.name);
        Assert.False(Shown(Note).open);
    }

    [Theory]
    [InlineData("English", "Locked Doors", "It's locked... Maybe there's a way through, take a look around!", "The Key", "This key says 'Stairwell' on it")]
    [InlineData("German", "Verschlossene Türen", "Fest verschlossen ... Vielleicht kommst du irgendwie hier durch, sieh dich um.", "Der Schlüssel", "Auf diesem Schlüssel steht „Treppenhaus“.")]
    public void TheMaidsKeyUnlocksTheHotelDoor(string language, string lockedTitle, string lockedText, string keyTitle, string keyText)
    {
        Game(language);
        hotelDoorScript door = null;
        Build("Stairwell Door", go =>
        {
            go.AddComponent<Animator>();
            door = go.AddComponent<hotelDoorScript>();
            Source(go, "Door Open");
        });
        var key = Build("Maid's Key", go => Set(go.AddComponent<maidsKeyScript>(), "door", door)).GetComponent<maidsKeyScript>();
        Set(key, "equipSound", Clip("jingle"));
        Host.Step();

        // Before the key is taken, the door only shows the locked note.
        door.Interact();
        Assert.Equal((lockedTitle, lockedText, true), Shown(Note));
        Assert.False(Open(door));

        // Taking the key shows its note, removes the key after a step and saves MaidsKey. The door
        // then opens, and its sound plays only on that first opening.
        key.Interact();
        Host.Step();
        Assert.Equal((keyTitle, keyText, true), Shown(Note));
        Assert.True(key == null);
        Assert.Equal(1, FileBasedPrefs.GetInt("MaidsKey", 0));
        door.Interact();
        Assert.True(Open(door));
        Assert.Single(door.GetComponent<AudioSource>().played);
        door.Interact();
        Assert.Single(door.GetComponent<AudioSource>().played);
    }

    bossTrapDoorScript TrapDoorLever(out Animator trapDoor)
    {
        Animator hatch = new GameObject("Boss Trap Door").AddComponent<Animator>();
        var lever = Build("Trap Door Lever", go =>
        {
            go.AddComponent<Animator>();
            Source(go, "clunk");
            var script = go.AddComponent<bossTrapDoorScript>();
            Set(script, "trapDoorAnim", hatch);
            Set(script, "trapDoorSound", Sound(go, "Trap Door"));
        }).GetComponent<bossTrapDoorScript>();
        // The trap door is a separate Animator, handed back so tests can read its Open bool.
        trapDoor = hatch;
        return lever;
    }

    [Fact]
    public void TheBossTrapDoorLeverOpensTheTrapDoorOnceAndSavesIt()
    {
        Game();
        bossTrapDoorScript lever = TrapDoorLever(out Animator trapDoor);
        Host.Step();

        lever.Interact();
        // The second pull does nothing: one Pull trigger, one clunk, and bossdoor saved as 1.
        lever.Interact();

        Assert.True(trapDoor.GetBool("Open"));
        Assert.Equal(new[] { "Pull" }, lever.GetComponent<Animator>().firedTriggers);
        Assert.Single(lever.GetComponent<AudioSource>().played);
        Assert.Equal(1, FileBasedPrefs.GetInt("bossdoor", 0));
    }

    [Fact]
    public void ASavedTrapDoorIsOpenAfterALoad()
    {
        // Saved before the scene is built, so the first step opens the trap door without a pull.
        FileBasedPrefs.SetInt("bossdoor", 1);
        Game();
        bossTrapDoorScript lever = TrapDoorLever(out Animator trapDoor);

        Host.Step();

        Assert.True(lever.doorOpen);
        Assert.True(trapDoor.GetBool("Open"));
    }

    [Fact]
    public void TheBossDoorOpensItsLockThenItselfAfterASecondAndAHalf()
    {
        Game();
        doorScript door = Door(withLock: true);
        Build("Boss Door", go =>
        {
            var boss = go.AddComponent<bossDoorScript>();
            Set(boss, "door", door.GetComponent<doorLockScript>());
            Set(boss, "doorSelf", door);
        });
        Host.Step();

        // OpenDoor is reached through the static instance. The door is still shut at 1.4 seconds
        // and both unlocked and open by 1.6.
        bossDoorScript.instance.OpenDoor();
        Host.Seconds(1.4f);
        Assert.False(Open(door));
        Host.Seconds(0.2f);
        Assert.False(door.GetComponent<doorLockScript>().locked);
        Assert.True(Open(door));
    }

    [Fact]
    public void TheElevatorButtonOpensTheElevatorDoorsOnce()
    {
        Game();
        GameObject left = new GameObject("Left Elevator Door"), right = new GameObject("Right Elevator Door");
        Material lit = Mat("Button Lit");
        var button = Build("Elevator Button", go =>
        {
            var script = go.AddComponent<elevatorButtonScript>();
            Set(script, "doors", new[] { left, right });
            Set(script, "noise", Sound(go, "Ding"));
            Set(script, "buttonNoise", Sound(go, "Click"));
            Set(script, "material", go.AddComponent<MeshRenderer>());
            Set(script, "mat", lit);
        }).GetComponent<elevatorButtonScript>();

        // No Host.Step comes before this press. The first press turns the right door off; left is
        // switched back on by hand, and staying on after the second press shows the button does
        // not repeat.
        button.Interact();
        left.SetActive(true);
        button.Interact();

        Assert.True(left.activeSelf);
        Assert.False(right.activeSelf);
        Assert.Same(lit, button.GetComponent<MeshRenderer>().sharedMaterial);
    }

    ventFanSwitchScript VentRoom(out roomFanScript fan)
    {
        fan = Build("Room Fan", go =>
        {
            go.AddComponent<Animator>();
            var script = go.AddComponent<roomFanScript>();
            var hum = Sound(go, "Fan Hum");
            // The hum is looping and already playing, so stopping it can be seen.
            hum.loop = true;
            hum.Play();
            Set(script, "fanSound", hum);
        }).GetComponent<roomFanScript>();
        // Vent customers are expected to appear at this spawn point's position.
        new GameObject("Vent Guy Spawn").transform.position = new Vector3(4f, 2f, 9f);
        return Build("Vent Fan Switch", go =>
        {
            go.AddComponent<Animator>();
            Set(go.AddComponent<ventFanSwitchScript>(), "switchSound", Sound(go, "Switch"));
        }).GetComponent<ventFanSwitchScript>();
    }

    static GameObject[] VentCustomers()
        => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == "Vent Customer(Clone)").ToArray();

    [Fact]
    public void TheVentFanSwitchStopsTheFanAndSendsOneVentCustomer()
    {
        Game();
        ventFanSwitchScript ventSwitch = VentRoom(out roomFanScript fan);
        Host.Step();

        ventSwitch.Interact();
        // Two presses still send one customer. The fan animator drops to speed 0 and its hum
        // stops.
        ventSwitch.Interact();

        Assert.Equal(0f, fan.GetComponent<Animator>().speed);
        Assert.False(Get<AudioSource>(fan, "fanSound").isPlaying);
        Assert.True(ventSwitch.GetComponent<Animator>().GetBool("Pull"));
        GameObject customer = Assert.Single(VentCustomers());
        Assert.Equal(new Vector3(4f, 2f, 9f), customer.transform.position);
    }

    [Fact]
    public void ASavedVentFanSwitchIsPulledAgainAtTheLoad()
    {
        // With bossventfan saved, loading alone stops the fan, sets Pull and sends exactly one
        // customer.
        FileBasedPrefs.SetInt("bossventfan", 1);
        Game();
        ventFanSwitchScript ventSwitch = VentRoom(out roomFanScript fan);

        Host.Step();

        Assert.Equal(0f, fan.GetComponent<Animator>().speed);
        Assert.True(ventSwitch.GetComponent<Animator>().GetBool("Pull"));
        Assert.Single(VentCustomers());
    }
}
