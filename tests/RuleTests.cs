/*
 * Pins the game's number rules with tables of cases. These cover saved data kept across a restart,
 * the daily bonus streak, when the slot machine is offered and what each seed pays, and place
 * labels and prizes. They also cover crush and jump panels, per-level modes and tasks, boost tank
 * size, finish outcomes, task stars, achievement thresholds, powerup prices, countdown pausing,
 * level-set paging and ad removal.
 */
using DateTime = System.DateTime;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void SavedData_SurvivesARestartAndKeepsItsRules()
	{
		Start();
		Data.IncrementTotalMoney(500);
		Data.IncrementTotalMoney(-200);
		Data.SetUnlockedLevelCount(5);
		// Money adds signed amounts (500 - 200 = 300). The unlocked count doesn't drop: after 5,
		// setting 2 still leaves 5.
		Data.SetUnlockedLevelCount(2);
		Data.SetTaskStatus(3, 1, 1);
		Data.SetAchievementStatus(4, true);
		Restart();
		Start();
		Assert.Equal(300, Data.GetTotalMoney());
		Assert.Equal(5, Data.GetUnlockedLevelCount());
		Assert.Equal(1, Data.GetTaskStatus(3, 1));
		Assert.True(Data.GetAchievementStatus(4));
		Assert.False(Data.GetRemoveAdsStatus());
		Assert.Equal(0, Data.GetVehicleWheelLevel(0));
	}

	[Fact]
	public void CalculateBonusDays_ByTheLastClaim()
	{
		Start();
		// With no claim saved the streak is 1. After a claim saved with 3 days, the claim day
		// gives -1, the next day 4 and the day after that 1 again.
		Assert.Equal(1, Data.CalculateBonusDays(2026, 3, 1));
		Data.SetBonusDays(3, 2026, 2, 28);
		Assert.Equal(-1, Data.CalculateBonusDays(2026, 2, 28));
		Assert.Equal(4, Data.CalculateBonusDays(2026, 3, 1));
		Assert.Equal(1, Data.CalculateBonusDays(2026, 3, 2));
	}

	/// <summary>
	/// Cases by days since the last claim, with -1 meaning none saved: no claim pays 100, today
	/// shows no board, yesterday with 2 saved pays 200, and a three-day gap falls back to 100. Pay
	/// is 50 per streak day plus 50, so 200 means streak 3.
	/// </summary>
	[Theory]
	[InlineData(-1, 0, true, 100)]
	[InlineData(0, 2, false, 0)]
	[InlineData(1, 2, true, 200)]
	[InlineData(1, 0, true, 100)]
	[InlineData(3, 1, true, 100)]
	public void DailyBonus_BoardAndPaymentByTheStreak(int daysAgo, int savedDays, bool shown, int pay)
	{
		Start();
		DateTime claimed = DateTime.Today.AddDays(-daysAgo);
		if (daysAgo >= 0) Data.SetBonusDays(savedDays, claimed.Year, claimed.Month, claimed.Day);
		Restart();
		Start();
		Assert.Equal(shown, Active("BonusBoard"));
		if (shown)
		{
			// For pay 200 this checks Panel3/Claimed and Panel4/Locked: the panel of the new
			// streak is claimed and the next is locked.
			Assert.True(Active("Panel" + (pay - 50) / 50 + "/Claimed"));
			Assert.True(Active("Panel" + pay / 50 + "/Locked"));
			Send("DailyBonus", "ClaimBonus");
		}
		Assert.Equal(pay, Data.GetTotalMoney());
	}

	/// <summary>
	/// Counts 3 and 9 offer a spin, 2 and 28 don't, and 29 does after a spin at 27. A count already
	/// spun (3 with last 3) doesn't offer another.
	/// </summary>
	[Theory]
	[InlineData(2, 0, false)]
	[InlineData(3, 0, true)]
	[InlineData(3, 3, false)]
	[InlineData(9, 6, true)]
	[InlineData(28, 0, false)]
	[InlineData(29, 27, true)]
	public void SlotMachine_OfferedOnTheSlotCountsOnce(int unlocked, int lastSlot, bool offered)
	{
		Start();
		Data.SetUnlockedLevelCount(unlocked);
		Data.SetLastSlotLevel(lastSlot);
		Load("LevelCompleteMenu");
		Assert.Equal(offered, Active("SpinMenu"));
		Assert.Equal(!offered, Active("LevelComplete"));
	}

	[Theory]
	[InlineData(6, 0, "SuperTruck2", "FreeSuperTruck2")]
	[InlineData(12, 0, "Coins", null)]
	[InlineData(9, 35, "Coins", null)]
	[InlineData(9, 153, "Magnet", "FreePowerMagnet")]
	[InlineData(9, 430, "Boost", "FreePowerBoost")]
	[InlineData(9, 127, "Upgrade", "FreeUpgrade")]
	[InlineData(9, 0, "NoPrize", null)]
	public void SlotMachine_PaysWhatTheReelsShow(int unlocked, int seed, string panel, string prize)
	{
		Start();
		Data.SetUnlockedLevelCount(unlocked);
		Load("LevelCompleteMenu");
		// Because the seed is set after the load, only draws made after this line follow it.
		UnityEngine.Random.InitState(seed);
		Key(KeyCode.Space);
		Run(3.5f);
		Assert.True(Active(panel));
		Assert.Equal(panel == "Coins" ? 250 * unlocked : 0, Data.GetTotalMoney());
		if (panel == "Coins") Assert.Equal("金币+" + 250 * unlocked, Text("Coins"));
		if (prize != null) Assert.Equal(1, PlayerPrefs.GetInt(prize));
		Assert.Equal(unlocked, Data.GetLastSlotLevel());
	}

	[Theory]
	[InlineData(1, "第一名!", 300)]
	[InlineData(2, "第二名!", 150)]
	[InlineData(3, "第三名!", 50)]
	[InlineData(4, "第四名!", 0)]
	[InlineData(5, "第五名!", 0)]
	[InlineData(6, "第六名!", 0)]
	[InlineData(7, "第七名!", 0)]
	[InlineData(8, "第8名", 0)]
	public void LevelEndMenu_PlaceLabelAndPrize(int place, string label, int prize)
	{
		Start();
		GlobalVars.raceEndPos = place;
		Load("LevelFailMenu");
		Assert.Equal(label, Text("Position"));
		Assert.Equal(0, Data.GetTotalMoney());
		Load("LevelCompleteMenu");
		Assert.Equal(prize.ToString(), Text("PrizeMoney"));
		Assert.Equal(prize, Data.GetTotalMoney());
	}

	[Fact]
	public void LevelEndMenu_CrushAndJumpPanels()
	{
		Start();
		// Crush mode hides the race panel and shows the current and target counts.
		GlobalVars.bCrushCars = true;
		GlobalVars.crushCurrent = 52;
		GlobalVars.crushTarget = 50;
		Load("LevelCompleteMenu");
		Assert.False(Active("RaceEnd"));
		Assert.Equal("52", Text("CrushEnd/CrushCurrent"));
		Assert.Equal("50", Text("CrushEnd/CrushTarget"));
		GlobalVars.bCrushCars = false;
		GlobalVars.bLongJump = true;
		GlobalVars.jumpCurrent = 140.456f;
		GlobalVars.jumpTarget = 135;
		Load("LevelCompleteMenu");
		Assert.False(Active("CrushEnd"));
		// The jump distance shows with two decimals: 140.456 becomes 140.46.
		Assert.Equal("140.46", Text("JumpEnd/JumpCurrent"));
		Assert.Equal("135", Text("JumpEnd/JumpTarget"));
	}

	[Theory]
	[InlineData(5, true, false, true, "BG1", "撞毁 50 辆汽车")]
	[InlineData(6, false, true, true, "BG1", "跳跃 135 米")]
	[InlineData(7, false, false, false, "BG2", "旋转 5 次")]
	[InlineData(13, false, false, false, "BG3", "旋转 7 次")]
	[InlineData(30, false, true, false, "BG5", "跳跃 700 米")]
	public void Level_ModeBackgroundHeadlightAndTasks(int level, bool crush, bool jump, bool headlight, string bg, string task)
	{
		Start();
		Load("Level" + level);
		Assert.Equal(level - 1, GlobalVars.iCurrentLevel);
		Assert.Equal(crush, GlobalVars.bCrushCars);
		Assert.Equal(jump, GlobalVars.bLongJump);
		Assert.Equal(headlight, Active("HeadLight"));
		Assert.True(Active(bg));
		// Exactly one of BG1 to BG5 may be active.
		Assert.Single(Enumerable.Range(1, 5), i => Active("BG" + i));
		Assert.Equal(task, Text("Task1"));
	}

	[Fact]
	public void Boost_FillsUpToTheTankAndTwoXDoublesIt()
	{
		Race();
		UISlider bar = Get<UISlider>("BoostBar");
		Engine.Press(KeyCode.B);
		Run(0.5f);
		Engine.Release(KeyCode.B);
		Run(0.05f);
		// Half a second of boost empties the default tank. IncrementBoost(0.3) shows 0.3, each
		// pickup adds 0.5 (0.8, then capped at 1), and the cap also stops a later 0.3. After
		// BoostMultiplier(2), 0.4 s of boost leaves 0.5.
		Assert.True(bar.value <= 0);
		Player.IncrementBoost(0.3f);
		Assert.Equal(0.3f, bar.value, 1);
		Player.BoostPicked();
		Assert.Equal(0.8f, bar.value, 1);
		Player.BoostPicked();
		Assert.Equal(1, bar.value);
		Player.IncrementBoost(0.3f);
		Assert.Equal(1, bar.value);
		Player.BoostMultiplier(2);
		Engine.Press(KeyCode.B);
		Run(0.4f);
		Assert.Equal(0.5f, bar.value, 1);
	}

	/// <summary>
	/// Place is one plus the AI riders already finished. Level 1 completes only in first place,
	/// level 5 needs a crush count of at least 50 and level 6 a jump of at least 135 whatever the
	/// place. Success sets the unlocked count to the level number; failure leaves it at 0.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 0, "LevelCompleteMenu")]
	[InlineData(1, 3, 0, "LevelFailMenu")]
	[InlineData(5, 0, 50, "LevelCompleteMenu")]
	[InlineData(5, 0, 49, "LevelFailMenu")]
	[InlineData(6, 3, 135, "LevelCompleteMenu")]
	[InlineData(6, 0, 134.9f, "LevelFailMenu")]
	public void Finish_OutcomeByPlaceOrTarget(int level, int aiFinished, float reached, string scene)
	{
		Race(level);
		// A copy of AI1 is added so that three AI riders can be marked finished.
		Object.Instantiate(Find("AI1"), Vector3.zero, Quaternion.identity);
		foreach (AIVehicleController ai in Object.FindObjectsOfType<AIVehicleController>().Take(aiFinished)) ai.bFinished = true;
		GlobalVars.crushCurrent = (int)reached;
		GlobalVars.jumpCurrent = reached;
		Enter("Rider", "Finish");
		Run(0.05f);
		Assert.Equal(1 + aiFinished, GlobalVars.raceEndPos);
		Assert.Equal(scene == "LevelCompleteMenu" ? level : 0, Data.GetUnlockedLevelCount());
		// A ground contact follows the finish, and the scene 2 s later must still match the finish
		// result.
		Enter("Rider", "Ground");
		Run(2);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void Tasks_CountDownHideAndGiveStars()
	{
		Start();
		// Level 2's second task is saved as done, so it hides on load. Five stunts clear the first
		// task, and saving gives two stars while the third task stays 0.
		Data.SetTaskStatus(1, 1, 1);
		Load("Level2");
		Assert.False(Active("Task2"));
		TaskManager tasks = Game.GetComponent<TaskManager>();
		for (int i = 0; i < 4; i++) tasks.IncrementTaskCounter(TaskList.Stunt1);
		Assert.Equal("旋转 1 次", Text("Task1"));
		tasks.IncrementTaskCounter(TaskList.Stunt1);
		Assert.False(Active("Task1"));
		tasks.SaveTasks();
		Game.CheckStarConditions();
		Assert.Equal(2, StarAnim.iStars);
		Assert.Equal(0, Data.GetTaskStatus(1, 2));
	}

	[Fact]
	public void Achievements_Thresholds()
	{
		Start();
		AchievementsManager achievements = GameObject.FindGameObjectWithTag("Cake").GetComponent<AchievementsManager>();
		int[] Unlocked() => Enumerable.Range(0, 15).Where(Data.GetAchievementStatus).ToArray();
		// Just below each threshold (199 coins, 99 stunts, 29 task stars) nothing unlocks.
		// Reaching 200, 100 and 30 unlocks 3, 7 and 13.
		PlayerPrefs.SetInt("CoinsCollected", 199);
		achievements.CheckCoinAchievements();
		for (int i = 0; i < 99; i++) Data.IncrementStuntsPerformed();
		achievements.CheckStuntAchievements();
		for (int i = 0; i < 29; i++) Data.SetTaskStatus(i / 3, i % 3, 1);
		achievements.CheckStarAchievements();
		Assert.Empty(Unlocked());
		PlayerPrefs.SetInt("CoinsCollected", 200);
		achievements.CheckCoinAchievements();
		Data.IncrementStuntsPerformed();
		achievements.CheckStuntAchievements();
		Data.SetTaskStatus(9, 2, 1);
		achievements.CheckStarAchievements();
		Assert.Equal(new[] { 3, 7, 13 }, Unlocked());
		// Completing level index 3 with the super truck must add 0, 1 and 2. All 90 stars and
		// level index 29 then add 6, 8, 9, 11 and 14.
		GlobalVars.iCurrentLevel = 3;
		GlobalVars.bSuperTruck = true;
		achievements.CheckLevelCompleteAchievements();
		Assert.Equal(new[] { 0, 1, 2, 3, 7, 13 }, Unlocked());
		for (int i = 30; i < 90; i++) Data.SetTaskStatus(i / 3, i % 3, 1);
		achievements.CheckStarAchievements();
		GlobalVars.iCurrentLevel = 29;
		achievements.CheckLevelCompleteAchievements();
		Assert.Equal(new[] { 0, 1, 2, 3, 6, 7, 8, 9, 11, 13, 14 }, Unlocked());
	}

	[Theory]
	[InlineData(100, false, false, false)]
	[InlineData(300, true, false, true)]
	[InlineData(600, true, true, true)]
	public void PowerupShop_ByMoney(int money, bool open, bool boost, bool magnet)
	{
		Start();
		Data.IncrementTotalMoney(money);
		Load("Level1");
		Assert.Equal(open, Active("PowerupMenu"));
		Assert.Equal(open ? 0 : 1, Time.timeScale);
		Assert.Equal(boost, Game.GetComponent<PowerupShop>().buyBoost.isEnabled);
		Assert.Equal(magnet, Game.GetComponent<PowerupShop>().buyMagnet.isEnabled);
		Send("GameController", "SetBoost2xMultiplier");
		Send("GameController", "SetBoost2xMultiplier");
		Send("GameController", "SetCoinMagnet");
		Assert.Equal(money - (boost ? 500 : 0) - (magnet && !boost ? 200 : 0), Data.GetTotalMoney());
	}

	[Fact]
	public void PowerupShop_AppliesAndClearsFreePrizes()
	{
		Start();
		// Free prizes must give the magnet and the doubled tank (0.5 left after 0.4 s), and they
		// are cleared from saved data on load.
		Data.SetFreePowerBoostStatus(true);
		Data.SetFreePowerMagnetStatus(true);
		Load("Level1");
		PowerupShop shop = Game.GetComponent<PowerupShop>();
		Assert.True(shop.GetMagnetStatus());
		Assert.False(Data.GetFreePowerBoostStatus() || Data.GetFreePowerMagnetStatus());
		Run(3.3f);
		Engine.Press(KeyCode.B);
		Run(0.4f);
		Assert.Equal(0.5f, Get<UISlider>("BoostBar").value, 1);
		Assert.True(Active("MagnetTrigger"));
	}

	[Fact]
	public void InGame_PauseHoldsTheCountdownAndEscapeFromSettingsGoesBackToPause()
	{
		Start();
		Load("Level1");
		Run(0.5f);
		// A pause 0.5 s into the countdown must hold it for 4 s. After Resume, Count1 still shows
		// and control comes within 3 s.
		Send("GameController", "Pause");
		Run(4);
		Assert.False(VehicleController.isControllable);
		Send("GameController", "Resume");
		Assert.True(Active("Count1"));
		Run(3);
		Assert.True(VehicleController.isControllable);
		Key(KeyCode.Escape);
		Send("GameController", "ClickSettingsFromPause");
		// Escape from settings opened from pause must return to the pause menu.
		Key(KeyCode.Escape);
		Run(0.05f);
		Assert.True(Active("PauseMenu"));
	}

	[Theory]
	[InlineData(0, 30, 1)]
	[InlineData(5, 5, 1)]
	[InlineData(5, 6, 2)]
	[InlineData(11, 12, 3)]
	[InlineData(17, 30, 4)]
	[InlineData(29, 24, 5)]
	public void SelectionMenu_FirstSetAndArrows(int level, int unlocked, int set)
	{
		Start();
		Data.SetUnlockedLevelCount(unlocked);
		GlobalVars.iCurrentLevel = level;
		Load("SelectionMenu");
		Send("GameController", "LevelSelection");
		Run(0.05f);
		Assert.True(Active("LevelSet" + set));
		Assert.Equal(set > 1, Active("LeftArrow"));
		Assert.Equal(set < 5, Active("RightArrow"));
	}

	[Fact]
	public void Ads_NoneWhenRemoved()
	{
		// RemoveAds is saved before Start, so no line with the ads prefix may appear in the
		// output.
		PlayerPrefs.SetInt("RemoveAds", 1);
		Start();
		for (int i = 0; i < 3; i++) Load("LevelCompleteMenu");
		Load("LevelFailMenu");
		Assert.DoesNotContain("[ads]", output.ToString());
	}
}
