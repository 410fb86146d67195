/*
 * Tracks 15 achievements as flags loaded from the "Cake" object's PlayerPrefsData. The Check
 * methods test progress values and call UnlockAchievement. That method spawns the banner prefab
 * and saves the flag, but only the first time an achievement unlocks.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    private PlayerPrefsData playerPrefsData;

    public GameObject unlockPrefab;

    /// <summary>
    /// Cached copy of the stored flags. CheckGameCompleteAchievement reads it directly, so it must
    /// reflect unlocks made earlier in the same session.
    /// </summary>
    private bool[] bAchievements = new bool[15];

	void Start ()
    {
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();

        for (int i = 0; i < 15; i++)
        {
            bAchievements[i] = playerPrefsData.GetAchievementStatus(i);
        }
    }

    public void UnlockAchievement(int index)
    {
        // Re-reads the stored status before deciding, so an achievement that is already saved
        // never spawns a second banner.
        bAchievements[index] = playerPrefsData.GetAchievementStatus(index);
        if (!bAchievements[index])
        {
            bAchievements[index] = true;

            // The banner is spawned at the position of the object named "UI Root", keeping the
            // prefab's own rotation.
            GameObject temp = Instantiate(unlockPrefab, GameObject.Find("UI Root").transform.position, unlockPrefab.transform.rotation);
            temp.GetComponent<AchievementUnlock>().UnlockAchievement(index);

            playerPrefsData.SetAchievementStatus(index, true);
        }   
    }

    public void CheckLevelCompleteAchievements()
    {
        // The checks are chained, and each failed threshold returns. For example, level 3 unlocks
        // 0 and 1, unlocks 2 only if bSuperTruck is set, then stops at the level 9 test.
        int level = GlobalVars.iCurrentLevel;

        if (level >= 0)
            UnlockAchievement(0);
        else
            return;

        if (level >= 2)
            UnlockAchievement(1);
        else
            return;

        if (level == 3)
        {
            if (GlobalVars.bSuperTruck)
            {
                UnlockAchievement(2);
            }
        }

        if (level >= 9)
            UnlockAchievement(6);
        else
            return;

        if (level >= 29)
        {
            UnlockAchievement(11);
            // Runs after 11 has been set true in the cache, so the combined check sees it.
            CheckGameCompleteAchievement();
        }
    }

    public void CheckCoinAchievements()
    {
        if (playerPrefsData.GetCoinsCollected() >= 200)
            UnlockAchievement(3);
    }

    public void CheckStarAchievements()
    {
        int stars = 0;
        // Counts stars across 30 levels with 3 tasks each, where a task status of 1 counts as one
        // star. The maximum is 90.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (playerPrefsData.GetTaskStatus(i, j) == 1)
                    stars++;
            }
        }

        // The thresholds are independent. For example, 65 stars unlocks both 7 and 8.
        if (stars >= 30)
            UnlockAchievement(7);

        if (stars >= 60)
            UnlockAchievement(8);

        if (stars >= 90)
        {
            UnlockAchievement(9);
            CheckGameCompleteAchievement();
        }
    }

    public void CheckStuntAchievements()
    {
        int stunts = playerPrefsData.GetStuntsPerformed();

        if (stunts >= 100)
            UnlockAchievement(13);
    }

    public void CheckGameCompleteAchievement()
    {
        // complete game once, max stars once... both might not be in the same game session
        if (bAchievements[11] && bAchievements[9])
        {
            // Both flags can come from the cache loaded at Start, so completing them in different
            // sessions still unlocks 14.
            UnlockAchievement(14);
        }
    }
}
