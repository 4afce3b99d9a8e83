// The start: does the engine's part for the boot scene on the engine stand-in. It creates what the
// boot scene holds for the scripts (the startGame object and the persistent managers), steps
// frames, and prints each scene the scripts load and what they saved. It runs the boot twice:
// first with no save, then after a language was chosen and saved in the language scene.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

static class Program
{
    static void Main()
    {
        string saveFolder = Path.Combine(Path.GetTempPath(), "restaurant-start-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", saveFolder);
        Host.EchoLog = false;
        Console.WriteLine("Save folder: " + saveFolder);

        Console.WriteLine("Run 1: no save");
        Boot();
        if (SceneManager.GetActiveScene().name == "Language Select Screen")
        {
            // The player picks a language on the language screen and goes on.
            var selector = new GameObject("Language Selector").AddComponent<languageSelectorScript>();
            selector.music = selector.gameObject.AddComponent<AudioSource>();
            selector.Language("English");
            selector.Proceed();
            Host.Seconds(4f);
        }
        PrintSave();
        PrintErrors();

        Console.WriteLine("Run 2: a language was chosen and saved");
        Boot();
        PrintSave();
        PrintErrors();
    }

    static void PrintErrors()
    {
        foreach (string error in Host.Errors) Console.WriteLine("  the game logged an error: " + error);
    }

    // Starts the program in the boot scene: the boot scene holds the startGame object and the
    // managers that live on across scenes.
    static void Boot()
    {
        Host.Reset("Boot");
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("  loaded scene " + scene.buildIndex + ": " + scene.name);
        new GameObject("Start Game").AddComponent<startGame>();
        new GameObject("Progress Manager").AddComponent<progressManager>();
        new GameObject("Season Manager").AddComponent<seasonManager>();
        new GameObject("Collectible Manager").AddComponent<collectibleManager>();
        new GameObject("Input Manager").AddComponent<inputManager>().keyBindings = Resources.Load<Keybindings>("Keybindings");
        Host.Seconds(1f);
    }

    static void PrintSave()
    {
        Console.WriteLine("  saved: ChoseLanguage=" + FileBasedPrefs.GetInt("ChoseLanguage", 0) + " language=" + FileBasedPrefs.GetString("language", "(none)"));
    }
}
