/*
 * Runs one cooking cycle when StartMicrowave is called. It sets isRunning and turns on the light,
 * marks every item the cook zone has collected as hot for 30 seconds, clears the flag on every
 * item still listed at the end, and then calls the door's Interact to open it. The door and the
 * cook zone both read the same items list and isRunning flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class microwaveScript : MonoBehaviour
{
    public bool isRunning = false;
    [SerializeField]
    public List<GameObject> items;
    private AudioSource source;
    [SerializeField]
    private GameObject microwaveLight;
    [SerializeField]
    private AudioClip[] microwaveSounds;
    private microwaveDoorScript door;
    // Start is called before the first frame update
    void Start()
    {
        door = GetComponentInChildren<microwaveDoorScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartMicrowave(){
        StartCoroutine(Microwave());
    }

    //microwave
    IEnumerator Microwave(){   
        // Set before the wait so the door ignores interaction during all 30 seconds of cooking.
        isRunning = true;
        microwaveLight.SetActive(true);
        foreach (GameObject x in items){
            x.GetComponent<immersiveItemScript>().hot = true;
        }
        yield return new WaitForSeconds(30);
        foreach (GameObject x in items){
            x.GetComponent<immersiveItemScript>().hot = false;
        }
        microwaveLight.SetActive(false);
        isRunning = false;
        // Because isRunning is already false and the door is closed, this Interact call opens the
        // door again.
        if (door != null)
            door.Interact();
    }

}
