/*
 * Singleton that, 1.5 seconds after OpenDoor is called, calls Interact on the door's lock and then
 * on the door itself, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bossDoorScript : MonoBehaviour
{
    public static bossDoorScript instance;
    [SerializeField]
    private doorLockScript door;
    [SerializeField]
    private doorScript doorSelf;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OpenDoor()
    {
        StartCoroutine(DoorOpen());
    }

    IEnumerator DoorOpen()
    {
        yield return new WaitForSeconds(1.5f);
        door.Interact();
        doorSelf.Interact();
    }
}
