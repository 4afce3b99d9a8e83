/*
 * Shows a context hint when the object named Main Character enters the trigger: either the fixed
 * dialogue text, or, when multiDialogue is set, a random entry from lines.
 */
using UnityEngine;

using GameManagement;

public class dialogueTrigger : MonoBehaviour
{
    [SerializeField] private string dialogue;
    public bool multiDialogue;
    public string[] lines;

    

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            if (!multiDialogue)
            {
                UtilityScript.ContextHint(dialogue);
            }else
            {
                // The int overload of Random.Range excludes its upper bound, so any entry can be
                // chosen; lines needs at least one entry.
                UtilityScript.ContextHint(lines[Random.Range(0, lines.Length)]);
            }
        }
    }

    
}
