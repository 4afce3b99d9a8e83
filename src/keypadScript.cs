/*
 * Tracks whether one keypad has been opened, saving that as an integer flag of 1 in FileBasedPrefs
 * under playerPrefID. The keypad hacker device calls Unlock after four correct presses, and it
 * refuses to attach while underWater is true. Unlock opens the linked fence or door lock and then
 * writes the flag. On a later Start, a flag already at 1 runs Unlock again after a one second
 * delay, so the fence or door opens without another hack. Interact only reads the flag and shows a
 * popup in the current language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class keypadScript : MonoBehaviour, ICrosshair, IInteractive {
    [SerializeField]
    private doorLockScript doorLock;
    [SerializeField]
    private GameObject plazaFence;
    /// <summary>
    /// Key for the saved flag. Keypads given the same value share one unlocked state, so unlocking
    /// one makes every keypad with that key report unlocked and unlock itself on its next Start.
    /// </summary>
    public string playerPrefID;
    /// <summary>
    /// Read by the hacker device. While this is true the device will not attach here and shows the
    /// drain-the-water popup instead, so no hack, and no Unlock through it, can happen on this
    /// keypad.
    /// </summary>
    public bool underWater;
    public void Interact() { //when the player interacts with the keypad, check whether its been hacked and unlocked.
        // Only a stored 1 counts as unlocked. A missing key reads as the default 0 and, like any
        // other stored value, falls to the branch saying the player doesn't know the code.
        if(FileBasedPrefs.GetInt(playerPrefID, 0) == 1) {
            // Neither switch in Interact has a default case, so a language string not listed here
            // shows no popup at all.
            switch(progressManager.instance.language) {
                case "English": {
                    GameManagement.UtilityScript.ContextPopup("Keypad", "It's already unlocked");
                    break;
                }
                case "Spanish": {
                    GameManagement.UtilityScript.ContextPopup("Control de acceso", "¡Ya está desbloqueado!");
                    break;
                }
                case "Portuguese": {
                    GameManagement.UtilityScript.ContextPopup("Teclado", "Já está desbloqueado!");
                    break;
                }
                case "Russian": {
                    GameManagement.UtilityScript.ContextPopup("Клавиатура", "Уже разблокирована!");
                    break;
                }
                case "French": {
                    GameManagement.UtilityScript.ContextPopup("Pavé numérique", "C'est déjà ouvert\u00A0!");
                    break;
                }
                case "Turkish": {
                    GameManagement.UtilityScript.ContextPopup("Mini Klavye", "Zaten kilidi açılmış!");
                    break;
                }
                case "Simplified Chinese": {
                    GameManagement.UtilityScript.ContextPopup("键盘", "已经解锁了！");
                    break;
                }
                case "Traditional Chinese": {
                    GameManagement.UtilityScript.ContextPopup("按鍵", "這已經上鎖了！");
                    break;
                }
                case "Korean": {
                    GameManagement.UtilityScript.ContextPopup("키패드", "이미 잠겨 있습니다!");
                    break;
                }
                case "Japanese": {
                    GameManagement.UtilityScript.ContextPopup("キーパット", "解除成功！");
                    break;
                }
                case "Italian": {
                    GameManagement.UtilityScript.ContextPopup("Tastierino", "È già sbloccato!");
                    break;
                }
                case "German": {
                    GameManagement.UtilityScript.ContextPopup("Eingabetastatur", "Das Schloss ist schon entriegelt!");
                    break;
                }
                case "Polish": {
                    GameManagement.UtilityScript.ContextPopup("Klawiatura numeryczna", "Jest już odblokowana!");
                    break;
                }
            }
        } else {
            switch(progressManager.instance.language) {
                    case "English": {
                        GameManagement.UtilityScript.ContextPopup("Keypad", "You don't know the code, maybe there's another way?");
                        break;
                    }
                    case "Spanish": {
                        GameManagement.UtilityScript.ContextPopup("Control de acceso", "No te sabes el código. Quizá haya otra forma de acceder...");
                        break;
                    }
                    case "Portuguese": {
                        GameManagement.UtilityScript.ContextPopup("Teclado", "Você não sabe o código, mas talvez haja outra maneira?");
                        break;
                    }
                    case "Russian": {
                        GameManagement.UtilityScript.ContextPopup("Клавиатура", "Вы не знаете код. Может быть, есть другой способ?");
                        break;
                    }
                    case "French": {
                        GameManagement.UtilityScript.ContextPopup("Pavé numérique", "Tu ne connais pas le code. Il existe peut-être un autre moyen d'entrer");
                        break;
                    }
                    case "Turkish": {
                        GameManagement.UtilityScript.ContextPopup("Mini Klavye", "Kodu bilmiyorsun, belki de başka bir yolu vardır?");
                        break;
                    }
                    case "Simplified Chinese": {
                        GameManagement.UtilityScript.ContextPopup("键盘", "你不知道密码，也许还有其他方法？");
                        break;
                    }
                    case "Traditional Chinese": {
                        GameManagement.UtilityScript.ContextPopup("按鍵", "你不知道密碼，或許有其他方法？");
                        break;
                    }
                    case "Korean": {
                        GameManagement.UtilityScript.ContextPopup("키패드", "암호를 모릅니다. 다른 방법은 없을까요?");
                        break;
                    }
                    case "Japanese": {
                        GameManagement.UtilityScript.ContextPopup("キーパット", "解除コードが分かりません。もしかしたら他の方法があるかも？");
                        break;
                    }
                    case "Italian": {
                        GameManagement.UtilityScript.ContextPopup("Tastierino", "Non conosci il codice. C'è un altro modo?");
                        break;
                    }
                    case "German": {
                        GameManagement.UtilityScript.ContextPopup("Eingabetastatur", "Hierfür fehlt dir der Code. Vielleicht gibt es noch einen anderen Weg?");
                        break;
                    }
                    case "Polish": {
                        GameManagement.UtilityScript.ContextPopup("Klawiatura numeryczna", "Nie znasz kodu. Może znajdziesz inny sposób?");
                        break;
                    }
                }
        }
    }
    private void Start() {
        if(FileBasedPrefs.GetInt(playerPrefID, 0) == 1) { // this line and the IEnumertor DelayMemUnlock are needed to instantly unlock a keypad that's already been unlocked (from the player pref),
            StartCoroutine(DelayMemUnlock()); // if its already unlocked this script will fire and automatically unlock stuff.
        }
    }
    private void Update() {
    }
    public void Unlock() { // in case it was missed, this function will always be called anyway.
        // A fence reference takes priority. When plazaFence is assigned, the door lock is never
        // touched; the door lock is only checked when no fence is set.
        if(plazaFence != null) {
            plazaFence.GetComponent<plazaFenceScript>().Open(); // open the fence if its fence keypad, or call the interact on the lock if its a keypad lock
        } else if(doorLock.locked == true) {
            doorLock.Interact();
        }
        // The flag is written after the fence or lock has been handled. On the load-time path the
        // stored value is already 1, so it stays the same.
        FileBasedPrefs.SetInt(playerPrefID, 1); //and add the to the player pref that its unlocked.
    }
    private IEnumerator DelayMemUnlock() { // unlock the keypad to prevent spawning a billion keypad hacker devices.
        // Because the wait runs in a coroutine, Unlock happens one second after Start on a later
        // frame, not during Start itself.
        yield return new WaitForSeconds(1f);
        Unlock();
    }
}
