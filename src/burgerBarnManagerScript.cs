/*
 * On Start, runs a coroutine that waits two seconds and then ends without doing anything else.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class burgerBarnManagerScript : MonoBehaviour
{
    [SerializeField] AudioSource whatsGoingOn;
    private void Start()
    {
        StartCoroutine(Scene());
    }

    void Update()
    {
    }

    IEnumerator Scene()
    {
        yield return new WaitForSeconds(2f);
    }
}
