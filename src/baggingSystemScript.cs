/*
 * Runs a packing station. It spawns one open bag at a time and links it to the lobby or drive-thru
 * items screen. BagFood then turns the collected food names into a closed to-go bag. Drink names
 * are gathered in drinkItems by drink holders, and the station counts as having a holder from
 * Start onward. When nothing can be bagged, a popup in the player's language explains why.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class baggingSystemScript : MonoBehaviour
{
    public bool hasBag;
    public bool hasDrinkHolder;
    [SerializeField] public List<string> foodItems;
    [SerializeField] public List<string> drinkItems;
    /// <summary>
    /// The child named "Spawn Position", found in Start; both bags appear relative to it.
    /// </summary>
    private Transform spawnPosition;
    [HideInInspector] public GameObject currentBag;
    public GameObject currentDrinkHolder;
    [SerializeField] AudioClip[] clips;
    [SerializeField] AudioSource bellSource;
    [SerializeField] AudioSource bagSoundSource;
    public bool lobby;
    public bool driveThru;

    void Start()
    {
        spawnPosition = transform.Find("Spawn Position").transform;
        SpawnDrinks();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SpawnBag()
    {
        if (!hasBag)
        {
            hasBag = true;
            // The open bag is loaded from Resources and made a child of the station; hasBag blocks
            // a second bag until BagFood removes this one.
            currentBag = Instantiate(Resources.Load<GameObject>("Food/Open Bag"), spawnPosition.position , Quaternion.identity);
            // If both flags are set, the drive-thru screen wins because its assignment runs last.
            if (lobby)
            {
                currentBag.GetComponent<openBagScript>().screen = GameObject.Find("Lobby Bag Items Screen").GetComponent<baggedItemsScreen>();
            }

            if (driveThru)
            {
                currentBag.GetComponent<openBagScript>().screen = GameObject.Find("Drive Thru Bag Items Screen").GetComponent<baggedItemsScreen>();
            }
            currentBag.transform.parent = transform;
        }
    }

    public void SpawnDrinks()
    {
        // Only sets the flag; no object is created.
        if (!hasDrinkHolder)
        {
            hasDrinkHolder = true;
        }
    }

    public void BagFood()
    {
        // && binds tighter than ||, so this reads as (bag with food) or (holder with drinks).
        // Because Start sets hasDrinkHolder, any drink passes this test, but the body acts only on
        // food, so drinks alone bag nothing and show no popup.
        if (hasBag && foodItems.Count > 0 || hasDrinkHolder && drinkItems.Count > 0)
        {
            if (foodItems.Count > 0)
            {
                // The closed bag appears 1.2 units above the spawn point and receives a copy of
                // every food name.
                bagScript tobag = Instantiate(Resources.Load<GameObject>("Food/To Go Bag"), spawnPosition.position + Vector3.up * 1.2f, Quaternion.identity).GetComponent<bagScript>();
                foreach (string s in foodItems)
                {
                    tobag.AddFood(s);
                }

                foreach (Transform t in currentBag.transform) //Destroys all the food
                {
                    Destroy(t.gameObject);
                }

                // Once the names are copied, the open bag and its contents are destroyed and
                // hasBag is cleared, so SpawnBag can create a fresh bag.
                foodItems.Clear();
                Destroy(currentBag);
                hasBag = false;
                bellSource.Play();
                // Picks a random clip from clips for the bag sound source.
                bagSoundSource.clip = clips[Random.Range(0, clips.Length)];
            }
        }

        else
        {
            // A language not listed below shows no popup.
            string language = progressManager.instance.language;

            switch (language)
            {

                case "English":
                    GameManagement.UtilityScript.ContextPopup("Bagging", "You need to place items in an empty bag first");
                    break;

                case "Spanish":
                    GameManagement.UtilityScript.ContextPopup("Empaquetado", "Primero tienes que poner los objetos dentro de una bolsa vacía.");
                    break;

                case "Portuguese":
                    GameManagement.UtilityScript.ContextPopup("Embalagem", "Você precisa colocar os itens em uma embalagem vazia primeiro");
                    break;

                case "Russian":
                    GameManagement.UtilityScript.ContextPopup("Упаковка", "Сначала нужно положить предметы в пустой пакет.");
                    break;

                case "French":
                    GameManagement.UtilityScript.ContextPopup("Mettre en sac", "Tu dois d'abord placer tes objets dans un sac vide");
                    break;

                case "Turkish":
                    GameManagement.UtilityScript.ContextPopup("Torbalıyorsun", "İlk önce, nesneleri boş bir torbaya yerleştirmen gerek");
                    break;

                case "Simplified Chinese":
                    GameManagement.UtilityScript.ContextPopup("打包", "需要先往空袋子中放置物品");
                    break;

                case "Traditional Chinese":
                    GameManagement.UtilityScript.ContextPopup("打包", "你要先將東西裝到空的袋子裡");
                    break;

                case "Korean":
                    GameManagement.UtilityScript.ContextPopup("포장", "우선 빈 봉투에 넣어야 합니다.");
                    break;

                case "Japanese":
                    GameManagement.UtilityScript.ContextPopup("袋詰め", "空の袋に商品を入れてください");
                    break;

                case "Italian":
                    GameManagement.UtilityScript.ContextPopup("Confezionamento", "Devi prima mettere gli oggetti in un sacchetto vuoto");
                    break;

                case "German":
                    GameManagement.UtilityScript.ContextPopup("Einpacken", "Zuerst musst du die Bestellung in einen leeren Beutel einpacken.");
                    break;

                case "Polish":
                    GameManagement.UtilityScript.ContextPopup("Pakowanie", "Najpierw musisz włożyć rzeczy do pustej torby.");
                    break;
                    
            }
        }
    }

}
