/*
 * All the fades run in one coroutine, started on each enable. It steps once per frame end by fixed
 * amounts on the volume weight and on the exposed mixer parameters WaterLowPass and Echo.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// While the player is invincible, fades in post-processing, low-pass muffling and echo; afterwards
/// it fades them back and turns its object off, so the next drink enables it again.
/// </summary>
public class drunkscript : MonoBehaviour
{
    [SerializeField] public PostProcessVolume pp;
    [SerializeField] private AudioMixer mixer;
    void Start()
    {
    }
    void Update()
    {
    }


    public void OnEnable()
    {
        StartCoroutine(Bleeding());
    }

    /// <summary>
    /// Returns 0 when the mixer has no exposed parameter named t.
    /// </summary>
    public float GetMasterLevel(string t)
    {
        if (mixer.GetFloat(t, out var val))
        {
            return val;
        }
        return 0f;
    }

    private IEnumerator Bleeding()
    {
        // The one-second delay passes before invincibility is checked for the first time.
        yield return new WaitForSeconds(1f);
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // Steps are per frame, not per second. The weight rises 0.003 per frame, so it needs
            // about 333 frames to reach 1, and the low-pass cutoff falls by 83 per frame while it
            // is above 774.
            if (playerHudScript.instance.invincible)
            {
                if (pp.weight < 1)
                {
                    pp.weight += 0.003f;
                }
                // muffling
                float wlp = GetMasterLevel("WaterLowPass");
                if (wlp > 774)
                {
                    mixer.SetFloat("WaterLowPass", wlp - 83);
                }
                if (wlp < 774)
                {
                    wlp = 774;
                }

                // echo
                float echo = GetMasterLevel("Echo");
                if (echo < 1)
                {
                    mixer.SetFloat("Echo", echo + 0.003f);
                }
                if (echo >= 1)
                {
                    echo = 1;
                }
            }
            else
            {
                if (pp.weight > 0)
                {
                    pp.weight -= 0.003f;
                }
                // muffling
                float wlp = GetMasterLevel("WaterLowPass");
                if (wlp < 22000)
                {
                    // For example, starting from 774 the cutoff needs about 256 frames of +83 to
                    // pass 22000, since (22000 - 774) / 83 ≈ 255.7.
                    mixer.SetFloat("WaterLowPass", wlp + 83);
                }
                if (wlp > 22000)
                {
                    wlp = 22000;
                }

                // echo
                float echo = GetMasterLevel("Echo");
                if (echo > 0)
                {
                    mixer.SetFloat("Echo", echo - 0.003f);
                }

                if (echo < 0)
                {
                    echo = 0;
                }
                // The loop can end only on this non-invincible path, and only once all three
                // checks pass in the same frame.
                if (pp.weight <= 0 && wlp >= 2200 && echo <= 0)
                {
                    // terminates enumerator
                    break;
                }
            }
        }
        gameObject.SetActive(false);
    }
}
