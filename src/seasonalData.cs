/*
 * Turns on the scene's object group for the current season when the scene starts, reading the
 * season string held by the persistent seasonManager instance.
 */
using UnityEngine;

public class seasonalData : MonoBehaviour
{
    [Header("Seasonal Data")]
    public string currentSeason;
    [SerializeField] GameObject springObjects;
    [SerializeField] GameObject summerObjects;
    [SerializeField] GameObject fallObjects;
    [SerializeField] GameObject winterObjects;
    // Start is called before the first frame update
    void Start()
    {
        if(seasonManager.instance != null)
        {
            currentSeason = seasonManager.instance.season;
            // Only the matching group is activated; the others keep their scene state, and an
            // unknown or empty season string activates none.
            switch (currentSeason)
            {
                case "Spring":
                    springObjects?.SetActive(true);
                    break;
                case "Summer":
                    summerObjects?.SetActive(true);
                    break;
                case "Fall":
                    fallObjects?.SetActive(true);
                    break;
                case "Winter":
                    winterObjects?.SetActive(true);
                    break;
            }
        }
    }
}
