/*
 * The saved progress, on the object tagged "Cake". Every value lives in PlayerPrefs and is saved
 * as it changes; Awake keeps the object across scenes and hands the saved sound levels on.
 */
using UnityEngine;

public class PlayerPrefsData : MonoBehaviour
{
	public static bool bPlayerPrefsLoaded;

	void Awake()
	{
		// The object is kept across scene loads.
		DontDestroyOnLoad(gameObject);
		// Each level defaults to 1 when no saved value exists.
		SoundEffects.fMusicLevel = PlayerPrefs.GetFloat("MusicLevel", 1f);
		SoundEffects.fSoundLevel = PlayerPrefs.GetFloat("SoundLevel", 1f);
		bPlayerPrefsLoaded = true;
	}

	private void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		// Every write is saved at once.
		PlayerPrefs.Save();
	}

	private void SaveBool(string key, bool value)
	{
		SaveInt(key, value ? 1 : 0);
	}

	private bool GetBool(string key)
	{
		// Only a stored 1 counts as true, and a missing key reads as 0.
		return PlayerPrefs.GetInt(key) == 1;
	}

	public int GetTotalMoney() { return PlayerPrefs.GetInt("TotalMoney"); }
	/// <summary>
	/// The value is read, added to and written back. For example, 100 saved plus 25 gives 125.
	/// </summary>
	public void IncrementTotalMoney(int value) { SaveInt("TotalMoney", GetTotalMoney() + value); }

	public int GetUnlockedLevelCount() { return PlayerPrefs.GetInt("UnlockedLevels"); }

	public void SetUnlockedLevelCount(int value)
	{
		// The count only ever rises, so an equal or lower value leaves it unchanged.
		if (value > GetUnlockedLevelCount())
			SaveInt("UnlockedLevels", value);
	}

	public int GetLastSlotLevel() { return PlayerPrefs.GetInt("LastSlotLevel"); }
	public void SetLastSlotLevel(int value) { SaveInt("LastSlotLevel", value); }

	/// <summary>
	/// The key joins level and task, so level 3, task 1 is "Task3_1".
	/// </summary>
	public int GetTaskStatus(int level, int task) { return PlayerPrefs.GetInt("Task" + level + "_" + task); }
	public void SetTaskStatus(int level, int task, int value) { SaveInt("Task" + level + "_" + task, value); }

	public bool GetAchievementStatus(int index) { return GetBool("Achievement" + index); }
	public void SetAchievementStatus(int index, bool value) { SaveBool("Achievement" + index, value); }

	public int GetVehicleBoostLevel(int vehicle) { return PlayerPrefs.GetInt("BoostLevel" + vehicle); }
	public int GetVehiclePowerLevel(int vehicle) { return PlayerPrefs.GetInt("PowerLevel" + vehicle); }
	public int GetVehicleWheelLevel(int vehicle) { return PlayerPrefs.GetInt("WheelLevel" + vehicle); }

	public int GetStuntsPerformed() { return PlayerPrefs.GetInt("StuntsPerformed"); }
	public void IncrementStuntsPerformed() { SaveInt("StuntsPerformed", GetStuntsPerformed() + 1); }

	public int GetCoinsCollected() { return PlayerPrefs.GetInt("CoinsCollected"); }

	public bool GetRemoveAdsStatus() { return GetBool("RemoveAds"); }

	public bool GetFreePowerMagnetStatus() { return GetBool("FreePowerMagnet"); }
	public void SetFreePowerMagnetStatus(bool value) { SaveBool("FreePowerMagnet", value); }
	public bool GetFreePowerBoostStatus() { return GetBool("FreePowerBoost"); }
	public void SetFreePowerBoostStatus(bool value) { SaveBool("FreePowerBoost", value); }
	public void SetFreeUpgradeStatus(bool value) { SaveBool("FreeUpgrade", value); }
	public void SetFreeSuperTruck1Status(bool value) { SaveBool("FreeSuperTruck1", value); }
	public void SetFreeSuperTruck2Status(bool value) { SaveBool("FreeSuperTruck2", value); }

	public void SetMusicLevel(float value)
	{
		PlayerPrefs.SetFloat("MusicLevel", value);
		PlayerPrefs.Save();
	}

	public void SetSoundLevel(float value)
	{
		PlayerPrefs.SetFloat("SoundLevel", value);
		PlayerPrefs.Save();
	}

	private static int DayNumber(int year, int month, int day)
	{
		// The result counts whole days since the year 1, so consecutive dates differ by 1, even
		// across a month or year end. An invalid date throws.
		return (int)(new System.DateTime(year, month, day).Ticks / System.TimeSpan.TicksPerDay);
	}

	public int GetBonusDays() { return PlayerPrefs.GetInt("BonusDays"); }

	public void SetBonusDays(int days, int year, int month, int day)
	{
		// The date is stored as a day number, which CalculateBonusDays compares against.
		SaveInt("BonusDays", days);
		SaveInt("BonusDate", DayNumber(year, month, day));
	}

	/// <summary>-1 when already claimed on that date, the saved days + 1 when last claimed the day before, else 1.</summary>
	public int CalculateBonusDays(int year, int month, int day)
	{
		// With no claim yet, the result is 1.
		if (!PlayerPrefs.HasKey("BonusDate"))
			return 1;
		// For example, with a saved day N and 3 days saved, day N gives -1 and N+1 gives 4. N+2 or
		// later, or any earlier date, gives 1.
		int daysSinceClaim = DayNumber(year, month, day) - PlayerPrefs.GetInt("BonusDate");
		if (daysSinceClaim == 0)
			return -1;
		return daysSinceClaim == 1 ? GetBonusDays() + 1 : 1;
	}
}
