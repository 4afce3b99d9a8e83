/*
 * Activates happyStartTrigger the first time an object named "Main Character" enters this trigger.
 * The hashap flag makes every later entry do nothing.
 */
using UnityEngine;

public class happyVentStartTrigger : MonoBehaviour
{
    private bool hashap;

    private int happyVentTrigger;

    [SerializeField]
    private GameObject happyStartTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            if (!hashap)
            {
                hashap = true;
                happyStartTrigger.SetActive(true);
            }
        }
    }
}
