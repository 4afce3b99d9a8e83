/*
 * Passes a missingPipeScript object that enters this trigger to the parent pipeSystemScript, with
 * this trigger's pipeCount as the target slot.
 */
using UnityEngine;

public class pipeTriggerScript : MonoBehaviour
{

    pipeSystemScript pipe;
   /// <summary>
   /// One-based slot index used by pipeSystemScript to pick the position, trigger, hologram and
   /// steam.
   /// </summary>
   public int pipeCount;
    void Start()
    {
        this.pipe = GetComponentInParent<pipeSystemScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        missingPipeScript pipeScript = other.transform.GetComponent<missingPipeScript>();
        // Objects that still have a parent transform are ignored.
        if (pipeScript != null && pipeScript.transform.parent == null)
        {
            pipe.AddPipe(pipeScript.pipeCount - 1, pipeScript.transform.gameObject, this.pipeCount);
        }
    }
}
