/*
 * Builds keypads, a plaza fence, a locked door, a vending machine and the basement drain, setting
 * their serialized fields by reflection, then drives the keypad hacker prefab with the player's
 * Interact key. The hacker and its buttons are fields filled by Hacker, which Scene calls after
 * Game and Player, so each test that uses them calls Scene first. A hack is played through
 * PressLit, which waits for the one glowing button and presses it. Four right presses finish a
 * hack, while a wrong press or a 3.6-second wait fails it, and Display reads the result off the
 * hacker's screen. Progress is saved under the FileBasedPrefs keys that the keypads, fence and
 * drain are given.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Keypads, the keypad hacker that breaks them (and vending machines), and the basement
// drain that frees the flooded one.
public class KeypadTests : LockTest
{
    /// <summary>
    /// Null until Hacker runs. Destroyed when a hack ends and the hacker blows up.
    /// </summary>
    keypadHackerScript hacker;
    keypadButtonScript[] buttons;

    /// <summary>
    /// Straight ahead along the camera's line of sight (camera at height 1.6), 1.5 units away,
    /// within the hacker's reach. The reach test moves the keypad to 2.7 units, where the hacker no
    /// longer places.
    /// </summary>
    static readonly Vector3 InReach = new Vector3(0f, 1.6f, 1.5f);

    /// <summary>
    /// A keypad links either to a fence object or to a door lock. The unused reference is set to
    /// null.
    /// </summary>
    static keypadScript Keypad(string key, GameObject fence = null, doorLockScript doorLock = null, bool underWater = false)
    {
        keypadScript keypad = null;
        Build("Keypad", go =>
        {
            go.transform.position = InReach;
            go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
            keypad = go.AddComponent<keypadScript>();
            keypad.playerPrefID = key;
            keypad.underWater = underWater;
            // Set writes private serialized fields by name, as the scene would have them.
            Set(keypad, "plazaFence", fence);
            Set(keypad, "doorLock", doorLock);
        });
        return keypad;
    }

    static plazaFenceScript Fence()
    {
        plazaFenceScript fence = null;
        Build("Plaza Fence", go =>
        {
            go.AddComponent<Animator>();
            fence = go.AddComponent<plazaFenceScript>();
            fence.playerPrefID = "PlazaFence";
            Set(fence, "fenceOpenSFX", Sound(go, "Fence Open"));
        });
        return fence;
    }

    /// <summary>
    /// The door, its lock and the lock's unlock sound sit on one object, so tests reach the lock
    /// through GetComponent on the door.
    /// </summary>
    static doorScript LockedDoor()
    {
        doorScript door = null;
        Build("Office Door", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            Set(go.AddComponent<doorLockScript>(), "unlockSound", Sound(go, "Unlock"));
            door = go.AddComponent<doorScript>();
        });
        return door;
    }

    // The hacker from the fabricator in the player's hand (to the side, off the line of sight).
    void Hacker()
    {
        // Spawned three units to the side, so that it doesn't block the ray toward the keypad
        // before Hold takes it into the hands.
        hacker = Object.Instantiate(Resources.Load<GameObject>("Crafted Items/Keypad Hacker"), new Vector3(3f, 0f, 0f), Quaternion.identity).GetComponent<keypadHackerScript>();
        // Collected once. Lit searches this fixed array each frame for the button that glows.
        buttons = hacker.GetComponentsInChildren<keypadButtonScript>();
        Hold(hacker.gameObject);
    }

    void Scene(string language = "English")
    {
        Game(language);
        Player();
        Hacker();
    }

    /// <summary>
    /// Joins the text of each screen digit, giving words such as OPEN, FAIL or DSPN.
    /// </summary>
    string Display => string.Concat(Get<TMPro.TextMeshProUGUI[]>(hacker, "numbers").Select(n => n.text));

    // Steps until the scramble is over and one button glows.
    keypadButtonScript Lit()
    {
        // Waits at most 600 steps. If no button glows by then it returns null, and a caller that
        // presses the result fails on it.
        for (int i = 0; i < 600; i++)
        {
            // A button counts as lit when its shared material is the Glow material loaded from
            // Resources.
            keypadButtonScript lit = buttons.FirstOrDefault(b => b.GetComponent<MeshRenderer>().sharedMaterial == Mat("Glow"));
            if (lit != null) return lit;
            Host.Step();
        }
        return null;
    }

    void PressLit(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Lit().Interact();
            // Steps once after each press, so the next round starts before Lit looks again.
            Host.Step();
        }
    }

    [Fact]
    public void FourRightPressesOnTheHackerOpenTheKeypadsFenceForGood()
    {
        Scene();
        plazaFenceScript fence = Fence();
        keypadScript keypad = Keypad("PlazaKeypad", fence.gameObject);
        Host.Step();

        // With the hacker in hand, Interact aimed at a keypad in reach moves the hacker onto the
        // keypad and empties the hands.
        Press(KeybindingActions.Interact);
        Assert.Equal(InReach, hacker.transform.position);
        Assert.Null(Hands.currentItem);
        PressLit(4);

        Assert.Equal("OPEN", Display);
        Assert.True(fence.GetComponent<Animator>().GetBool("Open"));
        Assert.Equal(1, FileBasedPrefs.GetInt("PlazaKeypad", 0));
        // A finished hack saves both the keypad's key and the fence's own key as 1.
        Assert.Equal(1, FileBasedPrefs.GetInt("PlazaFence", 0));
        keypad.Interact();
        Assert.Equal(("Keypad", "It's already unlocked", true), Shown(Note));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0, "English", "Keypad", "You don't know the code, maybe there's another way?")]
    [InlineData(0, "German", "Eingabetastatur", "Hierfür fehlt dir der Code. Vielleicht gibt es noch einen anderen Weg?")]
    [InlineData(1, "English", "Keypad", "It's already unlocked")]
    [InlineData(1, "French", "Pavé numérique", "C'est déjà ouvert\u00A0!")]
    public void AKeypadTellsWhetherItIsUnlockedByItsSavedKey(int saved, string language, string title, string text)
    {
        // The key is saved before the scene is built, as it would be in a loaded save.
        FileBasedPrefs.SetInt("OfficeKeypad", saved);
        Game(language);
        keypadScript keypad = Keypad("OfficeKeypad", doorLock: LockedDoor().GetComponent<doorLockScript>());

        keypad.Interact();

        Assert.Equal((title, text, true), Shown(Note));
    }

    [Fact]
    public void ASavedKeypadUnlocksItsDoorOneSecondAfterTheLoad()
    {
        FileBasedPrefs.SetInt("OfficeKeypad", 1);
        Game();
        doorScript door = LockedDoor();
        var doorLock = door.GetComponent<doorLockScript>();
        Keypad("OfficeKeypad", doorLock: doorLock);

        // At 0.9 seconds the door is still locked. By 1.1 seconds it is open, which brackets a
        // one-second delay.
        Host.Seconds(0.9f);
        Assert.True(doorLock.locked);
        Host.Seconds(0.2f);
        Assert.False(doorLock.locked);
        door.Interact();
        Assert.True(door.GetComponent<Animator>().GetBool("Open"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AWrongPressOrTooSlowAHandShowsFailAndTheHackerBlowsUp(bool wrongPress)
    {
        Scene();
        keypadScript keypad = Keypad("OfficeKeypad", doorLock: LockedDoor().GetComponent<doorLockScript>());
        Host.Step();
        Press(KeybindingActions.Interact);
        // The keypad's collider is off while the hack runs and comes back on after a failure.
        Assert.False(keypad.GetComponent<BoxCollider>().enabled);
        PressLit(1);
        keypadButtonScript lit = Lit();

        if (wrongPress) buttons.First(b => b != lit).Interact();
        else Host.Seconds(3.6f);

        Assert.Equal("FAIL", Display);
        Assert.True(keypad.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, FileBasedPrefs.GetInt("OfficeKeypad", 0));
        // The effect is read off the hacker before it is destroyed, because afterwards its fields
        // can't be reached.
        var blast = Get<ParticleSystem>(hacker, "explosion");
        Host.Seconds(2.1f);
        Assert.True(hacker == null);
        Assert.True(blast.isPlaying);
    }

    [Fact]
    public void AKeypadBeyondTheHackersReachIsLeftAlone()
    {
        Scene();
        keypadScript keypad = Keypad("OfficeKeypad", doorLock: LockedDoor().GetComponent<doorLockScript>());
        // Moves the keypad 2.7 units ahead, past the hacker's reach, so Interact places nothing
        // and shows no note.
        keypad.transform.position = new Vector3(0f, 1.6f, 2.7f);
        Host.Step();

        Press(KeybindingActions.Interact);

        Assert.False(hacker.hasBeenPlaced);
        Assert.True(keypad.GetComponent<BoxCollider>().enabled);
        Assert.False(Shown(Note).open);
    }

    [Fact]
    public void AHackedVendingMachineDispensesFourItemsAndTheHackerBlowsUp()
    {
        Scene();
        vendingMachineScript machine = null;
        Build("Vending Machine", go =>
        {
            go.transform.position = new Vector3(0f, 1f, 2f);
            // The machine object has no collider of its own. This front child, at world (0, 1.6,
            // 1.6), lies on the camera's line of sight and takes the ray.
            Child(go, "Front", new Vector3(0f, 0.6f, -0.4f)).AddComponent<BoxCollider>();
            machine = go.AddComponent<vendingMachineScript>();
            // Five items are offered, but a hack dispenses the first four, so exactly Item 0 to
            // Item 3 appear.
            Set(machine, "vendingItems", Enumerable.Range(0, 5).Select(i =>
            {
                var item = ScriptableObject.CreateInstance<vendingItem>();
                item.item = Resources.Load<GameObject>("Vending/Item " + i);
                return item;
            }).ToArray());
            machine.image = Child(go, "Screen").AddComponent<UnityEngine.UI.Image>();
            machine.descrip = Child(go, "Description").AddComponent<TMPro.TextMeshProUGUI>();
            machine.keypadSpot = Child(go, "Keypad Spot", new Vector3(0.3f, 0.5f, -0.5f)).transform;
            Set(machine, "dispenseSpot", Child(go, "Dispense Spot"));
            Set(machine, "selectSound", Sound(go, "Select"));
            Set(machine, "soundSource", Sound(go, "Broke"));
        });
        Host.Step();

        Press(KeybindingActions.Interact);
        Assert.True(machine.isBeingHacked);
        // While the hack runs, the hacker sits at the machine's keypad spot.
        Assert.Equal(machine.keypadSpot.position, hacker.transform.position);
        PressLit(4);

        Assert.Equal("DSPN", Display);
        Assert.False(machine.isBeingHacked);
        Assert.All(Enumerable.Range(0, 4), i => Assert.NotNull(GameObject.Find("Item " + i + "(Clone)")));
        Assert.Contains("ACH_Phreaky", Steamworks.SteamUserStats.achieved);
        Host.Seconds(2.1f);
        Assert.True(hacker == null);
    }

    [Theory]
    [InlineData(true, "English", "Draining the Basement", "I need to drain the water first!")]
    [InlineData(true, "Spanish", "Drenaje del sótano", "Primero tienes que drenar el agua.")]
    [InlineData(false, "English", "Keypad Hacker", "Use this on a keypad! Be sure to pay attention")]
    [InlineData(false, "Italian", "Violazione tastierino", "Usalo su un tastierino! Fai attenzione.")]
    public void TheHackerRefusesAFloodedKeypadAndAnythingElse(bool flooded, string language, string title, string text)
    {
        Scene(language);
        // The non-flooded case puts a plain crate where the keypad would be, and the hacker
        // refuses it too.
        if (flooded) Keypad("BasementKeypad", doorLock: LockedDoor().GetComponent<doorLockScript>(), underWater: true);
        else Build("Crate", go => { go.transform.position = InReach; go.AddComponent<BoxCollider>(); });
        Host.Step();

        Press(KeybindingActions.Interact);

        Assert.Equal((title, text, true), Shown(Note));
        // A refusal leaves the hacker in the hand and unplaced.
        Assert.Same(hacker.gameObject, Hands.currentItem);
        Assert.False(hacker.hasBeenPlaced);
    }

    GameObject Basement(out basementDrainScript drain, out keypadScript keypad)
    {
        GameObject water = new GameObject("Basement Water");
        water.AddComponent<Animator>();
        // The farm manager is disabled; it only supplies the water and drain sounds that the drain
        // uses.
        var farm = Build("Burger Farm Manager", go => go.AddComponent<burgerFarmManager>().enabled = false).GetComponent<burgerFarmManager>();
        Set(farm, "basementWater", water);
        Set(farm, "basementDrainSoundSources", new[] { Sound(farm.gameObject, "Drain") });
        keypad = Keypad("BasementKeypad", doorLock: LockedDoor().GetComponent<doorLockScript>(), underWater: true);
        // Out parameters can't be captured by a lambda, so copies go into the Build callback and d
        // is copied back into drain afterwards.
        keypadScript k = keypad;
        basementDrainScript d = null;
        Build("Basement Drain", go => Set(d = go.AddComponent<basementDrainScript>(), "keypad", k));
        drain = d;
        return water;
    }

    [Fact]
    public void DrainingTheBasementSavesItAndFreesTheKeypadForTheHacker()
    {
        Scene();
        GameObject water = Basement(out basementDrainScript drain, out keypadScript keypad);
        Host.Step();

        drain.Interact();
        Assert.Equal(1, FileBasedPrefs.GetInt("BasementDrain", 0));
        Assert.Contains("Drain", water.GetComponent<Animator>().firedTriggers);
        Press(KeybindingActions.Interact);
        // Once drained, the keypad is no longer under water, and the hacker can be placed on it.
        Assert.True(hacker.hasBeenPlaced);

        // The key is cleared and the drain used again. The key stays 0, so a second drain in the
        // same session saves nothing.
        FileBasedPrefs.SetInt("BasementDrain", 0);
        drain.Interact();
        Assert.Equal(0, FileBasedPrefs.GetInt("BasementDrain", 0));
    }

    [Fact]
    public void ASavedDrainLeavesTheKeypadDryAfterALoad()
    {
        // The drain is saved before the load, so the keypad reads it on its first step and comes
        // up dry.
        FileBasedPrefs.SetInt("BasementDrain", 1);
        Game();
        Basement(out _, out keypadScript keypad);

        Host.Step();

        Assert.False(keypad.underWater);
    }
}
