/*
 * On Start, decides whether this collectible stays. By default it is removed unless the
 * FileBasedPrefs int saved under playerprefToSearch equals 1. With dayCheckInstead set, it is
 * removed while the current day is below day.
 */
using UnityEngine;

public class apartmentCollectibleScript : MonoBehaviour
{
    [SerializeField] public string playerprefToSearch;
    public bool dayCheckInstead;
    public int day;

    private void Start()
    {
        if (!dayCheckInstead)
        {
            if (FileBasedPrefs.GetInt(playerprefToSearch) != 1)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (progressManager.instance.currentDay < day)
            {
                Destroy(gameObject);
            }
        }
    }
}
