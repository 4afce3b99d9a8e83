/*
 * Keeps the restaurant's owned upgrades in step with saved data and sells the mechanical ones for
 * upgrade tokens. A purchase handler such as Grill1 checks the matching has-flag and
 * progressManager.instance.tokens, takes one token, and calls AddMechUpgrade. AddMechUpgrade
 * stores a 1 under that upgrade's key and then calls CheckForUpgrades. CheckForUpgrades reads
 * every key back, sets the flags, and appends a localized description line for each upgrade that
 * has just turned on. The handler then plays the register sound, asks progressManager to save, and
 * redraws the token label in the current language. Start runs the same check once, so flags match
 * saved data before any purchase.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Scene component that Awake publishes through the static instance field; the flags below are
/// public state that CheckForUpgrades fills from the saved keys.
/// </summary>
public class restaurantUpgradeSystem : MonoBehaviour
{
    /// <summary>
    /// Set to the component in Awake. If several components of this type run Awake, the last one to
    /// run is the one stored here.
    /// </summary>
    public static restaurantUpgradeSystem instance;

    /// <summary>
    /// Rewritten at the end of every purchase handler with a localized prefix and the current token
    /// count, so it shows the balance after a purchase or a refusal.
    /// </summary>
    [SerializeField] public TextMeshProUGUI tokenText;

    [Header("Mechanical Upgrades")]
    public bool hasGrill1;
    public bool hasGrill2;
    public bool hasDrink1;
    public bool hasDrink2;
    public bool hasOven1;
    /// <summary>
    /// Stored under the key "upgrade_order1", not a key built from this flag's name; see
    /// AddMechUpgrade for the mapping.
    /// </summary>
    public bool hasOrderTimer;
    /// <summary>
    /// Stored under the key "upgrade_event1"; the key names for the two timers do not follow the
    /// enum names.
    /// </summary>
    public bool hasEventTimer;

    [Header("Visual Upgrades")]
    public bool isOriginal;
    public bool isRetro;
    public bool isWestern;
    public bool isScifi;
    public bool isHoliday;

    [SerializeField] private GameObject grill1Button;
    [SerializeField] private GameObject grill2Button;
    [SerializeField] private GameObject drink1Button;
    [SerializeField] private GameObject drink2Button;
    [SerializeField] private GameObject oven1Button;
    [SerializeField] private GameObject orderButton;
    [SerializeField] private GameObject eventButton;

    public MechanicalUpgrades mechUpgrades;
    public VisualUpgrades visUpgrades;

    /// <summary>
    /// Played by CashSound, which each purchase handler calls only after a token has been spent.
    /// </summary>
    [SerializeField] private AudioSource cashRegisterSound;
    /// <summary>
    /// Only ever appended to in this class, never cleared, so lines pile up one per upgrade as each
    /// flag first turns true. That includes upgrades already owned when Start runs.
    /// </summary>
    [SerializeField] private TextMeshProUGUI upgradeText;


    /// <summary>
    /// Each member maps to one stored key in AddMechUpgrade: grill1 to "upgrade_grill1" and so on,
    /// except orderTimer to "upgrade_order1" and eventTimer to "upgrade_event1". CheckForUpgrades
    /// reads the same seven keys, so a renamed key must be changed in both places.
    /// </summary>
    public enum MechanicalUpgrades { grill1, grill2, drink1, drink2, oven1, orderTimer, eventTimer }
    /// <summary>
    /// The five visual themes; their flags are read from keys prefixed "visual_" in
    /// CheckForUpgrades.
    /// </summary>
    public enum VisualUpgrades { original, retro, western, scifi, holiday }

    /// <summary>
    /// Records one mechanical upgrade as owned by writing 1 under its key. Writing the same key
    /// again has no further effect. An integer cast to this enum that matches no case stores
    /// nothing, but CheckForUpgrades still runs.
    /// </summary>
    public void AddMechUpgrade(MechanicalUpgrades upgrade)
    {
        switch (upgrade)
        {
            case MechanicalUpgrades.grill1:
                FileBasedPrefs.SetInt("upgrade_grill1", 1);
                break;
            case MechanicalUpgrades.grill2:
                FileBasedPrefs.SetInt("upgrade_grill2", 1);
                break;
            case MechanicalUpgrades.drink1:
                FileBasedPrefs.SetInt("upgrade_drink1", 1);
                break;
            case MechanicalUpgrades.drink2:
                FileBasedPrefs.SetInt("upgrade_drink2", 1);
                break;
            case MechanicalUpgrades.oven1:
                FileBasedPrefs.SetInt("upgrade_oven1", 1);
                break;
            case MechanicalUpgrades.orderTimer:
                FileBasedPrefs.SetInt("upgrade_order1", 1);
                break;
            case MechanicalUpgrades.eventTimer:
                FileBasedPrefs.SetInt("upgrade_event1", 1);
                break;
        }
        // The has-flags are set only inside CheckForUpgrades. Without this call, a flag would stay
        // false after a purchase until the next Start, and the same upgrade could be bought again
        // for another token.
        CheckForUpgrades();
    }

    public void AddVisUpgrade(VisualUpgrades upgrade)
    {
        switch (upgrade)
        {
            case VisualUpgrades.original:
                break;
            case VisualUpgrades.retro:
                break;
            case VisualUpgrades.western:
                break;
            case VisualUpgrades.scifi:
                break;
            case VisualUpgrades.holiday:
                break;

        }
    }

    /// <summary>
    /// Rebuilds owned state from storage. It reads seven mechanical keys and five visual keys, each
    /// defaulting to 0 when absent, and treats only the exact value 1 as owned (2 or -1 count as
    /// not owned). Mechanical flags are only ever set true here, never cleared. A second call adds
    /// no new text because the flags are already true, though the oven hook below fires on every
    /// call.
    /// </summary>
    public void CheckForUpgrades()
    {
        // A missing key yields the default 0. With fresh save data every check is 0, nothing is
        // appended, and no flag changes.
        int grill1Check = FileBasedPrefs.GetInt("upgrade_grill1", 0);
        int grill2Check = FileBasedPrefs.GetInt("upgrade_grill2", 0);
        int drink1Check = FileBasedPrefs.GetInt("upgrade_drink1", 0);
        int drink2Check = FileBasedPrefs.GetInt("upgrade_drink2", 0);
        int oven1Check = FileBasedPrefs.GetInt("upgrade_oven1", 0);
        int order1Check = FileBasedPrefs.GetInt("upgrade_order1", 0);
        int event1Check = FileBasedPrefs.GetInt("upgrade_event1", 0);

        // Visual keys use the same rule: only a stored 1 selects a theme.
        int original = FileBasedPrefs.GetInt("visual_original", 0);
        int retro = FileBasedPrefs.GetInt("visual_retro", 0);
        int western = FileBasedPrefs.GetInt("visual_western", 0);
        int scifi = FileBasedPrefs.GetInt("visual_scifi", 0);
        int holiday = FileBasedPrefs.GetInt("visual_holiday", 0);


        // The inner test on the flag makes the description append once per component lifetime. For
        // example, with "upgrade_grill1" saved as 1 and hasGrill1 false at Start, the line is
        // appended at startup; after a later Grill2 purchase the check runs again, finds hasGrill1
        // true, and appends nothing.
        if (grill1Check == 1)
        {
            if (!hasGrill1)
            {
                // C# string switches compare exactly and case-sensitively. A language such as
                // "english" or any value outside these thirteen appends nothing, yet the flag
                // below is still set. progressManager.instance is only read on this path, that is,
                // when a line is about to be appended.
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Grill Upgrade 1\nMeat cooks 20% faster\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Mejora de la plancha\u00A01:\n La carne se cocina un 20\u00A0% más rápido.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Melhoria da grelha 1:\n Carnes são preparadas 20% mais rápido\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Улучшение гриля 1:\n Мясо готовится на 20% быстрее\n";
                        break;
                    case "French":
                        upgradeText.text += "• Amélioration du gril 1:\n La viande cuit 20\u00A0% plus vite\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• Izgara yükseltmesi 1:\n Et %20 daha hızlı pişer\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 烧烤架升级1:\n肉类烹饪速度加快20%\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 烤架升級 1:\n 肉類烹調速度加快 20%\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 그릴 업그레이드 1:\n  고기 조리 속도가 20% 빨라집니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• グリルアップグレード1:\n肉を焼く速度が20%アップ\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Aggiornamento griglia 1:\n La carne cuoce il 20% più rapidamente.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Grill-Upgrade 1:\n Fleisch gart 20 % schneller.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie grilla nr 1:\n Czas przyrządzania mięsa jest o 20% krótszy.\n";
                        break;
                }
            }
            // Set outside the inner test, so the flag ends true whether or not a line was added,
            // and later calls skip the append.
            hasGrill1 = true;

        }

        // Same pattern as the first grill block, using "upgrade_grill2". It does not depend on
        // hasGrill1, so either grill upgrade can be owned alone.
        if (grill2Check == 1)
        {
            if (!hasGrill2)
            {
                // As above, an unmatched language leaves the text unchanged but does not stop the
                // flag from being set.
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Grill Upgrade 2\nMeat cooks 50% faster\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Mejora de la plancha\u00A02:\n La carne se cocina un 50\u00A0% más rápido.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Melhoria da grelha 2:\n Carnes são preparadas 50% mais rápido\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Улучшение гриля 2:\n Мясо готовится на 50% быстрее\n";
                        break;
                    case "French":
                        upgradeText.text += "• Amélioration du gril 2:\n La viande cuit 50\u00A0% plus vite\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• Izgara yükseltmesi 2:\n Et %50 daha hızlı pişer\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 烧烤架升级2:\n肉类烹饪速度加快50%\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 烤架升級 2:\n肉類烹調速度加快 50%\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 그릴 업그레이드 2:\n 고기 조리 속도가 50% 빨라집니다\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• グリルアップグレード2:\n肉を焼く速度が50％アップ\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Aggiornamento griglia 2:\n La carne cuoce il 50% più rapidamente\n";
                        break;
                    case "German":
                        upgradeText.text += "• Grill-Upgrade 2:\n Fleisch gart 50 % schneller\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie grilla nr 2:\n Czas przyrządzania mięsa jest o 50% krótszy\n";
                        break;
                }
            }
            hasGrill2 = true;
        }

        // First drink upgrade; same once-only append-then-flag pattern, keyed by "upgrade_drink1".
        if (drink1Check == 1)
        {
            if (!hasDrink1)
            {
                // Only the English case puts the description on one line; the other cases split
                // the title and effect with a line break.
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Drink upgrade 1. Drinks pour 20% faster\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Mejora de la máquina de bebidas\u00A01:\n El vaso se llena un 20\u00A0% más rápido.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Melhoria das bebidas 1:\n Bebidas são preparadas 20% mais rápido\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Улучшение напитков 1:\n Напитки разливаются на 20% быстрее\n";
                        break;
                    case "French":
                        upgradeText.text += "• Amélioration des boissons 1:\n Les boissons sont versées 20\u00A0% plus vite\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• İçecek yükseltmesi 1:\n İçecekler %20 daha hızlı dökülür\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 饮料升级1:\n饮料倒出速度加快20%\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 飲料升級 1:\n倒飲料速度加快 20%\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 음료 업그레이드 1:\n 음료 따르는 속도가 20% 빨라집니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• ドリンクアップグレード1:\nドリンクを注ぐ速度が20％アップ\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Aggiornamento bevanda 1:\nLe bevande si versano il 20% più rapidamente.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Getränke-Upgrade 1:\n Becher füllen sich 20 % schneller.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie napojów nr 1:\n Czas nalewania napojów jest o 20% krótszy.\n";
                        break;
                }
            }
            hasDrink1 = true;
        }

        // Second drink upgrade, keyed by "upgrade_drink2" and independent of the first.
        if (drink2Check == 1)
        {
            if (!hasDrink2)
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Drink upgrade 2. Drinks pour 50% faster\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Mejora de la máquina de bebidas\u00A02:\n El vaso se llena un 50\u00A0% más rápido.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Melhoria das bebidas 2:\n Bebidas são preparadas 50% mais rápido\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Улучшение напитков 2:\n Напитки разливаются на 50% быстрее\n";
                        break;
                    case "French":
                        upgradeText.text += "• Amélioration des boissons 2:\n Les boissons sont versées 50\u00A0% plus vite\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• İçecek yükseltmesi 2:\n İçecekler %50 daha hızlı dökülür\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 饮料升级2:\n饮料倒出速度加快50%\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 飲料升級 2:\n倒飲料速度加快 50%\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 음료 업그레이드 2:\n 음료 따르는 속도가 50% 빨라집니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• ドリンクアップグレード2:\nドリンクを注ぐ速度が50％アップ\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Aggiornamento bevanda 2:\nLe bevande si versano il 50% più rapidamente.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Getränke-Upgrade 2:\n Becher füllen sich 50 % schneller.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie napojów nr 2:\n Czas nalewania napojów jest o 50% krótszy.\n";
                        break;
                }
            }
            hasDrink2 = true;
        }

        // Oven upgrade; unlike the other blocks, it also notifies the oven object, not just this
        // component's flag.
        if (oven1Check == 1)
        {
            if (!hasOven1)
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Oven upgrade 1. Baked goods cook 20% faster\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Mejora del horno\u00A01:\n Los alimentos se cocinan un 20\u00A0% más rápido.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Melhoria do forno 1:\n Assados são preparados 20% mais rápido\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Улучшение духовки 1:\n Выпечка готовится на 20% быстрее\n";
                        break;
                    case "French":
                        upgradeText.text += "• Amélioration du four 1:\n Le four cuit 20\u00A0% plus vite\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• Fırın yükseltmesi 1:\n Pişirilmiş yiyecekler %20 daha hızlı pişer\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 烤炉升级1:\n烘焙食物速度加快20%\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 烤箱升級 1:\n烘烤物烹調速度加快 20%\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 오븐 업그레이드 1:\n 오븐에 굽는 속도가 20% 빨라집니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• オーブンアップグレード1:\nオーブン調理のスピードが20%アップ\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Aggiornamento forno 1:\n I prodotti da forno cuociono il 20% più rapidamente.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Ofen-Upgrade 1:\n Backwaren sind 20 % schneller fertig.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie piekarnika nr 1:\n Czas pieczenia jest o 20% krótszy.\n";
                        break;
                }
            }
            hasOven1 = true;
            // Outside the once-only test, so it runs on every CheckForUpgrades call that finds the
            // oven key at 1. That includes Start and each later purchase of any other upgrade,
            // because AddMechUpgrade always rechecks. bakedGoodsOvenScript.instance must be set
            // whenever the oven key is 1.
            bakedGoodsOvenScript.instance.SetUpgrade();
        }

        // Order timer extension, read from "upgrade_order1" and shown once like the others.
        if (order1Check == 1)
        {
            if (!hasOrderTimer)
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Order timer extension 1. An extra 30 seconds for orders\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Tiempo adicional para pedidos\u00A01:\n Tienes 30\u00A0segundos más para completar los pedidos.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Extensão de tempo de pedido 1:\n São 30 segundos extras para os pedidos\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Продление таймера заказов 1:\n Дополнительные 30 секунд на заказы\n";
                        break;
                    case "French":
                        upgradeText.text += "• Temps de préparation rallongé 1:\n 30 secondes de plus pour livrer les commandes\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• Sipariş zamanlayıcı uzatıcısı 1:\n Siparişler için fazladan 30 saniye\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 订单计时延长1:\n订单准备时间增加30秒\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 訂單計時器延長 1:\n訂單多獲得 30 秒\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 주문 타이머 연장 1:\n 주문 시간제한이 30초 증가합니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• オーダータイマー延長1:\n注文時間を30秒延長\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Estensione timer ordine 1:\n 30 secondi in più per gli ordini.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Bestellungs-Timer +:\n Bestellungen sind 30 Sek. länger gültig.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie zegara zamówień nr 1:\n 30 sekund więcej na realizację zamówień.\n";
                        break;
                }
            }
            hasOrderTimer = true;
        }

        // Event timer extension, read from "upgrade_event1".
        if (event1Check == 1)
        {
            if (!hasEventTimer)
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        upgradeText.text += "• Event timer extension 1. An extra 30 seconds for events\n";
                        break;
                    case "Spanish":
                        upgradeText.text += "• Tiempo adicional para eventos\u00A01:\n Tienes 30\u00A0segundos más para completar los eventos.\n";
                        break;
                    case "Portuguese":
                        upgradeText.text += "• Extensão de tempo de evento 1:\n São 30 segundos extras para os eventos\n";
                        break;
                    case "Russian":
                        upgradeText.text += "• Продление таймера событий 1:\n Дополнительные 30 секунд на события\n";
                        break;
                    case "French":
                        upgradeText.text += "• Durée des événements rallongée 1:\n Les événements durent 30 secondes de plus\n";
                        break;
                    case "Turkish":
                        upgradeText.text += "• Etkinlik zamanlayıcı uzatıcısı 1:\n Siparişler için fazladan 30 saniye\n";
                        break;
                    case "Simplified Chinese":
                        upgradeText.text += "• 事件计时延长1:\n事件完成时间增加30秒\n";
                        break;
                    case "Traditional Chinese":
                        upgradeText.text += "• 活動計時器延長 1:\n活動多獲得 30 秒\n";
                        break;
                    case "Korean":
                        upgradeText.text += "• 주문 타이머 연장 1:\n 이벤트 시간제한이 30초 증가합니다.\n";
                        break;
                    case "Japanese":
                        upgradeText.text += "• イベントタイマー延長1:\nイベント時間を30秒延長\n";
                        break;
                    case "Italian":
                        upgradeText.text += "• Estensione timer evento 1:\n 30 secondi in più per gli eventi.\n";
                        break;
                    case "German":
                        upgradeText.text += "• Event-Timer +:\n. Events dauern 30 Sekunden länger.\n";
                        break;
                    case "Polish":
                        upgradeText.text += "• Ulepszenie zegara wydarzeń nr 1:\n Wydarzenia są dłuższe o 30 sekund.\n";
                        break;
                }
            }
            hasEventTimer = true;
        }

        // The themes are tested in the order original, retro, western, scifi, holiday, and each
        // matching block clears the other four. If several keys are 1, the last one in that order
        // wins. For example, retro=1 and scifi=1 leave only isScifi true. If none are 1, no flag
        // is touched.
        if (original == 1)
        {
            isOriginal = true;
            isRetro = false;
            isWestern = false;
            isScifi = false;
            isHoliday = false;
        }

        if (retro == 1)
        {
            isOriginal = false;
            isRetro = true;
            isWestern = false;
            isScifi = false;
            isHoliday = false;
        }

        if (western == 1)
        {
            isOriginal = false;
            isRetro = false;
            isWestern = true;
            isScifi = false;
            isHoliday = false;
        }

        if (scifi == 1)
        {
            isOriginal = false;
            isRetro = false;
            isWestern = false;
            isScifi = true;
            isHoliday = false;
        }

        if (holiday == 1)
        {
            isOriginal = false;
            isRetro = false;
            isWestern = false;
            isScifi = false;
            isHoliday = true;
        }
        
    }

    /// <summary>
    /// Publishes this component for other scripts. Unity runs Awake on active objects before any
    /// Start, so instance is set before other scripts' Start methods read it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Syncs flags from saved keys before the player can buy anything, so owned upgrades are
        // refused by the handlers and the oven hook fires at load. Upgrades saved earlier get
        // their description lines appended here.
        CheckForUpgrades();
    }

    /// <summary>
    /// Purchase handler for the first grill upgrade. It takes one of three branches: already owned
    /// shows a popup; at least one token spends it and records the upgrade; otherwise it shows a
    /// localized not-enough popup. In every branch it then redraws the token label. For example, 3
    /// tokens becomes 2 and the English label reads "Upgrade Tokens: 2".
    /// </summary>
    public void Grill1()
    {
        if (!hasGrill1)
        {
            // Every upgrade costs exactly one token. A count of zero, or anything below one, goes
            // to the refusal branch, so this handler never drives the balance below zero.
            if (progressManager.instance.tokens >= 1)
            {
                // The token is taken before the upgrade is stored and before SaveData, so the
                // saved balance already includes the spend.
                progressManager.instance.tokens -= 1;
                // This also runs CheckForUpgrades, which sets hasGrill1 and appends the
                // description, so a repeat click now takes the owned branch.
                AddMechUpgrade(MechanicalUpgrades.grill1);
                CashSound();
                // Runs last, after the decrement and the stored key, so the saved progress holds
                // the new token count.
                progressManager.instance.SaveData();
            }
            else
            {
                // The message is picked by the same language strings as elsewhere; a language
                // outside the list shows no popup at all.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más fichas!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais fichas!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше жетонов!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage de jetons pour ça!");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla Jetona ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "你需要更多代币！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "你必須先有更多代幣！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "토큰이 부족합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずトークンが必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più gettoni!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Du brauchst mehr Marken!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej żetonów!");
                        break;
                }
            }
        }
        else
        {
            // This branch uses the same English text for every language.
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Reached from all three branches, so even a refused or repeated purchase redraws the
        // count. An unmatched language leaves the label text as it was.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Purchase handler for the second grill upgrade: same flow and one-token cost as Grill1, gated
    /// only by hasGrill2, so it can be bought without the first grill upgrade.
    /// </summary>
    public void Grill2()
    {
        if (!hasGrill2)
        {
            // A balance below one falls through to the localized refusal popup below.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                AddMechUpgrade(MechanicalUpgrades.grill2);
                CashSound();
                // Saves only on the successful branch; refusals change no stored state.
                progressManager.instance.SaveData();
            }
            else
            {
                // Unknown language values match no case and show nothing.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Label refresh runs whichever branch was taken above.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Purchase handler for the first drink upgrade, following the Grill1 flow with hasDrink1 and
    /// the drink1 key.
    /// </summary>
    public void Drink1()
    {
        if (!hasDrink1)
        {
            // One token is the whole price; with 1 token the purchase succeeds and leaves 0.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                // Stores the key and rechecks, which sets hasDrink1 before the sound and save.
                AddMechUpgrade(MechanicalUpgrades.drink1);
                CashSound();
                progressManager.instance.SaveData();
            }
            else
            {
                // Localized refusal when the balance is below one.
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            // Owned branch; no tokens are spent and nothing is saved.
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Redraws the balance; for example, a successful buy from 5 tokens shows "Upgrade Tokens:
        // 4" in English.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Purchase handler for the second drink upgrade; gated only by hasDrink2, with the same
    /// one-token flow.
    /// </summary>
    public void Drink2()
    {
        if (!hasDrink2)
        {
            // Same cost test as the other handlers.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                // Records drink2 and rechecks, so hasDrink2 is true when this returns.
                AddMechUpgrade(MechanicalUpgrades.drink2);
                CashSound();
                progressManager.instance.SaveData();
            }
            else
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Label refresh after any branch, using the current language.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Purchase handler for the oven upgrade. On success the recheck inside AddMechUpgrade also
    /// calls the oven object's SetUpgrade.
    /// </summary>
    public void Oven1()
    {
        if (!hasOven1)
        {
            // A balance below one goes to the refusal popup instead.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                // After this, hasOven1 is true and the oven hook has already run, before the sound
                // plays.
                AddMechUpgrade(MechanicalUpgrades.oven1);
                CashSound();
                progressManager.instance.SaveData();
            }
            else
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Redraws the balance in the current language whether or not the purchase went through.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Purchase handler for the order timer extension; the flag is hasOrderTimer and the stored key
    /// is "upgrade_order1".
    /// </summary>
    public void Order1()
    {
        if (!hasOrderTimer)
        {
            // Same one-token price as every other upgrade here.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                // Stores "upgrade_order1" through the enum mapping, then rechecks to set
                // hasOrderTimer.
                AddMechUpgrade(MechanicalUpgrades.orderTimer);
                CashSound();
                progressManager.instance.SaveData();
            }
            else
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Label refresh reached from every branch.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }
    /// <summary>
    /// Writes the balance with the English prefix whatever the current language is, unlike the
    /// localized refresh at the end of each purchase handler.
    /// </summary>
    public void CalculateTokens()
    {
        tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
    }
    /// <summary>
    /// Purchase handler for the event timer extension; the flag is hasEventTimer and the stored key
    /// is "upgrade_event1".
    /// </summary>
    public void Event1()
    {
        if (!hasEventTimer)
        {
            // A balance of at least one is required; otherwise the localized refusal below is
            // shown.
            if (progressManager.instance.tokens >= 1)
            {
                progressManager.instance.tokens -= 1;
                // Stores "upgrade_event1" and rechecks, so hasEventTimer is set before the save.
                AddMechUpgrade(MechanicalUpgrades.eventTimer);
                CashSound();
                // Saves after both the token decrement and the stored key, as in the other
                // handlers.
                progressManager.instance.SaveData();
            }
            else
            {
                switch (progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You don't have enough upgrade tokens!");
                        break;
                    case "Spanish":
                        GameManagement.UtilityScript.ContextPopup("Mejoras del restaurante", "¡Necesitas más dinero!");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Melhorias do restaurante", "Você precisa de mais dinheiro!");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Обновления ресторана", "Нужно больше денег!");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Améliorations du restaurant", "Il te faut davantage d'argent pour ça");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Restoran Yükseltmeleri", "İlk önce, daha fazla paraya ihtiyacın var!");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐馆升级", "金钱不足！");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("餐廳升級", "首先，你要有更多錢！");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("식당 업그레이드", "우선 돈을 벌어야 합니다!");
                        break;
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("レストランのアップグレード", "まずお金が必要です！");
                        break;
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("Aggiornamenti ristorante", "Ti servono più soldi!");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Restaurant-Upgrades", "Erst brauchst du mehr Geld!");
                        break;
                    case "Polish":
                        GameManagement.UtilityScript.ContextPopup("Ulepszenia restauracji", "Najpierw uzbieraj więcej pieniędzy!");
                        break;
                }
            }
        }
        else
        {
            // Owned branch shows the shared English message and changes nothing.
            GameManagement.UtilityScript.ContextPopup("Restaurant Upgrades", "You already own this upgrade!");
        }

        // Last step of the handler, run whichever branch was taken above.
        switch (progressManager.instance.language)
        {
            case "English":
                tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens;
                break;
            case "Spanish":
                tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens;
                break;
            case "Portuguese":
                tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens;
                break;
            case "Russian":
                tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens;
                break;
            case "French":
                tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens;
                break;
            case "Turkish":
                tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens;
                break;
            case "Simplified Chinese":
                tokenText.text = "升级代币： " + progressManager.instance.tokens;
                break;
            case "Traditional Chinese":
                tokenText.text = "升級代幣： " + progressManager.instance.tokens;
                break;
            case "Korean":
                tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens;
                break;
            case "Japanese":
                tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens;
                break;
            case "Italian":
                tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens;
                break;
            case "German":
                tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens;
                break;
            case "Polish":
                tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens;
                break;
        }
    }

    /// <summary>
    /// Plays the register sound. In this class it is called only after a token has been spent,
    /// never on a refusal or an already-owned click.
    /// </summary>
    public void CashSound()
    {
        cashRegisterSound.Play();
    }
}
