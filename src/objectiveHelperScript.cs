/*
 * Sets the scene up from saved progress when it starts. It reads CurrentDay and HasWorked, assigns
 * the objective and, on days 3 and 4 before work, swaps the happy object for the demon. It also
 * enables or disables the day-3 and night-3 object sets. Days outside 1 to 4 get no objective, and
 * neither do HasWorked values other than 0 or 1.
 */
using UnityEngine;
using GameManagement;

public class objectiveHelperScript : MonoBehaviour
{
    /// <summary>
    /// Copies of the saved values, taken once in Start; changing them later has no effect here.
    /// </summary>
    public int currentDay;

    public int hasWorked;

    [SerializeField] GameObject happy;
    [SerializeField] GameObject demon;

    public static bool hasGasped;

    [SerializeField] GameObject[] day3disappear;
    [SerializeField] GameObject[] day3appear;
    [SerializeField] GameObject[] night3disappear;
    [SerializeField] GameObject[] night3appear;

    void Start()
    {
        currentDay = FileBasedPrefs.GetInt("CurrentDay", 0);
        hasWorked = FileBasedPrefs.GetInt("HasWorked", 0);

        // Before work, days 1 to 4 all get the same drive-to-work objective.
        if (hasWorked == 0)
        {
            switch (currentDay)
            {
                case 1:
                    UtilityScript.AssignObjective("Drive to work and open the restaurant");
                    break;
                case 2:
                    UtilityScript.AssignObjective("Drive to work and open the restaurant");
                    break;
                case 3:
                    UtilityScript.AssignObjective("Drive to work and open the restaurant");
                    // The swap is skipped unless both references are assigned.
                    if (happy != null && demon != null)
                    {
                        happy.SetActive(false);
                        demon.SetActive(true);
                    }
                    break;
                case 4:
                    UtilityScript.AssignObjective("Drive to work and open the restaurant");

                    if (happy != null && demon != null)
                    {
                        happy.SetActive(false);
                        demon.SetActive(true);
                    }
                    break;
            }
        }

        if (hasWorked == 1)
        {
            switch (currentDay)
            {
                case 1:
                    UtilityScript.AssignObjective("Get some sleep");
                    break;
                case 2:
                    UtilityScript.AssignObjective("Get some sleep");
                    break;
                case 3:
                    UtilityScript.AssignObjective("Get some sleep");
                    break;
                case 4:
                    UtilityScript.AssignObjective("Get some sleep");
                    break;
            }
        }

        if (currentDay == 3)
        {
            // Before work, day 3 uses the day sets; after work, it uses the night sets.
            if(hasWorked == 0)
            {
                foreach(GameObject g in day3appear)
                {
                    g.SetActive(true);
                }

                foreach(GameObject g in day3disappear)
                {
                    g.SetActive(false);
                }
            }

            if(hasWorked == 1)
            {
                foreach(GameObject g in night3disappear)
                {
                    g.SetActive(false);
                }

                foreach(GameObject g in night3appear)
                {
                    g.SetActive(true);
                }
            }

            // Static, so once set it stays true across scene loads for the rest of the session.
            if (!hasGasped)
            {
                hasGasped = true;
            }


        }

        if(currentDay == 4)
        {
            // Day 4 applies the night-3 sets whether or not the player has worked.
            foreach (GameObject g in night3disappear)
            {
                g.SetActive(false);
            }

            foreach (GameObject g in night3appear)
            {
                g.SetActive(true);
            }
        }
    }
}
