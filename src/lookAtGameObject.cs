/*
 * Turns this object toward a target GameObject, either once in Start when lookOnlyOnAwake is set,
 * or every frame in Update otherwise.
 */
using UnityEngine;

public class lookAtGameObject : MonoBehaviour
{
    public void Start()
    {
        if (lookOnlyOnAwake)
        {
            LookCam();
        }
    }

    public void Update()
    {
        if (!lookOnlyOnAwake)
        {
            LookCam();
        }
    }

    public void LookCam()
    {
        transform.LookAt(lookatGameoject.transform);
    }

    public GameObject lookatGameoject;

    public bool lookOnlyOnAwake;
}
