/*
 * Runs a single-use scratch ticket that the player scratches with E or the gamepad Action3 button
 * once it is equipped. Update refreshes the input device each frame and then calls Usage. Usage
 * checks the equip flags and the input, draws one of eleven equally likely outcomes, may add
 * credits and shows a popup in the current language. It then plays the scratch sound, reports the
 * use to newPlayerInteraction and starts DestroyDelay, which removes the ticket's GameObject at
 * the end of the frame. The only state shared between the methods is the usable flag and the
 * cached input device.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class scratcherTicketScript : MonoBehaviour, ICrosshair, IUsable
{

    /// <summary>
    /// Cached InControl device. Update overwrites it from InputManager.ActiveDevice every frame,
    /// just before Usage reads it, so the gamepad check always looks at whichever device was active
    /// this frame.
    /// </summary>
    InputDevice id;
    /// <summary>
    /// Gate for Usage. OnEquip sets it and OnThrow clears it. Because Usage runs on every Update,
    /// whether or not the ticket is held, this flag is what keeps an unequipped ticket from
    /// reacting to E or Action3.
    /// </summary>
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    /// <summary>
    /// Sound played once, at the ticket's position and at volume 0.21, when the ticket is
    /// scratched.
    /// </summary>
    [SerializeField]
    private AudioClip scratch;

    /// <summary>
    /// Turns the ticket on. Until this runs, usable keeps its default of false and every Usage call
    /// returns without doing anything.
    /// </summary>
    public void OnEquip()
    {
        usable = true;
    }
    /// <summary>
    /// Turns the ticket off, so pressing E or Action3 after a throw no longer scratches it.
    /// </summary>
    public void OnThrow()
    {
        usable = false;
    }

    /// <summary>
    /// Called from Update every frame. Usage does nothing unless the ticket is usable, no equip is
    /// in progress and the scratch input fired this frame. When all three hold, it resolves the
    /// ticket exactly once and then schedules its destruction.
    /// </summary>
    public void Usage()
    {
        // The checks are read from the newPlayerInteraction singleton. The ticket cannot be
        // scratched while newPlayerInteraction reports an equip in progress, whether from the hand
        // (isEquipping) or from the inventory (isEquipFromInventory). This way the key press that
        // equips the ticket is not also taken as a scratch.
        if (usable && !newPlayerInteraction.instance.isEquipping && !newPlayerInteraction.instance.isEquipFromInventory)
        {
            // GetKeyDown is true only in the frame E goes down, and WasReleased is true only in
            // the frame Action3 comes up. So holding either button still scratches only once.
            // Action3 reacts on release, while E reacts on press.
            if (Input.GetKeyDown(KeyCode.E) || (id.Action3).WasReleased)
            {
                // The integer overload of Random.Range excludes its maximum, so this returns 0 to
                // 10: eleven outcomes, each with a 1/11 (about 9.1%) chance. Cases 1–4 pay 2, 5,
                // 10 and 20 credits, and the other seven pay nothing. That gives a win chance of
                // 4/11 (about 36.4%) and an average payout of (2+5+10+20)/11 = 37/11, about 3.36
                // credits per ticket. Every value from 0 to 10 has a case. Changing the 11 changes
                // the odds; any value without a case would show no popup and still consume the
                // ticket.
                switch (Random.Range(0, 11))
                {
                    // A losing result. AddMoney is not called, so the credit balance does not
                    // change; the only effect is the popup below.
                    case 0:
                        // Chooses the popup text by exact, case-sensitive comparison with
                        // progressManager.instance.language. There are thirteen language strings.
                        // If the language matches none of them, no popup appears, yet the sound,
                        // UseItem and destruction after the outer switch still happen.
                        switch (progressManager.instance.language)
                        {
                            // Each ContextPopup call passes the ticket's localized name first and
                            // the result message second. Every language case follows the same
                            // pattern.
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Smallest prize: 2 credits, with a 1/11 chance.
                    case 1:
                        // AddMoney runs before the language switch, so the credits are granted
                        // even when no popup text matches the language.
                        playerHudScript.instance.AddMoney(2);
                        // The amount in each message is typed into the string and is not read from
                        // the AddMoney argument. Changing the prize therefore means editing the
                        // number in all thirteen strings as well.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won 2 credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "¡Has ganado 2 créditos!");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "Você ganhou 2 créditos!");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы выиграли 2 кредита!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu as gagné 2 crédits !");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "2 kredi kazandın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "中了2元！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "你贏得 2 塊！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "2크레딧 당첨!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "2クレジット当たり！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Hai vinto 2 crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "2 Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Wygrywasz 2 kredyty!");
                                break;
                        }
                        break;
                    // 5 credits, with a 1/11 chance.
                    case 2:
                        // Credit is granted before the popup, as in case 1.
                        playerHudScript.instance.AddMoney(5);
                        // Same thirteen messages as case 1, with 5 written into each string.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won 5 credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "¡Has ganado 5 créditos!");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "Você ganhou 5 créditos!");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы выиграли 5 кредита!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu as gagné 5 crédits !");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "5 kredi kazandın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "中了5元！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "你贏得 5 塊！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "5크레딧 당첨!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "5クレジット当たり！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Hai vinto 5 crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "5 Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Wygrywasz 5 kredyty!");
                                break;
                        }
                        break;
                        // 10 credits, with a 1/11 chance.
                        case 3:
                        // Credit is granted before the popup text is chosen.
                        playerHudScript.instance.AddMoney(10);
                        // Same layout as the other prize cases. The 10 in each message must match
                        // the AddMoney argument above.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won 10 credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "¡Has ganado 10 créditos!");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "Você ganhou 10 créditos!");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы выиграли 10 кредита!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu as gagné 10 crédits !");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "10 kredi kazandın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "中了10元！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "你贏得 10 塊！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "10크레딧 당첨!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "10クレジット当たり！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Hai vinto 10 crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "10 Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Wygrywasz 10 kredyty!");
                                break;
                        }
                        break;
                    // Top prize: 20 credits, with a 1/11 chance. On its own it makes up 20/37,
                    // about 54%, of the average payout computed at the Random.Range call.
                    case 4:
                        // Credit is granted before the popup, so the largest prize is paid out
                        // even if no popup appears.
                        playerHudScript.instance.AddMoney(20);
                        // Same thirteen messages as the other prize cases, with 20 written into
                        // each string.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won 20 credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "¡Has ganado 20 créditos!");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "Você ganhou 20 créditos!");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы выиграли 20 кредита!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu as gagné 20 crédits !");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "20 kredi kazandın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "中了20元！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "你贏得 20 塊！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "20크레딧 당첨!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "20クレジット当たり！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Hai vinto 20 crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "20 Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Wygrywasz 20 kredyty!");
                                break;
                        }
                    // Ends case 4. C# does not allow one case to fall through into the next, so
                    // every outer case ends with a break.
                    break;
                    // A second losing case with the same body as case 0. Cases 0 and 5–10 together
                    // make up the 7/11 (about 63.6%) chance of winning nothing.
                    case 5:
                        // Same loss texts as case 0. Each losing case holds its own copy, so a
                        // change to a loss message has to be made in all seven cases to stay
                        // consistent.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Losing case, identical to case 0. Turning any losing case into a prize
                    // raises the win chance from 4/11 to 5/11.
                    case 6:
                        // Loss texts, repeated from case 0.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Losing case, identical to case 0. It pays nothing and shows only the popup.
                    case 7:
                        // Loss texts, repeated from case 0.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Losing case, identical to case 0.
                    case 8:
                        // Loss texts, repeated from case 0. Any language added to the prize cases
                        // also has to be added here, or players in that language get no popup on a
                        // loss.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Losing case, identical to case 0.
                    case 9:
                        // Loss texts, repeated from case 0.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        break;
                    // Highest value Random.Range can return, because 11 is excluded. This is the
                    // last of the seven losing cases.
                    case 10:
                        // Loss texts, repeated from case 0.
                        switch (progressManager.instance.language)
                        {
                            case "English":
                                GameManagement.UtilityScript.ContextPopup("Scratcher Ticket", "You won no credits!");
                                break;
                            case "Spanish":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Portuguese":
                                GameManagement.UtilityScript.ContextPopup("Rasca y gana", "No has ganado nada.");
                                break;
                            case "Russian":
                                GameManagement.UtilityScript.ContextPopup("Скретч-билет", "Вы не выиграли кредитов!");
                                break;
                            case "French":
                                GameManagement.UtilityScript.ContextPopup("Ticket à gratter", "Tu n'as rien gagné");
                                break;
                            case "Turkish":
                                GameManagement.UtilityScript.ContextPopup("Kazı Kazan Bileti", "Hiç kredi kazanmadın!");
                                break;
                            case "Simplified Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮乐", "谢谢惠顾！");
                                break;
                            case "Traditional Chinese":
                                GameManagement.UtilityScript.ContextPopup("刮刮樂彩券", "祝你下次好運！");
                                break;
                            case "Korean":
                                GameManagement.UtilityScript.ContextPopup("즉석 복권", "꽝!");
                                break;
                            case "Japanese":
                                GameManagement.UtilityScript.ContextPopup("スクラッチくじ", "ハズレ！");
                                break;
                            case "Italian":
                                GameManagement.UtilityScript.ContextPopup("Gratta e vinci", "Non hai vinto crediti!");
                                break;
                            case "German":
                                GameManagement.UtilityScript.ContextPopup("Rubbellos", "Keine Credits gewonnen!");
                                break;
                            case "Polish":
                                GameManagement.UtilityScript.ContextPopup("Zdrapka", "Nie udało ci się wygrać kredytów!");
                                break;
                        }
                        // After this break, every outcome continues to the same three steps:
                        // sound, UseItem, destruction.
                        break;
                }
                // PlayClipAtPoint plays the clip from a temporary object of its own at the
                // ticket's position. The scratch sound therefore keeps playing after the ticket
                // itself is destroyed.
                AudioSource.PlayClipAtPoint(scratch, transform.position, 0.21f);
                // Reports the use to the player interaction singleton once per scratch. This
                // happens after any credits and the popup, and before destruction is scheduled.
                newPlayerInteraction.instance.UseItem();
                // Destruction happens in a coroutine, so the ticket object still exists for the
                // rest of this frame's Usage call and for anything else that runs this frame.
                StartCoroutine(DestroyDelay());
            }
        }

    }
    /// <summary>
    /// Waits until the end of the current frame, then destroys the GameObject the ticket is
    /// attached to. Everything else on that object is destroyed with it.
    /// </summary>
    IEnumerator DestroyDelay()
    {
        yield return new WaitForEndOfFrame();
        Destroy(transform.gameObject);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Order matters here: the device must be refreshed before Usage, because Usage reads
        // id.Action3 in the same frame.
        id = InputManager.ActiveDevice;
        Usage();
    }
}
