/*
 * Activates the assigned vent scene object once, either when the main character first enters this
 * trigger or when StartVentHappy is called; the hashap flag blocks any repeat from the trigger.
 */
using UnityEngine;

public class startHappyVentChaseTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject happyVentScene;

    private bool hashap;
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character" && hashap == false)
        {
            StartVentHappy();
        }
    }

    public void StartVentHappy()
    {
        this.hashap = true;
        happyVentScene.SetActive(true);
    }
}
