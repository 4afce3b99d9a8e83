/*
 * Plays a click on every press, and starts the shared malt station blending only when ice cream is
 * loaded, no blend is running and no blended contents are waiting.
 */
using UnityEngine;


public class blenderButtonScript : MonoBehaviour,ICrosshair,IInteractive
{
    [SerializeField]private AudioSource buttonSound;

    public void Interact()
    {
        buttonSound.Play();
        if(maltStationScript.instance.hasIceCream&&!maltStationScript.instance.isBlending&&!maltStationScript.instance.hasBlendedContents)
        {
            maltStationScript.instance.StartBlending();
        }
    }
}
