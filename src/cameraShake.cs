/*
 * Jitters the camera in each LateUpdate while shakeDuration is positive, offsetting it from the
 * originalPos anchor by a random point within shakeAmount, and puts it back on the anchor once the
 * time runs out.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour
{
    public Transform camTransform;

    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    [SerializeField] GameObject originalPos;
    private void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }
    private void LateUpdate()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos.transform.position + Random.insideUnitSphere * shakeAmount;
            // A decreaseFactor of 2 makes a 1 s shake last 0.5 s.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos.transform.position;
        }
    }
}
