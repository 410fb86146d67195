/*
 * Shows one achievement's state in the menu by reading the number at the end of its own object
 * name and asking the component on the "Cake"-tagged object whether that achievement is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementMenuObject : MonoBehaviour
{
    private int achievementNum;

    private GameObject unlocked;
    private GameObject locked;

    void OnEnable()
    {
        // Drops the first 11 characters of the name and parses the rest, so the name must end in
        // digits. The number is 1-based: a name ending in 5 reads stored achievement 4.
        achievementNum = int.Parse(gameObject.name.Remove(0, 11));

        unlocked = transform.GetChild(0).gameObject;
        locked = transform.GetChild(1).gameObject;

        // Both children are hidden first, so exactly one is visible afterwards. Because this runs
        // in OnEnable, the state is refreshed each time the menu is enabled.
        unlocked.SetActive(false);
        locked.SetActive(false);


        if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetAchievementStatus(achievementNum - 1))
        {
            unlocked.SetActive(true);
        }
        else
        {
            locked.SetActive(true);
        }
    }
}
