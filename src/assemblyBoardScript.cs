/*
 * Builds sandwiches on the board from pieces that collide with it, then names the finished result.
 * OnCollisionEnter starts a build with a bottom bun and stacks later toppings and cooked meat
 * above it. Update glides each accepted piece into place. A top bun that lands on a stack holding
 * a patty starts SandwichFinishDelay, which groups every piece under one new object with a single
 * collider and rigidbody. SandwichCheckDebug then runs CheckTypeSandwich to pick the name, sound
 * and effect, and ClearAssemblyBoard resets the shared flags two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(AudioSource))]
public class assemblyBoardScript : MonoBehaviour
{

    /// <summary>
    /// Pieces of the current build in the order they were accepted, bottom bun first; the finished
    /// sandwich's children are taken from this list.
    /// </summary>
    [SerializeField] public List<GameObject> currentOrder = new List<GameObject>();
    [SerializeField] public GameObject assemblyPoint;
    public GameObject currentFoodItem;
    public bool assemblyStarted;
    /// <summary>
    /// Height step for the next piece: the bottom bun sets it to 5 and each later piece adds 1. The
    /// offset is stackIndex/110 units, e.g. 5/110 ≈ 0.045 for the first topping and 6/110 ≈ 0.055
    /// for the next.
    /// </summary>
    public int stackIndex;
    public bool isLerping;
    /// <summary>
    /// lerpTime counts down the current glide; lerpTimeMem keeps the starting 0.6 s so the
    /// countdown can be restored.
    /// </summary>
    float lerpTime, lerpTimeMem;
    Vector3 currentAssemblyPosition;
    /// <summary>
    /// Set by SandwichCheck 0.9 s after a meat of that kind is stacked; while any of them is true,
    /// further meat is refused.
    /// </summary>
    public bool isBurger;
    public bool isChicken;
    public bool isHam;
    AudioSource source;
    [SerializeField] AudioClip[] sounds;

    //Sandwich Components
    public bool lettuce;
    public bool tomato;
    public bool onion;
    public bool cheese;
    public bool pickle;
    public bool patty;
    public bool chicken;
    public bool ham;
    /// <summary>
    /// When true, CheckTypeSandwich only records ingredient flags and returns before naming the
    /// sandwich.
    /// </summary>
    bool skipResult;
    void Start()
    {
        lerpTime = .6f;
        lerpTimeMem = lerpTime;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the piece covers 12 × deltaTime of its remaining distance, about a fifth per
        // frame at 60 fps, so after 0.6 s (about 36 frames) roughly 0.03% of the gap is left.
        if (isLerping)
        {
            lerpTime -= Time.deltaTime;
            currentFoodItem.transform.position = Vector3.Lerp(currentFoodItem.transform.position, currentAssemblyPosition, Time.deltaTime * 12);
            // Rotation is forced upright every frame so the piece lies flat on the stack.
            currentFoodItem.transform.localRotation = Quaternion.identity;
            if (lerpTime <= 0)
            {
                // Restored so the next accepted piece gets a full 0.6 s glide.
                lerpTime = lerpTimeMem;
                isLerping = false;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Set for any colliding object, tagged or not, so it holds whatever touched the board
        // last.
        currentFoodItem = col.transform.gameObject;
        if (col.transform.tag == "Sandwich Topping")
        {
            // A bottom bun starts a build only when none is in progress; a second bottom bun
            // during a build is ignored.
            if (col.transform.name == "BottomBun(Clone)")
            {
                if (!assemblyStarted)
                {
                    // Kinematic and without gravity, the piece stops reacting to physics and can
                    // be moved by Update. Clearing the tag stops it from being accepted again.
                    Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false;
                    currentFoodItem.transform.tag = "Untagged";
                    stackIndex = 0;
                    currentAssemblyPosition = assemblyPoint.transform.position;
                    isLerping = true;
                    assemblyStarted = true;
                    // The bottom bun takes the base position, and the next piece starts 5 steps
                    // above it.
                    stackIndex += 5;
                    currentOrder.Clear();
                    currentOrder.Add(currentFoodItem);
                    // sounds[0] marks the start of a build; sounds[1] to sounds[4] are used for
                    // the finished results.
                    source.clip = sounds[0];
                    source.Play();
                }
            }

            else
            {
                // Other toppings are stacked only during a build; a top bun is handled by the
                // check below.
                if (assemblyStarted)
                {
                    if (col.transform.gameObject.name != "TopBun(Clone)")
                    {
                        Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        rb.useGravity = false;
                        currentFoodItem.transform.tag = "Untagged";
                        currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
                        isLerping = true;
                        stackIndex++;
                        currentOrder.Add(currentFoodItem);
                    }
                }
            }

            // The top bun closes the sandwich only if the stack already holds a burger, chicken or
            // ham patty. The loop stops at the first match; without a match, the top bun is left
            // as it is.
            if (col.transform.name == "TopBun(Clone)")
            {
                if (assemblyStarted)
                {
                    foreach (GameObject go in currentOrder)
                    {
                        if (go.name.Contains("BurgerPatty (Clone)") || go.name.Contains("BurgerPatty"))
                        {
                            Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                            rb.isKinematic = true;
                            rb.useGravity = false;
                            currentFoodItem.transform.tag = "Untagged";
                            currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
                            isLerping = true;
                            stackIndex++;
                            currentOrder.Add(currentFoodItem);
                            StartCoroutine(SandwichFinishDelay(col));
                            break;
                        }

                        else if (go.name.Contains("ChickenPatty (Clone)") || go.name.Contains("ChickenPatty"))
                        {
                            Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                            rb.isKinematic = true;
                            rb.useGravity = false;
                            currentFoodItem.transform.tag = "Untagged";
                            currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
                            isLerping = true;
                            stackIndex++;
                            currentOrder.Add(currentFoodItem);
                            StartCoroutine(SandwichFinishDelay(col));
                            break;
                        }
                        else if (go.name.Contains("HamPatty (Clone)") || go.name.Contains("HamPatty"))
                        {
                            Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                            rb.isKinematic = true;
                            rb.useGravity = false;
                            currentFoodItem.transform.tag = "Untagged";
                            currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
                            isLerping = true;
                            stackIndex++;
                            currentOrder.Add(currentFoodItem);
                            StartCoroutine(SandwichFinishDelay(col));
                            break;
                        }
                    }
                }
            }
        }
        // Meat is stacked only if it is cooked, a build is in progress and no meat kind has been
        // recorded yet.
        if (col.transform.tag == "Meat" && col.transform.GetComponent<cook_BurgerScript>().cooked && !isBurger && !isChicken && !isHam)
        {
            if (assemblyStarted)
            {
                Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.useGravity = false;
                currentFoodItem.transform.tag = "Untagged";
                currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
                isLerping = true;
                stackIndex++;
                currentOrder.Add(currentFoodItem);
                StartCoroutine(SandwichCheck(currentFoodItem));
            }

        }
    }

    /// <summary>
    /// Waits 0.9 s, then sets the flag matching the meat's exact name, with or without the clone
    /// suffix; any other name sets nothing.
    /// </summary>
    IEnumerator SandwichCheck(GameObject col)
    {
        yield return new WaitForSeconds(.9f);
        if (col.transform.name == "BurgerPatty (Clone)" || col.transform.name == "BurgerPatty")
        {
            isBurger = true;
        }

        if (col.transform.name == "ChickenPatty (Clone)" || col.transform.name == "ChickenPatty")
        {
            isChicken = true;
        }

        if (col.transform.name == "HamPatty (Clone)" || col.transform.name == "HamPatty")
        {
            isHam = true;
        }
    }

    IEnumerator SandwichFinishDelay(Collision col)
    {
        yield return new WaitForEndOfFrame();
        // Clearing this first lets a new bottom bun begin a build while this sandwich is still
        // being finished.
        assemblyStarted = false;
        // Empty parent placed at the assembly point; every piece becomes its child.
        GameObject Sandwich = new GameObject("Finshed Sandwich");
        Sandwich.transform.position = assemblyPoint.transform.position;
        Rigidbody rb = col.transform.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        currentFoodItem.transform.tag = "Untagged";
        currentAssemblyPosition = assemblyPoint.transform.position + (Vector3.up * stackIndex / 110);
        isLerping = true;
        stackIndex++;
        currentOrder.Add(currentFoodItem);

        foreach (GameObject components in currentOrder)
        {
            components.transform.parent = Sandwich.transform; //Sets all components as child objects
            Destroy(components.GetComponent<BoxCollider>());
            Destroy(components.GetComponent<Rigidbody>()); //Destroys Rigidbody/Collider
        }
        float width = 0;
        float height = 0;
        float depth = 0;

        BoxCollider boxCol = Sandwich.gameObject.AddComponent<BoxCollider>();
        boxCol.size = Vector3.zero;

        // Destroy on a component takes effect only after the current update loop, so each child's
        // BoxCollider can still be read here. Height is half the sum of the pieces' collider
        // heights, e.g. five pieces of 0.1 give 0.25. Width and depth are fixed at 0.2.
        foreach (GameObject child in currentOrder)
        {
            width = .2f;
            height += child.transform.GetComponent<BoxCollider>().size.y/2;
            depth = .2f;
        }

        boxCol.size = new Vector3(width, height, depth); //Resizes and offsets
        // Moves the box centre up by half its height along the board's up axis, e.g. 0.125 for a
        // height of 0.25, so the box rises from the assembly point instead of being centred on it.
        boxCol.center += transform.up * boxCol.size.y / 2;

        //Reset
        width = 0;
        height = 0;
        depth = 0; 
        // Waits out the remaining glide before the sandwich gets physics, so the last piece
        // settles first; lerpTime is read when the wait begins.
        yield return new WaitForSeconds(lerpTime);
        Sandwich.transform.tag = "Finished Food Item";
        // SandwichCheckDebug and CheckTypeSandwich act on currentFoodItem, so it must point at the
        // sandwich before they run.
        currentFoodItem = Sandwich;
        var finshedRb = Sandwich.gameObject.AddComponent<Rigidbody>();
        finshedRb.isKinematic = false;
        finshedRb.useGravity = true;
        SandwichCheckDebug();

    }
    void SandwichCheckDebug()
    {
        // Runs CheckTypeSandwich once per part of the finished sandwich to gather flags, then once
        // more to name it, and queues a single clear. The parts are read from the sandwich, as a
        // new build may already have cleared currentOrder.
        skipResult = true;
        foreach (Transform part in currentFoodItem.transform)
        {
            CheckTypeSandwich(part.gameObject);
        }
        skipResult = false;
        CheckTypeSandwich(currentFoodItem);
        StartCoroutine(ClearAssemblyBoard());
        
    }

    /// <summary>
    /// Flags add up across calls; the name, sound and effects are applied only on a call made
    /// with skipResult false, after every ingredient has been seen.
    /// </summary>
    void CheckTypeSandwich(GameObject x)
    {
        if (x.name.Contains("Lettuce(Clone)"))
        {
            lettuce = true;
        }

        if (x.name.Contains("Tomato(Clone)"))
        {
            tomato = true;
        }

        if (x.name.Contains("Onion(Clone)"))
        {
            onion = true;
        }
        if (x.name.Contains("Cheese(Clone)"))
        {
            cheese = true;
        }
        if (x.name.Contains("Pickle(Clone)"))
        {
            pickle = true;
        }

        // "BurgerPatty" alone also covers the clone name, because Contains matches any name that
        // holds it.
        if (x.name.Contains("BurgerPatty (Clone)") || x.name.Contains("BurgerPatty"))
        {
            patty = true;
        }

        if (x.name.Contains("HamPatty (Clone)") || x.name.Contains("HamPatty"))
        {
            ham = true;
        }

        if (x.name.Contains("ChickenPatty (Clone)") || x.name.Contains("ChickenPatty"))
        {
            chicken = true;
        }

        if (skipResult)
        {
            return;
        }

        // Each named recipe needs all five toppings plus a meat. The burger patty is tested first,
        // so a sandwich flagged with several meats is named as the deluxe when a patty is among
        // them.
        if (lettuce && tomato && onion && cheese && pickle && patty)
        {
            currentFoodItem.transform.root.name = "Happys Deluxe";
            // Every result moves the sandwich to layer 31 and adds standaloneICrosshairScript.
            currentFoodItem.transform.gameObject.layer = 31;
            source.clip = sounds[1];
            source.Play();
            currentFoodItem.AddComponent<standaloneICrosshairScript>();
            Instantiate(Resources.Load("Particles/Food Completion"), currentFoodItem.transform.position, Quaternion.identity);
            return;
        }

        if (lettuce && tomato && onion && cheese && pickle && chicken)
        {
            currentFoodItem.transform.root.name = "Fantastic Fowl Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;
            source.clip = sounds[2];
            source.Play();
            currentFoodItem.AddComponent<standaloneICrosshairScript>();
            Instantiate(Resources.Load("Particles/Food Completion"), currentFoodItem.transform.position, Quaternion.identity);
            return;
        }

        if (lettuce && tomato && onion && cheese && pickle && ham)
        {
            currentFoodItem.transform.root.name = "Poppin Pork Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;
            source.clip = sounds[3];
            source.Play();
            currentFoodItem.AddComponent<standaloneICrosshairScript>();
            Instantiate(Resources.Load("Particles/Food Completion"), currentFoodItem.transform.position, Quaternion.Euler(0,0,0));
            return;
        }

        else
        {
            // A sandwich missing any topping or meat falls here; it gets its own sound but no
            // completion particles.
            currentFoodItem.transform.root.name = "Weird Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;
            source.clip = sounds[4];
            source.Play();
            currentFoodItem.AddComponent<standaloneICrosshairScript>();
            return;
        }
    }

    /// <summary>
    /// Runs 2 s after a sandwich is named. Meat and ingredient flags are always reset. The order
    /// list and stack height are cleared only if no new build has started in the meantime, because
    /// a new bottom bun has already reset them and begun adding pieces.
    /// </summary>
    IEnumerator ClearAssemblyBoard()
    {
        yield return new WaitForSeconds(2);
        isBurger = false;
        isChicken = false;
        isHam = false;
        if (!assemblyStarted)
        {
            currentOrder.Clear();
            stackIndex = 0;
        }
        lettuce = false;
        tomato = false;
        pickle = false;
        onion = false;
        cheese = false;
        patty = false;
        chicken = false;
        ham = false;
    }



}
