/*
 * Keeps a strike count from 0 to 3, shows one burger icon per strike and escalates the antagonist
 * as strikes grow. AddStrike caps the count at 3, plays the attached sound and charges money. From
 * day 3 on, it also moves the antagonist to peek, teleport and then slasher, turning the light
 * probes on at slasher. RemoveStrike steps the count back and restores the matching icons and
 * antagonist state without checking the day.
 */
using UnityEngine;
using Restaurant;
using UnityEngine.Rendering;

public class orderStrikeScript : MonoBehaviour
{
    public int strikeIndex;

    [SerializeField] GameObject[] burgerStrikes;
    [SerializeField] antagonistAI evilHappy;

    AudioSource source;

    [SerializeField] restaurantEventSystem res;

    [SerializeField] GameObject[] lightProbes;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Adds a strike based on the strike index
    /// </summary>
    public void AddStrike()
    {
        // At 3 strikes, further calls do nothing: no sound, no charge and no state change.
        if(strikeIndex < 3)
        {
            Debug.Log("added strike");
            print(strikeIndex);
            strikeIndex = strikeIndex + 1;
            source.Play();
            float money = FileBasedPrefs.GetFloat("Money", 0f);
            // Charges 2 only when the balance is above 2: 5 becomes 3, while 2 or 1.5 stays as it
            // is.
            if(money > 2)
            {
                money = money - 2;
                FileBasedPrefs.SetFloat("Money", money);
            }

            // Switches on the count after it has been incremented, so the value here is at least
            // 1.
            switch (strikeIndex)
            {
                case 0:
                    break;
                case 1:
                    burgerStrikes[0].SetActive(true);
                    burgerStrikes[1].SetActive(false);
                    burgerStrikes[2].SetActive(false);
                    // Day tests read the saved CurrentDay: peek and slasher apply on day 3 or
                    // later, but teleport applies only on day 3 itself.
                    if(FileBasedPrefs.GetInt("CurrentDay", 0) >= 3)
                    {
                        evilHappy.behavior = antagonistAI.States.peek;
                    }
                    break;
                case 2:
                    burgerStrikes[0].SetActive(true);
                    burgerStrikes[1].SetActive(true);
                    burgerStrikes[2].SetActive(false);
                    if (FileBasedPrefs.GetInt("CurrentDay", 0) == 3)
                    {
                        evilHappy.behavior = antagonistAI.States.teleport;
                    }
                    break;
                case 3:
                    burgerStrikes[0].SetActive(true);
                    burgerStrikes[1].SetActive(true);
                    burgerStrikes[2].SetActive(true);
                    if (FileBasedPrefs.GetInt("CurrentDay", 0) >= 3)
                    {
                        evilHappy.behavior = antagonistAI.States.slasher;
                        // The light probes are enabled only together with the slasher state, and
                        // RemoveStrike disables them again when the count drops to 2.
                        foreach(GameObject g in lightProbes)
                        {
                            g.SetActive(true);
                        }
                    }
                    break;
            }
        }
    }

    public void RemoveStrike()
    {
        // At 0, a call makes the count -1, which matches no case, so nothing else changes.
        strikeIndex -= 1;

        switch (strikeIndex)
        {
            case 0:
                burgerStrikes[0].SetActive(false);
                break;
            case 1:
                burgerStrikes[0].SetActive(true);
                burgerStrikes[1].SetActive(false);
                burgerStrikes[2].SetActive(false);
                // Sets the antagonist state on any day, unlike AddStrike.
                evilHappy.behavior = antagonistAI.States.peek;
                break;
            case 2:
                burgerStrikes[1].SetActive(true);
                burgerStrikes[0].SetActive(true);
                burgerStrikes[2].SetActive(false);
                evilHappy.behavior = antagonistAI.States.teleport;
                // Going from 3 strikes to 2 undoes the slasher state: it clears the transform
                // flags, teleports the antagonist, transforms it back and turns power-down off.
                evilHappy.hasTransformed = false;
                evilHappy.canTransform = false;
                evilHappy.InstantTeleport();
                evilHappy.TransformBack();
                bool check = GameObject.Find("Restaurant Manager").GetComponent<restaurantManagement>().assetContainmentMode;
                evilHappy.powerDown = false;
                foreach (GameObject g in lightProbes)
                {
                    g.SetActive(false);
                }
                break;
            case 3:
                burgerStrikes[0].SetActive(true);
                burgerStrikes[1].SetActive(true);
                burgerStrikes[2].SetActive(true);
                evilHappy.behavior = antagonistAI.States.slasher;
                evilHappy.InstantTeleport();
                break;
        }
    }
    
}
