// Test support: each test starts a fresh world on the engine stand-in with its own save folder,
// builds what the scene would hold, and reads back what the player would see or what is saved.
using System;
using System.IO;
using System.Reflection;
using Michsky.UI.ModernUIPack;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder;

    // A fresh world in the given scene, with an empty save folder for this test class.
    protected GameTest(string scene = "BurgerFarm")
    {
        SaveFolder = Path.Combine(Path.GetTempPath(), "restaurant-tests-" + Environment.ProcessId, GetType().Name);
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
        Directory.CreateDirectory(SaveFolder);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
        Host.EchoLog = false;
        Host.Reset(scene);
    }

    public virtual void Dispose()
    {
        Host.Reset();
        Directory.Delete(Path.GetDirectoryName(SaveFolder), true);
    }

    // The private serialized fields the scene sets.
    protected static void Set(object target, string field, object value) => FieldOf(target, field).SetValue(target, value);

    protected static T Get<T>(object target, string field) => (T)FieldOf(target, field).GetValue(target);

    static FieldInfo FieldOf(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    // The persistent managers the boot scene holds, with the save the boot leaves behind.
    protected static progressManager Managers()
    {
        FileBasedPrefs.ManualySave();
        var progress = new GameObject("Progress Manager").AddComponent<progressManager>();
        new GameObject("Season Manager").AddComponent<seasonManager>();
        new GameObject("Collectible Manager").AddComponent<collectibleManager>();
        new GameObject("Input Manager").AddComponent<inputManager>().keyBindings = Resources.Load<Keybindings>("Keybindings");
        return progress;
    }

    // The HUD's popup that UtilityScript.ContextPopup shows through.
    protected static NotificationManager Popup()
    {
        var popup = new GameObject("Popup Notification").AddComponent<NotificationManager>();
        popup.gameObject.AddComponent<AudioSource>();
        return popup;
    }

    protected static (string title, string description, bool open) Shown(NotificationManager popup)
        => (popup.shownTitle, popup.shownDescription, popup.isOn);

    // The objects the HUD (playerHudScript) finds by name when it starts.
    protected static void HudObjects()
    {
        new GameObject("Glitch Effect Profile");
        new GameObject("Super Glitch Effect");
        Label("Money Text").gameObject.AddComponent<Animator>();
        Label("Objective Text");
        Label("Location Text");
        new GameObject("Objective Panel").AddComponent<Animator>();
    }

    // An object with a text label, found by name as the scripts find it.
    protected static TextMeshProUGUI Label(string name) => new GameObject(name).AddComponent<TextMeshProUGUI>();

    // Builds an object inactive, lets the caller add components and set fields, then wakes it, as a
    // scene's objects wake after their fields are set.
    protected static GameObject Build(string name, Action<GameObject> fill, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        fill(go);
        go.SetActive(true);
        return go;
    }

    protected static void NoErrors() => Xunit.Assert.Empty(Host.Exceptions);
}
