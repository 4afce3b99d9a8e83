/*
 * Handles a pickup that plays an audio log when the player interacts with it. Interact refuses
 * while the HUD reports a recording in progress, showing a popup in the current language.
 * Otherwise it plays the equip sound, hands the cassette's clip and title to the HUD, stores the
 * pickup under playerprefid in FileBasedPrefs, and starts subtitles when the Subtitles preference
 * is 1. Non-collectible instances also add to progressManager's cassette total and then remove
 * themselves. Start reads the same saved flag in opposite ways: a non-collectible copy disappears
 * once the log has been picked up, and a collectible copy disappears until it has.
 */
using GameManagement;
using UnityEngine;

public class cassetteScript : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Supplies the clip and in-game title passed to the HUD; both are read on every interaction
    /// that gets past the playing check.
    /// </summary>
    [SerializeField]
	private CassetteContents cassette;
    /// <summary>
    /// Save key read by Start and written by Interact, where 1 means the log has been picked up. A
    /// pickup and the collectible copy meant to replace it need the same key for the swap in Start
    /// to work.
    /// </summary>
    public string playerprefid;
	[SerializeField]
	private AudioClip equipSound;
    /// <summary>
    /// Chooses between two behaviours: false is a one-time pickup that counts and destroys itself,
    /// while true stays in the scene and can be replayed.
    /// </summary>
    public bool collectible;
    
    /// <summary>
    /// One subtitle card per language. Interact picks one by the exact language string from
    /// progressManager, and a language with no matching case starts no subtitles.
    /// </summary>
    [SerializeField, Header("Language Support")]
    private subtitleScript englishCard;
    [SerializeField]
    private subtitleScript spanishCard;
    [SerializeField]
    private subtitleScript portugueseCard;
    [SerializeField]
    private subtitleScript russianCard;
    [SerializeField]
    private subtitleScript frenchCard;
    [SerializeField]
    private subtitleScript turkishCard;
    [SerializeField]
    private subtitleScript simpChinCard;
    [SerializeField]
    private subtitleScript tradChinCard;
    [SerializeField]
    private subtitleScript koreanCard;
    [SerializeField]
    private subtitleScript japaneseCard;
    [SerializeField]
    private subtitleScript italianCard;
    [SerializeField]
    private subtitleScript germanCard;
    [SerializeField]
    private subtitleScript polishCard;

	/// <summary>
	/// Found among the children during Start, so Interact relies on Start having run first.
	/// </summary>
	private AudioSource source;

	/// <summary>
	/// When a log is already playing, the wait popup is the only result, so nothing is played,
	/// saved or counted.
	/// </summary>
	public void Interact()
	{
        if (playerHudScript.instance.isPlayingRecording)
        {
            // Language names must match these strings exactly; any other value shows no popup at
            // all.
            switch (progressManager.instance.language)
            {
                case "English":
                    UtilityScript.ContextPopup("Audio Recordings", "Wait until the current audio log is finished playing!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Grabaciones de audio", "Espera a que acabe de reproducirse la entrada de audio actual");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Gravações de áudio", "Aguarde até o áudio atual terminar de ser reproduzido!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Аудиозаписи", "Дождитесь окончания текущей аудиозаписи!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Enregistrements audio", "Attends que l'enregistrement actuel soit terminé");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Ses Kayıtları", "Güncel ses kayıtları çalmayı bitirene kadar bekle!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("录音文件", "请等待当前录音播放完后再听下一个！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("音訊錄製", "等到目前的音訊記錄檔播放完畢為止！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("음성 녹음 파일", "현재 재생 중인 음성 기록이 끝날 때까지 기다리세요!");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("オーディオログ", "今のオーディオログを聴き終わるまで待とう");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Audioaufnahmen", "Warte, bis das aktuelle Audioprotokoll fertig abgespielt ist!");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Registrazioni audio", "Attendi fino al termine della riproduzione della registrazione corrente!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Nagrania audio", "Poczekaj, aż zapis audio zostanie odtworzony do końca.");
                    break;
            }
        }
        else
        {
            // One-time path. The counter is raised before the object is destroyed, so each
            // non-collectible pickup adds exactly one to totalCassettes.
            if (collectible == false)
            {
                source.clip = equipSound;
                source.Play();
                playerHudScript.instance.AudioRecording(cassette.clip, cassette.inGameCassetteTitle);
                progressManager.instance.totalCassettes++;
                // Marks the log as found. On the next load, Start uses this flag to remove this
                // pickup and keep any collectible copy.
                FileBasedPrefs.SetInt(playerprefid, 1);
                // A missing preference reads as 0, so subtitles show only when it has been set to
                // 1.
                if (FileBasedPrefs.GetInt("Subtitles", 0) == 1)
                {
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            screenspaceSubtitleSystem.instance.StartSubtitle(englishCard);
                            break;
                        case "Spanish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(spanishCard);
                            break;
                        case "Portuguese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(portugueseCard);
                            break;
                        case "Russian":
                            screenspaceSubtitleSystem.instance.StartSubtitle(russianCard);
                            break;
                        case "French":
                            screenspaceSubtitleSystem.instance.StartSubtitle(frenchCard);
                            break;
                        case "Turkish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(turkishCard);
                            break;
                        case "Simplified Chinese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(simpChinCard);
                            break;
                        case "Traditional Chinese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(tradChinCard);
                            break;
                        case "Korean":
                            screenspaceSubtitleSystem.instance.StartSubtitle(koreanCard);
                            break;
                        case "Japanese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(japaneseCard);
                            break;
                        case "Italian":
                            screenspaceSubtitleSystem.instance.StartSubtitle(italianCard);
                            break;
                        case "German":
                            screenspaceSubtitleSystem.instance.StartSubtitle(germanCard);
                            break;
                        case "Polish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(polishCard);
                            break;
                    }
                }
                // Destruction comes after the HUD call and the subtitle start, so both are handed
                // off before this object goes.
                Destroy(gameObject);
            }
            else
            {
                // Replay path: the same steps without the counter and without destruction.
                // Replaying a collectible log does not raise totalCassettes, and the object stays
                // for later replays.
                source.clip = equipSound;
                source.Play();
                playerHudScript.instance.AudioRecording(cassette.clip, cassette.inGameCassetteTitle);
                FileBasedPrefs.SetInt(playerprefid, 1);
                if (FileBasedPrefs.GetInt("Subtitles", 0) == 1)
                {
                    switch (progressManager.instance.language)
                    {
                        case "English":
                            screenspaceSubtitleSystem.instance.StartSubtitle(englishCard);
                            break;
                        case "Spanish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(spanishCard);
                            break;
                        case "Portuguese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(portugueseCard);
                            break;
                        case "Russian":
                            screenspaceSubtitleSystem.instance.StartSubtitle(russianCard);
                            break;
                        case "French":
                            screenspaceSubtitleSystem.instance.StartSubtitle(frenchCard);
                            break;
                        case "Turkish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(turkishCard);
                            break;
                        case "Simplified Chinese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(simpChinCard);
                            break;
                        case "Traditional Chinese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(tradChinCard);
                            break;
                        case "Korean":
                            screenspaceSubtitleSystem.instance.StartSubtitle(koreanCard);
                            break;
                        case "Japanese":
                            screenspaceSubtitleSystem.instance.StartSubtitle(japaneseCard);
                            break;
                        case "Italian":
                            screenspaceSubtitleSystem.instance.StartSubtitle(italianCard);
                            break;
                        case "German":
                            screenspaceSubtitleSystem.instance.StartSubtitle(germanCard);
                            break;
                        case "Polish":
                            screenspaceSubtitleSystem.instance.StartSubtitle(polishCard);
                            break;
                    }
                }
            }
        }
	}

	/// <summary>
	/// Runs once at load and uses the saved flag to decide whether this instance belongs in the
	/// scene.
	/// </summary>
	private void Start()
	{
		source = GetComponentInChildren<AudioSource>();
        // With the flag at 1, a non-collectible pickup is destroyed here, while a collectible one
        // sharing the key survives. With the flag at 0 (or unset) it is the other way round.
        if (collectible == false)
		    if (FileBasedPrefs.GetInt(playerprefid, 0) == 1)
		    {
			    Destroy(gameObject);
		    }
        if (collectible == true)
        {
            if (FileBasedPrefs.GetInt(playerprefid, 0) != 1)
            {
                Destroy(gameObject);
            }
        }
	}
}
