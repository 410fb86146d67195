/*
 * Marks one panel of the daily bonus track as claimed or locked by comparing the number in its
 * name with DailyBonus.iBonusDays.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusPanel : MonoBehaviour {

    private PlayerPrefsData playerPrefsData;

    private GameObject claimed;
    private GameObject locked;

    private int panelNum;

    void Start()
    {
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();

        // Drops the first 5 characters of the name and parses the rest as the panel number.
        panelNum = int.Parse(gameObject.name.Remove(0, 5));

        locked = transform.GetChild(0).gameObject;
        claimed = transform.GetChild(1).gameObject;

        locked.SetActive(false);
        claimed.SetActive(false);

        // With iBonusDays 3, panels 1 to 3 show claimed and panels 4 and up show locked. The
        // static value is 0 until DailyBonus's check sets it.
        if (panelNum <= DailyBonus.iBonusDays)
            claimed.SetActive(true);
        else if (panelNum > DailyBonus.iBonusDays)
            locked.SetActive(true);
    }
}
