/*
 * A collectible burger token that stays collected across sessions. Its save key joins the active
 * scene's name to the object's name, so two tokens with the same name in one scene share one key.
 * On the first touch by the player, it adds a token in progressManager, hides the visual, removes
 * the box collider and marks the key. It also plays the pickup sound, runs any optional event and
 * shows a popup in the current language. The object is destroyed once the sound's clip length has
 * passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameManagement;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class burgerCoinScript : MonoBehaviour
{
    [SerializeField] GameObject coin;
    AudioSource source;
    public string playerPrefId;
    bool collected;
    [Header("Optional Events")]
    [SerializeField] UnityEvent postCollectionAction;
    void Start()
    {
        source = GetComponent<AudioSource>();
        // Example: a token named Coin (2) in scene City gets the key CityCoin (2); any value set
        // in the Inspector is overwritten here.
        playerPrefId = SceneManager.GetActiveScene().name + name;
        // A token collected in an earlier load is removed before it can be touched.
        if (FileBasedPrefs.GetInt(playerPrefId, 0) == 1)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            // collected stops a repeated trigger entry from paying out again before the collider
            // removal takes effect, so the reward is given once.
            if (!collected)
            {
                collected = true;
                progressManager.instance.tokens ++;
                coin.SetActive(false);
                Destroy(GetComponent<BoxCollider>());
                FileBasedPrefs.SetInt(playerPrefId, 1);
                source.Play();
                StartCoroutine(DestroyDelay());
                if(postCollectionAction != null)
                {
                    postCollectionAction.Invoke();
                }
                // The popup text follows progressManager.language; an unlisted language shows no
                // popup, though the token is still counted and saved.
                switch (progressManager.instance.language)
                {
                    case "English":
                        UtilityScript.ContextPopup("Burger Tokens", "You found a token! Use it to upgrade the restaurant!");
                        break;
                    case "Spanish":
                        UtilityScript.ContextPopup("Fichas de hamburguesa", "¡Has encontrado una ficha! Úsala para mejorar la hamburguesería");
                        break;
                    case "Portuguese":
                        UtilityScript.ContextPopup("Fichas de hambúrguer", "Você encontrou uma ficha. Use-a para melhorar o restaurante!");
                        break;
                    case "Russian":
                        UtilityScript.ContextPopup("Жетоны бургеров", "Вы нашли жетон! Используйте его, чтобы улучшить ресторан!");
                        break;
                    case "French":
                        UtilityScript.ContextPopup("Jetons Burger", "Tu as trouvé un jeton ! Utilise-le pour améliorer le restaurant!");
                        break;
                    case "Turkish":
                        UtilityScript.ContextPopup("Burger Jetonları", "Bir jeton buldun! Onu restoranı yükseltmek için kullan!");
                        break;
                    case "Simplified Chinese":
                        UtilityScript.ContextPopup("汉堡代币", "你找到了一枚代币！快用它升级餐厅吧");
                        break;
                    case "Traditional Chinese":
                        UtilityScript.ContextPopup("漢堡代幣", "你找到一枚代幣了！用它來升級餐廳");
                        break;
                    case "Korean":
                        UtilityScript.ContextPopup("버거 토큰", "토큰을 찾았어요! 토큰으로 레스토랑을 업그레이드하세요");
                        break;
                    case "Japanese":
                        UtilityScript.ContextPopup("バーガートークン", "トークンを発見！これでレストランアップグレードしよう");
                        break;
                    case "Italian":
                        UtilityScript.ContextPopup("Gettoni hamburger", "Hai trovato un gettone! Usalo per migliorare il ristorante!");
                        break;
                    case "German":
                        UtilityScript.ContextPopup("Burger-Marken", "Du hast eine Marke gefunden! Benutze sie für ein Upgrade des Restaurants!");
                        break;
                    case "Polish":
                        UtilityScript.ContextPopup("Burgerowe żetony", "Udało ci się znaleźć żeton! Użyj go do ulepszenia restauracji!");
                        break;
                    default:
                        break;
                }
            }
        }       
    }
    IEnumerator DestroyDelay()
    {
        // Waits the full pickup clip length so the sound is not cut off when the object and its
        // AudioSource are destroyed.
        yield return new WaitForSeconds(source.clip.length);
        Destroy(gameObject);
    }
}
