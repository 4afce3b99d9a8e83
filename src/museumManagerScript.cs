/*
 * On Start, unless playTest is set, turns on the fireworks once on day 5 or later after
 * defeatPetey is 1. It records fireWorksHappened so the fireworks do not repeat, and it hides the
 * fence from day 5 on.
 */
using UnityEngine;
using GameManagement;

public class museumManagerScript : MonoBehaviour
{
    public bool playTest;
    public int hashap;
    public int currentDay;
    [SerializeField]
    GameObject fireworks;
    [SerializeField]
    GameObject fence;
    void Start()
    {
        if(!playTest)
        {
            hashap = progressManager.instance.fireWorksHappened;
			currentDay = progressManager.instance.currentDay;

			if (currentDay >= 5 && hashap == 0 && progressManager.instance.defeatPetey == 1)
            {
                fireworks.SetActive(true);
                progressManager.instance.fireWorksHappened = 1;
            }

            if(currentDay >= 5)
            {
                fence.SetActive(false);
            }
		}
    }
}
