// Issue 8: the hands (newPlayerInteraction on "Camera"): pick up, throw, rotate, switch, interact.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class InteractionTests : PlayerTest
{
    [Fact]
    public void AnItemAheadIsPickedUpAndThrownBack()
    {
        Player();
        GameObject box = Item("Box", Ahead());
        Host.Step();
        PickUp();
        Assert.Same(box, Hands.currentItem);
        Assert.Same(Cam.transform, box.transform.parent);
        Assert.Equal(("Inventory", 29, true), (box.tag, box.layer, box.GetComponent<Rigidbody>().isKinematic));

        Key(KeybindingActions.Throw);
        Assert.Null(Hands.currentItem);
        Assert.Null(box.transform.parent);
        Assert.Equal(("Equippable", 28, false), (box.tag, box.layer, box.GetComponent<Rigidbody>().isKinematic));
        Assert.True(box.GetComponent<Rigidbody>().velocity.z > 0f);
        NoErrors();
    }
}
