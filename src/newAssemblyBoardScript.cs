/*
 * Builds sandwiches on a board from physics objects that land on it: a bottom bun starts an
 * assembly, toppings and one cooked patty are stacked above it, and a top bun ends it once a patty
 * is in the stack. Each accepted piece is frozen, untagged, added to currentOrder and eased by
 * Update toward a height that grows with stackIndex. On completion a coroutine parents the stack
 * under a new physics object and names it after the recipe its ingredient flags match. A later
 * coroutine resets those flags. The component needs an AudioSource and at least five clips in
 * sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;
using System.Linq;

[RequireComponent(typeof(AudioSource))]
public class newAssemblyBoardScript : MonoBehaviour
{
    /// <summary>
    /// Pieces of the sandwich being built, bottom bun first; the names in this list decide both
    /// whether the top bun is accepted and which recipe is matched.
    /// </summary>
    [SerializeField] public List<GameObject> currentOrder;
    [SerializeField] public GameObject assemblyPoint;
    public GameObject currentFoodItem;
    /// <summary>
    /// True from an accepted bottom bun until the assembly coroutine runs; chooses whether a
    /// topping collision starts a stack or extends it.
    /// </summary>
    public bool assemblyStarted;
    /// <summary>
    /// Height step for the next piece; each stacking method divides it by its own factor, so with
    /// stackIndex 4 a topping goes 4/100 = 0.04 units above the assembly point.
    /// </summary>
    public int stackIndex;
    public bool isLerping;
    /// <summary>
    /// Seconds left in the current glide; lerpTimeMem keeps the full 0.6 s to restore it.
    /// </summary>
    float lerpTime;
    float lerpTimeMem;
    Vector3 currentAssemblyPosition;

    [Header("Sandwich Check Bools")]
    public bool isBurger;
    public bool isChicken;
    public bool isHam;
    /// <summary>
    /// Ingredient flags filled by CheckIngredients from the stacked pieces' names and read by the
    /// recipe test.
    /// </summary>
    public bool lettuce, tomato, onion, cheese, pickle, patty, chicken, ham;

    AudioSource source;
    [SerializeField] AudioClip[] sounds;

    #region Unity Functions
    private void Start()
    {
        lerpTime = 0.6f;
        lerpTimeMem = lerpTime;
        source = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if(isLerping)
        {
            lerpTime -= Time.deltaTime;
            // Closes a fraction deltaTime*12 of the remaining gap each frame, so at 60 fps about a
            // fifth of the distance is covered per frame and the piece eases in; rotation is
            // forced upright every frame.
            currentFoodItem.transform.position = Vector3.Lerp(currentFoodItem.transform.position, currentAssemblyPosition, Time.deltaTime * 12);
            currentFoodItem.transform.localRotation = Quaternion.identity;

            // The glide stops after a fixed 0.6 s whether or not the piece has arrived; a piece
            // accepted during a glide does not restart this countdown, so it only gets the time
            // that is left.
            if(lerpTime <= 0)
            {
                lerpTime = lerpTimeMem;
                isLerping = false;
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // Set before any tag check, so whatever touched the board last is what Update moves while
        // isLerping is true.
        currentFoodItem = col.transform.gameObject;

        if(col.transform.tag == "Sandwich Topping")
        {
            if (!assemblyStarted)
            {
                BottomBun(col);
            }
            else
            {
                // Both run for every topping-tagged object: Topping skips buns and TopBun acts
                // only on the top bun, so at most one of them stacks the piece.
                Topping(col);
                TopBun(col);
            }
        }
        // Checked after the topping branch, so a bottom bun that starts an assembly in this same
        // collision also passes through MeatCheck, which only acts on meat-tagged objects.
        if (assemblyStarted)
        {
            MeatCheck(col);
        }
     }
    #endregion
    void MeatCheck(Collision col)
    {
        // Meat is accepted once per sandwich; a meat object whose name is none of the three patty
        // names sets no flag and therefore does not block another.
        if (col.transform.tag == "Meat" && !isBurger && !isChicken && !isHam)
        {
            var chkItem = col.transform.GetComponent<cook_BurgerScript>();
            // Uncooked meat is not stacked; it only produces a hint for the raw, molded or burnt
            // levels, and any other level is ignored silently.
            if (chkItem.cooked)
            {
                chkItem.assembled = true;
                chkItem.rottingTimer += 5000;
                Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.useGravity = false;

                currentFoodItem.transform.tag = "Untagged";
                // Meat uses a divisor of 110, so at stackIndex 5 it sits about 0.045 units above
                // the assembly point.
                currentAssemblyPosition = assemblyPoint.transform.position + Vector3.up * stackIndex / 110;
                isLerping = true;
                stackIndex++;
                currentOrder.Add(currentFoodItem);
                
                // Matching is on the exact spawned name, including the "(Clone)" suffix Unity
                // gives instantiated copies.
                switch(col.transform.gameObject.name)
                {
                    case "BurgerPatty(Clone)":
                        isBurger = true;
                        break;
                    case "ChickenPatty(Clone)":
                        isChicken = true;
                        break;
                    case "HamPatty(Clone)":
                        isHam = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch(chkItem.level)
                {
                    case cook_BurgerScript.CookLevel.raw:
                    {
                        UtilityScript.ContextPopup("Cooking", "People generally DON'T like raw meat");
                        break;
                    }
                    case cook_BurgerScript.CookLevel.molded:
                    {
                        UtilityScript.ContextPopup("Cooking", "You can't serve ROTTEN food to people...");
                        break;
                    }
                    case cook_BurgerScript.CookLevel.burnt:
                    {
                        UtilityScript.ContextPopup("Cooking", "This is burnt to a crisp! Yuck!");
                        break;
                    }
                    default:
                        break;
                }
            }
            
        }
    }
    void TopBun(Collision col)
    {
        // The top bun is only frozen if some stacked piece's name contains a patty name; otherwise
        // it stays a free physics object and the assembly continues.
        if (col.transform.name == "TopBun(Clone)")
        {
            foreach (GameObject g in currentOrder)
            {
                if (g.name.Contains("BurgerPatty(Clone)") || g.name.Contains("ChickenPatty(Clone)") || g.name.Contains("HamPatty(Clone)"))
                {
                    Rigidbody rb = col.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false;

                    currentFoodItem.transform.tag = "Untagged";
                    // A divisor of 90 lifts the top bun slightly more per step than toppings (100)
                    // or meat (110).
                    currentAssemblyPosition = assemblyPoint.transform.position + Vector3.up * stackIndex / 90;
                    isLerping = true;
                    stackIndex++;
                    currentOrder.Add(currentFoodItem);

                    // The break right after this ensures a single assembly coroutine even if the
                    // list holds several patty names.
                    StartCoroutine(AssembleSandwich(col));
                    break;
                }
            }
        }
    }

    void Topping(Collision col)
    {
        // A bottom bun dropped onto an assembly in progress is ignored here, and the top bun is
        // left to TopBun.
        if (col.transform.gameObject.name != "TopBun(Clone)" && col.transform.gameObject.name != "BottomBun(Clone)")
        {
            Rigidbody rb = col.transform.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;

            currentFoodItem.transform.tag = "Untagged";
            currentAssemblyPosition = assemblyPoint.transform.position + Vector3.up * stackIndex / 100;
            isLerping = true;
            stackIndex++;
            currentOrder.Add(currentFoodItem);
        }
    }

    void BottomBun(Collision col)
    {
        if (col.transform.name == "BottomBun(Clone)")
        {
            Rigidbody rb = col.transform.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;

            // stackIndex jumps to 4 so the first piece above the bun starts four steps up instead
            // of at the bun's own position.
            assemblyStarted = true;
            currentFoodItem.transform.tag = "Untagged";
            stackIndex = 4;
            currentAssemblyPosition = assemblyPoint.transform.position;
            isLerping = true;

            source.clip = sounds[0];
            source.Play();

            // Drops any pieces from an earlier sandwich that ClearAssemblyBoard has not cleared
            // yet, then seeds the list with this bun.
            currentOrder.Clear();
            currentOrder.Add(currentFoodItem);
        }
        else if (!assemblyStarted)
        {
            // Reached for any topping-tagged object other than a bottom bun while no assembly is
            // running.
            UtilityScript.ContextPopup("Assembly", "Start with a bottom bun first");
        }
    }
    #region Coroutines
    IEnumerator AssembleSandwich(Collision col)
    {
        // Gives the top bun 0.31 s of its 0.6 s glide before the pieces are parented and stop
        // being physics objects.
        yield return new WaitForSeconds(0.31f);
        // Cleared before parenting so a bottom bun landing from now on starts a fresh stack.
        assemblyStarted = false;

        // Add parent to combine objects into
        GameObject obj = new GameObject("Finished Sandwich");
        obj.transform.position = assemblyPoint.transform.position;

        foreach (GameObject g in currentOrder)
        {
            g.transform.parent = obj.transform;
            // Destroy is deferred to the end of the frame, so the size loop below can still read
            // each piece's BoxCollider.
            Destroy(g.GetComponent<BoxCollider>());
            Destroy(g.GetComponent<Rigidbody>());
        }

        // Add a box collider to whole thing
        BoxCollider boxCol = obj.gameObject.AddComponent<BoxCollider>();
        boxCol.size = Vector3.zero;
        float xSize = 0;
        float ySize = 0;
        float zSize = 0;

        foreach (GameObject g in currentOrder)
        {
            xSize = 0.2f;
            // Height is half the sum of the pieces' local collider heights, while width and depth
            // are fixed at 0.2; five pieces of height 0.1 give a 0.2 × 0.25 × 0.2 box.
            ySize += g.transform.GetComponent<BoxCollider>().size.y / 2;
            zSize = 0.2f;
        }

        boxCol.size = new Vector3(xSize, ySize, zSize);
        // Raises the centre by half the height so the box extends upward from the parent's origin
        // at the assembly point.
        boxCol.center += Vector3.up * boxCol.size.y / 2;

        // Give finished dish main parameters

        obj.transform.tag = "Finished Food Item";
        currentFoodItem = obj;

        // The finished sandwich becomes one dynamic body that falls under gravity.
        Rigidbody newItem = obj.gameObject.AddComponent<Rigidbody>();
        newItem.isKinematic = false;
        newItem.useGravity = true;


        // Check the ingredients and give them name and correct layer so they aren't hit by the subsequent code
        foreach (GameObject g in currentOrder)
        {
            CheckIngredients(g);
        }

        // Recipes are tested in this order, so if several meat flags are set the burger name wins
        // over chicken and chicken over ham; a stack missing any flag gets the fallback name.
        if (lettuce && tomato && onion && cheese && pickle && patty)
        {
            currentFoodItem.transform.root.name = "Happys Deluxe";
            // Layer 31 is set on the parent object only, not on its children.
            currentFoodItem.transform.gameObject.layer = 31;

            source.clip = sounds[1];
            source.Play();

            currentFoodItem.AddComponent<standaloneICrosshairScript>();

            Instantiate(Resources.Load("Particles/Food Completion"),
                currentFoodItem.transform.position + Vector3.up * 0.25f, Quaternion.identity);
        }
        else if (lettuce && tomato && onion && cheese && pickle && chicken)
        {
            currentFoodItem.transform.root.name = "Fantastic Fowl Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;

            source.clip = sounds[2];
            source.Play();

            currentFoodItem.AddComponent<standaloneICrosshairScript>();

            Instantiate(Resources.Load("Particles/Food Completion"),
                currentFoodItem.transform.position + Vector3.up * 0.25f, Quaternion.identity);
        }
        else if (lettuce && tomato && onion && cheese && pickle && ham)
        {
            currentFoodItem.transform.root.name = "Poppin Pork Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;

            source.clip = sounds[3];
            source.Play();

            currentFoodItem.AddComponent<standaloneICrosshairScript>();

            Instantiate(Resources.Load("Particles/Food Completion"),
                currentFoodItem.transform.position + Vector3.up * 0.25f, Quaternion.Euler(0, 0, 0));
        }
        else
        {
            currentFoodItem.transform.root.name = "Weird Sandwich";
            currentFoodItem.transform.gameObject.layer = 31;

            source.clip = sounds[4];
            source.Play();

            // The fallback gets its own sound but no completion particle.
            currentFoodItem.AddComponent<standaloneICrosshairScript>();
        }

        // Flags are reset only after this delay, so a new sandwich started within 2 seconds still
        // sees the old ones; the stack list is left to a new sandwich started by then.
        StartCoroutine(ClearAssemblyBoard());

    }
    void CheckIngredients(GameObject x)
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

        // Matched by substring, so any name containing the patty word sets the flag.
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
    }

    IEnumerator ClearAssemblyBoard()
    {
        yield return new WaitForSeconds(2f);

        isBurger = false;
        isChicken = false;
        isHam = false;


        // If a new bottom bun started an assembly during the wait, its stack and stackIndex are
        // kept and only the flags are cleared.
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
    #endregion
}
