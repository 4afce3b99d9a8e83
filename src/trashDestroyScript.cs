using UnityEngine;

/// <summary>
/// Trash bin trigger that destroys loose food, a dead rat or equippable items thrown in.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class trashDestroyScript : MonoBehaviour {

    AudioSource source;
    [SerializeField]
    AudioClip[] sounds;

	// Use this for initialization
	void Start () {
        source = GetComponent<AudioSource>();
	}

    /// <summary>
    /// Only objects with no parent count, so an item held or attached to something is left alone.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        //if the hit object has no parent
        if (other.transform.parent == null)
        {
            //if the object is a food item or meat, destroy it
            if (other.transform.tag == "Finished Food Item" || other.transform.tag == "Sandwich Topping" || other.transform.tag == "Meat")
            {
                source.clip = sounds[Random.Range(0, sounds.Length)];
                source.Play();
                Destroy(other.transform.gameObject);
            }

            //if the object is the rat and it is dead, destroy it and end the event
            ratbertScript ratbert = other.transform.GetComponent<ratbertScript>();

            if (ratbert != null)
            {
                
                if (ratbert.dead)
                {
                    // Only finishes the event when the rat event is the current one; a dead rat is
                    // destroyed either way.
                    if (eventSystemScript.instance.events == eventSystemScript.Events.rat)
                    {
                        eventSystemScript.instance.FinishEvent(true);
                    }
                    source.clip = sounds[Random.Range(0, sounds.Length)];
                    source.Play();
                    Destroy(other.transform.gameObject);
                }
            }

            //if the item is an equippable, it must belong to the burger one so destroy it -and- tell the equip tray script
            if (other.transform.tag == "Equippable")
            {
                // Never true here because the outer check already requires no parent.
                if (other.transform.parent != null)
                {
                    return;
                }

                // Only the numbered clones 1 to 6 are destroyed; other equippables just play the
                // sound below.
                switch (other.name)
                {
                    case "1(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    case "2(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    case "3(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    case "4(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    case "5(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    case "6(Clone)":
                        Destroy(other.transform.gameObject);
                        source.Play();
                        break;
                    default:
                        break;
                }
                source.clip = sounds[Random.Range(0, sounds.Length)];
                source.Play();
            }
        }
    }
}
