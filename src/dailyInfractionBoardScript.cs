using TMPro;
using UnityEngine;

/// <summary>
/// The restaurant's daily board: the infractions written up during the shift, up to three strike
/// icons, the customers served, the day's takings and the end-of-shift summary. Three strikes
/// bring on the evil farm; putting it right takes strikes off again.
/// </summary>
public class dailyInfractionBoardScript : MonoBehaviour
{
    public static dailyInfractionBoardScript instance;

    const int maxStrikes = 3;

    public int strikeIndex;

    /// <summary>
    /// One icon per strike, lit from index 0 up as strikes are added.
    /// </summary>
    [SerializeField] public GameObject[] infractionIcons;

    [SerializeField] TextMeshProUGUI infractionsText;
    [SerializeField] TextMeshProUGUI customersServedText;
    [SerializeField] TextMeshProUGUI dailyIncomeText;
    [SerializeField] TextMeshProUGUI summaryText;

    int customersServed;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Writes one infraction line on the board and counts it towards the day's infractions that
    /// the end-of-shift calculation reads.
    /// </summary>
    public void AddInfractions(string infraction)
    {
        AddLine(infractionsText, infraction);
        if (burgerFarmManager.instance != null)
        {
            burgerFarmManager.instance.dailyInfractions++;
        }
    }

    /// <summary>
    /// Strikes stop at three. The third one turns the farm evil, under the same conditions as the
    /// scare manager's: on the clock, open, and not already evil.
    /// </summary>
    public void AddStrike()
    {
        if (strikeIndex >= maxStrikes)
        {
            return;
        }
        strikeIndex++;
        ShowStrikes();

        burgerFarmManager farm = burgerFarmManager.instance;
        if (strikeIndex == maxStrikes && farm != null && !farm.isEvilFarm && farm.isOnTheClock && farm.isOpen)
        {
            farm.ToggleEvilFarm(true);
        }
    }

    public void RemoveStrike()
    {
        if (strikeIndex > 0)
        {
            strikeIndex--;
        }
        ShowStrikes();
    }

    public void AddCustomerServed()
    {
        customersServed++;
        if (customersServedText != null)
        {
            customersServedText.text = customersServed.ToString();
        }
    }

    /// <summary>
    /// Shows the day's takings as the restaurant has counted them; callers add the sale to
    /// burgerFarmManager.dailyMoneyTotal first.
    /// </summary>
    public void AddDailyIncome()
    {
        int income = burgerFarmManager.instance != null ? burgerFarmManager.instance.dailyMoneyTotal : 0;
        if (dailyIncomeText != null)
        {
            dailyIncomeText.text = "$" + income;
        }
    }

    public void AddSummary(string summary)
    {
        AddLine(summaryText, summary);
    }

    void ShowStrikes()
    {
        if (infractionIcons == null)
        {
            return;
        }
        for (int i = 0; i < infractionIcons.Length; i++)
        {
            infractionIcons[i].SetActive(i < strikeIndex);
        }
    }

    static void AddLine(TextMeshProUGUI board, string line)
    {
        if (board == null)
        {
            return;
        }
        board.text = string.IsNullOrEmpty(board.text) ? line : board.text + "\n" + line;
    }
}
