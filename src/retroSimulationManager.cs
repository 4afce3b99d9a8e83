/*
 * Runs the diner level. A five-second loop spawns one customer at a time, GenerateOrder fills the
 * ticket, and ScareSeqControl compares totalCustomersServed with 3, 4 and 5 to unlock scare
 * stages, saving progress under "dinercustomers". The busy flag is shared state: scare stages set
 * it to block spawning, and the junkyard and maze return teleports clear it. Start restores saved
 * progress, and endless mode skips all staging. Music tracks play in parallel, and SwitchSongs
 * chooses which are audible by volume alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class retroSimulationManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts' Start methods can reach the manager. A second manager in the
    /// scene would overwrite it.
    /// </summary>
    public static retroSimulationManager instance;
    /// <summary>
    /// Handle of the running RestaurantSequence, kept so ToggleRestaurant(false) can stop that
    /// loop.
    /// </summary>
    Coroutine restaurantFunction;

    /// <summary>
    /// While true, the spawn loop skips spawning. Scare stages set it, and TeleportToJunkyard(true)
    /// and TeleportPlayerToLabyrinth(true) clear it.
    /// </summary>
    public bool busy;

    [Header("Restaurant Information")]
    public bool isOpen;

    /// <summary>
    /// Set by SpawnCustomer. It blocks both the loop and further SpawnCustomer calls until it is
    /// reset, so this class spawns at most one customer at a time.
    /// </summary>
    public bool hasCustomer;

    /// <summary>
    /// Compared with 3, 4 and 5 in ScareSeqControl. Start seeds it from the saved count.
    /// </summary>
    public int totalCustomersServed;
    /// <summary>
    /// A weight of 1 shows the black-and-white effect fully and 0 removes it. ColorFade lowers it
    /// gradually, while ToggleColor and stage 3 set it directly.
    /// </summary>
    [SerializeField] PostProcessVolume blackandwhite;

    [Header("Customer Information")]
    [SerializeField] public GameObject[] customers;
    [SerializeField] public GameObject[] customerSpawnPoints;
    [SerializeField] public GameObject orderPosition;
    [SerializeField] public GameObject waitPosition;

    [SerializeField] string[] orderableItems;
    [SerializeField] string[] orderableSandwiches;
    /// <summary>
    /// Rebuilt by each GenerateOrder call, in the same order as the ticket lines.
    /// </summary>
    [SerializeField] public List<string> orderedItems;
    [SerializeField] public GameObject dinerTicket;
    [SerializeField] public TextMeshProUGUI ticketText;
    [SerializeField] AudioSource registerSound;

    [SerializeField] AudioSource shiftStartSound;
    [SerializeField] Light flashbulbLight;

    [Header("Music & SFX")]
    [SerializeField] public AudioSource bigBandNormal;
    [SerializeField] AudioSource bigBandLofi;
    [SerializeField] AudioSource scarySong1;
    [SerializeField] AudioSource scarySong2;
    [SerializeField] AudioSource scarySong3;
    [SerializeField] AudioSource flashbulb;
    [SerializeField] AudioSource magmaFloodSFX;

    [Header("Scare Sequences")]
    [SerializeField] GameObject farmer;
    [SerializeField] GameObject seq1;
    public bool sequence1;
    [SerializeField] GameObject seq2;
    public bool sequence2;
    [SerializeField] GameObject mazeTeleportStart;
    [SerializeField] GameObject mazeTeleportEnd;
    [SerializeField] GameObject scaryPP;
    [SerializeField] AudioSource mazeMusic;
    [SerializeField] public GameObject mazeTeleport;

    [SerializeField] GameObject junkyardTeleport;
    [SerializeField] GameObject iceCream;
    [SerializeField] AudioSource weirdSound;
    [SerializeField] GameObject fakeLever;
    [SerializeField] GameObject junkyardTeleportStart;
    [SerializeField] GameObject junkyardTeleportEnd;

    [SerializeField] GameObject farmyardTeleportStart;
    [SerializeField] GameObject farmyardTeleportEnd;
    [SerializeField] AudioSource farmAmbience;

    [Header("Trash")]
    [SerializeField] GameObject[] trashbags;

    /// <summary>
    /// Counts the trash bags shown so far; ScareSeqControl caps it at 3.
    /// </summary>
    public int trashCount;

    [SerializeField] doorScript telephoneDoorScript;
    [SerializeField] public AudioSource telephoneRing;

    /// <summary>
    /// Saved customer count read in Start, used only to decide which stages to replay.
    /// </summary>
    int totalCustomers;
    [Header("misc stuff")]
    [SerializeField] TextMeshProUGUI objectiveText;
    /// <summary>
    /// Read from the EndlessMode preference in Start. When set, Start skips saved progress and
    /// ScareSeqControl does nothing.
    /// </summary>
    public bool endlessMode;
    /// <summary>
    /// The player's character motor, looked up in Start. Every teleport in this class goes through
    /// it.
    /// </summary>
    KinematicCharacterController.KinematicCharacterMotor motor;

    /// <summary>
    /// Only changes volumes, so a track must already be playing to be heard; ColorFade starts four
    /// of them. Values outside 0 to 4 change nothing.
    /// </summary>
    public void SwitchSongs(int song)
    {
        switch (song)
        {
            case 0:
                bigBandNormal.volume = 0.19f;
                bigBandLofi.volume = 0f;
                scarySong1.volume = 0f;
                scarySong2.volume = 0f;
                scarySong3.volume = 0f;
                break;
            case 1:
                bigBandNormal.volume = 0f;
                bigBandLofi.volume = 0.19f;
                scarySong1.volume = 0f;
                scarySong2.volume = 0f;
                scarySong3.volume = 0f;
                break;
            case 2:
                bigBandNormal.volume = 0f;
                bigBandLofi.volume = 0f;
                scarySong1.volume = 0.22f;
                scarySong2.volume = 0f;
                scarySong3.volume = 0f;
                break;
            case 3:
                bigBandNormal.volume = 0f;
                bigBandLofi.volume = 0f;
                scarySong1.volume = 0f;
                scarySong2.volume = 0.2f;
                scarySong3.volume = 0f;
                break;
            // Stage 4 layers two tracks, keeping scarySong2 at 0.2 under scarySong3 at 0.19.
            case 4:
                bigBandNormal.volume = 0f;
                bigBandLofi.volume = 0f;
                scarySong1.volume = 0f;
                scarySong2.volume = 0.2f;
                scarySong3.volume = 0.19f;
                break;
        }
    }

    private void Update()
    {
       
    }

    /// <summary>
    /// Stops the diner music and farm ambience, moves the player to the farmyard end point, and
    /// starts the telephone ring and its door script.
    /// </summary>
    public void TeleportToEnd()
    {
        bigBandLofi.Stop();
        bigBandNormal.Stop();
        scarySong1.Stop();
        farmAmbience.Stop();
        motor.SetPositionAndRotation(farmyardTeleportEnd.transform.position, farmyardTeleportEnd.transform.rotation, true);
        playerHudScript.instance.GlitchNow();
        telephoneDoorScript.enabled = true;
        telephoneRing.Play();
        // A language not listed matches no case and leaves the current objective unchanged. The
        // same holds for every language switch in this class.
        switch (progressManager.instance.language)
        {
            case "English":
                GameManagement.UtilityScript.AssignObjective("ANSWER THE PHONE");
                break;
            case "Spanish":
                GameManagement.UtilityScript.AssignObjective("Contesta al teléfono");
                break;
            case "Portuguese":
                GameManagement.UtilityScript.AssignObjective("Atenda o telefone");
                break;
            case "Russian":
                GameManagement.UtilityScript.AssignObjective("Ответьте на звонок");
                break;
            case "French":
                GameManagement.UtilityScript.AssignObjective("Répondre au téléphone");
                break;
            case "Turkish":
                GameManagement.UtilityScript.AssignObjective("Telefonu cevapla");
                break;
            case "Simplified Chinese":
                GameManagement.UtilityScript.AssignObjective("接电话");
                break;
            case "Traditional Chinese":
                GameManagement.UtilityScript.AssignObjective("接電話");
                break;
            case "Korean":
                GameManagement.UtilityScript.AssignObjective("전화 받기");
                break;
            case "Japanese":
                GameManagement.UtilityScript.AssignObjective("電話に出ろ");
                break;
            case "German":
                GameManagement.UtilityScript.AssignObjective("Geh ans Telefon");
                break;
            case "Italian":
                GameManagement.UtilityScript.AssignObjective("Rispondi al telefono");
                break;
            case "Polish":
                GameManagement.UtilityScript.AssignObjective("Odbierz telefon");
                break;

        }
    }

    
    /// <summary>
    /// With false, the player is moved into the junkyard. With true, they return to the diner: the
    /// entry is hidden, the ice cream is shown, spawning resumes and normal music restarts.
    /// </summary>
    public void TeleportToJunkyard(bool toDiner)
    {
        if (!toDiner)
        {
            motor.SetPositionAndRotation(junkyardTeleportStart.transform.position, junkyardTeleportStart.transform.rotation, true);
            playerHudScript.instance.GlitchNow();
        }
        else
        {
            motor.SetPositionAndRotation(junkyardTeleportEnd.transform.position, junkyardTeleportEnd.transform.rotation, true);
            playerHudScript.instance.GlitchNow();
            junkyardTeleport.SetActive(false);
            iceCream.SetActive(true);
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("CONTINUE WORKING");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Sigue trabajando");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Continue trabalhando");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Продолжите работать");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Continuer à travailler");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Çalışmaya Devam Et");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("继续工作");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("繼續工作");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("계속 일하기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("仕事を続ける");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Setze deine Arbeit fort");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Continua a lavorare");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Pracuj dalej");
                    break;
            }
            // Clearing busy lets RestaurantSequence spawn a customer on its next five-second tick.
            busy = false;
            magmaFloodSFX.Stop();
            bigBandNormal.Play();
        }
    }

    /// <summary>
    /// Runs before any Start, so instance is ready for customers and other objects that read it in
    /// their Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }


    void Start()
    {
        dinerTicket.SetActive(false);
        // Found by name, so the player object must be called "Main Character" and carry the motor
        // for the teleports to work.
        motor = GameObject.Find("Main Character").GetComponent<KinematicCharacterController.KinematicCharacterMotor>();
        objectiveText.color = Color.red;
        // Story mode shows the opening objective. The preference is read again below to set
        // endlessMode.
        if(FileBasedPrefs.GetInt("EndlessMode", 0) != 1)
        {
           
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("FIND A WAY OUT");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Busca una salida");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Encontre uma saída");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Найдите выход");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Trouver le moyen de sortir");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Çıkış yolu bul");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("找寻出路");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("設法逃脫");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("나가는 길 찾기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("出口を探そう");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Finde einen Weg nach draußen");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Trova una via d'uscita");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Znajdź drogę ucieczki");
                    break;
            }
        }
        if (FileBasedPrefs.GetInt("EndlessMode", 0) == 1)
        {
            endlessMode = true;
        }
        // A saved farmer stage sends the player straight to the farmyard with the layered scary
        // music, whatever the saved customer count is.
        if(!endlessMode && FileBasedPrefs.GetInt("DefeatFarmer",0) == 1)
        {
            motor.SetPositionAndRotation(farmyardTeleportStart.transform.position, farmyardTeleportStart.transform.rotation, true);
            SwitchSongs(4);
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("FEED HIM");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Dale de comer");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Alimente-o");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Покормите его");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Le nourrir");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Onu Besle");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("给他食物");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("餵他");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("음식 먹이기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("餌を与えろ");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Füttere ihn");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Nutrilo");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Nakarm go");
                    break;
            }
            farmAmbience.Play();
            evilFarmerScript.instance.WakeUp();
            scarySong3.Play();
            scarySong3.volume = 0.19f;
        }
        // Endless mode stops here, so no saved stage is replayed.
        if(endlessMode)
        {
            return;
        }
        // After ScareSeqControl has run, the saved value is 3, 4 or 5. With 4 saved, one
        // ScareSeqControl call runs stage 1 (saving 3) and then stage 2 (saving 4), which leaves
        // 4.
        totalCustomers = FileBasedPrefs.GetInt("dinercustomers", 0);
        print(totalCustomers + " total customers");
        // At 3 or 4, the shift is restarted through the lever and every trash bag is shown at
        // once.
        if (totalCustomers >= 3 && totalCustomers < 5)
        {
            totalCustomersServed = totalCustomers;
            ScareSeqControl();
            // Calls the lever's Interact directly, the same entry point a player pull uses.
            simStartLeverScript.instance.Interact();
            foreach (GameObject g in trashbags)
            {
                g.SetActive(true);
            }
        }
        else if (totalCustomers >= 5)
        {
            // At 5 or more, the lever and trash steps are skipped and ScareSeqControl runs all
            // three stages, ending in the farmyard.
            totalCustomersServed = totalCustomers;
            ScareSeqControl();
        }
    }

    public void TakePicture()
    {
        StartCoroutine(Image());
    }

    /// <summary>
    /// False moves the player into the maze under the scary post-processing. True brings them back,
    /// turns that effect off and clears busy so customers can spawn again.
    /// </summary>
    public void TeleportPlayerToLabyrinth(bool toDiner)
    {
        if(!toDiner)
        {
            playerHudScript.instance.GlitchNow();
            motor.SetPositionAndRotation(mazeTeleportStart.transform.position, mazeTeleportStart.transform.rotation, true);
            scaryPP.SetActive(true);
        }
        else
        {
            playerHudScript.instance.GlitchNow();
            motor.SetPositionAndRotation(mazeTeleportEnd.transform.position, mazeTeleportEnd.transform.rotation, true);
            scaryPP.SetActive(false);
            instance.busy = false;
        }
        
    }

    /// <summary>
    /// The flash sound starts first. The light turns on 0.48 seconds later and off again after 0.1
    /// seconds, so the flash ends about 0.58 seconds after the call.
    /// </summary>
    IEnumerator Image()
    {
        flashbulb.Play();
        yield return new WaitForSeconds(0.48f);
        flashbulbLight.enabled = true;
        yield return new WaitForSeconds(0.1f);
        flashbulbLight.enabled = false;
    }

    /// <summary>
    /// Checks every five seconds until ToggleRestaurant(false) stops it. A spawn needs both no
    /// customer and not busy, so the first one comes five seconds after the start at the earliest.
    /// </summary>
    IEnumerator RestaurantSequence()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);

            if (!hasCustomer)
            {
                if (!busy)
                {
                    SpawnCustomer();
                }
            }
        }
    }

    /// <summary>
    /// True starts a new loop and stores its handle. False stops the loop started by the most
    /// recent true call, so false expects a prior true.
    /// </summary>
    public void ToggleRestaurant(bool state)
    {
        if (state == true)
        {
            restaurantFunction = StartCoroutine(RestaurantSequence());
        }

        if (state == false)
        {
            StopCoroutine(restaurantFunction);
        }
    }

    public void SpawnCustomer()
    {
        if(!hasCustomer)
        {
            hasCustomer = true;
            // Integer Random.Range excludes its upper bound, so any spawn point index from 0 to
            // Length minus 1 can be picked. The customer prefab is loaded from Resources under AI.
            Instantiate(Resources.Load<GameObject>("AI/50s Customer"), customerSpawnPoints[UnityEngine.Random.Range(0, customerSpawnPoints.Length)].transform.position, Quaternion.identity);
        }
    }

    public void StartShift()
    {
        shiftStartSound.Play();
        StartCoroutine(ColorFade());
    }

    /// <summary>
    /// All four diner tracks start together so that SwitchSongs can later swap between them by
    /// volume alone.
    /// </summary>
    IEnumerator ColorFade()
    {
        bigBandNormal.Play();
        bigBandLofi.Play();

        scarySong1.Play();
        scarySong2.Play();

        // Each step of 0.01 seconds (at least one frame) lowers the effect weight by 0.002 and
        // raises the normal music pitch by 0.001. From weight 1 this takes 500 steps, and from
        // pitch 0.8 it takes 200. The loop ends when the slower of the two is done.
        do
        {
            yield return new WaitForSeconds(0.01f);

            if (blackandwhite.weight > 0)
            {
                blackandwhite.weight -= 0.002f;
            }

            if (bigBandNormal.pitch < 1)
            {
                bigBandNormal.pitch += 0.001f;
            }

            
        }
        while (blackandwhite.weight > 0 || bigBandNormal.pitch < 1);
    }

    public void ToggleColor(bool status)
    {
        if(status == true)
        {
            blackandwhite.weight = 1;
        }
        else
        {
            blackandwhite.weight = 0;
        }
    }

    /// <summary>
    /// Builds a ticket of one to three lines: an optional sandwich first, then one or two items.
    /// For example, a sandwich roll of 1 and an item roll of 2 give three lines. Items are drawn
    /// with replacement, so repeats can appear.
    /// </summary>
    public void GenerateOrder()
    {
        dinerTicket.SetActive(true);
            // The list and the ticket text are both reset first, so the two match line for line.
            orderedItems.Clear();

        int itemLength = Random.Range(1, 3);
        int sandwichLength = Random.Range(0, 2);

        ticketText.text = "";

        if (sandwichLength == 1)
        {
            string addedSandwich = orderableSandwiches[Random.Range(0, orderableSandwiches.Length)];
            orderedItems.Add(addedSandwich);
            ticketText.text += "• " + addedSandwich + "\n";
        }

        for (int i = 0; i < itemLength; i++)
        {
            string addedItem = orderableItems[Random.Range(0, orderableItems.Length)];
            orderedItems.Add(addedItem);
            ticketText.text += "• " + addedItem + "\n";
        }

        // Money particles appear at the ticket, and the register sound plays for every order.
        Instantiate(Resources.Load<GameObject>("Particles/Super Dollars"), ticketText.transform.position, Quaternion.identity);
        registerSound.Play();
    }

    /// <summary>
    /// Each call adds a trash bag (up to three), then runs in order every stage whose threshold is
    /// met and that is not yet done: stage 1 at 3 served, stage 2 at 4 and stage 3 at 5.
    /// </summary>
    public void ScareSeqControl()
    {
        // In endless mode, no trash is added and no stage runs.
        if(endlessMode)
        {
            return;
        }
        // Over three calls, trashCount goes 1, 2, 3 and activates the bag at index trashCount - 1,
        // so the first three bags appear one per call. With no bags, the loop body never runs.
        if (trashCount < 3)
        {
            trashCount += 1;

            for (int i = 0; i < trashbags.Length; i++)
            {
                trashbags[trashCount - 1].SetActive(true);
            }
        }

        // Guarded by sequence1, so it runs once per load. Saving 3 makes a reload replay it.
        if (totalCustomersServed >= 3 && !sequence1)
        {
            playerHudScript.instance.GlitchNow();
            sequence1 = true;
            seq1.SetActive(true);
            // Lowers the pitch by 0.2, for example from 1 to 0.8. Stage 2 lowers it a further
            // 0.02.
            bigBandNormal.pitch -= 0.2f;
            string lang = progressManager.instance.language;
            FileBasedPrefs.SetInt("dinercustomers", 3);
            switch (lang)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("TAKE OUT THE TRASH");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Saca la basura");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Leve o lixo");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Вынесите мусор");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Sortir les poubelles");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Çöpü çıkart");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("倒垃圾");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("倒垃圾");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("쓰레기 내다 버리기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("ゴミを捨てよう");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Bring den Müll raus");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Porta fuori la spazzatura");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Wynieś śmieci");
                    break;
            }
           // Blocks customer spawns while the trash task is active.
           busy = true;
            // Bags are retagged only here, so bags shown before stage 1 keep their old tag until
            // it runs.
            foreach (GameObject g in trashbags)
            {
                g.transform.tag = "Equippable";
            }


            SwitchSongs(1);
        }
        // Stage 2 saves 4, pauses both diner tracks, hides the ice cream and opens the junkyard
        // entry. TeleportToJunkyard(true) later reverses the entry, the ice cream and busy.
        if(totalCustomersServed >= 4 && !sequence2)
        {
            FileBasedPrefs.SetInt("dinercustomers", 4);
            playerHudScript.instance.GlitchNow();
            sequence2 = true;
            seq2.SetActive(true);
            bigBandNormal.pitch -= 0.02f;
            bigBandNormal.Pause();
            bigBandLofi.Pause();

            junkyardTeleport.SetActive(true);
            string lang = progressManager.instance.language;
            switch (lang)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("INVESTIGATE THE NOISE");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Investiga el sonido");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Investigue o barulho");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Исследуйте источник шума");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Identifier la source du bruit");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Gürültüyü araştır");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("调查噪音");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("調查噪音來源");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("소리가 나는 곳 조사하기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("音を調べろ");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Geh dem Lärm nach");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Indaga sul rumore");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Sprawdź źródło hałasu");
                    break;
            }
           iceCream.SetActive(false);
            weirdSound.Play();
            SwitchSongs(1);
            fakeLever.SetActive(true);
            busy = true;
        }
        // Stage 3 has no done flag, so every call with 5 or more served repeats it, including the
        // teleport.
        if(totalCustomersServed >= 5)
        {
            FileBasedPrefs.SetInt("dinercustomers", 5);
            playerHudScript.instance.GlitchNow();
            // Saved so that Start takes the farmer path directly on the next load.
            FileBasedPrefs.SetInt("DefeatFarmer", 1);
            busy = true;
            motor.SetPositionAndRotation(farmyardTeleportStart.transform.position, farmyardTeleportStart.transform.rotation, true);

            // Snaps the scene back to full black and white.
            blackandwhite.weight = 1;
            SwitchSongs(4);

            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.AssignObjective("FEED HIM");
                    break;
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Dale de comer");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Alimente-o");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Покормите его");
                    break;
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Le nourrir");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Onu Besle");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("给他食物");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("餵他");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("음식 먹이기");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("餌を与えろ");
                    break;
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Füttere ihn");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Nutrilo");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Nakarm go");
                    break;
            }
            farmAmbience.Play();
            evilFarmerScript.instance.WakeUp();
            // Guarded so that a repeat call does not restart a track that is already playing from
            // its beginning.
            if (!scarySong3.isPlaying)
            {
                scarySong3.Play();
            }
        }
    }
}
