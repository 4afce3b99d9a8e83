/*
 * Opens and closes the microwave door when the player interacts with it, and starts cooking after
 * the door closes if the cook zone holds any items. The door does not respond while the microwave
 * is running, and microwaveScript calls Interact after cooking to open it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class microwaveDoorScript : MonoBehaviour, ICrosshair, IInteractive
{
    private microwaveScript microwave;

    private bool isOpen = false;
    private Animator anim;
    public void Interact()
    {
        // When the microwave finishes cooking, it clears isRunning before calling Interact, so
        // that call passes this check and opens the door.
        if (microwave.isRunning == false){
            isOpen = !isOpen;
            // Cancels a pending CheckCook, so reopening the door during the delay stops cooking
            // from starting.
            StopAllCoroutines();
            if (isOpen){
                anim.SetBool("Open", true);
            }
            if (isOpen == false){
                anim.SetBool("Open", false);
                StartCoroutine(CheckCook());
            }
        }
        
    }
    // Start is called before the first frame update
    void Start()
    {
        microwave = GetComponentInParent<microwaveScript>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator CheckCook(){
        yield return new WaitForSeconds(.65f);
        // The item count is checked after the first wait, so items that enter or leave while the
        // door is closing still count; cooking then starts 1.15 seconds after the door begins to
        // close.
        if (microwave.items.Count > 0){
            yield return new WaitForSeconds(.5f);
            microwave.StartMicrowave();
        }else{
            yield return null;
        }
    }
}
