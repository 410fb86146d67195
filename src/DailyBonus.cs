/*
 * Decides once per run whether to show the daily bonus board, using a day count that
 * PlayerPrefsData computes from today's date. ClaimBonus pays coins based on that count, saves it
 * with the date and hides this object.
 */
using UnityEngine;
using System;

public class DailyBonus : MonoBehaviour {

    private PlayerPrefsData playerPrefsData;

    private GameObject bonusBoard;

    /// <summary>
    /// Captured when the component is created, so claiming saves that date rather than a later one.
    /// </summary>
    private DateTime currentDate = DateTime.Today;
    /// <summary>
    /// Static so that DailyBonusPanel can read the current count.
    /// </summary>
    public static int iBonusDays = 0;
    /// <summary>
    /// Static, so later Start calls from reloaded scenes skip the check for the rest of the run.
    /// </summary>
    private static bool bBonusChecked;

	void Start() {
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();

        bonusBoard = transform.GetChild(0).gameObject;
        bonusBoard.SetActive(false);

        if (!bBonusChecked)
        {
            int thisYear = currentDate.Year;
            int thisMonth = currentDate.Month;
            int thisDay = currentDate.Day;

            // get previous saved value of days
            int oldBonusDays = playerPrefsData.GetBonusDays();

            // calculate CURRENT bonus days
            iBonusDays = playerPrefsData.CalculateBonusDays(thisYear, thisMonth, thisDay);
            // A negative count never shows the board.
            if (iBonusDays >= 0)
            {
                // The board shows when the count differs from the saved one, or when it is 1 and
                // equal to the saved value.
                if ((iBonusDays != oldBonusDays) || (iBonusDays == oldBonusDays && iBonusDays == 1))
                {
                    bonusBoard.SetActive(true);
                }
            }

            bBonusChecked = true;
        }
	}

    void Update()
    {
    }

	public void ClaimBonus() {
        // The payout grows by 50 per day. For example, 3 days gives 50*3+50 = 200.
        playerPrefsData.IncrementTotalMoney(50 * iBonusDays + 50);

        // save bonus dates
        playerPrefsData.SetBonusDays(iBonusDays, currentDate.Year, currentDate.Month, currentDate.Day);

        // hide this gameObject
        gameObject.SetActive(false);
    }
}
