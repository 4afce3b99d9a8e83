using UnityEngine;

/// <summary>
/// Spotlight detection: a trigger sphere finds whether the player is inside, then a ray checks line
/// of sight.
/// </summary>
public class lightDetectionScript : MonoBehaviour {
    private UnityEngine.Light light;
    private float lightRad;
    public bool isOverPlayer;
    public bool isHittingPlayer;
    GameObject player;
    // Start is called before the first frame update
    void Start() {
        light = GetComponent<UnityEngine.Light>();
        // Layer 2 is Unity's Ignore Raycast layer, so the player's rays pass through the light.
        transform.gameObject.layer = 2; // the light should be called ignore raycast layer (no player interactions)
        // A kinematic rigidbody is added so the trigger collider gets OnTriggerEnter and
        // OnTriggerExit with the player.
        Rigidbody rb = gameObject.AddComponent<Rigidbody>(); // add a rigidbody
        rb.isKinematic = true; // so we can detect whether the light is above the player or not
        rb.useGravity = false;
        player = GameObject.Find("Camera"); // and also grab the player for a reference
        // For example, a range of 15 gives a trigger radius of 10.
        lightRad = light.range / 1.5f; // grab the light range of the light object
        SphereCollider col = gameObject.AddComponent<SphereCollider>(); // add a sphere collider
        col.radius = lightRad; // radius the same as the light range of the light, so we can remove the need for the transform component on the player
        col.isTrigger = true; //make it a trigger
    }
    // Update is called once per frame
    void Update() {
        LightDetection();
    }
    /// <summary>
    /// A light writes the shared visibility state while over the player, and a light that is not
    /// over the player clears it only once, after it was the one hitting the player.
    /// </summary>
    void LightDetection() {
        if(isOverPlayer == true) { // if the player is within the spotlight
            Debug.DrawRay(transform.position, (player.transform.position - transform.position) + (Vector3.up * -0.5f), Color.red, 0.1f); // create a raycast
            RaycastHit lightHit;
            // The ray aims half a unit below the camera, toward the player's body.
            if(Physics.Raycast(transform.position, (player.transform.position - transform.position) + (Vector3.up * -0.5f), out lightHit, Mathf.Infinity)) { // shoot the ray outwards
                if(lightHit.transform.name == "Main Character") { // if they hit the player
                    playerVisibilityScript.instance.canBeSeen = true; //the player can be seen
                    isHittingPlayer = true;
                    // The light level grows with distance. For example, 6 units away gives 3.
                    playerVisibilityScript.instance.playerLightLevel = Vector3.Distance(player.transform.position, transform.position) / 2f; // and the distance determines what the rating is.
                } else {
                    playerVisibilityScript.instance.canBeSeen = false; // they're no longer hitting the player
                    isHittingPlayer = false;
                    playerVisibilityScript.instance.playerLightLevel = 0;
                }
            } else {
                playerVisibilityScript.instance.canBeSeen = false; // stop targeting the player.
                isHittingPlayer = false;
                playerVisibilityScript.instance.playerLightLevel = 0;
            }
        } else if(isHittingPlayer) {
            playerVisibilityScript.instance.canBeSeen = false; // stop targeting the player
            playerVisibilityScript.instance.playerLightLevel = 0;
            isHittingPlayer = false;
        }
    }
    private void OnTriggerEnter(Collider other) {
        if(other.transform.name == "Main Character") { //player has entered the spotlight
            isOverPlayer = true;
        }
    }
    private void OnTriggerExit(Collider other) {
        if(other.transform.name == "Main Character") { //player is no longer in the spotlight
            isOverPlayer = false;
        }
    }
}
