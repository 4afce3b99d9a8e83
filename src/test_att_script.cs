/*
 * Turns an object into a close-up view: Interact swaps the player camera for this object's camera,
 * pauses the player, frees the cursor, shows the stuff objects and selects the exit button. Update
 * glides the camera from startPos toward endPos. The view is left by calling Interact again, by
 * Tab, E or the left bumper, or when the game is paused with timeScale at zero. A shared 0.5 s
 * cooldown keeps one press from both opening and closing it. A book that is not the apartment copy
 * is saved as found on opening, and order forms show the token count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using InControl;
using UnityEngine.UI;
using GameManagement;
using UnityEngine.SceneManagement;

public class test_att_script : MonoBehaviour, ICrosshair, IInteractive
{
    /// <summary>
    /// Only changes what Start writes; an order form shows the localized upgrade token count in
    /// tokenText.
    /// </summary>
    public bool isOrderForm;
    [SerializeField] TextMeshProUGUI tokenText;
    /// <summary>
    /// True while the close-up is open; Update reads it to handle the exit keys, the cursor and the
    /// pause check.
    /// </summary>
    public bool attention;
    [SerializeField] private GameObject camera;
    [SerializeField] private GameObject startPos;
    [SerializeField] private GameObject endPos;
    private bool isLerp;
    /// <summary>
    /// Seconds left in the camera glide; it is reset to 0.4 each time a glide ends.
    /// </summary>
    private float lerpTimer;
    private GameObject playerCam;
    [SerializeField] GraphicRaycaster gr;
    private InputDevice id;
    /// <summary>
    /// Seconds before another toggle is accepted. It is set to 0.5 after every open, close or key
    /// exit, and Interact and the exit keys act only once it reaches zero.
    /// </summary>
    private float cooldown;
    [SerializeField] bookScript book;
    [SerializeField] GameObject exitButton;
    /// <summary>
    /// Shown when the view opens and hidden only by QuitScren; closing through Interact leaves them
    /// as they are.
    /// </summary>
    [SerializeField] private GameObject[] stuff;

    public void Interact()
    {
        if (cooldown <= 0)
        {
            // The same call opens or closes the view depending on the new value.
            attention = !attention;
            if (attention)
            {
                camera.SetActive(true);
                UtilityScript.PausePlayer();
                playerCam.SetActive(false);

                // Snaps the camera to the start pose so each glide starts from the same place.
                camera.transform.position = startPos.transform.position;
                camera.transform.rotation = startPos.transform.rotation;
                isLerp = true;

                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                // Waits to the end of the frame, then clears and sets the selection, so the exit
                // button gets UI focus.
                StartCoroutine(InteractionDelay());

                foreach (GameObject item in stuff)
                {
                    item.SetActive(true);
                }

                // A null book means this object is not a book. A non-apartment copy saves its pref
                // as 1 and shows the popup on every opening, with no check for an earlier find.
                if (book != null)
                {
                    if (!book.apartmentCopy)
                    {
                        FileBasedPrefs.SetInt(book.playerprefid, 1);
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                UtilityScript.ContextPopup("Collectibles", "You found a book! A copy has been sent to your apartment");
                                break;
                            case "Spanish":
                                UtilityScript.ContextPopup("Artículos coleccionables","Has encontrado un libro. Recibirás una copia en tu domicilio.");
                                break;
                            case "Portuguese":
                                UtilityScript.ContextPopup("Colecionáveis", "Você encontrou um livro! Uma cópia foi enviada ao seu apartamento");
                                break;
                            case "Russian":
                                UtilityScript.ContextPopup("Коллекции", "Вы нашли книгу! Экземпляр отправлен в вашу квартиру.");
                                break;
                            case "French":
                                UtilityScript.ContextPopup("Objets à collectionner", "Tu as trouvé un livre\u00a0! Il vient d'être envoyé chez toi");
                                break;
                            case "Turkish":
                                UtilityScript.ContextPopup("Koleksiyon Ürünleri", "Bir kitap buldun! Bir kopyası dairene gönderildi");
                                break;
                            case "Simplified Chinese":
                                UtilityScript.ContextPopup("收藏品", "你找到了一本书！已经往你的公寓送了一份副本");
                                break;
                            case "Traditional Chinese":
                                UtilityScript.ContextPopup("收藏品", "你找到一本書！此書已送達你的公寓");
                                break;
                            case "Korean":
                                UtilityScript.ContextPopup("수집품", "책을 찾았습니다! 아파트로 한 권 보내드렸습니다.");
                                break;
                            case "Japanese":
                                UtilityScript.ContextPopup("アイテム獲得", "本を見つけました！1冊アパートに送られました");
                                break;
                            case "Italian":
                                UtilityScript.ContextPopup("Collezionabili", "Hai trovato un libro! Una copia è stata inviata al tuo appartamento");
                                break;
                            case "German":
                                UtilityScript.ContextPopup("Sammlerstücke","Du hast ein Buch gefunden! Ein identisches Exemplar wurde zu dir nach Hause geliefert.");
                                break;
                            case "Polish":
                                UtilityScript.ContextPopup("Przedmioty do zebrania","Znajdujesz książkę! Jej egzemplarz został wysłany do twojego mieszkania.");
                                break;
                        }
                    }
                }
            }
            else
            {
                camera.SetActive(false);
                playerCam.SetActive(true);
                UtilityScript.ResumePlayer();

                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            // Set after either branch, so the next toggle waits 0.5 s.
            cooldown = 0.5f;
        }
    }

    IEnumerator InteractionDelay()
    {
        yield return new WaitForEndOfFrame();
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(exitButton);
    }

    private void Start()
    {
        lerpTimer = 0.4f;
        // Finds the player camera by the name "Camera"; the view swaps it off and on.
        playerCam = GameObject.Find("Camera");
        cooldown = 0.5f;

        if (isOrderForm)
        {
            // A language not listed leaves tokenText as it was.
            switch (progressManager.instance.language)
            {
                case "English":
                    tokenText.text = "Upgrade Tokens: " + progressManager.instance.tokens.ToString();
                    break;
                case "Spanish":
                    tokenText.text = "Fichas de mejora: " + progressManager.instance.tokens.ToString();
                    break;
                case "Portuguese":
                    tokenText.text = "Fichas de melhoria: " + progressManager.instance.tokens.ToString();
                    break;
                case "Russian":
                    tokenText.text = "Жетоны улучшения: " + progressManager.instance.tokens.ToString();
                    break;
                case "French":
                    tokenText.text = "Jetons d'amélioration: " + progressManager.instance.tokens.ToString();
                    break;
                case "Turkish":
                    tokenText.text = "Jetonları Yükselt: " + progressManager.instance.tokens.ToString();
                    break;
                case "Simplified Chinese":
                    tokenText.text = "升级代币： " + progressManager.instance.tokens.ToString();
                    break;
                case "Traditional Chinese":
                    tokenText.text = "升級代幣： " + progressManager.instance.tokens.ToString();
                    break;
                case "Korean":
                    tokenText.text = "업그레이드 토큰: " + progressManager.instance.tokens.ToString();
                    break;
                case "Japanese":
                    tokenText.text = "アップグレード　トークン： " + progressManager.instance.tokens.ToString();
                    break;
                case "Italian":
                    tokenText.text = "Gettoni aggiornamento: " + progressManager.instance.tokens.ToString();
                    break;
                case "German":
                    tokenText.text = "Upgrade-Marken: " + progressManager.instance.tokens.ToString();
                    break;
                case "Polish":
                    tokenText.text = "Żetony ulepszeń: " + progressManager.instance.tokens.ToString();
                    break;
            }
        }
    }

    private void Update()
    {
        id = InputManager.ActiveDevice;
        if (attention)
        {
            // The cooldown stops the same E press that opened the view through Interact from
            // closing it within 0.5 s.
            if (cooldown <= 0f && (Input.GetKeyDown(KeyCode.Tab) || id.LeftBumper || Input.GetKeyDown(KeyCode.E)))
            {
                QuitScren();
                cooldown = 0.5f;
            }
        }
        if (isLerp)
        {
            // Each frame moves a fraction deltaTime × 8 of the remaining way: about 0.133 at 60
            // fps. After 0.4 s, about 24 frames, roughly 3% is left, and the camera stays there
            // when the glide stops.
            camera.transform.position = Vector3.Slerp(camera.transform.position, endPos.transform.position, Time.deltaTime * 8f);
            camera.transform.rotation = Quaternion.Slerp(camera.transform.rotation, endPos.transform.rotation, Time.deltaTime * 8f);
            lerpTimer -= Time.deltaTime;

            if (lerpTimer <= 0f)
            {
                isLerp = false;
                lerpTimer = 0.4f;
            }
        }
        // It keeps counting down only while not negative, so it settles just below zero.
        if(cooldown >= 0f)
        {
            cooldown -= Time.deltaTime;
        }

        if (attention)
        {
            // Forced every frame while the view is open, so other scripts that lock the cursor
            // cannot hide it.
            Cursor.visible = true;
            if (Cursor.lockState != CursorLockMode.None)
                Cursor.lockState = CursorLockMode.None;
        }


        // Pausing closes the view right away, with no cooldown check.
        if (attention && Time.timeScale <= 0f) QuitScren();
    }

    /// <summary>
    /// Full exit: restores the player camera and cursor, clears attention, hides stuff and clears
    /// the UI selection.
    /// </summary>
    public void QuitScren()
    {
        camera.SetActive(false);
        playerCam.SetActive(true);
        UtilityScript.ResumePlayer();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        attention = false;

        foreach (var item in stuff)
        {
            item.SetActive(false);
        }

        EventSystem.current.SetSelectedGameObject(null);
    }
}
