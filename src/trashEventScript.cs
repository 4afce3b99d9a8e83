/*
 * Runs the trash event. StartTrash picks how many bags are needed and spawns that many from
 * Resources at the spawn point, half a second apart. Update finishes the event once bagsTossed,
 * which is raised from outside, reaches that number; finishing reports completion and resets the
 * count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class trashEventScript : MonoBehaviour {

    public bool isActive;

    [SerializeField]
    private GameObject trashBags;
    public int bagsTossed;

    [SerializeField]
    private restaurantEventSystem res;

    [SerializeField]
    private GameObject trashSpawnPoint;

    private int numberOfBags;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isActive == true)
        {
            if (bagsTossed >= numberOfBags)
            {
                isActive = false;
                FinishTrash();
            }
        }
	}

    public void FinishTrash()
    {
        res.CompleteEvent();
        bagsTossed = 0;
        isActive = false;
    }

    public void StartTrash()
    {

        isActive = true;
        // The upper bound is excluded, so the event needs 3 to 5 bags.
        numberOfBags = Random.Range(3, 6);//pick a random number

        StartCoroutine(SpawnTrash());
    }

    IEnumerator SpawnTrash()
    {
        for (int i = 0; i < numberOfBags; i++)
        {
            // The delay comes before each spawn, so in a four-bag event the last bag appears after
            // two seconds.
            yield return new WaitForSeconds(.5f); //spawn a new trash bag

            Instantiate(Resources.Load<GameObject>("Restaurant Items/Trash Bag"), trashSpawnPoint.transform.position, Quaternion.identity);
        }
    }

    
}
