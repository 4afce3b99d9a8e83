/*
 * Counts down a public timer set from outside, then fades the first material's alpha each frame
 * and destroys the footprint once it reaches zero.
 */
using UnityEngine;

public class bloodyFootprintScript : MonoBehaviour
{
    public float timer;
    float fadeTimer;
    Material mat;

    void Start()
    {
        // Reading materials gives this renderer its own material instance, so the fade does not
        // affect other footprints.
        mat = GetComponent<MeshRenderer>().materials[0];
        fadeTimer = 10;
    }

    void Update()
    {
        if(timer>0)
        {
            timer -= Time.deltaTime;
        }
        if(timer<=0)
        {
            Color targetColor = mat.color;
            // The fade is per frame, not per second: from full alpha it takes 200 frames.
            targetColor.a -= .005f;
            mat.color = targetColor;
            if(mat.color.a <=0)
            {
                Destroy(gameObject);
            }
        }
    }
}
