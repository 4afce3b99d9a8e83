using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Big_Splash : MonoBehaviour
{
    public GameObject BigSplash;
    /// <summary>
    /// Used as a busy flag: 0 means idle and 1 means the splash is showing. Fire1 presses during
    /// the 3.5 seconds are ignored.
    /// </summary>
    private float splashFlag;
    // Start is called before the first frame update
    void Start()
    {
        BigSplash.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1") && splashFlag == 0)
        {
            // The string name must match the coroutine method name.
            StartCoroutine("TriggerSplash");
        }
    }
    IEnumerator TriggerSplash()
    {
        splashFlag = 1;
        BigSplash.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        BigSplash.SetActive(false);
        splashFlag = 0;
    }
}
