/*
 * Manages the malt assembly board as a static singleton. An object with maltCupScript that
 * collides while the board is empty is captured. Its Rigidbody is frozen, its tag is cleared, and
 * Update slides it onto platePosition. Any other collision only shows a localized popup. AddFlavor
 * renames the held cup and swaps its ice-cream material. ReleaseMalt, called from maltStationBell,
 * unparents the cup, tags it "Finished Food Item" and frees the board for the next cup.
 */
using UnityEngine;

public class maltAssemblyScript : MonoBehaviour
{
    private void Awake()
    {
        // The last instance to Awake becomes the static reference that maltStationBell and other
        // callers use.
        instance = this;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Which case runs depends on hasPlate: an empty board tries to capture, and a full board only
    /// warns.
    /// </summary>
    private void OnCollisionEnter(Collision c)
    {
        if (!hasPlate)
        {
            // The maltCupScript component is what marks an object as a cup; its Rigidbody is
            // fetched without a null check, so a cup must carry one.
            if (c.transform.GetComponent<maltCupScript>() != null)
            {
                currentPlate = c.transform.gameObject;
                Rigidbody component = c.transform.GetComponent<Rigidbody>();
                // Kinematic with gravity off, so physics no longer moves the cup while Update
                // eases it into place.
                component.isKinematic = true;
                component.useGravity = false;
                // The tag stays cleared while the cup is on the board; ReleaseMalt sets the
                // finished tag.
                currentPlate.transform.tag = "Untagged";
                isLerp = true;
                hasPlate = true;
                // Returning skips the popup below, which is only for objects that are not cups.
                return;
            }
            // The colliding object is not a cup: it is left alone and only a hint is shown; an
            // unmatched language shows nothing.
            switch(progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Malt Station", "Only Malt cups go here");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Aquí solo puedes colocar vasos de batido.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Estação do milk - shake", "Só copos de milk-shake vão aqui");
                    break;


                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "Только для чашек с солодом.");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Machine à milk - shake", "Cet emplacement est réservé aux tasses à milk-shake");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Süt İstasyonu", "Sadece süt bardakları buraya konur");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("奶昔站", "只能使用麦芽杯");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "這裡只能放麥芽酒杯");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("밀크셰이크 조리대", "여기에는 밀크셰이크 컵만 놓을 수 있습니다.");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("ミルクステーション", "モルト用のコップはここに設置してください");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Qui ci vanno solo le tazze di frappè.");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Malzstation", "Hier kannst du nur Malzbecher hinstellen.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Tutaj pasują tylko kubki koktajlowe.");
                    break;

            }

        }
        else
        {
            // The board already holds a cup, so any further collision, cup or not, only shows this
            // message.
            switch (progressManager.instance.language)
            {
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Malt Station", "You already have a glass!");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Máquina de batidos", "Ya tienes un vaso");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Estação do milk-shake", "Você já tem uma taça");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Солодовый аппарат", "У вас уже есть стакан");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Machine à milk-shake", "Tu as déjà un verre");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Malt İstasyonu", "Elinde zaten bir bardak var");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("奶昔站", "你已经有一个杯子了");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("麥芽酒餐台", "你已經有個玻璃酒杯了");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("밀크셰이크 조리대", "이미 잔이 있습니다");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("ミルクステーション", "グラスを既に持っています");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Postazione frappè", "Hai già un bicchiere");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Malzstation", "Du hast bereits ein Glas");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Stacja koktajlowa", "Masz już szklankę");
                    break;

            }
            
        }
    }

    private void Update()
    {
        if (isLerp)
        {
            // The Slerp factor is clamped to 1. At 60 fps, 50 × 0.0167 ≈ 0.83, so each frame
            // covers about 83% of the remaining gap. At 50 fps or slower the factor reaches 1 and
            // the cup snaps into place.
            currentPlate.transform.position = Vector3.Slerp(currentPlate.transform.position, platePosition.transform.position, Time.deltaTime * 50f);
            currentPlate.transform.rotation = Quaternion.Slerp(currentPlate.transform.rotation, platePosition.transform.rotation, Time.deltaTime * 50f);
            // At 60 fps the 0.3 s window lasts about 18 frames, and then the cup stops being
            // moved.
            lerpTimer -= Time.deltaTime;
        }
        // This check sits outside the isLerp branch, so idle frames also reset the timer to 0.3.
        // The first Update arms it before any cup arrives, because the field starts at 0.
        if (lerpTimer <= 0f)
        {
            isLerp = false;
            lerpTimer = 0.3f;
        }
    }

    /// <summary>
    /// Needs a held cup, because currentPlate is used without a check. The name is cleared first,
    /// so appending it afterwards adds nothing and the result is exactly, say, "Strawberry Malt". A
    /// flavor other than Strawberry, Chocolate or Banana leaves the cup with an empty name and its
    /// material unchanged.
    /// </summary>
    public void AddFlavor(string flavor)
    {
        iceCream = currentPlate.transform.GetComponent<maltCupScript>();
        currentPlate.transform.name = "";
        if (flavor == "Strawberry")
        {
            currentPlate.transform.name = "Strawberry Malt" + currentPlate.transform.name;
            iceCream.iceCreamMesh.material = iceCream.strawberry;
            return;
        }
        if (flavor == "Chocolate")
        {
            currentPlate.transform.name = "Chocolate Malt" + currentPlate.transform.name;
            iceCream.iceCreamMesh.material = iceCream.chocolate;
            return;
        }
        if (!(flavor == "Banana"))
        {
            return;
        }
        currentPlate.transform.name = "Banana Malt" + currentPlate.transform.name;
        iceCream.iceCreamMesh.material = iceCream.banana;
    }

    /// <summary>
    /// Also needs a held cup. Clearing hasPlate and currentPlate lets the next collision capture a
    /// new cup; the Rigidbody is left kinematic with gravity off.
    /// </summary>
    public void ReleaseMalt()
    {
        currentPlate.transform.parent = null;
        currentPlate.transform.tag = "Finished Food Item";
        hasPlate = false;
        currentPlate = null;
    }

    public static maltAssemblyScript instance;

    /// <summary>
    /// Seconds left in the current slide-in. Update counts it down while isLerp is set and refills
    /// it to 0.3.
    /// </summary>
    private float lerpTimer;

    /// <summary>
    /// True while Update is moving the captured cup toward platePosition.
    /// </summary>
    private bool isLerp;

    /// <summary>
    /// The cup on the board, or null when the board is empty; AddFlavor and ReleaseMalt both act on
    /// it.
    /// </summary>
    public GameObject currentPlate;

    [SerializeField]
    private GameObject platePosition;

    /// <summary>
    /// Set on capture and cleared by ReleaseMalt; maltStationBell reads it to choose between
    /// releasing the cup and showing a hint.
    /// </summary>
    public bool hasPlate;

    /// <summary>
    /// Cached by AddFlavor from the current cup, so it can still point at a cup that has already
    /// been released.
    /// </summary>
    public maltCupScript iceCream;
}
