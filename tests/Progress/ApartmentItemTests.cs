/*
 * Checks that the savable item manager keeps placed items across scene loads and puts them back
 * under its container. Manager builds the manager with a child named Saved Item Container, which
 * Container later finds through the static instance. Load switches scene and then steps the host
 * twice before any assert.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

// Items placed in the apartment are kept by the savable item manager across scenes.
public class ApartmentItemTests : ProgressTest
{
    public ApartmentItemTests() : base("Apartment") { }

    static newSavableItemManagerScript Manager() => Build("Savable Item Manager", go =>
    {
        go.AddComponent<newSavableItemManagerScript>();
        new GameObject("Saved Item Container").transform.SetParent(go.transform);
    }).GetComponent<newSavableItemManagerScript>();

    static GameObject Container => newSavableItemManagerScript.instance.transform.Find("Saved Item Container").gameObject;

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Step(2);
    }

    [Fact]
    public void PlacedItemsAreKeptAndShownOnlyInTheApartment()
    {
        newSavableItemManagerScript manager = Manager();
        // Every loaded scene gets a second manager, so the Same check below shows that the first
        // instance is the one kept.
        Host.SceneContents = s => Manager();
        var lamp = new GameObject("Lava Lamp");

        manager.AddItemToManager(lamp);
        Load("City");

        Assert.Same(manager, newSavableItemManagerScript.instance);
        Assert.False(lamp.activeInHierarchy);
        Load("Apartment");
        Assert.True(lamp.activeInHierarchy);
        Assert.Same(Container.transform, lamp.transform.parent);
    }

    [Fact]
    public void SavingPutsListedItemsBackAndRemovedOnesStayOut()
    {
        newSavableItemManagerScript manager = Manager();
        GameObject lamp = new GameObject("Lava Lamp"), rug = new GameObject("Rug");
        manager.AddItemToManager(lamp);
        manager.AddItemToManager(rug);
        // Both items are detached here, so SaveItems has to reparent whatever it still lists.
        lamp.transform.SetParent(null);
        rug.transform.SetParent(null);

        manager.RemoveItemFromManager(rug);
        // Removing an object that was never added is expected to raise no error, which NoErrors
        // checks at the end.
        manager.RemoveItemFromManager(new GameObject("Never Placed"));
        manager.SaveItems();

        Assert.Equal(new[] { lamp }, manager.savedItems);
        Assert.Same(Container.transform, lamp.transform.parent);
        Assert.Null(rug.transform.parent);
        NoErrors();
    }
}
