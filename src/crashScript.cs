/*
 * Drives a crash sequence through two public calls. CrashNoise starts the crash sound and keeps
 * its object alive across scene loads, so the sound can keep playing. WhiteLight shows the white
 * overlay and loads the Surgery scene five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class crashScript : MonoBehaviour
{
    [SerializeField] private AudioSource crashNoise;
    [SerializeField] private GameObject whiteLight;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CrashNoise()
    {
        crashNoise.Play();
        DontDestroyOnLoad(crashNoise.transform.gameObject);
    }

    public void WhiteLight()
    {
        whiteLight.SetActive(true);
        StartCoroutine(ChangeScenes());
    }

    IEnumerator ChangeScenes()
    {
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene("Surgery");
    }
}
