/*
 * Moves this object to random NavMesh points near the object named "Main Character" until the main
 * camera can no longer see it, then marks the chosen point with a new sphere primitive. Start
 * caches the player and the renderer, and both searches need them. Pressing P runs the loop-based
 * search. Awake stores the component in a static field so other scripts can reach it.
 */
using UnityEngine.AI;
using UnityEngine;

public class aiPathfinderScript : MonoBehaviour 
{
  
  
    public static aiPathfinderScript instance;
    GameObject player;
    MeshRenderer rend;


    void Awake()
    {
        instance = this;
    }
    
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))BeginSearch2();
    }

    void Start()
    {
        player = GameObject.Find("Main Character");
        rend = GetComponent<MeshRenderer>();
    }

    public void BeginSearch()
    {
        NavMeshHit hit;
        // The offset reaches up to 15 units from the player in any direction. It is snapped to the
        // nearest NavMesh point within 15 units, on area mask 1.
        NavMesh.SamplePosition(player.transform.position + Random.insideUnitSphere * 15, out hit, 15, 1);
        transform.position = hit.position;

        // While the object is still visible, the method calls itself again. The sphere is placed
        // only from the call that lands off screen.
        if(IsOnScreen())
        {
            BeginSearch();
        }
        else
        {
            GameObject clone = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            clone.transform.position = hit.position;
        }

    }

    // Tests the renderer's current bounds against the main camera's view so that a move made in this frame counts at once.
    private bool IsOnScreen()
    {
        Camera cam = Camera.main;
        return cam != null && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(cam), rend.bounds);
    }

    public void BeginSearch2()
    {
        // If the object is already off screen, the loop never runs, and the sphere is placed at
        // this zero vector.
        Vector3 finalPosition = Vector3.zero;
        while (IsOnScreen())
        {
            NavMeshHit hit;
            NavMesh.SamplePosition(player.transform.position + Random.insideUnitSphere * 15, out hit, 15, 1);
            transform.position = hit.position;
            finalPosition = hit.position;
            print("Searching for new location...");
        }
        
        GameObject clone = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        clone.transform.position = finalPosition;

    }
    
}
