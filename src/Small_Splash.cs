using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Small_Splash : MonoBehaviour
{
    public GameObject SmallSplash;
    /// <summary>
    /// Used as a busy flag: 0 means idle and 1 means the splash is showing. Fire2 presses during
    /// the 2.1 seconds are ignored.
    /// </summary>
    private float splashFlag;
    // Start is called before the first frame update
    void Start()
    {
        SmallSplash.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire2") && splashFlag == 0)
        {
            // The string name must match the coroutine method name.
            StartCoroutine("TriggerSplash");
        }
    }
    IEnumerator TriggerSplash()
    {
        splashFlag = 1;
        SmallSplash.SetActive(true);
        yield return new WaitForSeconds(2.1f);
        SmallSplash.SetActive(false);
        splashFlag = 0;
    }
}
