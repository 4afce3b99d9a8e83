using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playtestCamScript : MonoBehaviour
{
    [SerializeField] GameObject charlie;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(VolFadeIn());
    }


    /// <summary>
    /// Raises listener volume once per wait of about 10 ms by the frame time until it reaches 1.
    /// </summary>
    IEnumerator VolFadeIn()
    {
        while(AudioListener.volume < 1)
        {
            yield return new WaitForSeconds(.01f);
            AudioListener.volume += Time.deltaTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CharlieAppear()
    {
        charlie.SetActive(true);
    }
}
