/*
 * Checks that progressManager keeps its data across scene loads and quits. The manager made by
 * Managers outlives SceneManager.LoadScene, reads the save, places the player at the spawn point
 * for the last scene, and writes its fields back on Application.Quit. Host.SceneContents supplies
 * what each loaded scene holds, and Load steps twice before the manager is read back. Quit tests
 * reset the host to Boot and make fresh managers, so only what reached FileBasedPrefs carries
 * over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// progressManager keeps progress across scenes and writes it to the save.
public class ProgressTests : ProgressTest
{
    /// <summary>
    /// Steps twice after loading, so the new scene's objects have started before the manager
    /// instance is returned.
    /// </summary>
    static progressManager Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step(2);
        return progressManager.instance;
    }

    [Fact]
    public void ASceneLoadRestoresTheSaveAndPlacesThePlayer()
    {
        FileBasedPrefs.SetString("lastScene", "Sewers");
        FileBasedPrefs.SetInt("CurrentDay", 2);
        FileBasedPrefs.SetInt("Currency", 40);
        FileBasedPrefs.SetString("language", "French");
        progressManager first = Managers();
        // The loaded scene carries its own progressManager, yet the asserts expect the first one
        // to remain the only instance.
        Host.SceneContents = s =>
        {
            Player();
            Spawn("Sewer Spawn Point", new Vector3(5, 0, 9));
            new GameObject("Progress Manager").AddComponent<progressManager>();
        };

        progressManager progress = Load("City");

        Assert.Same(first, progress);
        Assert.Single(Object.FindObjectsOfType<progressManager>());
        // Day and currency come from the values saved at the top of the test.
        Assert.Equal((2, 40), (progress.currentDay, progress.currency));
        // lastScene Sewers sends the player to Sewer Spawn Point at (5, 0, 9).
        Assert.Equal(new Vector3(5, 0, 9), GameObject.Find("Main Character").transform.position);
        Assert.NotNull(GameObject.Find("Fade In From Black(Clone)"));
        // With the saved language French, the objective is shown in French.
        Assert.Equal("Aller au travail", Objective);
        NoErrors();
    }

    [Fact]
    public void QuittingSavesWhatAFreshRunReadsBack()
    {
        FileBasedPrefs.SetString("lastScene", "Sewers");
        progressManager progress = Managers();
        Host.Step();
        (progress.currency, progress.currentDay, progress.health, progress.page4, progress.inVehicle) = (55, 3, 4, 1, 1);

        Application.Quit();
        Host.Reset("Boot");
        Managers();
        Host.SceneContents = s => Player();
        progress = Load("Apartment");

        Assert.Equal((55, 3, 4, 1), (progress.currency, progress.currentDay, progress.health, progress.page4));
        // After the quit, lastScene reads City and inVehicle 0 in place of Sewers and 1, so no
        // truck appears in the fresh run.
        Assert.Equal(("City", 0), (progress.lastScene, progress.inVehicle));
        Assert.Null(GameObject.Find("T100 Player Truck(Clone)"));
    }

    [Fact]
    public void TheNotesTakenAreKeptInTheSaveAcrossAFreshRun()
    {
        progressManager progress = Managers();
        Host.Step();
        // The bullet and newline check that the notes come back character for character.
        progress.notes = "\u2022 The code is 4411\n";

        Application.Quit();
        Host.Reset("Boot");
        Managers();
        Host.SceneContents = s => Player();
        progress = Load("Apartment");

        Assert.Equal("\u2022 The code is 4411\n", progress.notes);
    }

    [Fact]
    public void InEndlessModeQuittingKeepsTheStoryScene()
    {
        FileBasedPrefs.SetString("lastScene", "Sewers");
        // In endless mode the quit must leave lastScene alone, so Sewers stays in the save.
        FileBasedPrefs.SetInt("EndlessMode", 1);
        Managers();
        Host.SceneContents = s => Player();
        Load("Apartment");

        Application.Quit();

        Assert.Equal("Sewers", FileBasedPrefs.GetString("lastScene"));
    }

    /// <summary>
    /// City with no saved scene uses Bed Spawn Point. The unknown scene Zoo leaves the player at
    /// the origin and logs the fallback message. Dream Scene with Sewers keeps the origin and shows
    /// no fade.
    /// </summary>
    [Theory]
    [InlineData("City", null, "Bed Spawn Point", true)]
    [InlineData("City", "Zoo", null, true)]
    [InlineData("Dream Scene", "Sewers", null, false)]
    public void ThePlayerIsPlacedAtTheLastScenesSpawnPointPastTheMenus(string scene, string lastScene, string spawn, bool fades)
    {
        if (lastScene != null) FileBasedPrefs.SetString("lastScene", lastScene);
        Managers();
        Host.SceneContents = s =>
        {
            Player();
            Spawn("Bed Spawn Point", new Vector3(1, 0, 1));
            Spawn("Sewer Spawn Point", new Vector3(2, 0, 2));
        };

        Load(scene);

        // A null spawn means the player is expected to stay at Vector3.zero.
        Vector3 expected = spawn == null ? Vector3.zero : GameObject.Find(spawn).transform.position;
        Assert.Equal(expected, GameObject.Find("Main Character").transform.position);
        Assert.Equal(fades, GameObject.Find("Fade In From Black(Clone)") != null);
        Assert.Equal(lastScene == "Zoo", Host.Log.Contains("Couldn't properly place player, resorting to default position..."));
    }

    [Fact]
    public void InAVehicleTheNextSceneStartsInTheTruck()
    {
        // inVehicle saved as 1 makes the next scene start with the player in the truck instead of
        // on foot.
        FileBasedPrefs.SetInt("inVehicle", 1);
        Managers();
        Host.SceneContents = s => Player();

        Load("City");

        Assert.True(newVehicleScript.instance.isInVehicle);
        Assert.Null(GameObject.Find("Player"));
        Assert.True(newVehicleScript.instance.GetComponent<RCC_CarControllerV3>().canControl);
        // After 0.6 s, pressing E brings the Player object back and drops inVehicle to 0.
        Host.Seconds(0.6f);
        Host.Press(KeyCode.E);
        Assert.Equal((true, 0), (GameObject.Find("Player") != null, progressManager.instance.inVehicle));
    }

    [Fact]
    public void TheSaveIsBackedUpAtStartUnlessItIsEmpty()
    {
        // The backup is kept in a Backup subfolder of the save folder.
        string backup = Path.Combine(SaveFolder, "Backup", "savebackup.txt");
        FileBasedPrefs.SetInt("Currency", 12);
        Managers();
        Host.Step();
        Assert.Contains("\"Currency\"", File.ReadAllText(backup));

        // Empties the main save and restarts with only a manager. The backup must still hold
        // Currency, so an empty save is not copied over it.
        File.WriteAllText(Path.Combine(SaveFolder, "saveData.txt"), "");
        Host.Reset();
        new GameObject("Progress Manager").AddComponent<progressManager>();
        Host.Step();
        Assert.Contains("\"Currency\"", File.ReadAllText(backup));
    }

    [Fact]
    public void CarriedItemsGoIntoTheNextScenesHands()
    {
        progressManager progress = Managers();
        GameObject player = Player();
        var spatula = new GameObject("Spatula");
        spatula.transform.SetParent(player.transform);
        // dontDestroyOnLoadTemp marks the spatula as carried, and the asserts expect that marker
        // to be removed once the spatula arrives.
        spatula.AddComponent<dontDestroyOnLoadTemp>();
        GameObject.Find("Camera").GetComponent<newPlayerInteraction>().inventory.Add(spatula);
        GameObject sceneCopy = null;
        Host.SceneContents = s =>
        {
            Player();
            // The next scene has its own Spatula tagged Equippable, which is expected to be
            // destroyed in favour of the carried one.
            sceneCopy = new GameObject("Spatula") { tag = "Equippable" };
        };

        // SaveInventory runs before the load, so the carried items are recorded in time.
        progress.SaveInventory();
        Load("Apartment");

        Assert.Equal(new[] { spatula }, GameObject.Find("Camera").GetComponent<newPlayerInteraction>().inventory);
        Assert.False(spatula.activeSelf);
        Assert.Null(spatula.GetComponent<dontDestroyOnLoadTemp>());
        Assert.True(sceneCopy == null);
        Assert.Equal(1, playerHudScript.instance.inventoryCount);
        // The manager's inventory list is expected to be empty once the items are handed over.
        Assert.Empty(progress.inventory);
    }

    [Fact]
    public void TheRecapIsAddedToOrReplacedAndSaved()
    {
        progressManager progress = Managers();
        progress.gameRecap = "Hired";

        // true appends on a new line, so Hired becomes Hired\nDay 2; false replaces the whole
        // recap, so only Fired is saved.
        progress.UpdateGameRecap("Day 2", true);
        Assert.Equal("Hired\nDay 2", progress.gameRecap);
        progress.UpdateGameRecap("Fired", false);
        progress.SaveData();

        Assert.Equal("Fired", FileBasedPrefs.GetString("gamerecap"));
    }
}
