/*
 * Exercises each kind of collectible: CD cases, cassettes, books, manual pages, collectible notes,
 * burger tokens, floppy disks and apartment collectibles. Most helpers build one object through
 * Build and write private fields with Set. A step lets its start code run, and then an interaction
 * or a trigger Enter collects it. Most tests then check the saved FileBasedPrefs key or
 * progressManager count, the popup through Shown, and that the object was destroyed. After Reload
 * or Host.Reset they also check that a fresh copy removes itself, because its key is already set.
 */
using System.Linq;
using Michsky.UI.ModernUIPack;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using Xunit;

// Collectibles save their key and count, show their popup and stay collected.
public class CollectibleTests : ProgressTest
{
    static cdCollectScript Cd() => Build("CD Case", go =>
    {
        // The CD needs an AudioSource with a clip, and its key is cd3, the name checked in
        // FileBasedPrefs.
        go.AddComponent<AudioSource>().clip = Clip();
        go.AddComponent<cdCollectScript>().cdName = "cd3";
    }).GetComponent<cdCollectScript>();

    [Fact]
    public void ACollectedCdIsSavedAnnouncedAndGoneForGood()
    {
        Scene();
        cdCollectScript cd = Cd();
        Host.Step();

        Enter(cd);
        Host.Step();

        Assert.Equal(1, FileBasedPrefs.GetInt("cd3"));
        Assert.Equal(("Collectibles", "Listen to these at the restaruant!", true), Shown(popup));
        // Unity's overloaded equality makes a destroyed object compare equal to null, which is how
        // removals are checked here.
        Assert.True(cd == null);
        // After the apartment reloads, a new CD with the same key is destroyed at start, so it
        // stays collected.
        Reload("Apartment");
        cd = Cd();
        Host.Step();
        Assert.True(cd == null);
    }

    [Fact]
    public void OnlyThePlayerCollects()
    {
        Scene();
        cdCollectScript cd = Cd();
        Host.Step();

        // A collider on an object named Customer does not collect: the CD stays and cd3 keeps its
        // default of 0.
        Enter(cd, new GameObject("Customer").AddComponent<BoxCollider>());
        Host.Step();

        Assert.False(cd == null);
        Assert.Equal(0, FileBasedPrefs.GetInt("cd3"));
    }

    static cassetteScript Tape(bool replayCopy) => Build(replayCopy ? "Tape Copy" : "Tape", go =>
    {
        var tape = go.AddComponent<cassetteScript>();
        tape.playerprefid = "tape1";
        // collectible marks the replay copy, while the world tape leaves it false.
        tape.collectible = replayCopy;
        var contents = ScriptableObject.CreateInstance<CassetteContents>();
        (contents.clip, contents.inGameCassetteTitle) = (Clip(30), "Tape #1");
        // The cassette field is private, so Set writes the contents with a 30-second clip and the
        // title that the box shows.
        Set(tape, "cassette", contents);
        new GameObject("Speaker").AddComponent<AudioSource>().transform.SetParent(go.transform);
    }).GetComponent<cassetteScript>();

    static NotificationManager RecordingBox()
    {
        new GameObject("Audio Recording Source").AddComponent<AudioSource>();
        return new GameObject("Audio Recording Box").AddComponent<NotificationManager>();
    }

    [Fact]
    public void AWorldTapePlaysIsCountedOnceAndLeavesItsReplayCopy()
    {
        Scene();
        NotificationManager box = RecordingBox();
        cassetteScript tape = Tape(false), copy = Tape(true);
        Host.Step();
        // Before the tape is collected, its replay copy is removed at start.
        Assert.True(copy == null);

        tape.Interact();
        Host.Step();

        Assert.Equal(("Tape #1", "Press the manual button to stop listening to the recording", true), Shown(box));
        // One interaction adds one cassette to the total and writes 1 under tape1.
        Assert.Equal((1, 1), (progressManager.instance.totalCassettes, FileBasedPrefs.GetInt("tape1")));
        Assert.True(tape == null);
        Reload("Apartment");
        RecordingBox();
        (tape, copy) = (Tape(false), Tape(true));
        Host.Step();
        // With tape1 saved, the world tape removes itself while the copy stays, and playing the
        // copy starts the recording without counting a cassette.
        Assert.True(tape == null);
        copy.Interact();
        Assert.Equal(0, progressManager.instance.totalCassettes);
        Assert.True(playerHudScript.instance.isPlayingRecording);
    }

    [Theory]
    [InlineData("English", "Audio Recordings", "Wait until the current audio log is finished playing!")]
    [InlineData("Spanish", "Grabaciones de audio", "Espera a que acabe de reproducirse la entrada de audio actual")]
    public void ATapeWaitsForTheLogPlaying(string language, string title, string text)
    {
        Scene();
        RecordingBox();
        cassetteScript tape = Tape(false);
        Host.Step();
        progressManager.instance.language = language;
        // While another recording plays, the tape only shows the wait message: it is not destroyed
        // and totalCassettes stays 0.
        playerHudScript.instance.isPlayingRecording = true;

        tape.Interact();
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        Assert.False(tape == null);
        Assert.Equal(0, progressManager.instance.totalCassettes);
    }

