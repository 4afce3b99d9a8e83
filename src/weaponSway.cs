using UnityEngine;

/// <summary>
/// Sways the held item (the flashlight) against the mouse movement and eases it back to its rest
/// rotation. intensity is degrees per unit of mouse movement, adjustmentSpeed how fast it follows.
/// </summary>
public class weaponSway : MonoBehaviour
{
    public float adjustmentSpeed = 5f;
    public float intensity = 5f;

    Quaternion origin;

    void Start()
    {
        origin = transform.localRotation;
    }

    void Update()
    {
        float x = Input.GetAxis("Mouse X") * intensity;
        float y = Input.GetAxis("Mouse Y") * intensity;
        Quaternion target = origin * Quaternion.AngleAxis(-x, Vector3.up) * Quaternion.AngleAxis(y, Vector3.right);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, target, adjustmentSpeed * Time.deltaTime);
    }
}
