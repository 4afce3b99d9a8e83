// Held items used with the Use key or the mouse (IUsable): drinks, food, the scratcher,
// cigarettes, the chip fryer helmet, the camera and its pictures, the grapple, the spray can, the radio.
using System.Linq;
using KinematicCharacterController.Examples;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class ItemTests : PlayerTest
{
    /// <summary>
    /// Builds an equippable item carrying the script under test and an AudioSource, then equips it
    /// through the overload below.
    /// </summary>
    T Held<T>(string name = "Item") where T : Component
    {
        GameObject item = Item(name, Vector3.zero, "Equippable", typeof(T));
        item.AddComponent<AudioSource>();
        return Held<T>(item);
    }

    /// <summary>
    /// Steps once, force-equips the item and waits 0.5 s before any use. It returns the component
    /// so the tests can detect destruction by comparing it to null.
    /// </summary>
    T Held<T>(GameObject item) where T : Component
    {
        Host.Step();
        Hands.ForceEquip(item);
        Host.Seconds(0.5f);
        return item.GetComponent<T>();
    }

    /// <summary>
    /// Creates the post-processing controller with an Animator, wires it, and switches its drunkPP
    /// object off so the alcohol test can see it come on.
    /// </summary>
    postProcessingControlScript Effects()
    {
        var effects = Make<postProcessingControlScript>("Post Processing");
        effects.gameObject.AddComponent<Animator>();
        Wire(effects);
        Get<GameObject>(effects, "drunkPP").SetActive(false);
        return effects;
    }

    /// <summary>
    /// Energy rises from 2 to 5 and health from 5 to 6. Caffeine starts with the item's 30 s, one
    /// coffee is counted, and the cup is destroyed, leaving the hands empty.
    /// </summary>
    [Fact]
    public void CoffeeGivesEnergyHealthAndCaffeineAndIsUsedUp()
    {
        Player();
        Progress.health = 5;
        Progress.energy = 2;
        var coffee = Held<coffeeScript>("Coffee");
        coffee.caffeineTime = 30f;
        Key(KeybindingActions.Use);
        Assert.Equal((5, 6), (Progress.energy, Progress.health));
        Assert.Equal((true, 30f), (ExampleCharacterController.instance.isCaffeinated, ExampleCharacterController.instance.caffeineTimer));
        Assert.Equal(1, FileBasedPrefs.GetInt("coffeesdrank", 0));
        Assert.True(coffee == null && Hands.currentItem == null);
        Clean();
    }

    /// <summary>
    /// Use leaves a coffee lying ahead untouched and drinks only the held one. The count stepping
    /// from 9 to 10 unlocks ACH_Coffee.
    /// </summary>
    [Fact]
    public void CoffeeLyingAroundIsNotDrunkAndTheTenthGivesTheAchievement()
    {
        Player();
        FileBasedPrefs.SetInt("coffeesdrank", 9);
        GameObject loose = Item("Loose Coffee", Ahead(5f), "Equippable", typeof(coffeeScript));
        Held<coffeeScript>("Coffee");
        Key(KeybindingActions.Use);
        Assert.True(loose != null);
        Assert.Equal(10, FileBasedPrefs.GetInt("coffeesdrank", 0));
        Assert.Contains("ACH_Coffee", SteamUserStats.achieved);
        Clean();
    }

    /// <summary>
    /// healthAdd 2 takes health from 4 to 6, and energy ends at 3. drunkPP switches on, and while
    /// the player is invincible a 3-point hit still leaves 6. The invincibility is gone by 15.1 s.
    /// </summary>
    [Fact]
    public void AlcoholMakesThePlayerInvincibleForFifteenSecondsAndDrunk()
    {
        Player();
        var effects = Effects();
        Progress.health = 4;
        var drink = Held<alcoholScript>("Beer");
        drink.healthAdd = 2;
        drink.energyHurt = 1;
        Key(KeybindingActions.Use);
        Assert.Equal((true, 6, 3), (Hud.invincible, Progress.health, Progress.energy));
        Assert.True(Get<GameObject>(effects, "drunkPP").activeSelf);
        Assert.True(drink == null);
        Hud.RemoveHealth(3, "normal");
        Assert.Equal(6, Progress.health);
        Host.Seconds(15.1f);
        Assert.False(Hud.invincible);
        Clean();
    }

    /// <summary>
    /// While the player is paused, Use eats nothing. After resuming and 0.2 s, the bar adds 2
    /// health and 1 energy, sets woke to 1 and counts one happy bar.
    /// </summary>
    [Fact]
    public void FoodIsEatenOnlyWhenThePlayerIsFreeAndCountsHappyBars()
    {
        Player();
        var effects = Effects();
        Progress.health = 3;
        Progress.energy = 3;
        var bar = Held<edibleItemScript>("Happy Bar");
        (bar.healthAdd, bar.energyAdd, bar.isHappyBar, bar.drowziness) = (2, 1, true, true);
        Helper.PausePlayer();
        Key(KeybindingActions.Use);
        Assert.True(bar != null);
        Helper.ResumePlayer();
        // The wait covers the delay before playerIsPaused clears after ResumePlayer.
        Host.Seconds(0.2f);
        Key(KeybindingActions.Use);
        Assert.Equal((5, 4, 1), (Progress.health, Progress.energy, Progress.woke));
        Assert.Equal(1, FileBasedPrefs.GetInt("happybarseaten", 0));
        Assert.True(bar == null);
        Clean();
    }

    /// <summary>
    /// With useTotal 3, two bites take health and energy from 1 to 5, 2 per bite. After them the
    /// edible piece is hidden but the item stays held, and the third bite reaches 7 and destroys
    /// the item.
    /// </summary>
    [Fact]
    public void AFoodOfThreeBitesGivesTwiceEachBiteAndGoesOnTheLast()
    {
        Player();
        Progress.health = 1;
        Progress.energy = 1;
        var pizza = Held<multiEdibleItemScript>("Pizza");
        pizza.useTotal = 3;
        Key(KeybindingActions.Use);
        Key(KeybindingActions.Use);
        Assert.Equal((5, 5, false), (Progress.health, Progress.energy, Get<GameObject>(pizza, "ediblePiece").activeSelf));
        Assert.Same(pizza.gameObject, Hands.currentItem);
        Key(KeybindingActions.Use);
        Assert.Equal((7, 7), (Progress.health, Progress.energy));
        Assert.True(pizza == null);
        Clean();
    }

    /// <summary>
    /// Random.InitState(8) fixes the draws, so the eleven tickets are repeatable and must include
    /// both a zero and a win. Each payout must be 0, 2, 5, 10 or 20 and must match the notice text,
    /// which alternates between English and Spanish.
    /// </summary>
    [Fact]
    public void AScratcherTicketPaysWhatItsPopupSays()
    {
        Player();
        Random.InitState(8);
        var won = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 11; i++)
        {
            bool english = i % 2 == 0;
            Progress.language = english ? "English" : "Spanish";
            int before = Progress.currency;
            var ticket = Held<scratcherTicketScript>("Ticket");
            Host.Press(KeyCode.E);
            int m = Progress.currency - before;
            won.Add(m);
            Assert.Contains(m, new[] { 0, 2, 5, 10, 20 });
            // A payout of zero has its own wording in both languages instead of a number.
            string text = english ? (m == 0 ? "You won no credits!" : $"You won {m} credits!") : (m == 0 ? "No has ganado nada." : $"¡Has ganado {m} créditos!");
            Assert.Equal((english ? "Scratcher Ticket" : "Rasca y gana", text, true), Shown(Note));
            Assert.True(ticket == null);
        }
        Assert.Contains(0, won);
        Assert.Contains(won, m => m > 0);
        Clean();
    }

    /// <summary>
    /// A left click only shows the no-smoking notice, in the current language, and the pack stays
    /// in the hands.
    /// </summary>
    [Fact]
    public void ACigarettePackOnlyLecturesThePlayer()
    {
        Player();
        var pack = Held<cigPackScript>("Cigarettes");
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(("No Smoking", "Smoking is bad, m'kay?", true), Shown(Note));
        Progress.language = "Italian";
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(("Vietato fumare", "Fumare fa male, ok?", true), Shown(Note));
        Assert.Same(pack.gameObject, Hands.currentItem);
        Clean();
    }

    /// <summary>
    /// With workRetrieval at 1, Use mounts the helmet on the camera at local y 0.081 and destroys
    /// the Get To Work Happy clone. It also clears workRetrieval, sets workTimer to 600 and unlocks
    /// ACH_TimeTravel. By 5.6 s the Bungalow scene is active and FinalItem is 1.
    /// </summary>
    [Fact]
    public void TheChipFryerHelmetSendsThePlayerToTheBungalow()
    {
        Player();
        Progress.workRetrieval = 1;
        GameObject happy = new GameObject("Get To Work Happy(Clone)");
        var helmet = Held<chipFryerHelmetScript>(Object.Instantiate(Resources.Load<GameObject>("Crafted Items/Chip Fryer Helmet")));
        Key(KeybindingActions.Use);
        Assert.Equal((Cam.transform, new Vector3(0f, 0.081f, 0f)), (helmet.transform.parent, helmet.transform.localPosition));
        Assert.True(happy == null);
        Assert.Equal((0, 600f), (Progress.workRetrieval, Progress.workTimer));
        Assert.Contains("ACH_TimeTravel", SteamUserStats.achieved);
        Host.Seconds(5.6f);
        Assert.Equal(("Bungalow", 1), (SceneManager.GetActiveScene().name, FileBasedPrefs.GetInt("FinalItem", 0)));
        Clean();
    }

    /// <summary>
    /// Once Sewers is set, Use plays the fail sound once and never the fry sound, and the scene is
    /// still BurgerFarm after 7 s.
    /// </summary>
    [Fact]
    public void AfterTheSewersTheHelmetOnlyFails()
    {
        Player();
        FileBasedPrefs.SetInt("Sewers", 1);
        var helmet = Held<chipFryerHelmetScript>(Object.Instantiate(Resources.Load<GameObject>("Crafted Items/Chip Fryer Helmet")));
        Key(KeybindingActions.Use);
        Host.Seconds(7f);
        Assert.Equal("BurgerFarm", SceneManager.GetActiveScene().name);
        Assert.Single(Get<AudioSource>(helmet, "fryFail").played);
        Assert.Empty(Get<AudioSource>(helmet, "frySound").played);
        Clean();
    }

    /// <summary>
    /// Half a second after the first Use, the inventory still holds one entry. A second Use 3 s
    /// after the first adds a numbered Camera Picture with a texture, and totalpictures becomes 1.
    /// </summary>
    [Fact]
    public void TheCameraHandsOverAPictureAfterItsCooldown()
    {
        Player();
        Held<handheldCameraScript>("Camera Item");
        Key(KeybindingActions.Use);
        Host.Seconds(0.5f);
        Assert.Single(Hands.inventory);
        Host.Seconds(2.5f);
        Key(KeybindingActions.Use);
        Host.Seconds(0.4f);
        Assert.Equal(2, Hands.inventory.Count);
        Assert.Matches("^Camera Picture[0-9]+$", Hands.currentItem.name);
        Assert.NotNull(Hands.currentItem.GetComponent<MeshRenderer>().sharedMaterial.GetTexture("_MainTex"));
        Assert.Equal(1, FileBasedPrefs.GetInt("totalpictures", 0));
        Clean();
    }

    /// <summary>
    /// With the wall at 4 units, the picture stays in the hands. At 2.5 units it sticks: it is
    /// parented to the wall, put on layer 28, made kinematic and placed at z 2.4, the wall's near
    /// face at 2.5 - 0.1.
    /// </summary>
    [Fact]
    public void APictureSticksToWhatIsWithinThreeUnits()
    {
        Player();
        var wall = Make<BoxCollider>("Wall", Ahead(4f));
        wall.size = new Vector3(4f, 4f, 0.2f);
        var picture = Held<handheldPictureScript>("Picture");
        Host.Press(KeyCode.Mouse0);
        Assert.Same(picture.gameObject, Hands.currentItem);

        wall.transform.position = Ahead(2.5f);
        Host.Press(KeyCode.Mouse0);
        Assert.Null(Hands.currentItem);
        Assert.Equal((wall.transform, 28, true), (picture.transform.parent, picture.gameObject.layer, picture.GetComponent<Rigidbody>().isKinematic));
        Assert.Equal(2.4f, picture.transform.position.z, 3);
        Clean();
    }

    /// <summary>
    /// Equipping shows the WIP notice. A left click hooks the wall's near face at z 10 - 0.1 = 9.9,
    /// hands the body to physics with the motor's velocity (0, 0, 3) and adds a SpringJoint. A
    /// right click gives control back to the motor with the rigidbody's velocity and removes the
    /// joint.
    /// </summary>
    [Fact]
    public void TheGrappleHooksThePlayerToAWallAndLetsGoWithItsSpeed()
    {
        Player();
        Make<BoxCollider>("Wall", Ahead(10f)).size = new Vector3(4f, 4f, 0.2f);
        GameObject item = Item("Grapple Gun", Vector3.zero, "Equippable", typeof(grappleGunScript));
        item.AddComponent<LineRenderer>();
        item.AddComponent<AudioSource>();
        var gun = item.GetComponent<grappleGunScript>();
        (gun.usageTimer, gun.maxDistance) = (0.5f, 20f);
        Host.Step();
        Hands.ForceEquip(item);
        Assert.Equal(("", "This is a WIP!", true), Shown(Note));
        Host.Seconds(0.5f);
        Motor.BaseVelocity = new Vector3(0f, 0f, 3f);
        Host.Press(KeyCode.Mouse0);
        var body = Body.GetComponent<Rigidbody>();
        Assert.Equal((true, false, false), (gun.isGrapple, Motor.enabled, body.isKinematic));
        Assert.Equal((new Vector3(0f, 1.6f, 9.9f), new Vector3(0f, 0f, 3f)), (gun.hookedPoint, body.velocity));
        Assert.NotNull(Body.GetComponent<SpringJoint>());

        // A fresh rigidbody velocity shows that the release copies the physics velocity, not the
        // one from before the hook.
        body.velocity = new Vector3(1f, 2f, 0f);
        Host.Press(KeyCode.Mouse1);
        Assert.Equal((false, true, true), (gun.isGrapple, Motor.enabled, body.isKinematic));
        Assert.Equal(new Vector3(1f, 2f, 0f), Motor.BaseVelocity);
        Assert.Null(Body.GetComponent<SpringJoint>());
        Clean();
    }

    /// <summary>
    /// Holding the button paints a decal on the static wall while the spray sound plays. The decal
    /// is parented to Room, the wall's parent, at the near face z 3 - 0.1 = 2.9 after rounding to
    /// one decimal. After 10 s the empty notice shows, and releasing the button stops the sound.
    /// </summary>
    [Fact]
    public void TheSprayCanPaintsStaticWallsForTenSeconds()
    {
        Player();
        var room = new GameObject("Room");
        var wall = Make<BoxCollider>("Wall", Ahead(3f));
        (wall.size, wall.gameObject.isStatic) = (new Vector3(4f, 4f, 0.2f), true);
        wall.gameObject.AddComponent<MeshRenderer>();
        wall.transform.SetParent(room.transform);
        var can = Held<sprayPaintScript>("Spray Can");
        Host.Hold(KeyCode.Mouse0);
        Host.Step();
        GameObject decal = GameObject.Find("paint(Clone)");
        Assert.Equal((room.transform, 2.9f), (decal.transform.parent, Mathf.Round(decal.transform.position.z * 10f) / 10f));
        Assert.True(Get<AudioSource>(can, "spray").isPlaying);
        Host.Seconds(10f);
        Assert.Equal(("Spraycan", "You're out of juice! (Maybe for the better)", true), Shown(Note));
        Progress.language = "French";
        Host.Step();
        // The French text ends with a non-breaking space before the exclamation mark, which must
        // match exactly.
        Assert.Equal(("Bombe de peinture", "Elle est vide (c'est sans doute mieux comme ça)\u00A0!", true), Shown(Note));
        Host.Release(KeyCode.Mouse0);
        Host.Step();
        Assert.False(Get<AudioSource>(can, "spray").isPlaying);
        Clean();
    }

    /// <summary>
    /// A collider with no renderer gets no decal, yet the spray sound still plays.
    /// </summary>
    [Fact]
    public void TheSprayCanSpraysPastSomethingWithNoRendererWithoutPainting()
    {
        Player();
        Make<BoxCollider>("Invisible Wall", Ahead(3f)).size = new Vector3(4f, 4f, 0.2f);
        var can = Held<sprayPaintScript>("Spray Can");
        Host.Hold(KeyCode.Mouse0);
        Host.Step(2);
        Assert.Null(GameObject.Find("paint(Clone)"));
        Assert.True(Get<AudioSource>(can, "spray").isPlaying);
        Clean();
    }

    /// <summary>
    /// Each Use toggles both the radio's flag and its speaker. The clip must be one of radioAds0 to
    /// radioAds3 or talkshowBits0 to talkshowBits3.
    /// </summary>
    [Fact]
    public void ThePortableRadioTogglesAndPlaysAdsAndTalk()
    {
        Player();
        var radio = Held<jogDudeScript>("Jog Dude");
        AudioSource speaker = Get<AudioSource>(radio, "radioSoundSource");
        Key(KeybindingActions.Use);
        Assert.True(radio.isPlaying && speaker.isPlaying);
        Assert.Matches("^(radioAds|talkshowBits)[0-3]$", speaker.clip.name);
        Key(KeybindingActions.Use);
        Assert.False(radio.isPlaying || speaker.isPlaying);
        Clean();
    }
}
