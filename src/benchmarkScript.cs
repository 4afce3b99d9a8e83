/*
 * Runs a benchmark scene that shows hardware names and tracks current, lowest, highest and
 * rolling-average frame rates. The FPSCOUNT coroutine samples every half second into a 100-entry
 * window. UI handlers switch quality level, vsync and a Kuwahara blur strength. Each quality
 * change briefly disables and re-enables the Aura camera and light. A screenshot is saved
 * automatically after 75 seconds and also on Escape, just before the app quits.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using Aura2API;


public class benchmarkScript : MonoBehaviour
{
    /// <summary>
    /// Rolling window of half-second FPS samples, capped at 100 entries by FPSCOUNT.
    /// </summary>
    [SerializeField]public List<int> last100Frames;
    int lowestFPS;
    int highestFPS;
    int currentFPS;
    [SerializeField] TextMeshProUGUI lowest;
    [SerializeField] TextMeshProUGUI highest;
    [SerializeField] TextMeshProUGUI current;
    [SerializeField] TextMeshProUGUI average;
    [SerializeField] TextMeshProUGUI cpu;
    [SerializeField] TextMeshProUGUI gpu;
    [SerializeField] TextMeshProUGUI cpufreq;
    [SerializeField] KuwaharaFilter.AnisotropicKuwaharaEffect kuwahara;
    bool kuwaToggle;
    bool vsync;
    [SerializeField] TextMeshProUGUI vsyncView;

    // Start is called before the first frame update
    void Start()
    {
        QualitySettings.SetQualityLevel(5);
        StartCoroutine(AutoCamera());
        vsync = true;
        QualitySettings.vSyncCount = 1;
        kuwaToggle = false;
        highestFPS = 0;
        // Starts high so that the first real sample replaces it.
        lowestFPS = 500;
        gpu.text = SystemInfo.graphicsDeviceName;
        cpu.text = "CPU: "+SystemInfo.processorType;
        StartCoroutine(FPSCOUNT());
        average.text = "Average FPS: Calculating...";
        cpufreq.text = "Shader Model: "+SystemInfo.graphicsDeviceVersion;
    }
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ScreenCapture.CaptureScreenshot("BENCHMARK_RESULTS.png");
            Application.Quit();
        }
        if(Input.GetKeyDown(KeyCode.R))
        {
            // Reloading the scene restarts every counter and coroutine from Start.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if(Input.GetKeyDown(KeyCode.F12))
        {
            Screen.SetResolution(1920, 1080, true);
        }
    }


    IEnumerator FPSCOUNT()
    {
        while (true)
        {
            yield return new WaitForSeconds(.5f);
            // Uses only the last frame's delta time at each half-second tick, e.g. 0.02 seconds
            // gives 50.
            currentFPS = Mathf.RoundToInt(1.0f / Time.deltaTime);
            current.text = "Current FPS: " + currentFPS;
            // The <= and >= tests mean equal readings also rewrite the text.
            if (currentFPS <= lowestFPS)
            {
                lowestFPS = currentFPS;
                lowest.text = "Lowest FPS: " + lowestFPS;
            }
            if (currentFPS >= highestFPS)
            {
                highestFPS = currentFPS;
                highest.text = "Highest FPS: " + highestFPS;
            }

            // Once the list is full, the oldest sample is dropped before each add, so it stays at
            // 100.
            if (last100Frames.Count < 100)
            {
                last100Frames.Add(currentFPS);
            } else
            {
                last100Frames.RemoveAt(0);
                last100Frames.Add(currentFPS);
            }

            int total =0;
            // No average appears until 100 samples exist, about 50 seconds; integer division
            // truncates, e.g. a total of 6050 gives 60.
            if(last100Frames.Count >=100)
            {
                for (int x = 0; x < last100Frames.Count; x++)
                {
                    total = total + last100Frames[x];
                }

                average.text = "Average FPS: " + total / last100Frames.Count;
            }
        }
    }


    public void ToggleKuwahara()
    {
        kuwaToggle = !kuwaToggle;
        if(kuwaToggle)
        {
            // Switches between a strong blur sigma of 5 and a light one of 0.83.
            kuwahara.GaussSigma = 5;
        }
        if(!kuwaToggle)
        {
            kuwahara.GaussSigma = 0.83f;
        }
    }

    public void Low()
    {
        // Passing true applies expensive quality changes immediately; ToggleAura then restarts the
        // Aura components.
        QualitySettings.SetQualityLevel(0, true);
        GameObject lightObj = GameObject.Find("Directional Light");
        StartCoroutine(ToggleAura());
    }
    public void Medium()
    {
        QualitySettings.SetQualityLevel(3, true);
        GameObject lightObj = GameObject.Find("Directional Light");
        StartCoroutine(ToggleAura());
    }
    public void High()
    {
        QualitySettings.SetQualityLevel(5, true);
        GameObject lightObj = GameObject.Find("Directional Light");
        StartCoroutine(ToggleAura());
    }

    public void ToggleVsync()
    {
        vsync = !vsync;
        if(vsync)
        {
            QualitySettings.vSyncCount = 1;
            vsyncView.text = "VSYNC ON";
        }
        if(!vsync)
        {
            QualitySettings.vSyncCount = 0;
            vsyncView.text = "VSYNC OFF";
        }
    }

    /// <summary>
    /// Finds both objects by name on each call, then turns each off for half a second and on again,
    /// one after the other.
    /// </summary>
    IEnumerator ToggleAura()
    {
        AuraCamera aura = GameObject.Find("Benchmark Camera").GetComponent<AuraCamera>();
        aura.enabled = false;
        yield return new WaitForSeconds(.5f);
        aura.enabled = true;

        AuraLight auralight = GameObject.Find("Directional Light").GetComponent<AuraLight>();
        auralight.enabled = false;
        yield return new WaitForSeconds(.5f);
        auralight.enabled = true;
        auralight.enabled = true;
        auralight.enabled = true;
        auralight.enabled = true;
    }

    IEnumerator AutoCamera()
    {
        yield return new WaitForSeconds(75);
        ScreenCapture.CaptureScreenshot("BENCHMARK_RESULTS.png");
    }
}
