/*
 * Acts as a bell that sends off the plate on the linked plating board if one is there, and
 * otherwise shows a localized popup saying a plate is needed.
 */
using UnityEngine;

using GameManagement;

public class dinerBellScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private AudioSource bell;
    [SerializeField] private plateAssemblyBoardScript plate;

    public void Interact()
    {
        // The board holds the plate state; the bell only checks it and asks the board to release
        // the plate.
        if (plate.hasPlate)
        {
            plate.ReleasePlate();

        }
        else
        {
            // The popup is chosen by the exact language string. An unlisted language gets no
            // popup, but the bell still rings.
            switch (progressManager.instance.language) 
            { 
            case "English":
                UtilityScript.ContextPopup("Plating Station", "You need a plate first!");
                break;
            case "Spanish":
                UtilityScript.ContextPopup("Emplatado", "Primero necesitas un plato.");
                break;
            case "Portuguese":
                UtilityScript.ContextPopup("Estação de empratamento", "Primeiro você precisa de um prato!");
                break;
            case "Russian":
                UtilityScript.ContextPopup("Стол для тарелок", "Сначала вам нужна тарелка!");
                break;
            case "French":
                UtilityScript.ContextPopup("Poste de dressage d'assiette", "Il te faut d'abord une assiette!");
                break;
            case "Turkish":
                UtilityScript.ContextPopup("Tabaklama İstasyonu", "Önce tabağa ihtiyacın var!");
                break;
            case "Simplified Chinese":
                UtilityScript.ContextPopup("碗碟机", "你得先拿个碟子！");
                break;
            case "Traditional Chinese":
                UtilityScript.ContextPopup("擺盤餐台", "你必須先有盤子！");
                break;
            case "Korean":
                UtilityScript.ContextPopup("플레이팅 조리대", "우선 접시를 놓아야 합니다!");
                break;
            case "Japanese":
                UtilityScript.ContextPopup("盛り付け台", "お皿が必要です！");
                break;
            case "German":
                UtilityScript.ContextPopup("Tellerstation", "Zuerst musst du einen Teller holen.");
                break;
            case "Italian":
                UtilityScript.ContextPopup("Postazione d'impiattamento", "Hai bisogno di un piatto prima!");
                break;
            case "Polish":
                UtilityScript.ContextPopup("Stanowisko z talerzami", "Najpierw weź talerz!");
                break;
            }
        }
        // Sits outside the if, so the bell sounds on every press, including one on an empty board.
        bell.Play();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
