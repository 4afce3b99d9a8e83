/*
 * Tests meat cooking. HotGrill applies saved upgrades, builds the grill and switches it on. The
 * tests touch patties, rats, steaks and hot dogs onto grills and warmers, then read cook level,
 * flags and the material name through Look after set waits. The timings pinned here: a base patty
 * is cooked by 30.5 s, burnt by 45.5 and on fire by 80.5. Meat off the heat rots between 110.2 and
 * 120.2 s. A steak is done at 30 s of grill contact and burnt by 45. A hot dog cooks in 20 s on a
 * hot warmer and burns in about 3 on the grill.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Level = cook_BurgerScript.CookLevel;
using Meat = cook_BurgerScript.MeatType;

// Meat on the grill cooks, burns and catches fire; off the heat it rots. Steaks, hot dogs
// and heat volumes.
public class GrillTests : KitchenTest
{
    /// <summary>
    /// The upgrade theory writes its prefs before calling this, and Upgrades runs before the grill
    /// is built.
    /// </summary>
    grilltopScript HotGrill()
    {
        Upgrades();
        var grill = Grill();
        grill.ToggleGrill();
        return grill;
    }

    [Fact]
    public void APattyOnTheHotGrillCooksThenBurnsThenCatchesFire()
    {
        var grill = HotGrill();
        var patty = Patty();
        Host.Step();
        Touch(patty.gameObject, grill.gameObject);

        // Raw at 29.5 s and cooked at 30.5 s, so the base cook time lies between.
        Host.Seconds(29.5f);
        Assert.Equal(Level.raw, patty.level);
        Host.Seconds(1f);
        Assert.Equal((Level.cooked, true, "Mat_Food_Cooked_Beef"), (patty.level, patty.cooked, Look(patty)));
        Host.Seconds(15f);
        Assert.Equal((Level.burnt, false, "Mat_Food_Burnt"), (patty.level, patty.cooked, Look(patty)));
        Host.Seconds(35f);
        Assert.Equal((Level.fire, true), (patty.level, patty.onFire));
        // Touching only the grill leaves the patty uncontaminated, even on fire.
        Assert.False(patty.contaminated);
        NoErrors();
    }

    /// <summary>
    /// Cook time per upgrade mix: none 30 s, grill1 20, grill2 15, both 13.64. Each row checks raw
    /// at 0.3 s before that time and cooked at 0.3 s after.
    /// </summary>
    [Theory]
    [InlineData(false, false, 30f)]
    [InlineData(true, false, 20f)]
    [InlineData(false, true, 15f)]
    [InlineData(true, true, 13.64f)]
    public void TheGrillUpgradesCookFaster(bool grill1, bool grill2, float seconds)
    {
        FileBasedPrefs.SetInt("upgrade_grill1", grill1 ? 1 : 0);
        FileBasedPrefs.SetInt("upgrade_grill2", grill2 ? 1 : 0);
        var grill = HotGrill();
        var patty = Patty();
        Host.Step();
        Touch(patty.gameObject, grill.gameObject);
        Host.Seconds(seconds - 0.3f);
        Assert.Equal(Level.raw, patty.level);
        Host.Seconds(0.6f);
        Assert.Equal(Level.cooked, patty.level);
    }

    [Fact]
    public void MeatOnAColdGrillWaitsForThePowerAndTheGrillSaysSo()
    {
        Upgrades();
        var grill = Grill();
        var patty = Patty();
        Host.Step();
        // Both languages are checked on the cold grill, and 40 s later cooking has not started.
        Says("English", "Appliance Control", "You need to turn the appliances on", () => Touch(patty.gameObject, grill.gameObject));
        Says("Spanish", "Control de máquinas", "Tienes que encender las máquinas. Hazlo con el botón amarillo que hay junto al reloj.", () => Touch(patty.gameObject, grill.gameObject));
        Host.Seconds(40f);
        Assert.Equal(0f, patty.cookingLevel);

        // Once switched on, 30.5 s cooks the patty, the same as a grill hot from the start.
        grill.ToggleGrill();
        Host.Seconds(30.5f);
        Assert.Equal(Level.cooked, patty.level);
    }

    [Fact]
    public void MeatLeftOffTheHeatForTwoMinutesRotsAndTheTenthSpoiledPattyGetsTheAchievement()
    {
        // The counter starts at 8. The first rotted patty makes it 9 with no achievement; the
        // second makes it 10, which unlocks ACH_Spoiled.
        FileBasedPrefs.SetInt("SpoiledPatties", 8);
        var first = Patty();
        var onTheBoard = Patty();
        // An assembled patty is expected not to rot in the same time.
        onTheBoard.assembled = true;
        Host.Seconds(10f);
        var second = Patty();

        // The first patty has waited 120.2 s and rotted, but the counter shows the second, at
        // 110.2 s, has not.
        Host.Seconds(110.2f);
        Assert.Equal((Level.molded, true, false, "Mat_Food_Rotted_Beef"), (first.level, first.rotted, first.cooked, Look(first)));
        Assert.True(Get<GameObject>(first, "flies").activeSelf);
        Assert.Equal(9, FileBasedPrefs.GetInt("SpoiledPatties", 0));
        Assert.DoesNotContain("ACH_Spoiled", SteamUserStats.achieved);

        Host.Seconds(10f);
        Assert.True(second.rotted);
        Assert.Equal(10, FileBasedPrefs.GetInt("SpoiledPatties", 0));
        Assert.Contains("ACH_Spoiled", SteamUserStats.achieved);
        Assert.False(onTheBoard.rotted);
    }

    // The rot and burnt materials go through rend, which for a rat is its skinned mesh.
    [Fact]
    public void ARatsSkinnedMeshTakesTheCookedBurntAndRottedLooks()
    {
        var grill = HotGrill();
        var grilled = Patty(Meat.rat, "Rat(Clone)");
        // leftOut never touches the grill and is checked for rot at 31 + 15 + 75 = 121 s.
        var leftOut = Patty(Meat.rat, "Rat(Clone)");
        Host.Step();
        Touch(grilled.gameObject, grill.gameObject);
        Host.Seconds(31f);
        Assert.Equal("Mat_Food_Cooked_Beef", Look(grilled));
        Host.Seconds(15f);
        Assert.Equal("Mat_Food_Burnt", Look(grilled));
        Host.Seconds(75f);
        Assert.Equal((Level.molded, "Mat_Food_Rotted_Beef"), (leftOut.level, Look(leftOut)));
        NoErrors();
    }

    [Fact]
    public void MeatTouchingAnythingButAGrillOrTheAssemblyIsContaminated()
    {
        var clean = Patty();
        var dirty = Patty();
        Host.Step();
        // The board is marked by the Assembly tag; the untagged floor contaminates.
        Touch(clean.gameObject, new GameObject("Assembly Board", typeof(BoxCollider)) { tag = "Assembly" });
        Touch(dirty.gameObject, new GameObject("Floor", typeof(BoxCollider)));
        Assert.False(clean.contaminated);
        Assert.True(dirty.contaminated);
    }

    [Fact]
    public void ASteakCooksOnlyWhileOnTheGrillAndIsDoneAtThirtySecondsAndBurntAtFortyFive()
    {
        var grill = Grill();
        var steak = Item("Steak(Clone)", "Untagged", typeof(MeshRenderer), typeof(AudioSource), typeof(ParticleSystem));
        var s = steak.AddComponent<steakScript>();
        Set(s, "cookedMats", new[] { Paint("Steak Done"), Paint("Steak Burnt") });
        Set(s, "grease", steak.GetComponent<ParticleSystem>());
        Set(s, "cookSound", steak.GetComponent<AudioSource>());
        s.finishedFoodItemName = "Steak";
        Host.Step();
        Touch(steak, grill.gameObject);
        Host.Seconds(20f);
        Part(steak, grill.gameObject);
        // 20 s on and 20 s off leaves the steak untagged, so time off the grill does not count.
        Host.Seconds(20f);
        Assert.Equal("Untagged", steak.tag);

        Touch(steak, grill.gameObject);
        // 10.2 more seconds on makes 30.2 s of contact, which finishes it: tag, name from
        // finishedFoodItemName, and the Steak Done material.
        Host.Seconds(10.2f);
        Assert.Equal(("Finished Food Item", "Steak", "Steak Done"), (steak.tag, steak.name, Look(steak.transform)));
        // 45.2 s of contact burns it.
        Host.Seconds(15f);
        Assert.True(s.burntSteak);
        Assert.Equal("Steak Burnt", Look(steak.transform));
    }

    [Fact]
    public void AHotDogOnTheHotWarmerIsCookedAfterTwentySeconds()
    {
        var warmer = Warmer();
        var dog = Dog();
        Host.Step();
        Says("English", "Appliance Control", "You need to turn the appliances on", () => Touch(dog.gameObject, warmer.gameObject));
        Says("French", "Allumage des appareils", "Tu dois allumer les appareils\u00A0!", () => Touch(dog.gameObject, warmer.gameObject));
        Host.Seconds(5f);
        // Touching the cold warmer leaves cookLevel at 0 after 5 s; once isHot is set, the dog is
        // touched again.
        Assert.Equal(0f, dog.cookLevel);

        warmer.isHot = true;
        Touch(dog.gameObject, warmer.gameObject);
        // Uncooked at 19.7 s, cooked at 20.2 s.
        Host.Seconds(19.7f);
        Assert.False(dog.cooked);
        Host.Seconds(0.5f);
        Assert.Equal((true, "Hotdog Cooked"), (dog.cooked, Look(dog)));
    }

    [Fact]
    public void AHotDogDroppedOnTheHotGrillBurnsInThreeSecondsAndIsNeverCookedAfter()
    {
        var grill = HotGrill();
        var warmer = Warmer();
        warmer.isHot = true;
        var dog = Dog();
        Host.Step();
        Touch(dog.gameObject, grill.gameObject);
        // Not burnt at 2.8 s, burnt at 3.2 s.
        Host.Seconds(2.8f);
        Assert.False(dog.burnt);
        Host.Seconds(0.4f);
        Assert.Equal((true, "Hotdog Burnt"), (dog.burnt, Look(dog)));

        Part(dog.gameObject, grill.gameObject);
        Touch(dog.gameObject, warmer.gameObject);
        // 21 s on the hot warmer, past the 20 that cooks a fresh dog, leaves the burnt dog
        // uncooked and burnt-looking.
        Host.Seconds(21f);
        Assert.Equal((false, "Hotdog Burnt"), (dog.cooked, Look(dog)));
    }

    [Fact]
    public void AHeatVolumeWarmsWhatIsInsideIt()
    {
        var volume = new GameObject("Heat Volume", typeof(BoxCollider)).AddComponent<heatVolume>().gameObject;
        var mug = Immersive("Coffee Mug");
        Host.Step();
        Enter(volume, mug.gameObject);
        // Paper goes through the same trigger; only the mug is heated.
        Enter(volume, Item("Paper"));
        Assert.True(mug.hot);
        // The exit is sent as a message, and the mug cools at once.
        volume.SendMessage("OnTriggerExit", mug.GetComponent<Collider>());
        Assert.False(mug.hot);
        NoErrors();
    }
}
