/*
 * Checks the Keybindings slots through the one-action rebind screen, the fourteen-key rebind
 * sequence, inputManager and a tutorial prompt. Slots reads the asset from Resources on each
 * access, so every read shows what the scripts last wrote. Open starts the BurgerFarm scene with
 * PlayScene and builds the rebind screen with its sounds and blocker popup. Rebind arms one
 * action, waits 0.2 s and presses a key. As the asserts show, slot 0 holds Jump, 3 Interact, 5
 * walking forward and 13 the flashlight.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The Keybindings slots, the rebind screens and the game's input read through them.
public class KeyBindingTests : MenuTest
{
    public KeyBindingTests() : base("BurgerFarm") { }

    static Keybindings.KeybindingCheck[] Slots => Resources.Load<Keybindings>("Keybindings").keybindingChecks;

    pauseControllerScript pause;
    newKeyRebindScript rebind;
    GameObject screen, blocker;
    AudioSource rebindSound;

    void Open()
    {
        pause = PlayScene();
        Build("Rebind", go =>
        {
            rebind = go.AddComponent<newKeyRebindScript>();
            rebind.rebindScreen = screen = Child(go, "Rebind Screen");
            Set(rebind, "rebindSound", rebindSound = Child(go, "Bound").AddComponent<AudioSource>());
            rebindSound.clip = Clip("bound");
            Set(rebind, "errorSound", Child(go, "Error").AddComponent<AudioSource>());
            Set(rebind, "rebindBlockerPopup", blocker = Child(go, "Blocker", false));
            Set(rebind, "popupText", Label(blocker, "Action"));
        });
        Host.Step();
    }

    void Rebind(string action, KeyCode key)
    {
        rebind.ToggleRebindMode(action);
        Host.Seconds(0.2f);
        Host.Press(key);
    }

    /// <summary>
    /// Arming Interact shows the blocker with the action name, and after 0.2 s the pause controller
    /// reports rebinding. Pressing G writes it into slot 3, closes the blocker, clears the flag and
    /// plays the bound sound. Tutorial 4 with eInstead then ignores Keypad3 but closes on G, saving
    /// Tutorial4 as 1 and leaving time at normal speed.
    /// </summary>
    [Fact]
    public void AReboundKeyMovesTheGamesInput()
    {
        Open();
        rebind.ToggleRebindMode("Interact");
        Assert.True(blocker.activeSelf);
        Assert.Equal("Interact", blocker.GetComponentInChildren<TextMeshProUGUI>().text);
        Host.Seconds(0.2f);
        Assert.True(pause.isRebindindKeys);
        Host.Press(KeyCode.G);

        Assert.Equal(KeyCode.G, Slots[3].keyCode);
        Assert.False(blocker.activeSelf);
        Assert.False(pause.isRebindindKeys);
        Assert.True(rebindSound.isPlaying);

        var tutorial = new GameObject("Tutorial").AddComponent<tutorialScript>();
        (tutorial.eInstead, tutorial.tutorialNumber) = (true, 4);
        Host.Step();
        Host.Press(KeyCode.Keypad3);
        Assert.False(tutorial == null);
        Host.Press(KeyCode.G);
        Assert.True(tutorial == null);
        Assert.Equal(1, FileBasedPrefs.GetInt("Tutorial4"));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Holding Space reads as down only on the first step, as held on the next step and as up on
    /// the step after release. Keeping only the first 13 slots leaves no slot for the flashlight,
    /// so F reads as neither down nor held and its key is KeyCode.None.
    /// </summary>
    [Fact]
    public void TheInputManagerAnswersFromTheSlotsAndAnUnboundActionIsNeverPressed()
    {
        Open();
        inputManager input = inputManager.instance;
        Host.Hold(KeyCode.Space);
        Host.Step();
        Assert.True(input.GetKeyDown(KeybindingActions.Jump) && input.GetKey(KeybindingActions.Jump));
        Host.Step();
        Assert.False(input.GetKeyDown(KeybindingActions.Jump));
        Assert.True(input.GetKey(KeybindingActions.Jump));
        Host.Release(KeyCode.Space);
        Host.Step();
        Assert.True(input.GetKeyUp(KeybindingActions.Jump));

        input.keyBindings.keybindingChecks = Slots.Take(13).ToArray();
        Host.Hold(KeyCode.F);
        Host.Step();
        Assert.False(input.GetKeyDown(KeybindingActions.flashlight) || input.GetKey(KeybindingActions.flashlight));
        Assert.Equal(KeyCode.None, input.GetKeyForAction(KeybindingActions.flashlight));
    }

    /// <summary>
    /// Escape is refused: rebind mode stays on, Jump keeps Space and the game does not pause. W,
    /// already on slot 5, then moves to Jump: slot 0 becomes W, slot 5 becomes None and the error
    /// is logged.
    /// </summary>
    [Fact]
    public void EscapeIsNotTakenAndAKeyInUseLeavesItsOldAction()
    {
        Open();
        rebind.ToggleRebindMode("Jump");
        Host.Seconds(0.2f);
        Host.Press(KeyCode.Escape);
        Assert.True(rebind.rebindMode);
        Assert.Equal(KeyCode.Space, Slots[0].keyCode);
        Assert.False(pause.isPaused);

        Host.Press(KeyCode.W);
        Assert.Equal((KeyCode.W, KeyCode.None), (Slots[0].keyCode, Slots[5].keyCode));
        Assert.Contains("Keybinding already set! Try another one", Host.Errors);
    }

    /// <summary>
    /// After slot 13 is moved to L, DefaultKeys puts all fourteen slots back to the listed
    /// defaults, and closing hides the screen.
    /// </summary>
    [Fact]
    public void DefaultKeysRestoreTheDefaultsAndTheScreenCloses()
    {
        Open();
        Rebind("Flashlight", KeyCode.L);
        Assert.Equal(KeyCode.L, Slots[13].keyCode);

        rebind.DefaultKeys();
        Assert.Equal(new[] { KeyCode.Space, KeyCode.LeftControl, KeyCode.LeftShift, KeyCode.Mouse0, KeyCode.Mouse1, KeyCode.W, KeyCode.S,
            KeyCode.A, KeyCode.D, KeyCode.Q, KeyCode.Tab, KeyCode.B, KeyCode.E, KeyCode.F }, Slots.Select(s => s.keyCode));
        rebind.CloseKeyRebindScreen();
        Assert.False(screen.activeSelf);
    }

    /// <summary>
    /// RebindFunction clears every slot and asks for JUMP. Five keys later it asks for WALK
    /// FORWARD. Pressing Z, already taken by slot 0, keeps keyIndex at 5 and fires the Flash Error
    /// trigger. The nine remaining keys fill the slots in order, after which the screen closes and
    /// both rebind flags clear.
    /// </summary>
    [Fact]
    public void TheRebindSequenceTakesFourteenKeysInTurnAndRefusesAKeyTakenAlready()
    {
        pause = PlayScene();
        keyRebindScript sequence = null;
        TextMeshProUGUI action = null;
        Animator warning = null;
        Build("Rebind Sequence", go =>
        {
            sequence = go.AddComponent<keyRebindScript>();
            Set(sequence, "rebindScreen", screen = Child(go, "Screen", false));
            Set(sequence, "descripText", Label(screen, "Description"));
            Set(sequence, "actionBindingText", action = Label(screen, "Action"));
            Set(sequence, "rebindNoise", Child(go, "Bound").AddComponent<AudioSource>());
            Set(sequence, "errorNoise", Child(go, "Error").AddComponent<AudioSource>());
            Set(sequence, "oneButtonWarningAnim", warning = Child(go, "Warning").AddComponent<Animator>());
        });
        Host.Step();
        sequence.RebindFunction();
        Host.Seconds(0.2f);
        Assert.True(screen.activeSelf);
        Assert.All(Slots, s => Assert.Equal(KeyCode.None, s.keyCode));
        Assert.Equal("JUMP", action.text);

        KeyCode[] keys = { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.I, KeyCode.K, KeyCode.J, KeyCode.L,
            KeyCode.U, KeyCode.O, KeyCode.P, KeyCode.Y, KeyCode.H };
        for (int i = 0; i < 5; i++) Host.Press(keys[i]);
        Assert.Equal("WALK FORWARD", action.text);
        Host.Press(KeyCode.Z);
        Assert.Equal(5, sequence.keyIndex);
        Assert.Contains("Flash Error", warning.firedTriggers);
        Assert.True(pause.isRebindindKeys);

        for (int i = 5; i < 14; i++) Host.Press(keys[i]);
        Assert.Equal(keys, Slots.Select(s => s.keyCode));
        Assert.False(screen.activeSelf);
        Assert.False(sequence.rebindMode);
        Assert.False(pause.isRebindindKeys);
    }

    /// <summary>
    /// With Shift and K held, the probe logs K without throwing. With only Shift held, a second
    /// probe also runs without an exception.
    /// </summary>
    [Fact]
    public void TheSequenceProbePrintsTheKeyTypedAtItsStartAndNothingOnNone()
    {
        Host.Hold(KeyCode.LeftShift);
        Host.Hold(KeyCode.K);
        new GameObject("Probe").AddComponent<rebindSeqScript>();
        Host.Step();
        Assert.Contains("K", Host.Log);
        Assert.Empty(Host.Exceptions);

        Host.Release(KeyCode.K);
        new GameObject("Probe 2").AddComponent<rebindSeqScript>();
        Host.Step();
        Assert.Empty(Host.Exceptions);
    }
}
