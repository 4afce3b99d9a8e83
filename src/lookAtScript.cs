using UnityEngine;

/// <summary>
/// Turns to face the object named "Camera" around the vertical axis only.
/// </summary>
public class lookAtScript : MonoBehaviour
{
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Camera");
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Using this object's own y keeps it upright instead of tilting toward the camera height.
        transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
    }
}
