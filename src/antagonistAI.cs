/*
 * Drives a roaming antagonist as a state machine: the value in behavior picks each frame's work in
 * Update. It can stand still, turn toward the player while unseen, hop between teleport markers
 * near the player, chase over the NavMesh, lie powered down, or drag a captured player toward an
 * exit. A coroutine started in Start reads the player's health once a second and switches between
 * the statue, teleport and chase states. Touching the player while chasing starts a capture, and
 * KidnapMode counts spacebar presses until the player breaks free, which leads to a timed
 * powerdown and then back to chasing. Renderer visibility callbacks set canBeSeen, which gates
 * head tracking, teleporting and chase movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using GameManagement;
using KinematicCharacterController;
using Aura2API;

public class antagonistAI : MonoBehaviour
{
    /// <summary>
    /// Only statue, peek, teleport, slasher, powerdown and kidnap have a case in Update; the other
    /// values get no per-state work, though the animation update, the transform check and
    /// KidnapMode still run for them.
    /// </summary>
    public enum States { statue, peek, teleport, slasher, test, thinking, vanish, flee, powerdown, kidnap}


    [Header("Script References")]
    [SerializeField]GameObject head;
    /// <summary>
    /// Looked up by the name "Main Character" in Start, so an object with that name must exist when
    /// the scene starts.
    /// </summary>
    GameObject player;
    /// <summary>
    /// A child named "Camera" of the player's parent; it is switched off while captureCamera shows
    /// the capture and switched back on at escape.
    /// </summary>
    GameObject playerCamera;
    [SerializeField]GameObject captureCamera;
    /// <summary>
    /// Rebuilt from colliders tagged "Teleport" around the player each time a scan runs; it is
    /// cleared first so markers from an earlier scan are not reused.
    /// </summary>
    [HideInInspector] [SerializeField] public List<GameObject> teleportPositions;
    [SerializeField]GameObject[] hidingPositions;
    [SerializeField]AudioClip[] tpSounds;
    [SerializeField]AudioClip[] angryMoo;
    [SerializeField]AudioClip[] powerDownSounds;
    [SerializeField]AudioSource escapeSound;
    [SerializeField]AudioSource gasp;
    [SerializeField]GameObject exitWaypoint;
    [SerializeField] AuraCamera aura;

    /// <summary>
    /// cantGetTimer counts down while no complete path to the player exists; cantGetTimerMem holds
    /// its 2-second reset value.
    /// </summary>
    bool cantGetPlayer;
    float cantGetTimer;
    float cantGetTimerMem;
    AudioSource staticSound;
    Quaternion headRot;
    /// <summary>
    /// tpTimer counts down to the next marker scan; tpTimerMem holds the value it is refilled with.
    /// </summary>
    float tpTimer;
    float tpTimerMem;
    /// <summary>
    /// Length in seconds of the powerdown state, refilled from freezeWaitMem each time powerdown
    /// ends.
    /// </summary>
    float freezeWait;
    float freezeWaitMem;
    float staringTimer;
    float staringTimerMem;
    float angryMooTimer;

    NavMeshAgent agent;



    /// <summary>
    /// True for the whole powerdown state; AnimationHelper reads it to hold the evil statue pose.
    /// </summary>
    public bool powerDown;


    Animator anim;
    int dice;
    [SerializeField] GameObject glitch;


    /// <summary>
    /// kidnap is true while the player is captured. kidnapButton is the escape meter and
    /// kidnapModifier its decay rate per second.
    /// </summary>
    public bool kidnap;
    public float kidnapModifier;
    public float kidnapButton;


    [Header("Debug Information")]
    public bool canBeSeen;
    /// <summary>
    /// Set true by each scan and cleared after a jump, so a scan allows at most one jump.
    /// </summary>
    public bool canTeleport;
    public float distance;
    GameObject[] lightSwitches;
    Vector3 freezePos;
    [SerializeField] AudioSource dragSong;
    [SerializeField] AudioSource chaseSong;
    [SerializeField] AudioClip[] chaseClips;
    [SerializeField] AudioSource angryMooSource;
    [SerializeField] AudioSource transformationSound;
    [SerializeField] AudioSource demonicNoises;
    [SerializeField] AudioClip[] eatingNoises;
    [SerializeField] AudioSource eatingSource;
    /// <summary>
    /// Makes the close-range growl play once per approach; it is cleared when powerdown ends.
    /// </summary>
    bool hasPounced;

    /// <summary>
    /// canTransform asks Update to start the transformation; hasTransformed becomes true only once
    /// its 4-second wait is over.
    /// </summary>
    public bool canTransform;
    public bool hasTransformed;
    public States behavior;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Main Character");
        headRot = head.transform.rotation;
        tpTimer = 25f;
        tpTimerMem = tpTimer;
        staticSound = GetComponent<AudioSource>();
        lightSwitches = GameObject.FindGameObjectsWithTag("Light Switch");
        agent = GetComponentInParent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // Depends on player from the line above, so the two lookups must stay in this order.
        playerCamera = player.transform.parent.Find("Camera").gameObject;
        cantGetTimer = 2f;
        cantGetTimerMem = cantGetTimer;
        freezeWait = 10f;
        freezeWaitMem = freezeWait;
        staringTimer = 10f;
        staringTimerMem = staringTimer;
        freezePos = hidingPositions[Random.Range(0, hidingPositions.Length)].transform.position;

        kidnapModifier = 4;
        // Overrides the 25 set above after tpTimerMem has copied it, so the first scan comes after
        // 10 seconds and each later one after 25.
        tpTimer = 10;

        angryMooTimer = 5;
        // Starts the once-a-second health poll that drives most state changes.
        StartCoroutine(PlayerHealthCheck());
    }

    // Update is called once per frame
    void Update()
    {
        // Computed before the switch so CheckVision and the chase branch use this frame's
        // distance.
        distance = Vector3.Distance(this.transform.position, player.transform.position);
        AnimationHelper();
        switch (behavior)
        {
            case States.statue:
                // The return leaves Update early, so in statue the transform check and KidnapMode
                // do not run.
                agent.enabled = false;
                return;
            case States.peek:
                agent.enabled = false;
                CheckVision();
                break;
            case States.teleport:
                agent.enabled = false;
                if (chaseSong.isPlaying) { chaseSong.Stop(); }
                CheckVision();
                TeleportTimer();
                break;
            case States.slasher:
                agent.enabled = true;
                agent.isStopped = false;
                canTransform = true;
                TeleportTimer();
                CheckVision();
                // The path is only used to test reachability; the agent gets a destination only
                // when the path is complete.
                NavMeshPath path = new NavMeshPath();
                agent.CalculatePath(player.transform.position, path);
                // Picks a random chase clip whenever the previous one has stopped, and keeps the
                // music going for as long as the chase state lasts.
                if (!chaseSong.isPlaying) { chaseSong.clip = chaseClips[UnityEngine.Random.Range(0, chaseClips.Length)]; chaseSong.Play(); }
                // Until the transformation finishes, the chase state only turns, plays music and
                // may teleport; it does not move.
                if (hasTransformed)
                {
                    // Beyond 3 units the agent walks at 6.2 while unseen and stops while any
                    // camera sees it.
                    if (distance > 3)
                    {
                        agent.speed = 6.2f; ;
                        if (!canBeSeen)
                        {
                            //Check if there's a path
                            if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                            {
                                //It can't find the player, wait a bit
                                cantGetTimer -= Time.deltaTime;
                                if (cantGetTimer <= 0)
                                {
                                    cantGetTimer = cantGetTimerMem;
                                }
                            }
                            else if (path.status == NavMeshPathStatus.PathComplete)
                            {
                                agent.SetDestination(player.transform.position);
                                cantGetTimer = cantGetTimerMem;
                            }
                        }
                        else
                        {
                            agent.isStopped = true;
                        }
                    }
                    else
                    {
                        // Within 3 units canBeSeen is not checked, so the final charge at 8.5 goes
                        // on even while the player is looking.
                        if (path.status == NavMeshPathStatus.PathComplete)
                        {
                            agent.speed = 8.5f;
                            agent.SetDestination(player.transform.position);
                            cantGetTimer = cantGetTimerMem;
                            // For example, an approach that closes from 4 units to 2 growls once
                            // at 2, and does not growl again until a powerdown clears hasPounced.
                            if (!hasPounced)
                            {
                                hasPounced = true;
                                angryMooSource.spatialBlend = 0.5f;
                                angryMooSource.clip = angryMoo[Random.Range(0, angryMoo.Length)];
                                angryMooSource.Play();
                            }
                        }

                    }
                }
                break;
            // After 10 seconds with the agent off, the antagonist re-enables it, plays
            // powerDownSounds[1] and returns to chasing, so that array needs at least two clips.
            case States.powerdown:
                agent.enabled = false;
                powerDown = true;
                freezeWait -= Time.deltaTime;
                if (freezeWait <= 0)
                {
                    agent.enabled = true;
                    freezeWait = freezeWaitMem;
                    powerDown = false;
                    AudioSource.PlayClipAtPoint(powerDownSounds[1], angryMooSource.transform.position, 0.6f);
                    hasPounced = false;
                    angryMooSource.spatialBlend = 1f;
                    behavior = States.slasher;
                }
                break;
            // The player is paused at this point, so the agent drags the capture toward
            // exitWaypoint at speed 2 until KidnapMode registers an escape.
            case States.kidnap:
                agent.speed = 2;
                agent.SetDestination(exitWaypoint.transform.position);
                
                if (!dragSong.isPlaying) { dragSong.Play(); }
                break;
        }
        // The chase state sets canTransform every frame. Once hasTransformed is true, EvilHappy
        // does nothing.
        if (canTransform) { StartCoroutine(EvilHappy()); }
        KidnapMode();
    }

    /// <summary>
    /// Clears canTransform, starts the transformation sounds and animation, and marks
    /// hasTransformed only after the 4-second wait, which holds the chase still until then.
    /// </summary>
    IEnumerator EvilHappy()
    {
        if (!hasTransformed)
        {
            canTransform = false;
            if (!transformationSound.isPlaying) { transformationSound.Play(); }
            if (!demonicNoises.isPlaying) { demonicNoises.Play(); }
            anim.SetBool("Transform", true);
            anim.SetBool("Statue", false);
            anim.SetBool("Walk", false);
            anim.SetBool("Powerdown", false);
            anim.SetBool("EvilStatue", false);
            yield return new WaitForSeconds(4f);
            hasTransformed = true;
        }

    }

    private void LateUpdate()
    {
        switch (behavior)
        {
        }
    }
    /// <summary>
    /// First counts down and rebuilds the marker list when the timer runs out. Then, while a jump
    /// is allowed and the antagonist is unseen, it moves to the first usable marker.
    /// </summary>
    void TeleportTimer()
    {
        tpTimer -= Time.deltaTime;
        if (tpTimer <= 0)
        {
            tpTimer = tpTimerMem;
            teleportPositions.Clear();
            // The 15-unit sphere is centred on the player, so the antagonist always lands near the
            // player and never near its own position.
            Collider[] hitColliders = Physics.OverlapSphere(player.transform.position, 15);
            canTeleport = true;
            // If nothing at all overlaps, the method returns with an empty list and canTeleport
            // left true, and the next scan refills it.
            if (hitColliders.Length != 0)
            {
                foreach (Collider col in hitColliders)
                {
                    if (col.transform.tag == "Teleport")
                    {
                        teleportPositions.Add(col.transform.gameObject);
                    }
                }
            }
            else { return; }
        }
        // A scan can happen while the antagonist is visible; the jump then waits for any later
        // frame in which it is unseen, as long as canTeleport is still true.
        if (canTeleport && !canBeSeen && teleportPositions.Count > 0)
        {

            // The loop starts at a random marker and takes the first usable one from there, so the
            // destination is a random usable marker.
            int start = Random.Range(0, teleportPositions.Count);
            for (int i = 0; i < teleportPositions.Count; i++)
            {
                // Wraps around the list: with 4 markers and start 2, it checks indices 2, 3, 0, 1.
                GameObject marker = teleportPositions[(start + i) % teleportPositions.Count];
                ITeleportable component = marker.GetComponent<ITeleportable>();
                if (component != null)
                {
                    if (component.usable)
                    {
                        // Moves to the marker's parent, not the marker itself, so each marker
                        // needs a parent object.
                        this.transform.position = marker.transform.parent.transform.position;
                        // Uses the antagonist's own height so it turns only about the vertical
                        // axis.
                        this.transform.LookAt(new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z));
                        canTeleport = false;
                        StartCoroutine(Glitch());
                        return;

                    }
                }
            }

        }
    }


    /// <summary>
    /// Runs in peek, teleport and chase. Turns the head and body toward the player and fades in
    /// static only while the antagonist is unseen and at least 5 units away.
    /// </summary>
    void CheckVision()
    {
        if (!canBeSeen && distance >= 5)
        {
            Quaternion targetRotation = Quaternion.LookRotation(player.transform.position - head.transform.position);
            // Moves a share of the remaining angle each frame, set by Time.deltaTime * 2, so the
            // head eases in and does not snap.
            head.transform.rotation = Quaternion.Slerp(head.transform.rotation, targetRotation, Time.deltaTime * 2);
            if (!staticSound.isPlaying)
            {
                staticSound.Play();
            }
            // Rises 0.005 per frame. From silence, reaching 0.25 takes 50 frames; fading back at
            // 0.01 per frame takes 25.
            if (staticSound.volume < 0.25f)
            {
                staticSound.volume += 0.005f;
            }
            Vector3 targetPostition = new Vector3(player.transform.position.x,
                                        this.transform.position.y,
                                        player.transform.position.z);

            this.transform.LookAt(targetPostition);
        }
        else
        {
            // Eases the head back to its parent's rotation while watched or close.
            head.transform.rotation = Quaternion.Slerp(head.transform.rotation, head.transform.parent.rotation, Time.deltaTime * 2);
            if (staticSound.volume > 0)
            {
                staticSound.volume -= 0.01f;
            }
        }
    }
    /// <summary>
    /// Unity calls this when the renderer becomes visible to any camera.
    /// </summary>
    void OnBecameVisible()
    {
        canBeSeen = true;
    }

    void OnBecameInvisible()
    {
        canBeSeen = false;
    }

    /// <summary>
    /// Sets animator bools by priority: capture first, then powerdown, then moving versus standing.
    /// Before the transformation the standing pose is the plain statue; after it, the evil statue.
    /// </summary>
    void AnimationHelper()
    {
        if (!kidnap)
        {
            if (!powerDown)
            {
               

                // The agent's velocity decides between walking and standing, so this works the
                // same when the agent is disabled and reports no velocity.
                if (agent.velocity.sqrMagnitude > 0)
                {
                    anim.SetBool("Transform", false);
                    anim.SetBool("Walk", true);
                    anim.SetBool("Statue", false);
                    anim.SetBool("EvilStatue", false);
                    anim.SetBool("Kidnap", false);
                }
                if (agent.velocity.sqrMagnitude == 0)
                {
                    if (!hasTransformed) { anim.SetBool("Statue", true); }
                    else { anim.SetBool("EvilStatue", true); }
                    anim.SetBool("Transform", false);
                    anim.SetBool("Walk", false);
                    anim.SetBool("Kidnap", false);
                }
            }
            else
            {
                anim.SetBool("Statue", false);
                anim.SetBool("Transform", false);
                anim.SetBool("Walk", false);
                anim.SetBool("EvilStatue", true);
                anim.SetBool("Kidnap", false);
            }
        }
        else
        {
            anim.SetBool("Statue", false);
            anim.SetBool("Transform", false);
            anim.SetBool("Walk", false);
            anim.SetBool("Powerdown", false);
            anim.SetBool("EvilStatue", false);
            anim.SetBool("Kidnap", true);
        }
        
    }

    /// <summary>
    /// Shows the glitch object for one second after each teleport or capture.
    /// </summary>
    IEnumerator Glitch()
    {
        glitch.SetActive(true);
        yield return new WaitForSeconds(1f);
        glitch.SetActive(false);

    }


    /// <summary>
    /// A capture only starts from the chase state and only while no capture is running.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character"&!kidnap&behavior==States.slasher)
        {
            // In build index 4 the capture runs the same way but shows no escape prompt.
            if (SceneManager.GetActiveScene().buildIndex == 4)
            {
                UtilityScript.PausePlayer();
                captureCamera.SetActive(true);
                playerCamera.SetActive(false);
                kidnap = true;
                StartCoroutine(Glitch());
                angryMooSource.spatialBlend = 0.5f;
                angryMooSource.clip = angryMoo[Random.Range(0, angryMoo.Length)];
                angryMooSource.Play();
                eatingSource.clip = eatingNoises[0];
                eatingSource.Play();
                behavior = States.kidnap;
            }
            else
            {
                UtilityScript.PausePlayer();
                captureCamera.SetActive(true);
                playerCamera.SetActive(false);
                kidnap = true;
                StartCoroutine(Glitch());
                angryMooSource.spatialBlend = 0.5f;
                angryMooSource.clip = angryMoo[Random.Range(0, angryMoo.Length)];
                angryMooSource.Play();
                eatingSource.clip = eatingNoises[0];
                eatingSource.Play();
                // The prompt text follows the saved language setting. A language missing from this
                // list shows no prompt, but the capture still goes ahead.
                switch (progressManager.instance.language)
                {
                    case "English":
                        UtilityScript.ContextPopup("Get out of there!", "Mash SPACEBAR to escape!");
                        break;
                    case "Spanish":
                        UtilityScript.ContextPopup("¡Sal corriendo!", "¡Revienta la BARRA ESPACIADORA para huir!");
                        break;
                    case "Portuguese":
                        UtilityScript.ContextPopup("Saia daqui!", "Fique apertando ESPAÇO para escapar!");
                        break;
                    case "Russian":
                        UtilityScript.ContextPopup("Убирайтесь оттуда!", "Нажмите ПРОБЕЛ, чтобы убежать!");
                        break;
                    case "French":
                        UtilityScript.ContextPopup("Fiche le camp d'ici\u00A0!", "Martyrise la BARRE D'ESPACE pour t'enfuir\u00A0!");
                        break;
                    case "Turkish":
                        UtilityScript.ContextPopup("Oradan dışarı çık!", "Kaçmak için BOŞLUK ÇUBUĞUNA rastgele bas!");
                        break;
                    case "Simplified Chinese":
                        UtilityScript.ContextPopup("赶紧出去！!", "反复按空格键逃脱！");
                        break;
                    case "Traditional Chinese":
                        UtilityScript.ContextPopup("離開這裡！", "猛力敲擊空白鍵以逃離！");
                        break;
                    case "Korean":
                        UtilityScript.ContextPopup("벗어나세요!", "스페이스 바를 연타해서 탈출하세요!");
                        break;
                    case "Japanese":
                        UtilityScript.ContextPopup("逃げろ！", "スペースキー連打で脱出");
                        break;
                    case "Italian":
                        UtilityScript.ContextPopup("Vattene da lì!", "Premi la BARRA SPAZIATRICE per scappare!");
                        break;
                    case "German":
                        UtilityScript.ContextPopup("Bloß weg hier!", "Drücke so schnell du kannst die LEERTASTE, um zu entkommen!");
                        break;
                    case "Polish":
                        UtilityScript.ContextPopup("Uciekaj stąd!", "Naparzaj w SPACJĘ, aby wziąć nogi za pas!");
                        break;
                }
                behavior = States.kidnap;
            }
           
        }
    }


    /// <summary>
    /// Called every frame except in statue. Drives the escape meter during a capture and applies
    /// the speed cap once enough escapes have happened.
    /// </summary>
    public void KidnapMode()
    {
        if (kidnap)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Each press adds 1 and the meter drains at kidnapModifier per second. At the
                // starting rate of 4, six presses in one second leave about 2 after that second,
                // so the player must keep up more than 4 presses a second to reach 10.
                kidnapButton += 1;
            }
            if (kidnapButton > 0)
            {
                kidnapButton -= Time.deltaTime * kidnapModifier;
            }
            if (kidnapButton < 0)
            {
                kidnapButton = 0;
            }
            if (kidnapButton >= 10)
            {
                kidnapButton = 0;
                // Each escape raises the drain rate by 1, which makes the next escape harder.
                kidnapModifier += 1;
                kidnap = false;
                playerCamera.SetActive(true);
                captureCamera.SetActive(false);
                UtilityScript.ResumePlayer();
                // Puts the player half a unit along world +x from the antagonist; the true flag
                // makes the motor move the player there at once.
                player.GetComponentInChildren<KinematicCharacterMotor>().SetPosition(this.transform.position + (Vector3.right * 0.5f), true);
                dragSong.Stop();
                gasp.Play();
                escapeSound.Play();
                eatingSource.clip = eatingNoises[0];
                eatingSource.Play();
                // Sends the antagonist into the 10-second powerdown before it can chase again.
                behavior = States.powerdown;
            }
            
        }
        // From 7, reached after three escapes from the starting rate of 4, this runs after the
        // switch in Update and replaces the 6.2, 8.5 or 2 speed set there that frame with 6.
        if (kidnapModifier >= 7)
        {
            agent.speed = 6f;
        }
    }

    /// <summary>
    /// Forces a marker jump right away, with a 55-unit scan around the player, and does not wait
    /// for the antagonist to be unseen. It also restarts the scan countdown.
    /// </summary>
    public void InstantTeleport()
    {

        tpTimer = tpTimerMem;
        teleportPositions.Clear();
        Collider[] hitColliders = Physics.OverlapSphere(player.transform.position, 55);
        canTeleport = true;
        if (hitColliders.Length != 0)
        {
            foreach (Collider col in hitColliders)
            {
                if (col.transform.tag == "Teleport")
                {
                    teleportPositions.Add(col.transform.gameObject);
                }
            }
        }
        else { return; }

        int start = Random.Range(0, teleportPositions.Count);
        for (int i = 0; i < teleportPositions.Count; i++)
        {
            GameObject marker = teleportPositions[(start + i) % teleportPositions.Count];
            ITeleportable component = marker.GetComponent<ITeleportable>();
            if (component != null)
            {
                if (component.usable)
                {
                    this.transform.position = marker.transform.parent.transform.position;
                    this.transform.LookAt(new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z));
                    canTeleport = false;
                    StartCoroutine(Glitch());
                }
            }
        }
    }


    /// <summary>
    /// Undoes the transformation only if it finished. It clears every animator bool and fires the
    /// TransformBack trigger, so the next chase has to transform again.
    /// </summary>
    public void TransformBack()
    {
        if (hasTransformed)
        {
            transformationSound.Play();
            hasTransformed = false;
            canTransform = false;
            anim.SetBool("Statue", false);
            anim.SetBool("Transform", false);
            anim.SetBool("Walk", false);
            anim.SetBool("Powerdown", false);
            anim.SetBool("EvilStatue", false);
            anim.SetBool("Kidnap", false);
            anim.SetTrigger("TransformBack");
        }
    }

    /// <summary>
    /// Health 1 to 2 means chase, 3 to 6 means teleport and 7 or more means statue. Health 0 or
    /// below changes nothing. For example, health 2 gives slasher and turns asset containment on.
    /// </summary>
    IEnumerator PlayerHealthCheck()
    {
        int healthMod;
        while (true)
        {
            yield return new WaitForSeconds(1);
            healthMod = progressManager.instance.health;
            // Polled once a second rather than every frame. Each poll can overwrite behavior,
            // but the chase branch leaves a powerdown or kidnap state set elsewhere alone.
            if (healthMod > 0 && healthMod < 3)
            {
                if (behavior != States.powerdown && behavior != States.kidnap) { behavior = States.slasher; }
                if (!burgerFarmManager.instance.acm)
                {
                    burgerFarmManager.instance.AssetContainment(true);
                }
            }
            // Turns containment off only if it was on, then forces the teleport state and undoes
            // any transformation, which also ends a powerdown or capture state.
            if (healthMod >= 3 && healthMod < 7)
            {
                if (burgerFarmManager.instance.acm)
                {
                    burgerFarmManager.instance.AssetContainment(false);
                }
                behavior = States.teleport;
                TransformBack();
            }
            // Same as the middle band but freezes the antagonist into statue. Per-frame work then
            // stops because of the early return in Update.
            if (healthMod >= 7)
            {
                if (burgerFarmManager.instance.acm)
                {
                    burgerFarmManager.instance.AssetContainment(false);
                }
                behavior = States.statue;
                TransformBack();
            }
        }
        
    }
}
