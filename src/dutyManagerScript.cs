/*
 * Picks and tracks the restaurant's bonus duties for a shift. When nothing has been worked yet,
 * Start rolls two or three picks among trash, rat traps and deliveries. For each new pick, the
 * matching duty object spawns its items and the duty line is written to the readout. Duty objects
 * later call SatisfyDuty with that exact line, which crosses it off, shows a localized popup and
 * counts it down. ClearBoard then closes the board and pays a 10 bonus if every duty was finished.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class dutyManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so duty objects can reach this manager without holding a reference.
    /// </summary>
    public static dutyManagerScript instance;
    [SerializeField] private TextMeshProUGUI dutyReadouts;
    /// <summary>
    /// The duty lines double as keys. SatisfyDuty matches the caller's string against them, and
    /// removing a matched line stops it from being satisfied twice.
    /// </summary>
    private List<string> selectedDuties;
    /// <summary>
    /// dutyCount is the number of rolls. totalDuties counts duties that were added and are still
    /// open, and it reaching zero marks all duties done.
    /// </summary>
    public int dutyCount, totalDuties;
    private AudioSource scribble;
    /// <summary>
    /// Cleared by ClearBoard, after which SatisfyDuty does nothing until GenerateDuties runs again.
    /// </summary>
    public bool canSatisfy;
    [SerializeField] private AudioSource completeSound;
    public bool finishedAllDuties;
    [Header("Information")]
    public bool pickupTrash, resetTraps, cleanGraffiti, moveDeliveries;

    public Duties duties = new Duties();
    public enum Duties
    {
        pickup_trash,
        reset_traps,
        clean_graffiti,
        move_deliveries
    }
    private void Awake()
    {
        instance = this;
        // The list is created in Awake so it exists before Start generates duties or any other
        // script calls SatisfyDuty.
        selectedDuties = new List<string>();
    }
    void Start()
    {
        // GenerateDuties calls the duty objects' static instances, which their own Awake sets
        // before any Start runs.
        if (progressManager.instance.hasWorked == 0)
        {
            GenerateDuties();
        }
        scribble = GetComponent<AudioSource>();
    }
    void Update()
    {

    }
    public void GenerateDuties()
    {
        canSatisfy = true;
        dutyReadouts.text = "";
        // Integer Random.Range excludes its upper bound, giving 2 or 3 rolls, each from 0 to 2.
        dutyCount = Random.Range(2, 4);
        print("generated: " + dutyCount + " duties!");
        for(int i = 0; i < dutyCount; i++)
        {
            // A roll that repeats an already chosen duty adds nothing and is not re-rolled, so the
            // list can be shorter than dutyCount. For example, rolls 1, 1, 2 give rat traps and
            // deliveries, with totalDuties at 2.
            switch (Random.Range(0, 3))
            {
                case (0): //Trash Items
                    if (!selectedDuties.Contains("- Pick up and dispose of trash in lobby"))
                    {
                        duty_LobbyTrash.instance.SpawnTrash();
                        selectedDuties.Add("- Pick up and dispose of trash in lobby");
                        dutyReadouts.text += "- Pick up and dispose of trash in lobby\n";
                        pickupTrash = true;
                        totalDuties++;
                    }
                    if (selectedDuties.Contains("- Pick up and dispose of trash in lobby"))
                    {
                        continue;
                    }
                    break;
                case (1)://Rat traps
                    if (!selectedDuties.Contains("- Pick up and reset rat traps around exterior"))
                    {
                        duty_ratTraps.instance.SnapRats();
                        selectedDuties.Add("- Pick up and reset rat traps around exterior");
                        dutyReadouts.text += "- Pick up and reset rat traps around exterior\n";
                        resetTraps = true;
                        totalDuties++;
                    }
                    if (selectedDuties.Contains("- Pick up and reset rat traps around exterior"))
                    {
                        continue;
                    }
                    break;
                case (2)://Deliveries
                    if (!selectedDuties.Contains("- Move deliveries near back door to indoor shelves"))
                    {
                        duty_deliveries.instance.GenerateBoxes();
                        selectedDuties.Add("- Move deliveries near back door to indoor shelves");
                        dutyReadouts.text += "- Move deliveries near back door to indoor shelves\n";
                        moveDeliveries = true;
                        totalDuties++;
                    }
                        if (selectedDuties.Contains("- Move deliveries near back door to indoor shelves"))
                        { 
                            continue;
                        }
                    break;
            }
        }
    }
    /// <summary>
    /// n must exactly equal a selected duty line, as the duty objects pass it, and d names which
    /// flag to clear. A line not in the list, or a call after ClearBoard, has no effect.
    /// </summary>
    public void SatisfyDuty(string n, Duties d)
    {
        if (canSatisfy)
        {
            if (selectedDuties.Contains(n))
            {
                scribble.Play();
                selectedDuties.Remove(n);
                string m = "";
                // Removes the line's text but not its trailing newline, so a blank line stays in
                // the readout.
                m = dutyReadouts.text.Replace(n, "");
                dutyReadouts.text = m;
                completeSound.Play();

                // A language not listed shows no popup, but the duty is still crossed off and
                // counted.
                switch (progressManager.instance.language)
                {
                    case ("English"):
                        GameManagement.UtilityScript.ContextPopup("Bonus Objectives", "An item has been crossed off your list!");
                        break;
                    case ("Spanish"):
                        GameManagement.UtilityScript.ContextPopup("Objetivos de propinas", "Se ha tachado un objetivo de la lista.");
                        break;
                    case ("Portuguese"):
                        GameManagement.UtilityScript.ContextPopup("Objetivos bônus", "Um item foi riscado da sua lista");
                        break;
                    case ("Russian"):
                        GameManagement.UtilityScript.ContextPopup("Бонусные цели", "Задание из списка выполнено.");
                        break;
                    case ("French"):
                        GameManagement.UtilityScript.ContextPopup("Objectifs bonus", "Un article a été rayé de ta liste");
                        break;
                    case ("Turkish"):
                        GameManagement.UtilityScript.ContextPopup("Bonus Hedefler", "Bir nesne listenden çıkarıldı");
                        break;
                    case ("Simplified Chinese"):
                        GameManagement.UtilityScript.ContextPopup("额外目标", "已完成一项任务");
                        break;
                    case ("Traditional Chinese"):
                        GameManagement.UtilityScript.ContextPopup("福利目標", "已刪除你清單中的一個項目");
                        break;
                    case ("Korean"):
                        GameManagement.UtilityScript.ContextPopup("보너스 목표", "항목이 목록에서 지워졌습니다.");
                        break;
                    case ("Japanese"):
                        GameManagement.UtilityScript.ContextPopup("ボーナス達成", "目標をひとつクリアしました");
                        break;
                    case ("Italian"):
                        GameManagement.UtilityScript.ContextPopup("Obiettivi bonus", "Una voce della tua lista è stata spuntata");
                        break;
                    case ("German"):
                        GameManagement.UtilityScript.ContextPopup("Bonus-Aufgaben", "Eine der Aufgaben auf der Liste wurde abgehakt.");
                        break;
                    case ("Polish"):
                        GameManagement.UtilityScript.ContextPopup("Dodatkowe cele", "Przedmiot został wykreślony z twojej listy.");
                        break;
                }
                // Each satisfied duty lowers totalDuties exactly once, through CheckDuties.
                switch (d)
                {
                    case (Duties.pickup_trash):
                        pickupTrash = false;
                        CheckDuties();
                        break;
                    case (Duties.reset_traps):
                        resetTraps = false;
                        CheckDuties();
                        break;
                    case (Duties.clean_graffiti):
                        cleanGraffiti = false;
                        CheckDuties();
                        break;
                    case (Duties.move_deliveries):
                        moveDeliveries = false;
                        CheckDuties();
                        break;
                }
            }
        }
    }
    private void CheckDuties()
    {
        // For example, with two duties, the second one satisfied brings the count to 0 and sets
        // finishedAllDuties. The clamp keeps the count from going negative.
        totalDuties--;
        if(totalDuties <= 0)
        {
            totalDuties = 0;
            finishedAllDuties = true;
        }
    }
    /// <summary>
    /// Ends duty tracking. The popup and the 10 money bonus come only if every generated duty was
    /// satisfied before this call.
    /// </summary>
    public void ClearBoard()
    {
        dutyReadouts.text = "";
        canSatisfy = false;
        if(finishedAllDuties)
        {
            switch (progressManager.instance.language)
            {
                case ("English"):
                    GameManagement.UtilityScript.ContextPopup("Bonus Objectives", "You finished all tasks! Here's your bonus-");
                    break;
                case ("Spanish"):
                    GameManagement.UtilityScript.ContextPopup("Objetivos de propinas", "Has terminado todas las tareas. ¡Aquí tienes tu propina!");
                    break;
                case ("Portuguese"):
                    GameManagement.UtilityScript.ContextPopup("Objetivos bônus", "Você concluiu todas as suas tarefas! Aqui está o seu bônus...");
                    break;
                case ("Russian"):
                    GameManagement.UtilityScript.ContextPopup("Бонусные цели", "Все задания выполнены! Вот ваша премия...");
                    break;
                case ("French"):
                    GameManagement.UtilityScript.ContextPopup("Objectifs bonus", "Tu as accompli toutes tes tâches\u00A0! Voilà ton bonus");
                    break;
                case ("Turkish"):
                    GameManagement.UtilityScript.ContextPopup("Bonus Hedefler", "Tüm görevlerini tamamladın! İşte bonusun-");
                    break;
                case ("Simplified Chinese"):
                    GameManagement.UtilityScript.ContextPopup("额外目标", "已完成全部任务！请收好你的奖金");
                    break;
                case ("Traditional Chinese"):
                    GameManagement.UtilityScript.ContextPopup("福利目標", "你完成所有任務！這是你的福利-");
                    break;
                case ("Korean"):
                    GameManagement.UtilityScript.ContextPopup("보너스 목표", "업무를 모두 마쳤습니다! 여기 상여금 받아 가세요.");
                    break;
                case ("Japanese"):
                    GameManagement.UtilityScript.ContextPopup("ボーナス達成", "目標をすべてクリアしました！ボーナス獲得");
                    break;
                case ("Italian"):
                    GameManagement.UtilityScript.ContextPopup("Obiettivi bonus", "Hai completato tutti i compiti! Ecco il tuo bonus");
                    break;
                case ("German"):
                    GameManagement.UtilityScript.ContextPopup("Bonus-Aufgaben", "Du hast alle Aufgaben erledigt! Hier kommt dein Bonus.");
                    break;
                case ("Polish"):
                    GameManagement.UtilityScript.ContextPopup("Dodatkowe cele", "Wszystkie zadania wykonane! Oto twój bonus...");
                    break;
            }
            playerHudScript.instance.AddMoney(10);
        }
    }
}
