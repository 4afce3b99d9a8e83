/*
 * Drives a pursuer that walks toward the player on a NavMeshAgent and attacks once within 2.5
 * units. When its path is partial or invalid, it faces the player and sets throwing, which the
 * animator turns into a throw if the sight ray from los to the camera sets canBeSeen. Start calls
 * WakeUp, which enables the chase and starts the grumble loop. A diner plate colliding with it
 * ends the encounter if OrderCheck accepts the plate's food; otherwise it shows a localized hint.
 */
using GameManagement;
using KinematicCharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class evilFarmerScript : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;
    private Animator anim;
    public bool alive;
    private GameObject player;

    #region singleton
    /// <summary>
    /// Each Awake overwrites instance, so the last farmer to wake is the one other scripts reach.
    /// </summary>
    public static evilFarmerScript instance;
    private void Awake()
    {
        instance = this;
    }
    #endregion

    /// <summary>
    /// True when the ray from los toward the camera first hits the object named Main Character. It
    /// only changes while alive.
    /// </summary>
    public bool canBeSeen;
    private float distance;
    [HideInInspector] public bool attacking;
    [HideInInspector] public bool throwing;
    private KinematicCharacterMotor motor;
    [SerializeField] GameObject thrownBurgerPosition;
    [SerializeField] AudioSource footstepSource;
    [SerializeField] AudioClip[] footsteps;

    [SerializeField] AudioSource grumblingSource;
    [SerializeField] AudioClip[] grumbles;

    [SerializeField] AudioSource scytheSwipe;
    [SerializeField] GameObject los;
    private GameObject playercam;

    /// <summary>
    /// Inverted at the raycast, so the sight ray hits every layer except these.
    /// </summary>
    [SerializeField] LayerMask layerToIgnore;

    [SerializeField]
    public List<string> properFood;

    /// <summary>
    /// anim must be fetched before WakeUp, which sets a trigger on it. The player and camera are
    /// found by object name.
    /// </summary>
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animator>();
        player = GameObject.Find("Main Character");
        playercam = GameObject.Find("Camera");
        motor = player.GetComponent<KinematicCharacterMotor>();
        WakeUp();

    }

    public void Footstep()
    {
        footstepSource.clip = footsteps[Random.Range(0, footsteps.Length)];
        footstepSource.Play();
    }
    void Update()
    {
        distance = Vector3.Distance(player.transform.position, transform.position);

        if (alive)
        {
            AnimationHandler();
            // Beyond 2.5 units the farmer keeps re-targeting the player each frame; inside that
            // range he stops and flags attacking.
            if (distance > 2.5f)
            {
                agent.isStopped = false;
                agent.SetDestination(player.transform.position);
                attacking = false;
            }
            else
            {
                agent.isStopped = true;
                attacking = true;
            }
        }
        if (attacking)
        {
            // Uses his own height for the target, so he only turns around the vertical axis.
            transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
        }

        // A partial or invalid path means the player cannot be reached, so he faces the player and
        // flags throwing instead. He only halts for this while canBeSeen is true.
        if (agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathPartial || agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathInvalid)
        {
            if (canBeSeen)
            {
                agent.isStopped = true;
            }
            transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
            throwing = true;
        }
        else
        {
            throwing = false;
        }

        if (alive)
        {
            // The range is unlimited. The target is the camera object, but the hit must be the
            // character's own object.
            if (Physics.Raycast(los.transform.position, playercam.transform.position - los.transform.position, out RaycastHit hitInfo, Mathf.Infinity, ~layerToIgnore.value))
            {
                if (hitInfo.transform.name == "Main Character")
                {
                    canBeSeen = true;
                }
                else
                {
                    canBeSeen = false;
                }
            }
            else
            {
                canBeSeen = false;
            }
        }

    }

    public void ScytheSound()
    {
        scytheSwipe.Play();
    }
    /// <summary>
    /// Reach is 3 units, half a unit beyond the 2.5-unit stop distance, so a player backing off
    /// slightly is still hit. The player is placed 2 units along this object's up, given a
    /// randomized rotation, then pushed by an impulse equal to the unnormalized farmer-to-player
    /// vector; at 2 units away, its magnitude is about 2.
    /// </summary>
    public void DamageQuery()
    {
        if (distance <= 3f)
        {
            playerHudScript.instance.RemoveHealth(1, "normal");
            motor.SetPositionAndRotation(player.transform.position + transform.up * 2f, player.transform.rotation * Random.rotation, true);
            player.GetComponent<Rigidbody>().AddForce(player.transform.position - transform.position, ForceMode.Impulse);
        }
    }
    /// <summary>
    /// Each call starts another grumble coroutine.
    /// </summary>
    public void WakeUp()
    {
        anim.SetTrigger("Alive");
        alive = true;
        StartCoroutine(Grumbling());
    }
    /// <summary>
    /// Aims from the spawn point at the player, tilts the direction down by 0.3 before normalizing,
    /// and applies 2000 as a default-mode force. The spin is a random direction scaled by 15 to 24.
    /// </summary>
    public void ThrowFood()
    {
        GameObject burger = Instantiate(Resources.Load<GameObject>("Throwable Burger"), thrownBurgerPosition.transform.position, Quaternion.identity);
        Rigidbody rb = burger.GetComponent<Rigidbody>();
        rb.AddForce(((player.transform.position - burger.transform.position) + (-Vector3.up * 0.3f)).normalized * 2000f);
        rb.AddTorque(Random.insideUnitSphere * Random.Range(15, 25));
    }
    /// <summary>
    /// A squared speed above 0.1 selects the walk pose. At zero speed, attacking selects attack;
    /// otherwise throw is set when throwing and canBeSeen are both true. Squared speeds between 0
    /// and 0.1 leave every bool as it was, and throw is only cleared by walking or attacking.
    /// </summary>
    private void AnimationHandler()
    {
        if (agent.velocity.sqrMagnitude > 0.1f)
        {
            anim.SetBool("Walk", true);
            anim.SetBool("Throw", false);
            anim.SetBool("Attack", false);
        }
        if (agent.velocity.sqrMagnitude <= 0f)
        {
            if (!attacking)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("Attack", false);
                if (throwing && canBeSeen)
                {
                    anim.SetBool("Throw", true);
                }

            }
            else
            {
                anim.SetBool("Throw", false);
                anim.SetBool("Attack", true);
            }
        }
    }
    /// <summary>
    /// While alive, plays a random grumble every 6 to 11 seconds, since the int range excludes 12.
    /// </summary>
    IEnumerator Grumbling()
    {
        while (true)
        {
            if (alive)
            {
                yield return new WaitForSeconds(Random.Range(6, 12));
                grumblingSource.clip = grumbles[Random.Range(0, grumbles.Length)];
                grumblingSource.Play();
            }
        }
    }

    /// <summary>
    /// Only objects with no parent count. A plate needs a dinerPlateScript and at least one food
    /// item. A correct order spawns an explosion, teleports via retroSimulationManager and destroys
    /// the farmer.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.parent == null)
        {
            dinerPlateScript checkName = other.transform.GetComponent<dinerPlateScript>();
            if (checkName != null)
            {
                print("Diner plate found");
                if (checkName.foodItems.Count > 0)
                {
                    print("More than 0 items");
                    if (dinerOrderTrigger.instance.OrderCheck(properFood, checkName.foodItems))
                    {
                        print("Correct order");
                        Instantiate(Resources.Load<GameObject>("Large Explosion"), transform.position, Quaternion.identity).transform.parent = null;
                        retroSimulationManager.instance.TeleportToEnd();
                        Destroy(gameObject);
                    }
                    else
                    {
                        print("Wrong order");
                        // The hint text is chosen by the language string, and any language not
                        // listed shows no popup.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                UtilityScript.ContextPopup("Wrong Order?", "He seems mad, maybe he needs all 3 sandwiches?");
                                break;
                            case "Spanish":
                                UtilityScript.ContextPopup("Pedido incorrecto", "Parece cabreado... Quizá necesite las tres hamburguesas");
                                break;
                            case "Portuguese":
                                UtilityScript.ContextPopup("Pedido errado?", "Ele parece bem nervoso, talvez precise dos 3 sanduíches?");
                                break;
                            case "Russian":
                                UtilityScript.ContextPopup("Неверный заказ?", "Что-то он зол, может ему нужно все 3 сендвича?");
                                break;
                            case "French":
                                UtilityScript.ContextPopup("Commande erronée", "Il a l'air furieux, peut-être a-t-il besoin des 3 sandwiches");
                                break;
                            case "Turkish":
                                UtilityScript.ContextPopup("Yanlış Sipariş mi?", "Sinirlenmişe benziyor, belki de 3 sandviçin hepsini almalı?");
                                break;
                            case "Simplified Chinese":
                                UtilityScript.ContextPopup("订单弄错了?", "他看起来有些抓狂，或许他要的是全部3份三明治?");
                                break;
                            case "Traditional Chinese":
                                UtilityScript.ContextPopup("搞錯訂單了?", "他看起來氣炸了，或許全部 3 種三明治他都要？");
                                break;
                            case "Korean":
                                UtilityScript.ContextPopup("주문이 잘못됐나요?", "화가 난 것 같아요. 샌드위치 세 개가 모두 필요한 건 아닐까요?");
                                break;
                            case "Japanese":
                                UtilityScript.ContextPopup("注文を間違えた？", "彼は怒っているようです、サンドイッチを３つ与えてみる？");
                                break;
                            case "Italian":
                                UtilityScript.ContextPopup("Ordine sbagliato?", "Sembra infuriato. Forse ha bisogno di tutti e 3 i sandwich?");
                                break;
                            case "German":
                                UtilityScript.ContextPopup("Falsche Bestellung?", "Er wirkt wütend, vielleicht braucht er alle 3 Sandwiches?");
                                break;
                            case "Polish":
                                UtilityScript.ContextPopup("Złe zamówienie?", "Chyba jest wściekły, może chce wszystkie 3 kanapki?");
                                break;
                        }
                    }
                }
                else
                {
                    print("0 items");
                }
            }
            else
            {
                print("No diner plate");
            }
        }
    }
}
