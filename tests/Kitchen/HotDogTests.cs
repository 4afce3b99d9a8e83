/*
 * Tests the Happy-Dog station. The constructor builds the mat, with bun and dog positions, plus
 * the ketchup and mustard pumps and the bell, fresh for each test. CookedDog cooks a dog on a hot
 * warmer, and SeatedBun places a bun on the mat. The order is bun, cooked dog, condiments, then
 * bell. The bell joins the parts into a finished item named for the condiments it lacks. The mat,
 * pumps and bell turn away steps taken out of turn, each with a message.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// A bun and a cooked dog on the Happy-Dog mat, condiments, and the bell that finishes it.
public class HotDogTests : KitchenTest
{
    readonly hotdogAssemblyScript mat;
    readonly condimentPumpScript ketchup, mustard;
    readonly hotDogBellScript bell;

    public HotDogTests()
    {
        mat = Build("Hotdog Assembly", go =>
        {
            go.AddComponent<BoxCollider>();
            var m = go.AddComponent<hotdogAssemblyScript>();
            Set(m, "bunPosition", Spot("Bun Position", new Vector3(0f, 1f, 0f)));
            Set(m, "dogPosition", Spot("Dog Position", new Vector3(0f, 1.05f, 0f)));
        }).GetComponent<hotdogAssemblyScript>();
        ketchup = Pump("Ketchup Pump");
        // The ketchup and mustard flags choose which condiment each pump adds to the dog.
        ketchup.ketchup = true;
        mustard = Pump("Mustard Pump");
        mustard.mustard = true;
        bell = Build("Hotdog Bell", go => { go.AddComponent<AudioSource>(); go.AddComponent<hotDogBellScript>(); }).GetComponent<hotDogBellScript>();
        Host.Step();
    }

    static condimentPumpScript Pump(string name) => new GameObject(name, typeof(Animator), typeof(AudioSource)).AddComponent<condimentPumpScript>();

    hotdogScript CookedDog()
    {
        var warmer = Warmer();
        warmer.isHot = true;
        var dog = Dog();
        Host.Step();
        Touch(dog.gameObject, warmer.gameObject);
        // 20.1 s is just past the warmer's 20-second cook time; Part ends the contact before the
        // dog is used.
        Host.Seconds(20.1f);
        Part(dog.gameObject, warmer.gameObject);
        return dog;
    }

    GameObject SeatedBun()
    {
        var bun = Item("Hotdog Bun(Clone)", "Equippable");
        Touch(bun, mat.gameObject);
        // After half a second the bun is expected at bunPosition (0, 1, 0), checked to one decimal
        // place.
        Host.Seconds(0.5f);
        return bun;
    }

    [Fact]
    public void ABunThenACookedDogWithKetchupRingUpAsAHappyDogWithNoMustard()
    {
        var dog = CookedDog();
        var bun = SeatedBun();
        Assert.True(mat.readyForDog);
        Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 1f, 0f), bun.transform.position), 1);
        Touch(dog.gameObject, mat.gameObject);
        Host.Seconds(0.5f);
        ketchup.Interact();
        // Two pumps fire the Pump trigger only once.
        ketchup.Interact();
        Assert.True(dog.ketchup.activeSelf);
        Assert.Equal(new[] { "Pump" }, ketchup.GetComponent<Animator>().firedTriggers);
        bell.Interact();

        var happyDog = GameObject.Find("Happy-Dog no Mustard");
        Assert.Equal("Finished Food Item", happyDog.tag);
        // The bell parents both dog and bun under the new finished item and clears all three mat
        // flags.
        Assert.Equal((happyDog.transform, happyDog.transform), (dog.transform.parent, bun.transform.parent));
        Assert.Equal((false, false, false), (mat.hasBun, mat.hasDog, mat.readyForDog));
        NoErrors();
    }

    /// <summary>
    /// Each missing condiment adds "no Ketchup" or "no Mustard", ketchup first; with both present,
    /// the name is plain Happy-Dog.
    /// </summary>
    [Theory]
    [InlineData(true, true, "Happy-Dog")]
    [InlineData(false, true, "Happy-Dog no Ketchup")]
    [InlineData(false, false, "Happy-Dog no Ketchup no Mustard")]
    public void TheHappyDogIsNamedForTheCondimentsItLacks(bool withKetchup, bool withMustard, string name)
    {
        var dog = CookedDog();
        SeatedBun();
        Touch(dog.gameObject, mat.gameObject);
        if (withKetchup) ketchup.Interact();
        if (withMustard) mustard.Interact();
        bell.Interact();
        Assert.NotNull(GameObject.Find(name));
        Assert.Equal(withMustard, dog.mustard.activeSelf);
    }

    [Fact]
    public void TheMatTurnsAwayEachWrongStep()
    {
        var raw = Dog();
        Host.Step();
        // With no bun, even a raw dog gets the bun message, so the bun check comes before the
        // cooked check.
        Says("English", "Happy-Dog Assembly", "You need a Happy-Dog bun first!", () => Touch(raw.gameObject, mat.gameObject));
        Says("Spanish", "Preparación de Perrito feliz", "Primero necesitas un panecillo.", () => Touch(raw.gameObject, mat.gameObject));
        var bottomBun = Item("BottomBun(Clone)", "Sandwich Topping");
        // A sandwich bottom bun is refused as not a Happy-Dog part.
        Says("English", "Sandwiches", "This assembly mat is for Happy-Dogs only!", () => Touch(bottomBun, mat.gameObject));
        SeatedBun();
        Says("English", "Happy-Dog Assembly", "It's not cooked!", () => Touch(raw.gameObject, mat.gameObject));

        var grill = Grill();
        grill.ToggleGrill();
        var burnt = Dog();
        Host.Step();
        Touch(burnt.gameObject, grill.gameObject);
        // 3.1 s on the hot grill burns the dog, past the 3 s the grill tests pin.
        Host.Seconds(3.1f);
        Says("English", "Happy-Dog Assembly", "It's burnt! Gross!", () => Touch(burnt.gameObject, mat.gameObject));

        Touch(CookedDog().gameObject, mat.gameObject);
        // A second cooked dog, while one is already on the mat, is refused with the cooked-dog
        // message.
        Says("English", "Happy-Dog Assembly", "You need a cooked Happy-Dog", () => Touch(CookedDog().gameObject, mat.gameObject));
        // Refused items are left unparented.
        Assert.Null(raw.transform.parent);
        Assert.Null(bottomBun.transform.parent);
    }

    [Fact]
    public void TheBellAndThePumpsNeedADogOnTheMat()
    {
        // With an empty mat, the bell and both pumps only answer with messages, and no Happy-Dog
        // is made.
        Says("English", "Happy-Dog Assembly", "You need a bun and cooked hotdog to finish the order", bell.Interact);
        Says("Polish", "Przygotowanie Happy-Doga", "Do wykonania zamówienia potrzebujesz bułki i gotowej parówki.", bell.Interact);
        Says("English", "Happy-Dog Assembly", "You need a cooked Happy-Dog", mustard.Interact);
        Says("Russian", "Сборка «Счастье-дога»", "Вам нужен приготовленный «Счастье-дог».", ketchup.Interact);
        Assert.Null(GameObject.Find("Happy-Dog no Ketchup no Mustard"));
    }
}