    static test_att_script Book(bool apartmentCopy) => Build("Book", go =>
    {
        var book = go.AddComponent<bookScript>();
        (book.playerprefid, book.apartmentCopy) = ("book2", apartmentCopy);
        var view = go.AddComponent<test_att_script>();
        // Each of these view fields gets its own empty GameObject, named after the field.
        foreach (string field in new[] { "camera", "startPos", "endPos", "exitButton" }) Set(view, field, new GameObject(field));
        Set(view, "book", book);
    }).GetComponent<test_att_script>();

    [Theory]
    [InlineData("English", "Collectibles", "You found a book! A copy has been sent to your apartment")]
    [InlineData("French", "Objets à collectionner", "Tu as trouvé un livre\u00a0! Il vient d'être envoyé chez toi")]
    public void AReadBookIsSentToTheApartment(string language, string title, string text)
    {
        Scene();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        test_att_script book = Book(false);
        Host.Seconds(0.5f);
        progressManager.instance.language = language;

        book.Interact();
        Host.Step();

        // Reading the book shows the popup in the chosen language and writes 1 under book2.
        Assert.Equal((title, text, true), Shown(popup));
        Assert.Equal(1, FileBasedPrefs.GetInt("book2"));
        // After the reload, the book built with apartmentCopy set stays while the plain one is
        // removed, since book2 is saved.
        Reload("Apartment");
        (book, test_att_script copy) = (Book(false), Book(true));
        Host.Step();
        Assert.True(book == null);
        Assert.False(copy == null);
    }

    static findablePageScript Page() => Build("Page", go =>
    {
        var page = go.AddComponent<findablePageScript>();
        page.pageID = 3;
        Set(page, "foundPageSound", Clip());
    }).GetComponent<findablePageScript>();

    [Theory]
    [InlineData("English", "Collectibles", "A page was added to your collection")]
    [InlineData("Portuguese", "Colecionáveis", "Uma página foi adicionada à sua coleção")]
    public void AFoundPageGoesIntoTheManualAndStaysFound(string language, string title, string text)
    {
        Scene();
        // The manual is built disabled, yet the page still reaches it, giving one entry in pages
        // and a pageCount of 1.
        employeeManualScript manual = Build("Employee Manual", go => go.AddComponent<employeeManualScript>().enabled = false).GetComponent<employeeManualScript>();
        findablePageScript page = Page();
        Host.Step();
        progressManager.instance.language = language;

        page.Interact();
        // SaveData is called directly, so page3 is stored before the reload reads it back.
        progressManager.instance.SaveData();
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        Assert.Equal((1, 1), (manual.pages.Count, manual.pageCount));
        Assert.True(page == null);
        Reload("Apartment");
        Assert.Equal(1, progressManager.instance.page3);
        page = Page();
        Host.Step();
        Assert.True(page == null);
    }

    static GameObject NotePage(bool apartmentCopy) => Build("Note", go =>
    {
        // collectedPageScript is the apartment copy and collectiblePageScript the world note, and
        // both use the key note5.
        if (apartmentCopy) go.AddComponent<collectedPageScript>().pageID = "note5";
        else go.AddComponent<collectiblePageScript>().pageID = "note5";
    });

    [Theory]
    [InlineData("Klingon", "You found a collectible", "Find and view it at your apartment")]
    [InlineData("Russian", "Вы нашли коллекционную вещь", "Собирайте и храните коллекцию предметов в квартире.")]
    public void ACollectiblePageIsCountedAndShownInTheApartment(string language, string title, string text)
    {
        Scene();
        // A language outside the listed ones, such as Klingon, is expected to show the English
        // title and text.
        FileBasedPrefs.SetString("language", language);
        GameObject note = NotePage(false), copy = NotePage(true);
        Host.Step();
        // The apartment copy removes itself until note5 is saved.
        Assert.True(copy == null);

        note.GetComponent<collectiblePageScript>().Interact();
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        Assert.Equal((1, 1), (FileBasedPrefs.GetInt("note5"), progressManager.instance.totalNotes));
        Assert.True(note == null);
        Reload("Apartment");
        (note, copy) = (NotePage(false), NotePage(true));
        Host.Step();
        Assert.True(note == null);
        Assert.False(copy == null);
    }

    /// <summary>
    /// collected is a one-element array, so the listener lambda can add to a count that the test
    /// reads afterwards.
    /// </summary>
    static burgerCoinScript Coin(int[] collected) => Build("Burger Coin", go =>
    {
        go.AddComponent<AudioSource>().clip = Clip(0.5f);
        go.AddComponent<BoxCollider>();
        var coin = go.AddComponent<burgerCoinScript>();
        var model = new GameObject("Coin Model");
        model.transform.SetParent(go.transform);
        Set(coin, "coin", model);
        // postCollectionAction is a private UnityEvent reached through Get, and its listener
        // counts how often the coin runs its collection.
        Get<UnityEngine.Events.UnityEvent>(coin, "postCollectionAction").AddListener(() => collected[0]++);
    }).GetComponent<burgerCoinScript>();

