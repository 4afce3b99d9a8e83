using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;

/// <summary>
/// Handheld hacking gadget: when used on a keypad lock or vending machine it runs a scan phase,
/// then lights one button at a time, and needs four correct presses before the countdown runs out.
/// </summary>
public class keypadHackerScript : MonoBehaviour, IUsable {
    private InputDevice id;
    public string keyCode; // the code for the keypad
    public string userInput; // the input from the player
    [SerializeField]
    private TextMeshProUGUI[] numbers; // which displays should be assigned to this keypad
    private RaycastHit hit;
    [SerializeField]
    private BoxCollider[] buttonCol; // the colliders on the actual keypad
    [SerializeField]
    private MeshRenderer[] buttonMeshRend; // the same value but for each button
    [SerializeField]
    private Material buttonMat, glowMat, wrongGlowMat; // the regular mat, the green mat and the wrong a dim red glow mat
    [SerializeField]
    private ParticleSystem explosion;

    [Header("Audio Stuff")]
    [SerializeField]
    private AudioSource hackingSound;
    [SerializeField]
    private AudioSource tick, success, failure , explosionSound;

    [HideInInspector]
    public bool hasBeenPlaced; // is the keypad currently on a lock
    private bool isHacking;
    private float countDown;
    public int correctButtonsPressed; // how many buttons have been pressed correctly
    private Coroutine scanRoutine; // the coroutine for the scanning, so we can stop it when they fail the hack etc
    public bool usable { get; set; } // the boolean for the player to use it
    public bool isBeingUsed { get; set; } // if the player has it this should be true

