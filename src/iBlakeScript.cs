/*
 * Drives a scripted character voice that depends on saved progress flags. Start reads three
 * FileBasedPrefs keys. If the intro is already done, it hides the plug and removes the bomb;
 * otherwise it arms the first-time trigger object. IntroSequence, also reached through
 * BeginIntroSeq, saves the intro flag, plays the intro line with a localized popup, then forces
 * the bomb to explode and hides the plug. When "Main Character" enters this object's trigger, the
 * first entry plays a one-off line followed by a delayed popup. Later entries play a random quip
 * if nothing is already playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class iBlakeScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Each new copy overwrites it, so with several copies in a scene only the last
    /// one to wake is reachable here.
    /// </summary>
    public static iBlakeScript instance;
    string iBlakeConvo;
    public bool isSpeaking;
    [SerializeField] GameObject plug;
    [SerializeField] burgerBombScript iBlakeBomb;
    [SerializeField] AudioClip[] iBlakeLines, iBlakeQuips;
    [SerializeField] AudioSource iBlakeAudioSource;
    [SerializeField] GameObject iblakeFirstTimeTrigger;
    /// <summary>
    /// Read once in Start from the saved final_iblake_call key. Any nonzero value silences every
    /// trigger response in OnTriggerEnter.
    /// </summary>
    int iblakeDead;
    /// <summary>
    /// Cached copies of saved flags. firsttime and intro are also set in memory when they are
    /// saved, so later checks in the same session see the new values without reading the file
    /// again.
    /// </summary>
    int firsttime, intro, unlocked;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {     
        unlocked = FileBasedPrefs.GetInt("rec1");
        intro = FileBasedPrefs.GetInt("iBlakeIntro");
        firsttime = FileBasedPrefs.GetInt("iBlakeFirstTime");
        // Nothing changes unless rec1 is 1. With the intro flag set, the finished state (no plug,
        // no bomb) is rebuilt on load; without it, the first-time trigger object is enabled
        // instead.
        if (unlocked == 1)
        {
            if (intro == 1)
            {
                plug.SetActive(false);
                Destroy(iBlakeBomb.gameObject);
            }
            else
            {
                iblakeFirstTimeTrigger.SetActive(true);
            }
        }
        iblakeDead = FileBasedPrefs.GetInt("final_iblake_call");
    }

    public void BeginIntroSeq()
    {
        IntroSequence();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && iblakeDead == 0)
        {
            // The first entry saves the flag, plays iBlakeLines[1], starts subtitle 1 and queues
            // the popup. firsttime becomes 1 before the next check, so the quip branch below is
            // reached in this same call and is held back only by isPlaying.
            if (firsttime == 0)
            {
                FileBasedPrefs.SetInt("iBlakeFirstTime", 1);
                firsttime = 1;
                iBlakeAudioSource.clip = iBlakeLines[1];
                iBlakeAudioSource.Play();
                StartCoroutine(FirstTimePopup());
                GameManagement.UtilityScript.StartSubtitle(1);
            }
            if (firsttime == 1 && !iBlakeAudioSource.isPlaying)
            {
                // The int overload of Random.Range excludes the upper bound, so every index from 0
                // to Length-1 can be chosen. The array needs at least one clip.
                iBlakeAudioSource.clip = iBlakeQuips[Random.Range(0, iBlakeQuips.Length)];
                iBlakeAudioSource.Play();
            }
        }

    }

    IEnumerator FirstTimePopup()
    {
        // Delays the popup until one second after the first-time line ends. For example, a 12 s
        // clip shows the popup at 13 s.
        yield return new WaitForSeconds(iBlakeLines[1].length + 1);
        // The popup text is chosen by the current language. A language without a case here shows
        // no popup.
        switch (progressManager.instance.language)
        {
            case "English": GameManagement.UtilityScript.ContextPopup("The Fabricator", "Use the Fabricator to create new items. It was made by someone named 'E7'"); break;
            case "Spanish": GameManagement.UtilityScript.ContextPopup("Fabricador", "El fabricador sirve para crear objetos nuevos. Lo creó un tal «E7»."); break;
            case "Portuguese": GameManagement.UtilityScript.ContextPopup("O Fabricador", "Use o Fabricador para criar novos itens. Ele foi feito por alguém chamado 'E7'"); break;
            case "Russian": GameManagement.UtilityScript.ContextPopup("Фабрикатор", "Используйте фабрикатор для создания новых предметов. Его сделал некто E7."); break;
            case "French": GameManagement.UtilityScript.ContextPopup("Fabricateur", "Utilise le fabricateur pour créer de nouveaux objets. Il a été inventé par un certain E7"); break;
            case "Turkish": GameManagement.UtilityScript.ContextPopup("İmalatçı", "İmalatçıyı kullanarak, yeni nesneler oluştur. 'E7' adında biri tarafından yapılmıştı"); break;
            case "Simplified Chinese": GameManagement.UtilityScript.ContextPopup("合成机", "使用合成机制作新物品。这是某个叫「E7」的人留下来的"); break;
            case "Traditional Chinese": GameManagement.UtilityScript.ContextPopup("製造器", "使用製造器打造新物品，這是一個叫做「E7」的人製作的"); break;
            case "Korean": GameManagement.UtilityScript.ContextPopup("제조기", "제조기를 사용해 새로운 아이템을 만드세요. 'E7'라는 사람이 만들었습니다."); break;
            case "Japanese": GameManagement.UtilityScript.ContextPopup("ファブリケーター", "ファブリケーターを使って新しいアイテムを作れます。「E7」という人が作ったようです"); break;
            case "Italian": GameManagement.UtilityScript.ContextPopup("Il Fabbricatore", "Usa il Fabbricatore per creare nuovi oggetti. È stato realizzato da un certo 'E7'"); break;
            case "German": GameManagement.UtilityScript.ContextPopup("Der Fabrikator", "Mit dem Fabrikator, der von einem gewissen E7 erbaut wurde, kannst du neue Gegenstände anfertigen."); break;
            case "Polish": GameManagement.UtilityScript.ContextPopup("Fabrykator", "Użyj fabrykatora do tworzenia nowych przedmiotów. Skonstruował go ktoś znany jako „E7”."); break;
        }
    }
    public void IntroSequence()
    {
        // The flag is saved before the sequence runs, so reloading partway through takes the
        // intro-done path in Start.
        FileBasedPrefs.SetInt("iBlakeIntro", 1);
        intro = 1;
        StartCoroutine(IntroSeq());
    }

    IEnumerator IntroSeq()
    {
        
        // The intro uses subtitle 2 and iBlakeLines[0]. Subtitle 1 and iBlakeLines[1] belong to
        // the first-time line in OnTriggerEnter.
        GameManagement.UtilityScript.StartSubtitle(2);
        iBlakeAudioSource.clip = iBlakeLines[0];
        iBlakeAudioSource.Play();
        switch (progressManager.instance.language)
        {
            case "English": GameManagement.UtilityScript.ContextPopup("Is your closet talking?", "Where is that noise coming from? Go investigate!"); break;
            case "Spanish": GameManagement.UtilityScript.ContextPopup("Armario parlante", "¿De dónde sale ese sonido? ¡Ve a investigar!"); break;
            case "Portuguese": GameManagement.UtilityScript.ContextPopup("Seu armário está falando?", "De onde vem esse barulho? Vá investigar!"); break;
            case "Russian": GameManagement.UtilityScript.ContextPopup("Ваш шкаф разговаривает?", "Откуда исходит этот шум? Сходите разузнайте!"); break;
            case "French": GameManagement.UtilityScript.ContextPopup("Ce placard parle ?", "D'où vient ce bruit ? Va donc voir !"); break;
            case "Turkish": GameManagement.UtilityScript.ContextPopup("Dolabın mı konuşuyor?", "Ses nerden geliyor? Git araştır!"); break;
            case "Simplified Chinese": GameManagement.UtilityScript.ContextPopup("你的壁橱在说话吗?", "赶紧去查查声音是从哪儿传出来的！"); break;
            case "Traditional Chinese": GameManagement.UtilityScript.ContextPopup("你的壁櫥在說話嗎?", "那個聲響是從哪裡來得？快去調查！"); break;
            case "Korean": GameManagement.UtilityScript.ContextPopup("옷장이 말을 하는 건가요?", "저 소리는 어디서 오는 걸까요? 가서 확인하세요!"); break;
            case "Japanese": GameManagement.UtilityScript.ContextPopup("クローゼットが話しかけてきますか？", "どこから聞こえてくるのでしょう？探してみましょう"); break;
            case "German": GameManagement.UtilityScript.ContextPopup("Dein Kleiderschrank spricht?", "Woher kommt dieses Geräusch? Geh nachsehen!"); break;
            case "Italian": GameManagement.UtilityScript.ContextPopup("Il tuo armadio parla ?", "Da dove viene quel rumore? Vai a controllare!"); break;
            case "Polish": GameManagement.UtilityScript.ContextPopup("Czy twoja szafa mówi?", "Skąd dochodzi ten hałas? Sprawdź to!"); break;

        }
        // Fires the bomb 9 seconds before the intro clip ends and hides the plug 5 seconds after
        // that. For example, a 30 s clip explodes the bomb at 21 s and hides the plug at 26 s.
        yield return new WaitForSeconds(iBlakeAudioSource.clip.length - 9f);
        iBlakeBomb.ForceExplosion();
        yield return new WaitForSeconds(5f);
        plug.SetActive(false);
    }
}
