/*
 * Lets an empty soft drink or shake cup snap into a filling slot when it touches the machine, then
 * swaps it for a filled cup after a timed fill. OnCollisionEnter checks the day, endless mode and
 * the on switch, locks the cup in place and starts SodaFill; when blocked it shows a localized
 * popup instead. SodaFill plays particles and sound, waits a time set by upgrade flags read in
 * Start, then spawns cupToSpawn and destroys the empty cup. hasCup keeps a second cup out until
 * OnTriggerExit sees an object tagged "Finished Food Item" leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class drinkMachineScript : MonoBehaviour
{
    /// <summary>
    /// handles everything with the drink machine
    /// what sounds to play, what to spawn
    /// get upgraded sound speed
    /// </summary>
    /// 



    public bool isShakeMachine;
    //is this the soda machine or shake machine
    private bool hasCup;
    //has a cup been placed
    private bool canBeFilled;
    //good to fill again
    private bool cupFilled;
    /// <summary>
    /// Candidate slots; each accepted cup goes to one picked at random, so the array needs at least
    /// one entry or the index throws.
    /// </summary>
    [SerializeField]
    private GameObject[] fillPositions;
    //where to place the cup
    private AudioSource source;
    /// <summary>
    /// Set when a cup is accepted and read again by SodaFill after its wait, so that cup must still
    /// exist when the wait ends.
    /// </summary>
    public GameObject currentCup;
    //what cups are going to be spawned
    [SerializeField]
    private GameObject cupToSpawn;
    /// <summary>
    /// Checked by OnCollisionEnter; outside endless mode the machine rejects cups while this is
    /// false.
    /// </summary>
    public bool isTurnOn;
    /// <summary>
    /// Copied from restaurantUpgradeSystem once in Start and used to pick the soda wait; the shake
    /// branch ignores them.
    /// </summary>
    public bool upgrade1, upgrade2;
    /// <summary>
    /// Cached once in Start, so a change to the current day later in the scene is not seen by this
    /// machine.
    /// </summary>
    private int day;
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();

        // Looked up by exact name; the day and endless-mode check below decides whether it is
        // removed.
        GameObject sign = GameObject.Find("Out of Order Sign Drinks");

        day = progressManager.instance.currentDay;

        // From day 1 on, or in endless mode, the sign goes; on day 0 outside endless mode it
        // stays, matching the out-of-order popup.
        if (day >= 1 || burgerFarmManager.instance.EndlessMode)
        {
            Destroy(sign);
        }

        // The flags are only ever set to true here, never cleared, so a true value already on the
        // component stays true even when the upgrade system reports false.
        if (restaurantUpgradeSystem.instance.hasDrink1)
        {
            upgrade1 = true;
        }

        if (restaurantUpgradeSystem.instance.hasDrink2)
        {
            upgrade2 = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }

    private void OnCollisionEnter(Collision c)
    {
        // && binds tighter than ||, so in endless mode this branch runs whether or not the machine
        // is on or the day is at least 1.
        if (isTurnOn == true && day >= 1 || burgerFarmManager.instance.EndlessMode)
        {
            // While hasCup is true every other cup touching the machine is ignored, including
            // during the fill, until OnTriggerExit clears it.
            if (hasCup == false)
            {
                if (!isShakeMachine)
                {
                    // Matched by exact name, so an instance whose name carries Unity's "(Clone)"
                    // suffix is not accepted.
                    if (c.transform.name == "Empty Soft Drink")
                    {
                        c.transform.gameObject.layer = 31;
                        hasCup = true;
                        c.transform.position = fillPositions[UnityEngine.Random.Range(0, fillPositions.Length)].transform.position;
                        canBeFilled = true;

                        // The cup must carry a Rigidbody; making it kinematic with gravity off
                        // keeps it fixed at the slot instead of falling or being pushed.
                        Rigidbody rb = c.transform.GetComponent<Rigidbody>();
                        rb.useGravity = false;
                        rb.isKinematic = true;

                        c.transform.rotation = Quaternion.identity;
                        currentCup = c.gameObject;
                        // With the tag cleared, this cup leaving the trigger does not match the
                        // check in OnTriggerExit, so it cannot reset hasCup by itself.
                        currentCup.transform.tag = "Untagged";
                        // Both branches start the same coroutine, which picks soda or shake
                        // behaviour from isShakeMachine.
                        StartCoroutine(SodaFill());
                    }
                }
                else if (isShakeMachine)
                {
                    // Same steps as the soda branch, except that the chosen slot transform is kept
                    // in a local first.
                    if (c.transform.name == "Empty Shake")
                    {
                        c.transform.gameObject.layer = 31;
                        hasCup = true;
                        Transform targetPos = fillPositions[UnityEngine.Random.Range(0, fillPositions.Length)].transform;
                        c.transform.position = targetPos.position;
                        canBeFilled = true;

                        Rigidbody rb = c.transform.GetComponent<Rigidbody>();
                        rb.useGravity = false;
                        rb.isKinematic = true;

                        c.transform.rotation = Quaternion.identity;
                        currentCup = c.gameObject;
                        currentCup.transform.tag = "Untagged";
                        StartCoroutine(SodaFill());
                    }
                }
            }
        }
        else
        {
            // Reached only outside endless mode, when the day is below 1 or the machine is off;
            // the day decides which message shows.
            if (day < 1)
            {
                // A language string with no matching case shows no popup at all.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Out of Order", "This machine isn't working yet. Try again tomorrow");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Fuera de servicio", "Esta máquina sigue estropeada; vuelve a intentarlo mañana.");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Hors service", "Cette machine ne fonctionne pas encore. Réessaie demain");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Não funciona", "Esta máquina ainda não está funcionando. Tente amanhã de novo");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Не работает", "Этот аппарат еще не работает. Повторите попытку завтра.");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Bozuk", "Bu makine henüz çalışmıyor. Yarın tekrar dene");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("故障中", "机器不起作用。明天再试试吧。");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("故障", "這部機器無法運作了。明天再試試");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("고장", "아직 작동하지 않습니다. 내일 다시 시도해보세요.");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("故障中", "現在故障中です。また明日試してみてください");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Fuori servizio", "Questa macchina non funziona ancora. Riprova domani.");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Außer Betrieb", "Dieses Gerät funktioniert noch nicht. Versuch es morgen noch einmal.");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Nie działa", "Ta maszyna jeszcze nie działa. Spróbuj ponownie jutro.");
                        break;
                }
            }
            else
            {
                // Day 1 or later here means the only thing blocking the cup is that the machine is
                // switched off.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Appliance Control", "You need to turn the appliances on");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Control de máquinas", "Tienes que encender las máquinas. Hazlo con el botón amarillo que hay junto al reloj.");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Controle de aparelhos", "Você precisa ligar os aparelhos (Appliances)!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Управление приборами", "Нужно включить приборы!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Allumage des appareils", "Tu dois allumer les appareils\u00A0!");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Elektrikli Aletler Kontrolü", "Elektrikli aletleri çalıştırman gerek!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("电器操作", "你需要打开电器设备！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("電器控制", "你需要啟動電器！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("기기 제어", "기기를 켜야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("主電源コントロール", "主電源をオンにする必要があります！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Controllo attrezzature", "Devi accendere le attrezzature!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Geräteschalter (Appliances)", "Du musst die Geräte einschalten!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Sterowanie urządzeniami", "Musisz włączyć urządzenia!");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per accepted cup; the soda path waits according to the upgrades and the shake path
    /// a fixed 4.5 seconds, and both then replace currentCup with a new cupToSpawn instance.
    /// </summary>
    private IEnumerator SodaFill()
    {
        if (!isShakeMachine)
        {
            // The particle prefab is loaded from Resources by path on every fill and spawned 0.25
            // units above the cup.
            Instantiate(Resources.Load<ParticleSystem>("Particles/Soda Fill"), currentCup.transform.position + (Vector3.up * 0.25f), Quaternion.identity);
            source.Play();
            
            // Wait is 4 s with no upgrade, 3 s with only the first, 2.5 s with only the second and
            // 2 s with both; for example upgrade2 alone gives 2.5 s.
            if (!upgrade1 && !upgrade2)
            {
                //no upgrades
                yield return new WaitForSeconds(4);
            }
            else if(upgrade1 && !upgrade2)
            {
                //upgrade 1
                yield return new WaitForSeconds(3);
            }
            else if (!upgrade1 && upgrade2)
            {
                //upgrade 2
                yield return new WaitForSeconds(2.5f);
            }
            else if (upgrade1 && upgrade2)
            {
                //upgrade 1 and 2
                yield return new WaitForSeconds(2);
            }
            // The filled cup appears 0.1 units below the empty cup, with its rotation, before the
            // empty one is destroyed; hasCup stays true afterwards.
            Instantiate(cupToSpawn, currentCup.transform.position + (Vector3.up * -0.1f), currentCup.transform.rotation);
            Destroy(currentCup);
        }
        else
        {
            // The shake particles start 0.1 units above the cup, lower than the soda ones.
            Instantiate(Resources.Load<ParticleSystem>("Particles/Shake Fill"), currentCup.transform.position + (Vector3.up * 0.1f), Quaternion.identity);
            source.Play();
            yield return new WaitForSeconds(4.5f);
            // Unlike the soda path, the filled shake appears at exactly the empty cup's position.
            Instantiate(cupToSpawn, currentCup.transform.position, currentCup.transform.rotation);
            Destroy(currentCup);
        }
    }

    /// <summary>
    /// The only reset of hasCup in this class: any object tagged "Finished Food Item" leaving the
    /// trigger frees the machine, whether or not it was filled here.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Finished Food Item")
        {
            canBeFilled = false;
            hasCup = false;
        }
    }


}
