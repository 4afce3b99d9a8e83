/*
 * Renders the view through a portal pair. The camera takes the player camera's offset from the
 * entry portal, applies it at the exit portal, and draws into a screen-sized render texture shown
 * on the entry portal's material.
 */
using UnityEngine;

public class portalCameraScript : MonoBehaviour
{
    public Transform playerCam;
    public Transform portal;
    public Transform otherPortal;

    Camera thisCam;

    public Material cam_mat;

    void Start()
    {
        thisCam = GetComponent<Camera>();

        playerCam = GameObject.Find("Camera").transform;
        portal = GameObject.Find("Exit Portal").transform;
        otherPortal = GameObject.Find("Enter Portal").transform;
        cam_mat = otherPortal.GetComponent<MeshRenderer>().material;

        if (thisCam.targetTexture != null)
        {
            thisCam.targetTexture.Release();
        }

        // Sized to the screen once in Start; a later change of resolution does not resize it.
        thisCam.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
        cam_mat.mainTexture = thisCam.targetTexture;
    }

    void Update()
    {
        Vector3 playerOffsetFromPortal = playerCam.position - otherPortal.position;
        transform.position = portal.position + playerOffsetFromPortal;

        // Quaternion.Angle gives an unsigned angle between the portals' full rotations, and it is
        // applied only as a yaw about world up. The camera then looks along the negated direction,
        // so aligned portals give an angle of 0 and a view exactly opposite the player's forward.
        float camRotDif = Quaternion.Angle(portal.rotation, otherPortal.rotation);

        Quaternion portalRotDif = Quaternion.AngleAxis(camRotDif, Vector3.up);
        Vector3 newCameraDir = portalRotDif * playerCam.forward;
        transform.rotation = Quaternion.LookRotation(-newCameraDir, Vector3.up);
    }
}
