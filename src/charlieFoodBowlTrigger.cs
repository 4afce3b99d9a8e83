/*
 * Collects up to three Evil Deluxe burgers dropped into the bowl and opens a hatch when the third
 * one arrives. OnTriggerEnter accepts a loose burger, freezes its physics, counts it and starts a
 * half-second glide. Update moves the current burger toward the slot that matches the count and
 * ends the glide when the timer runs out. While a glide is running, further burgers are refused
 * with a popup, and other colliders bring up an incomplete-burger popup.
 */
using GameManagement;
using UnityEngine;

public class charlieFoodBowlTrigger : MonoBehaviour
{
    /// <summary>
    /// Target slots are indexed by count minus one, so three entries are needed for the three
    /// burgers.
    /// </summary>
    [SerializeField]
    private GameObject[] burgerPos;
    public int totalBurgers;
    public static charlieFoodBowlTrigger instance;
    /// <summary>
    /// islerp and currentBurger are set together in OnTriggerEnter and cleared together in Update,
    /// so only one burger moves at a time.
    /// </summary>
    public bool islerp;
    public float lerpTimer;
    public GameObject currentBurger;
    public bool fullBowl;
    [SerializeField]
    private Animator doorHatch;
    [SerializeField]
    private AudioSource ventSound;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Overrides any inspector value, so each glide lasts 0.5 seconds, the same value that
        // Update restores.
        lerpTimer = 0.5f;
    }
    private void Update()
    {
        if (islerp == true)
        {
            lerpTimer -= Time.deltaTime;
            // Because totalBurgers was raised before the glide began, the first burger goes to
            // slot 0 and the third to slot 2. Each frame closes a fraction of deltaTime × 8 of the
            // gap: about 13% per frame at 60 fps, leaving roughly 1.4% after the 30 frames of the
            // timer.
            currentBurger.transform.position = Vector3.Slerp(currentBurger.transform.position, burgerPos[totalBurgers - 1].transform.position, Time.deltaTime * 8);
            currentBurger.transform.rotation = Quaternion.Slerp(currentBurger.transform.rotation, burgerPos[totalBurgers - 1].transform.rotation, Time.deltaTime * 8);
            if (lerpTimer <= 0)
            {
                // The burger stays wherever the glide left it; there is no final snap to the slot.
                islerp = false;
                currentBurger = null;
                lerpTimer = 0.5f;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Only a burger with no parent is accepted; one still parented under another object falls
        // to the else branch.
        if (other.transform.name == "Evil Deluxe" && other.transform.parent == null)
        {
            // Once three burgers are in, further ones are ignored without any popup.
            if (totalBurgers < 3)
            {
                if (!islerp)
                {
                    // Disabling the collider and making the body kinematic without gravity keep
                    // physics from fighting the glide, and also stop this burger from firing the
                    // trigger again.
                    other.transform.GetComponent<BoxCollider>().enabled = false;
                    Rigidbody rb = other.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false;
                    currentBurger = other.transform.gameObject;
                    totalBurgers++;
                    islerp = true;
                    // The tag is cleared, so checks against its old tag no longer match it.
                    currentBurger.transform.tag = "Untagged";
                    // The count reaches 3 only on the third accepted burger, so the hatch opens
                    // and the vent sound plays once.
                    if (totalBurgers == 3)
                    {
                        fullBowl = true;
                        doorHatch.SetTrigger("Open");
                        ventSound.Play();
                    }
                }
                else
                {
                    // Reached when a burger arrives during a glide. It is left untouched and
                    // uncounted, and it must enter the trigger again to count.
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            UtilityScript.ContextPopup("Slow Down!", "One ingredient at a time!");
                            break;
                        case "Spanish":
                            UtilityScript.ContextPopup("¡Más despacio!", "No más de un ingrediente a la vez.");
                            break;
                        case "Portuguese":
                            UtilityScript.ContextPopup("Devagar!", "Um ingrediente por vez");
                            break;
                        case "Russian":
                            UtilityScript.ContextPopup("Не спешите!", "По одному ингредиенту за раз.");
                            break;
                        case "French":
                            UtilityScript.ContextPopup("Pas si vite\u00A0!", "Un ingrédient à la fois");
                            break;
                        case "Turkish":
                            UtilityScript.ContextPopup("Yavaşla!", "Tek seferde tek malzeme");
                            break;
                        case "Simplified Chinese":
                            UtilityScript.ContextPopup("慢慢来！", "一次只拿一种原料");
                            break;
                        case "Traditional Chinese":
                            UtilityScript.ContextPopup("慢慢來！", "一次處理一樣食材");
                            break;
                        case "Korean":
                            UtilityScript.ContextPopup("천천히!", "한 번에 재료 한 개씩 하세요.");
                            break;
                        case "Japanese":
                            UtilityScript.ContextPopup("焦らないで！", "材料はひとつずつしか入れられません");
                            break;
                        case "Italian":
                            UtilityScript.ContextPopup("Rallenta!", "Un ingrediente alla volta");
                            break;
                        case "German":
                            UtilityScript.ContextPopup("Nur mit der Ruhe!", "Eine Zutat nach der anderen.");
                            break;
                        case "Polish":
                            UtilityScript.ContextPopup("Zwolnij!", "Po jednym składniku naraz.");
                            break;
                    }
                }
            }
        }
        else
        {
            // Any collider that is not a loose Evil Deluxe lands here, including a burger that is
            // still parented. A language not listed shows nothing.
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.ContextPopup("Incomplete Burger!", "Make sure your sandwich has all 5 toppings!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("¡Hamburguesa incompleta", "Tienes que incluir los 5 ingredientes.");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Hambúrguer incompleto!", "Você precisa de um sanduíche com todos os 5 ingredientes!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Недоделанный бургер!", "Сэндвич должен быть со всеми 5 начинками!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Burger incomplet !", "Il te faut un sandwich et les 5 types de garniture!");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Tamamlanmamış Hamburger!", "5 üst malzemenin tümünü içeren bir sandviçe ihtiyacın var!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("不完整的汉堡！", "你需要一个含有全部5种配料的三明治！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("漢堡缺料！", "你的三明治需要放入所有 5 種配料！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("버거 미완성!", "샌드위치에 토핑 5개를 모두 얹어야 합니다!");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("未完成のバーガーです！", "サンドイッチにはトッピングが5つ必要です");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Hamburger incompleto!", "Ti serve un sandwich con tutti e 5 i condimenti!");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Unvollständiger Burger!", "Du brauchst ein Sandwich mit allen 5 Belägen!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Burger nie jest gotowy!", "W kanapce musi się znaleźć 5 dodatków!");
                    break;
            }
        }
    }
}
