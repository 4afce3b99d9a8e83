/*
 * Runs a hotdog assembly mat: a bun, then a cooked hotdog, that collide with it are captured,
 * frozen in physics and glided onto fixed anchor points, and FinishOrder then joins them into one
 * physics object tagged as a finished item. OnCollisionEnter gates each step with shared flags: a
 * bun is taken only while none is held, and a dog only once readyForDog is set, which Update does
 * when the bun's glide timer runs out. Wrong items, raw or burnt dogs and out-of-order dogs show a
 * popup in the language from progressManager.instance.language instead. The ketchup and mustard
 * flags only affect the finished object's name, and FinishOrder clears every flag so the next
 * order starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class hotdogAssemblyScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no check, so if several mats exist the one that woke last is the one
    /// reached through this field.
    /// </summary>
    public static hotdogAssemblyScript instance;

    /// <summary>
    /// Set together with currentBun and currentDog when a piece is captured, and all cleared
    /// together in FinishOrder.
    /// </summary>
    public bool hasBun, hasDog;

    /// <summary>
    /// References to the captured pieces; FinishOrder needs both to be non-null before it builds
    /// anything.
    /// </summary>
    public GameObject currentBun, currentDog;

    /// <summary>
    /// Anchor objects whose world position and rotation the captured bun and dog are pulled toward.
    /// </summary>
    [SerializeField] GameObject bunPosition, dogPosition;

    /// <summary>
    /// Becomes true only after the bun's glide ends with no dog held; until then, any hotdog that
    /// touches the mat is refused with the bun-first popup.
    /// </summary>
    public bool readyForDog;

    /// <summary>
    /// True while a captured piece is gliding; Update does nothing while it is false.
    /// </summary>
    private bool isLerp;

    /// <summary>
    /// Seconds left in the current glide, counted down in Update and reset to 0.45 after each
    /// glide.
    /// </summary>
    private float lerpTimer;

    /// <summary>
    /// Read only in FinishOrder to choose the name suffix, then reset to false for the next order.
    /// </summary>
    public bool hasKetchup = false;
    public bool hasMustard = false;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Each glide lasts about 0.45 seconds of frame time before the flags are updated.
        lerpTimer = 0.45f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isLerp)
        {
            // The bun is moved only while no dog is held, so once a dog is captured only the dog
            // keeps gliding.
            if (hasBun && !hasDog)
            {
                // With t = deltaTime * 10, at 60 fps each frame covers about a sixth of the
                // remaining gap, so movement eases in rather than arriving exactly: after 0.45 s
                // (27 frames) about (5/6)^27 ≈ 0.7% of the starting gap is left.
                currentBun.transform.position = Vector3.Slerp(currentBun.transform.position, bunPosition.transform.position, Time.deltaTime * 10);
                currentBun.transform.rotation = Quaternion.Slerp(currentBun.transform.rotation, bunPosition.transform.rotation, Time.deltaTime * 10);
            }
            if (hasBun && hasDog)
            {
                currentDog.transform.position = Vector3.Slerp(currentDog.transform.position, dogPosition.transform.position, Time.deltaTime * 10);
                currentDog.transform.rotation = Quaternion.Slerp(currentDog.transform.rotation, dogPosition.transform.rotation, Time.deltaTime * 10);
            }
            // One timer serves both glides, since only one piece is captured at a time.
            lerpTimer -= Time.deltaTime;
            if (lerpTimer <= 0)
            {
                // Ending the glide leaves the piece where the easing left it; nothing snaps it
                // onto the anchor.
                isLerp = false;
                lerpTimer = 0.45f;
                // Only the end of the bun's glide arms the mat for a dog; at the end of the dog's
                // glide hasDog is already true, so readyForDog stays true until FinishOrder clears
                // it.
                if(hasDog == false)
                {
                    readyForDog = true;
                }
            }
        }
    }

    /// <summary>
    /// Names are compared exactly, including the "(Clone)" suffix Unity adds to instantiated
    /// objects, so a renamed or differently named object matches none of the branches and is
    /// ignored.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        // A bottom bun is never captured here; it only gets a popup saying the mat is for this one
        // dish.
        if (other.transform.name == "BottomBun(Clone)")
        {
            // Each popup switch has no default case, so a language not listed shows no popup at
            // all.
            switch (progressManager.instance.language)
            {
                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Sándwiches", "Aquí solo puedes preparar Perritos felices.");
                    break;
                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Sanduíches", "Esta estação de montagem é apenas para Happy-Dogs!");
                    break;
                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Сэндвичи", "Этот коврик предназначен только для сборки «Счастье-догов»!");
                    break;
                case "French":
                    GameManagement.UtilityScript.ContextPopup("Sandwichs", "Ce plan de travail est réservé pour les Happy-Dogs\u00A0!");
                    break;
                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Sandviçler", "Bu birleşim altlığı yalnızca Happy-Dogs için!");
                    break;
                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("三明治", "此装配台仅限制作开心宝热狗！");
                    break;
                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("三明治", "此食材是Happy熱狗餐專用！");
                    break;
                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("샌드위치", "해피도그 전용입니다!");
                    break;
                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("サンドイッチ", "このマットはHappyドッグ作成専用です");
                    break;
                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Sandwich", "Questo tappetino è solo per Happy-Dog!");
                    break;
                case "German":
                    GameManagement.UtilityScript.ContextPopup("Sandwiches", "Auf dieser Unterlage werden nur Happy-Dogs angerichtet.");
                    break;
                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Kanapki", "Ta mata robocza jest przeznaczona tylko do Happy-Dogów!");
                    break;
                case "English":
                    GameManagement.UtilityScript.ContextPopup("Sandwiches", "This assembly mat is for Happy-Dogs only!");
                    break;
            }
        }
        else
        {

            // Because currentBun and hasBun are set and cleared together, a second bun arriving
            // while one is held is stopped by this null check and gets no popup.
            if (currentBun == null)
            {
                if (other.transform.name == "Hotdog Bun(Clone)" || other.transform.name == "Hotdog Bun")
                {
                    if (hasBun == true)
                    {
                        switch (progressManager.instance.language)
                        {
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Preparación de Perrito feliz", "Ya tienes el panecillo.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Montagem de Happy-Dog", "Você já tem um pão");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Сборка «Счастье-дога»", "У вас уже есть булочка.");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Tu as déjà un pain");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Zaten bir ekmeğin var");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("制作开心宝热狗", "已经放好面包了");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("製作Happy熱狗餐", "你已經有一個漢堡麵包了");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("해피도그 조립", "이미 번이 있습니다.");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("Happyドッグの作成", "既にパンはあります");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai già un panino");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog anrichten", "Du hast schon ein Brötchen.");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Masz już bułkę.");
                                break;
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog Assembly", "You already have a bun!");
                                break;
                        }
                    }
                    else
                    {
                        // Capture: the collider is turned off so the bun stops colliding, and the
                        // body is made kinematic without gravity so physics does not fight the
                        // glide in Update.
                        Rigidbody rb = other.transform.GetComponent<Rigidbody>();
                        other.transform.GetComponent<BoxCollider>().enabled = false;
                        rb.isKinematic = true;
                        rb.useGravity = false;
                        // Clearing the tag means lookups by its previous tag no longer match the
                        // captured bun.
                        other.transform.tag = "Untagged";
                        hasBun = true;
                        currentBun = other.transform.gameObject;
                        // Starts the glide; when it ends, Update sets readyForDog so a hotdog can
                        // be accepted.
                        isLerp = true;
                    }
                }
            }

            // Checked separately from the bun block rather than as an else, so a hotdog is
            // examined here whether or not a bun is held.
            if (other.transform.name == "Hotdog(Clone)" || other.transform.name == "Hotdog")
            {
                // readyForDog is false both when no bun has been captured and while the bun is
                // still gliding, so a dog arriving in that 0.45 s window also gets the bun-first
                // popup.
                if (readyForDog == true)
                {
                    if (hasDog == false)
                    {
                        // Burnt is tested before cooked, so a dog flagged both burnt and cooked is
                        // still refused as burnt.
                        hotdogScript dog = other.transform.GetComponent<hotdogScript>();
                        if(dog.burnt == true)
                        {
                            switch (progressManager.instance.language)
                            {
                                case "Spanish":
                                    GameManagement.UtilityScript.ContextPopup("Preparación de Perrito feliz", "¡Lo has quemado! ¡Qué asco!");
                                    break;
                                case "Portuguese":
                                    GameManagement.UtilityScript.ContextPopup("Montagem de Happy-Dog", "Queimou! Que horror!");
                                    break;
                                case "Russian":
                                    GameManagement.UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Пригорел! Ну и гадость!");
                                    break;
                                case "French":
                                    GameManagement.UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Tu l'as brûlé\u00A0! C'est un scandale\u00A0!");
                                    break;
                                case "Turkish":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Yanmış! Berbat!");
                                    break;
                                case "Simplified Chinese":
                                    GameManagement.UtilityScript.ContextPopup("制作开心宝热狗", "肉都焦了！这还怎么吃！");
                                    break;
                                case "Traditional Chinese":
                                    GameManagement.UtilityScript.ContextPopup("製作Happy熱狗餐", "燒焦了！超噁！");
                                    break;
                                case "Korean":
                                    GameManagement.UtilityScript.ContextPopup("해피도그 조립", "다 타버렸네요! 우웩!");
                                    break;
                                case "Japanese":
                                    GameManagement.UtilityScript.ContextPopup("Happyドッグの作成", "ゲッ、焦げてます！");
                                    break;
                                case "Italian":
                                    GameManagement.UtilityScript.ContextPopup("Preparazione Happy-Dog", "È bruciato! Che schifo!");
                                    break;
                                case "German":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog anrichten", "Igitt, der ist verbrannt.");
                                    break;
                                case "Polish":
                                    GameManagement.UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Przypalił się! Ohyda!");
                                    break;
                                case "English":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog Assembly", "It's burnt! Gross!");
                                    break;
                            }
                        }
                        else if(dog.cooked == false)
                        {
                            switch (progressManager.instance.language)
                            {
                                case "Spanish":
                                    GameManagement.UtilityScript.ContextPopup("Preparación de Perrito feliz", "¡Está cruda!");
                                    break;
                                case "Portuguese":
                                    GameManagement.UtilityScript.ContextPopup("Montagem de Happy-Dog", "Não está pronto!");
                                    break;
                                case "Russian":
                                    GameManagement.UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Еще не приготовился!");
                                    break;
                                case "French":
                                    GameManagement.UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Tu ne l'as pas cuit\u00A0!");
                                    break;
                                case "Turkish":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Pişmemiş!");
                                    break;
                                case "Simplified Chinese":
                                    GameManagement.UtilityScript.ContextPopup("制作开心宝热狗", "还没熟！");
                                    break;
                                case "Traditional Chinese":
                                    GameManagement.UtilityScript.ContextPopup("製作Happy熱狗餐", "這還沒煮過！");
                                    break;
                                case "Korean":
                                    GameManagement.UtilityScript.ContextPopup("해피도그 조립", "우선 익혀야 합니다!");
                                    break;
                                case "Japanese":
                                    GameManagement.UtilityScript.ContextPopup("Happyドッグの作成", "まだ焼けていません");
                                    break;
                                case "Italian":
                                    GameManagement.UtilityScript.ContextPopup("Preparazione Happy-Dog", "È crudo!");
                                    break;
                                case "German":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog anrichten", "Der ist noch nicht gar!");
                                    break;
                                case "Polish":
                                    GameManagement.UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Nie jest przyrządzony!");
                                    break;
                                case "English":
                                    GameManagement.UtilityScript.ContextPopup("Happy-Dog Assembly", "It's not cooked!");
                                    break;
                            }
                        }
                        else if (dog.cooked == true)
                        {
                            // Same capture steps as for the bun: collider off, kinematic, no
                            // gravity, tag cleared.
                            Rigidbody rb = other.transform.GetComponent<Rigidbody>();
                            other.transform.GetComponent<BoxCollider>().enabled = false;
                            rb.isKinematic = true;
                            rb.useGravity = false;
                            other.transform.tag = "Untagged";
                            hasDog = true;
                            currentDog = other.transform.gameObject;
                            // Starts the dog's glide; from now on Update moves only the dog toward
                            // its anchor.
                            isLerp = true;
                        }
                    }
                    else
                    {
                        // Reached when a dog is already held, so a second hotdog touching the mat
                        // shows this "need a cooked dog" message even if it is cooked.
                        switch (progressManager.instance.language)
                        {
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Preparación de Perrito feliz", "Necesitas un Perrito feliz cocinado.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Montagem do Happy-Dog", "Você precisa de um Happy-Dog pronto");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Вам нужен приготовленный «Счастье-дог».");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Il te faut un Happy-Dog cuit");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog Birleşimi", "Pişmiş bir Happy-Dog’a ihtiyacın var");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("制作开心宝热狗", "你需要一根做熟了的开心宝热狗");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("Happy熱狗餐組裝", "你需要一個烹製完成的Happy熱狗");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("해피도그 조립", "익힌 해피도그가 필요합니다.");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("Happyドッグの作成", "出来上がったHappyドッグが必要です");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai bisogno di un Happy-Dog cotto");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog anrichten", "Du brauchst einen aufgewärmten Happy-Dog.");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Potrzebujesz przyrządzonego Happy-Doga.");
                                break;
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Happy-Dog Assembly", "You need a cooked Happy-Dog");
                                break;
                        }
                    }
                }
                else
                {
                    // Shown for any hotdog that arrives before the mat is armed, whatever its
                    // cooking state.
                    switch (progressManager.instance.language)
                    {
                        case "Spanish":
                            GameManagement.UtilityScript.ContextPopup("Preparación de Perrito feliz", "Primero necesitas un panecillo.");
                            break;
                        case "Portuguese":
                            GameManagement.UtilityScript.ContextPopup("Montagem do Happy-Dog", "Você precisa de um pão de Happy-Dog primeiro!");
                            break;
                        case "Russian":
                            GameManagement.UtilityScript.ContextPopup("Сборка «Счастье-дога»", "Сначала нужна булочка для «Счастье-дога»!");
                            break;
                        case "French":
                            GameManagement.UtilityScript.ContextPopup("Assemblage de Happy-Dog", "Il te faut d'abord un pain à Happy-Dog");
                            break;
                        case "Turkish":
                            GameManagement.UtilityScript.ContextPopup("Happy-Dog Birleşimi", "İlk önce bir Happy-Dog ekmeğine ihtiyacın var!");
                            break;
                        case "Simplified Chinese":
                            GameManagement.UtilityScript.ContextPopup("制作开心宝热狗", "先放一块开心狗用的面包！");
                            break;
                        case "Traditional Chinese":
                            GameManagement.UtilityScript.ContextPopup("製作Happy熱狗餐", "你需要先準備一個Happy熱狗漢堡麵包！");
                            break;
                        case "Korean":
                            GameManagement.UtilityScript.ContextPopup("해피도그 조립", "우선 해피도그 번이 필요합니다.");
                            break;
                        case "Japanese":
                            GameManagement.UtilityScript.ContextPopup("Happyドッグの作成", "パンが必要です！");
                            break;
                        case "Italian":
                            GameManagement.UtilityScript.ContextPopup("Preparazione Happy-Dog", "Hai bisogno di un panino Happy-Dog prima");
                            break;
                        case "German":
                            GameManagement.UtilityScript.ContextPopup("Happy-Dog anrichten", "Zuerst brauchst du ein Happy-Dog-Brötchen!");
                            break;
                        case "Polish":
                            GameManagement.UtilityScript.ContextPopup("Przygotowanie Happy-Doga", "Najpierw przygotuj bułkę do Radosnego hot doga!");
                            break;
                        case "English":
                            GameManagement.UtilityScript.ContextPopup("Happy-Dog Assembly", "You need a Happy-Dog bun first!");
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless both a bun and a dog are held. It parents both to a new empty object at
    /// the bun's position, adds a collider and a non-kinematic, gravity-driven body so the bundle
    /// drops back into physics, and tags it as finished food. It then names the object by its
    /// sauces: with neither sauce the name is "Happy-Dog no Ketchup no Mustard", and with ketchup
    /// only it is "Happy-Dog no Mustard". Finally it clears every flag, which frees the mat for the
    /// next bun.
    /// </summary>
    public void FinishOrder()
    {
        if (currentBun != null && currentDog != null)
        {
            GameObject go = new GameObject();
            go.transform.position = currentBun.transform.position;
            // Setting Transform.parent keeps each child's world pose, so the pieces stay where
            // they glided to and from now on move with the new object.
            currentDog.transform.parent = go.transform;
            currentBun.transform.parent = go.transform;
            go.name = "Happy-Dog";
            BoxCollider col = go.AddComponent<BoxCollider>();
            // Fixed box size in the new object's local units; its scale is 1, so these are world
            // units and do not adapt to the pieces' real bounds.
            col.size = new Vector3(0.5039021f, 0.1250317f, 0.1707581f);
            Rigidbody rb = go.AddComponent<Rigidbody>();
            // Uses the default ForceMode.Force, so this is a small upward push applied at the next
            // physics step.
            rb.AddForce(Vector3.up * 10);
            rb.isKinematic = false;
            rb.useGravity = true;
            // Assigning a tag that is not defined in the project's tag list makes Unity throw, so
            // this tag must exist.
            go.transform.tag = "Finished Food Item";

            if(hasKetchup == false)
            {
                go.transform.name += " no Ketchup";
            }
            if(hasMustard == false)
            {
                go.transform.name += " no Mustard";
            }

            // Only the mat's flags and references are cleared; the children keep their disabled
            // colliders, kinematic bodies and empty tags inside the new object.
            readyForDog = false;
            currentBun = null;
            currentDog = null;
            hasBun = false;
            hasDog = false;
            hasKetchup = false;
            hasMustard = false;
        }
    }
}
