using UnityEngine;

/// <summary>
/// Clogs one random toilet and completes the restaurant event when it is fixed.
/// </summary>
public class toiletEventScript : MonoBehaviour {

    public bool isActive;

    [Header("Toilets")]
    [SerializeField]
    private GameObject[] toilets;
    private GameObject activeToilet;

    [SerializeField]
    private restaurantEventSystem res;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ToiletsFixed()
    {
        isActive = false;
        res.CompleteEvent();
    }

    public void ClogToilets()
    {
        // Ignores a new clog while one is already active.
        if (!isActive)
        {
            StartClog();
        }
    }

    void StartClog()
    {
        isActive = true;
        int i = Random.Range(0, toilets.Length); //pick a random index and store

        activeToilet = toilets[i].gameObject; //make a note of which toilet we're working with

        //set it to clogged/not fixed
        activeToilet.GetComponent<toilet>().isFixed = false;
    }
}
