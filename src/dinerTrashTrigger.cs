/*
 * Destroys any object whose name contains "Trash" when it enters the trigger, plays a random trash
 * clip at this spot and counts the item. From the third item on, each entry calls Proceed. Proceed
 * sets a continue-working objective in the language chosen in the progress manager and activates
 * the simulation manager's maze teleport.
 */
using GameManagement;
using UnityEngine;

public class dinerTrashTrigger : MonoBehaviour
{
    [SerializeField] private AudioClip[] trashSounds;
    public int trashCount;
    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.name.Contains("Trash"))
        {
            Destroy(other.transform.gameObject);
            // Integer Random.Range excludes its upper bound, so any clip index from 0 to Length -
            // 1 can be picked. The array must hold at least one clip.
            AudioSource.PlayClipAtPoint(trashSounds[Random.Range(0, trashSounds.Length)], transform.position,0.65f);
            trashCount++;
            // Because the test is >=, a fourth or later item calls Proceed again.
            if(trashCount >= 3)
            {
                Proceed();
            }
        }
    }
    public void Proceed()
    {
        // A language not listed here sets no objective, but the teleport is still activated.
        switch (progressManager.instance.language)
        {
            case ("English"):
                UtilityScript.AssignObjective("CONTINUE WORKING");
                break;
            case ("Spanish"):
                UtilityScript.AssignObjective("Sigue trabajando");
                break;
            case ("Portuguese"):
                UtilityScript.AssignObjective("Continue trabalhando");
                break;
            case ("Russian"):
                UtilityScript.AssignObjective("Продолжите работать");
                break;
            case ("French"):
                UtilityScript.AssignObjective("Continuer à travailler");
                break;
            case ("Turkish"):
                UtilityScript.AssignObjective("Çalışmaya Devam Et");
                break;
            case ("Simplified Chinese"):
                UtilityScript.AssignObjective("继续工作");
                break;
            case ("Traditional Chinese"):
                UtilityScript.AssignObjective("繼續工作");
                break;
            case ("Korean"):
                UtilityScript.AssignObjective("계속 일하기");
                break;
            case ("Japanese"):
                UtilityScript.AssignObjective("仕事を続ける");
                break;
            case ("German"):
                UtilityScript.AssignObjective("Setze deine Arbeit fort");
                break;
            case ("Italian"):
                UtilityScript.AssignObjective("Continua a lavorare");
                break;
            case ("Polish"):
                UtilityScript.AssignObjective("Pracuj dalej");
                break;
        }
        retroSimulationManager.instance.mazeTeleport.SetActive(true);
    }
}
