/*
 * Checks which path the boot takes through the save files. Each test prepares the save and backup
 * files under SaveFolder, or sets prefs, then builds a startGame object, runs two steps and reads
 * the active scene's name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// The boot scene repairs the save and goes to the language scene or past it.
public class BootTests : GameTest
{
    public BootTests() : base("Boot") { }

    string SaveFile => Path.Combine(SaveFolder, "saveData.txt");
    string BackupFile => Path.Combine(SaveFolder, "Backup", "savebackup.txt");

    /// <summary>
    /// Two steps are all the boot gets to check the save and load its next scene before the name is
    /// read.
    /// </summary>
    static string Boot()
    {
        new GameObject("Start Game").AddComponent<startGame>();
        Host.Step(2);
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void WithoutASaveItWipesAndGoesToTheLanguageScene()
    {
        Assert.Equal("Language Select Screen", Boot());
        Assert.True(File.Exists(SaveFile));
        Assert.Contains("Save data issues.. Starting game anyways", Host.Errors);
    }

    [Fact]
    public void AChosenLanguageGoesTwoScenesOn()
    {
        FileBasedPrefs.SetInt("ChoseLanguage", 1);
        Assert.Equal("Intro", Boot());
    }

    [Fact]
    public void AnEmptySaveIsRestoredFromAGoodBackup()
    {
        FileBasedPrefs.SetInt("ChoseLanguage", 1);
        FileBasedPrefs.SetString("language", "French");
        Directory.CreateDirectory(Path.GetDirectoryName(BackupFile));
        // The backup is serialized from the prefs set just above, so it holds ChoseLanguage 1 and
        // French, and the save itself is then emptied.
        File.WriteAllText(BackupFile, FileBasedPrefs.GetSaveFileAsJson());
        File.WriteAllText(SaveFile, "");
        // The reset comes after both writes, and the boot is expected to find the empty save,
        // restore from the backup and refill the save.
        Host.Reset("Boot");

        Assert.Equal("Intro", Boot());
        Assert.Equal("French", FileBasedPrefs.GetString("language", ""));
        Assert.True(new FileInfo(SaveFile).Length > 0);
    }

    [Fact]
    public void AnEmptySaveAndAnEmptyBackupStartANewGame()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(BackupFile));
        File.WriteAllText(BackupFile, "");
        File.WriteAllText(SaveFile, "");
        Host.Reset("Boot");

        Assert.Equal("Language Select Screen", Boot());
        Assert.Contains("Backup save is also corrupt... Starting new game", Host.Errors);
        Assert.True(new FileInfo(SaveFile).Length > 0);
    }
}
