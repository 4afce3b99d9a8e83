using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class museumScareEvent : MonoBehaviour
{
    public string playerpref;

    // Start is called before the first frame update
    void Start()
    {
        // Removes the event for good once its saved flag has been set to 1.
        if(FileBasedPrefs.GetInt(playerpref, 0) == 1)
        {
            Destroy(gameObject);
		}
	}

	IEnumerator ScareEvent()
    {
        yield return new WaitForSeconds(5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