    public void OnEquip() {
        usable = true; // the player can use this now, so make it an otion
    }
    public void OnThrow() {
        usable = false; // the player can't use it anymore because they've thrown it, so it doesn't appear in the tooltip
    }
    /// <summary>
    /// Uses the same ray as the one stored in hit. Failure and Finish read hit later, so it has to
    /// stay pointed at the target until the hack ends.
    /// </summary>
    public void Usage() {
        if(usable == true) { // if the player can use this item
            if(inputManager.instance.GetKeyDown(KeybindingActions.Interact) || id.Action3.WasReleased) { // and they use the use button
                if(playerFunctionHelper.instance.playerIsPaused == false) {
                    // Reach is 2.5 units from the main camera.
                    if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.transform.forward, out hit, 2.5f)) { // raycast
                        vendingMachineScript vending = hit.transform.GetComponentInParent<vendingMachineScript>(); // is the raycast hit a vending machine
                        if(vending != null) {
                            // The isBeingHacked flag keeps a second device from attaching to a
                            // machine that is already being hacked.
                            if(vending.isBeingHacked == false) { // if the vending machine can be hacked
                                vending.isBeingHacked = true;
                                vending.StartScramble();
                                usable = false; // the player can't use the item now its attached
                                // Layer 28 marks the device as placed so the player cannot pick it
                                // up again.
                                transform.gameObject.layer = 28; // the player cant pick it up again
                                hasBeenPlaced = true; // its attached so make this true
                                // UseItem runs before the transform is moved, and it takes the
                                // device out of the inventory.
                                newPlayerInteraction.instance.UseItem(); // remove it from the inventory and send a message back to the object
                                transform.position = vending.keypadSpot.position; // move it to the correct spot
                                transform.rotation = vending.keypadSpot.rotation; // and rotate it so its aligned correctly
                                //Play the hacking sound, and send it to the begin hacking sequence
                                hackingSound.Play();
                                BeginHackingSequence();
                            }
                        }
                        keypadScript lockScript = hit.transform.GetComponent<keypadScript>(); // is the hit a lock?
                        if(lockScript != null) {
                            if(lockScript.underWater == false) {
                                // Turning off the lock's collider stops a second device from
                                // targeting it. Failure turns it back on.
                                hit.transform.GetComponent<BoxCollider>().enabled = false;
                                usable = false; // the player can't use the item now its attached
                                transform.gameObject.layer = 28; // the player cant pick it up again
                                hasBeenPlaced = true; // its attached so make this true
                                newPlayerInteraction.instance.UseItem(); // remove it from the inventory and send a message back to the object
                                transform.position = lockScript.transform.position; // move it to the correct spot
                                transform.rotation = lockScript.transform.rotation; // and rotate it so its aligned correctly
                                //Play the hacking sound, and send it to the begin hacking sequence
                                hackingSound.Play();
                                BeginHackingSequence();
                                // The device is parented next to the lock so it follows the lock's
                                // parent.
                                transform.parent = hit.transform.parent;
                            } else {
                                // A language with no matching case shows no popup at all.
                                switch(progressManager.instance.language) {
                                    case "English": {
                                        GameManagement.UtilityScript.ContextPopup("Draining the Basement", "I need to drain the water first!");
                                        break;
                                    }
                                    case "Spanish": {
                                        GameManagement.UtilityScript.ContextPopup("Drenaje del sótano", "Primero tienes que drenar el agua.");
                                        break;
                                    }
                                    case "Portuguese": {
                                        GameManagement.UtilityScript.ContextPopup("Drenando o porão", "Você precisa drenar a água antes!");
                                        break;
                                    }
                                    case "Russian": {
                                        GameManagement.UtilityScript.ContextPopup("Осушение подвала", "Сначала избавьтесь от воды!");
                                        break;
                                    }
                                    case "French": {
                                        GameManagement.UtilityScript.ContextPopup("Vider la cave", "Tu dois commencer par vider l'eau\u00A0!");
                                        break;
                                    }
                                    case "Turkish": {
                                        GameManagement.UtilityScript.ContextPopup("Bodrum Katının Suyunu Boşaltmak", "İlk önce suyu boşaltman gerek!");
                                        break;
                                    }
                                    case "Simplified Chinese": {
                                        GameManagement.UtilityScript.ContextPopup("地下室抽水", "得先把水放干净！");
                                        break;
                                    }
                                    case "Traditional Chinese": {
                                        GameManagement.UtilityScript.ContextPopup("地下室淹水", "你得先將水排掉！");
                                        break;
                                    }
                                    case "Korean": {
                                        GameManagement.UtilityScript.ContextPopup("지하실 물 빼기", "우선 물을 빼야 합니다!");
                                        break;
                                    }
                                    case "Japanese": {
                                        GameManagement.UtilityScript.ContextPopup("地下室を排水しています", "まず排水しなければなりません！");
                                        break;
                                    }
                                    case "Italian": {
                                        GameManagement.UtilityScript.ContextPopup("Prosciugamento del seminterrato", "Prima bisogna prosciugare l'acqua!");
                                        break;
                                    }
                                    case "German": {
                                        GameManagement.UtilityScript.ContextPopup("Keller trockenlegen", "Du musst zuerst das Wasser ablassen!");
                                        break;
                                    }
                                    case "Polish": {
                                        GameManagement.UtilityScript.ContextPopup("Osuszenie piwnicy", "Najpierw musisz odprowadzić wodę!");
                                        break;
                                    }
                                }
                            }
                        }
                        // Only shown when the ray hit something that is neither a lock nor a
                        // vending machine. A ray that hits nothing shows nothing.
                        if(lockScript == null && vending == null) {
                            switch(progressManager.instance.language) {
                                    case "English": {
                                        GameManagement.UtilityScript.ContextPopup("Keypad Hacker", "Use this on a keypad! Be sure to pay attention");
                                        break;
                                    }
                                    case "Spanish": {
                                        GameManagement.UtilityScript.ContextPopup("Control de acceso", "Usa esto para hackear el control de acceso. ¡Presta atención!");
                                        break;
                                    }
                                    case "Portuguese": {
                                        GameManagement.UtilityScript.ContextPopup("Hacker de teclado", "Use em um teclado! Não se esqueça de prestar atenção");
                                        break;
                                    }
                                    case "Russian": {
                                        GameManagement.UtilityScript.ContextPopup("Взломщик клавиатуры", "Используйте на клавиатуре! Будьте внимательны.");
                                        break;
                                    }
                                    case "French": {
                                        GameManagement.UtilityScript.ContextPopup("Pirateur de clavier", "Utilise-le sur un pavé numérique, et sois très attentif, surtout\u00A0!");
                                        break;
                                    }
                                    case "Turkish": {
                                        GameManagement.UtilityScript.ContextPopup("Mini Klavye Hackerı", "Bunu bir mini klavye üzerinde kullan! Mutlaka dikkat et");
                                        break;
                                    }
                                    case "Simplified Chinese": {
                                        GameManagement.UtilityScript.ContextPopup("键盘破解器", "可在键盘上使用这个装置！用的时候一定要小心");
                                        break;
                                    }
                                    case "Traditional Chinese": {
                                        GameManagement.UtilityScript.ContextPopup("按鍵駭客", "在按鍵上用這個！一定會有反應的");
                                        break;
                                    }
                                    case "Korean": {
                                        GameManagement.UtilityScript.ContextPopup("키패드 해커", "키패드에 사용하세요! 반드시 주의를 기울여야 합니다.");
                                        break;
                                    }
                                    case "Japanese": {
                                        GameManagement.UtilityScript.ContextPopup("キーパットハッカー", "このキーパットを使ってみましょう。よく注意して");
                                        break;
                                    }
                                    case "Italian": {
                                        GameManagement.UtilityScript.ContextPopup("Violazione tastierino", "Usalo su un tastierino! Fai attenzione.");
                                        break;
                                    }
                                    case "German": {
                                        GameManagement.UtilityScript.ContextPopup("Tastaturen-Hacker", "Für Eingabetastaturen! Konzentrier dich und lass dir nichts entgehen.");
                                        break;
                                    }
                                    case "Polish": {
                                        GameManagement.UtilityScript.ContextPopup("Haker klawiatury numerycznej", "Dobierz się nim do klawiatury numerycznej! Skup się.");
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
        }
    }
    private void Start() {
        // Random.Range with ints excludes the upper bound, so this gives 1111 to 9998.
        keyCode = Random.Range(1111, 9999).ToString(); // give the code a value between 1111 and 9999 (randomness isn't perfect, but it works)
        foreach(TextMeshProUGUI number in numbers) { // for each of the displays, make them blank
            number.text = "";
        }
    }
    private void Update() {
        id = InputManager.ActiveDevice;

        // Usage runs every frame, and it checks usable and the interact input itself before doing
        // anything.
        Usage(); // keep updating the usage function to check for input even when its not going to be used
        // Finish has to run only once. Incrementing past 4 stops this check from matching on later
        // frames.
        if(correctButtonsPressed == 4) { // if the player gets 4 correct
            hasBeenPlaced = false;
            Finish(); // call the finish function
            correctButtonsPressed++; // increment so the function is not called again.
        }
        // The countdown only runs between scan phases. Scan resets it to 3.5 at its start, so each
        // lit button gets 3.5 seconds.
        if(hasBeenPlaced == true && isHacking == false) { // if the little box has been placed
            countDown -= Time.deltaTime; // start counting
            // Failure turns hasBeenPlaced off, so this only fires once per placement.
            if(countDown <= 0) { // and the countdown hits 0
                Failure(); // trigger the game over funtion
            }
        }
    }
    /// <summary>
    /// Uses the stored hit. If the hit is not a keypad lock, it is assumed to be a vending machine.
    /// The device always self-destructs after this.
    /// </summary>
    public void Failure() {
        if(hit.transform.GetComponent<keypadScript>()) {
            hit.transform.GetComponent<BoxCollider>().enabled = true;
        } else {
            vendingMachineScript v = hit.transform.GetComponentInParent<vendingMachineScript>();
            v.isBeingHacked = false;
            v.StopScramble();
        }
        // Stops the scan, which may still be lighting buttons or may be waiting to set a new
        // target.
        StopCoroutine(scanRoutine);
        //turn off the inputs on the little device, display FAIL, play the fail sound
        failure.Play();
        hasBeenPlaced = false;
        hackingSound.Stop();
        numbers[0].text = "F";
        numbers[1].text = "A";
        numbers[2].text = "I";
        numbers[3].text = "L";

        //change the color of each of the buttons back
        foreach(MeshRenderer m in buttonMeshRend) {
            m.material = buttonMat;
        }
        StartCoroutine(SelfDestruct()); //begin a selfdestruct countdown
    }
    /// <summary>
    /// The coroutine is stored so Failure and Finish can stop it.
    /// </summary>
    public void BeginHackingSequence() {
        scanRoutine = StartCoroutine(Scan());
    }
    /// <summary>
    /// One round: 35 ticks of 0.1 s is about 3.5 s of scrambling. Then one random button of the 10
    /// lights green and becomes pressable. The buttonMeshRend and buttonCol arrays need at least 10
    /// entries, matched by index.
    /// </summary>
    IEnumerator Scan() {
        /*
          For 3.5 seconds, display random numbers and change the button material on a random button every 0.1 seconds
        */
        countDown = 3.5f;
        // isHacking pauses the countdown in Update while the scramble plays.
        isHacking = true;
        foreach(BoxCollider b in buttonCol) {
            b.enabled = true;
        }
        for(int i = 0; i < 35; i++) {
            foreach(TextMeshProUGUI number in numbers) {
                number.text = Random.Range(0, 10).ToString();
            }
            int button = Random.Range(0, 10);
            buttonMeshRend[button].material = wrongGlowMat;
            tick.Play();
            yield return new WaitForSeconds(0.1f);
            buttonMeshRend[button].material = buttonMat;
        }
        isHacking = false;
        //Set a random value between 1-10 (to get the correct button value), and sets the correct button to green
        int a = Random.Range(0, 10);
        buttonMeshRend[a].material = glowMat;
        //then activate the button on the collider script, this allows them to click that button.
        buttonCol[a].GetComponent<keypadButtonScript>().ActivateButton();
        numbers[0].text = "*";
        numbers[1].text = "*";
        numbers[2].text = "*";
        numbers[3].text = "*";
    }
    /// <summary>
    /// Only resets the materials. The next round has to be started by a call to
    /// BeginHackingSequence.
    /// </summary>
    public void CorrectButton() {
        correctButtonsPressed++; //they clicked the correct button
        foreach(MeshRenderer m in buttonMeshRend) { // make the buttons back to their normal color and a new one can light up.
            m.material = buttonMat;
        }
        success.Play();
    }
    /// <summary>
    /// A lock stays unlocked and keeps the device in place. A vending machine is dispensed from and
    /// the device self-destructs.
    /// </summary>
    private void Finish() {
        StopCoroutine(scanRoutine);
        if(hit.transform.GetComponent<keypadScript>()) {
            hit.transform.GetComponent<keypadScript>().Unlock();
            numbers[0].text = "O";
            numbers[1].text = "P";
            numbers[2].text = "E";
            numbers[3].text = "N";
        } else {
            vendingMachineScript v = hit.transform.GetComponentInParent<vendingMachineScript>();
            v.SelectOverride();
            v.isBeingHacked = false;
            v.StopScramble();
            numbers[0].text = "D";
            numbers[1].text = "S";
            numbers[2].text = "P";
            numbers[3].text = "N";
            StartCoroutine(SelfDestruct());
        }
        hackingSound.Stop();
        success.Play();
    }
    public void NumberInput(int n) {
        userInput += n;
    }
    /// <summary>
    /// The explosion and its sound are unparented before Destroy so they are not destroyed with the
    /// device and can keep playing.
    /// </summary>
    IEnumerator SelfDestruct() {
        yield return new WaitForSeconds(2f); // wait 2 seconds
        explosion.transform.parent = null; // make the explosion a parent object so it doesnt get destroyed with the device
        explosion.Play(); // play the effect
        explosionSound.transform.parent = null; // aswell as the audiosource containing the sound
        explosionSound.Play();
        Destroy(gameObject); // destroy the device
    }
}
