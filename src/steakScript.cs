/*
 * Cooks a steak while it touches an object tagged "CookZone_Burger": contact starts grease
 * particles and sound and lets Update add elapsed seconds to cookLevel, and leaving the zone stops
 * all three. Past 30 seconds the steak becomes a finished item, and from 45 seconds it turns
 * burnt.
 */
using UnityEngine;

public class steakScript : MonoBehaviour, ICrosshair
{
    public bool isCooking;
    public float cookLevel;
    [SerializeField]
    private Material[] cookedMats;
    public bool burntSteak;
    private MeshRenderer mesh;
    [SerializeField]
    private ParticleSystem grease;
    [SerializeField]
    private AudioSource cookSound;
    public string finishedFoodItemName;

    void Start()
    {
        mesh = base.GetComponent<MeshRenderer>();
    }

    void Update()
    {
        if (isCooking)
        {
            cookLevel += Time.deltaTime;
        }
        if (cookLevel > 30f)
        {
            mesh.material = cookedMats[0];
            base.transform.tag = "Finished Food Item";
            base.transform.name = finishedFoodItemName;
        }
        // Both checks run every frame, so from 45 seconds on the burnt material is set after the
        // cooked one and wins. cookLevel is never reset.
        if (cookLevel >= 45f)
        {
            mesh.material = cookedMats[1];
            burntSteak = true;
        }
    }

    void OnCollisionEnter(Collision c)
    {
        if (c.transform.tag == "CookZone_Burger")
        {
            isCooking = true;
            grease.Play();
            cookSound.Play();
        }
    }

    void OnCollisionExit(Collision c)
    {
        if (c.transform.tag == "CookZone_Burger")
        {
            isCooking = false;
            grease.Stop();
            cookSound.Stop();
        }
    }
}