    [Theory]
    [InlineData("English", "Burger Tokens", "You found a token! Use it to upgrade the restaurant!")]
    [InlineData("German", "Burger-Marken", "Du hast eine Marke gefunden! Benutze sie für ein Upgrade des Restaurants!")]
    public void ABurgerTokenIsCountedOnceAndSavedUnderSceneAndName(string language, string title, string text)
    {
        Scene();
        var collected = new int[1];
        burgerCoinScript coin = Coin(collected);
        Host.Step();
        progressManager.instance.language = language;

        Enter(coin);
        // A second Enter in the same frame must not count again: tokens, the saved key and the
        // listener count all stay at 1.
        Enter(coin);
        Host.Step();

        Assert.Equal((title, text, true), Shown(popup));
        // The save key joins the scene name City with the object name Burger Coin.
        Assert.Equal((1, 1, 1), (progressManager.instance.tokens, FileBasedPrefs.GetInt("CityBurger Coin"), collected[0]));
        // Right after collection the model is hidden and the collider removed, and the object
        // itself is gone after a further half second.
        Assert.False(coin.transform.Find("Coin Model").gameObject.activeSelf);
        Assert.Null(coin.GetComponent<BoxCollider>());
        Host.Seconds(0.5f);
        Assert.True(coin == null);
        // Host.Reset restarts City, and a new coin with the same scene and name removes itself at
        // start.
        Host.Reset("City");
        coin = Coin(collected);
        Host.Step();
        Assert.True(coin == null);
    }

    static floppyDiskScript Floppy(floppyDiskScript.recipe recipe) => Build("Floppy", go =>
    {
        var disk = go.AddComponent<floppyDiskScript>();
        disk.Recipe = recipe;
        var speaker = new GameObject("Find Sound").AddComponent<AudioSource>();
        speaker.transform.SetParent(go.transform);
        Set(disk, "findSource", speaker);
    }).GetComponent<floppyDiskScript>();

    /// <summary>
    /// The poster is tied to rec1, the key that the keypad hacker recipe writes.
    /// </summary>
    static GameObject Poster() => Build("Keypad Hacker Poster", go => go.AddComponent<recipePosterScript>().playerpref = "rec1");

    [Fact]
    public void AFloppyDiskUnlocksItsRecipe()
    {
        Scene();
        floppyDiskScript disk = Floppy(floppyDiskScript.recipe.keypadhacker);
        Host.Step();

        disk.Interact();
        progressManager.instance.SaveData();
        Host.Step();

        Assert.Equal(("Crafting", "You found a recipe! Go back to the Apartment to craft it", true), Shown(popup));
        // The keypad hacker recipe writes only rec1, leaving rec2 and rec3 at 0, and unlocks
        // ACH_Recipe.
        Assert.Equal((1, 0, 0), (progressManager.instance.rec1, progressManager.instance.rec2, progressManager.instance.rec3));
        Assert.Contains("ACH_Recipe", SteamUserStats.achieved);
        Assert.True(disk == null);
        Reload("Apartment");
        GameObject poster = Poster();
        Host.Step();
        Assert.False(poster == null);
    }

    [Fact]
    public void AnOtherDiskWithEveryRecipeKnownOnlyGoesAway()
    {
        Scene();
        progressManager.instance.language = "Italian";
        (progressManager.instance.rec1, progressManager.instance.rec2, progressManager.instance.rec3) = (1, 1, 1);
        floppyDiskScript disk = Floppy(floppyDiskScript.recipe.gordita);
        GameObject poster = Poster();
        Host.Step();
        // In this scene the poster is removed on start while every recipe is known.
        Assert.True(poster == null);

        disk.Interact();
        Host.Step();

        // With nothing left to unlock no popup opens, yet the disk is still destroyed.
        Assert.False(Shown(popup).open);
        Assert.True(disk == null);
    }

    [Theory]
    [InlineData(false, 0, true)]
    [InlineData(false, 1, false)]
    [InlineData(true, 2, true)]
    [InlineData(true, 3, false)]
    public void ApartmentCollectiblesAppearOnceEarned(bool byDay, int value, bool gone)
    {
        Scene();
        // byDay chooses what is tested: the jukebox count, or the current day compared with day 3.
        // For example, (true, 2) leaves day 2 below 3 and the item is removed, while (true, 3)
        // keeps it. Likewise (false, 0) removes it and (false, 1) keeps it.
        collectibleManager.instance.jukebox = byDay ? 0 : value;
        progressManager.instance.currentDay = byDay ? value : 0;
        progressManager.instance.SaveData();
        Reload("Apartment");
        // Confirms that both values survived SaveData and the reload before the item is built.
        Assert.Equal(byDay ? (0, value) : (value, 0), (collectibleManager.instance.jukebox, progressManager.instance.currentDay));
        var item = new GameObject("Jukebox").AddComponent<apartmentCollectibleScript>();
        (item.playerprefToSearch, item.dayCheckInstead, item.day) = ("jukebox", byDay, 3);

        Host.Step();

        Assert.Equal(gone, item == null);
    }
}
