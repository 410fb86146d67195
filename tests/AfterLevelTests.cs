/*
 * Checks the scenes after a level: the end-of-race menu's labels and buttons, the slot machine
 * offered on completion, the achievement popup and later unlocks, and how often interstitial ads
 * appear. Each test starts at the main menu through Start and sets globals or saved data before it
 * loads a menu scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AfterLevelTests : GameTest
{
	[Fact]
	public void J21_LevelEndMenu()
	{
		Start();
		GlobalVars.iCurrentLevel = 1;
		// Place 2 must show a prize of 150. The expected total of 150 counts only that prize, not
		// the 80 written straight into iLevelMoney.
		GlobalVars.raceEndPos = 2;
		GlobalVars.iLevelMoney = 80;
		StarAnim.iStars = 2;
		Load("LevelCompleteMenu");
		Assert.True(Active("RaceEnd"));
		Assert.False(Active("CrushEnd"));
		Assert.Equal("第二名!", Text("Position"));
		Assert.Equal("150", Text("PrizeMoney"));
		Assert.Equal("80", Text("LevelMoney"));
		Assert.Equal("150", Text("TotalMoney"));
		Assert.True(Active("Star2"));
		Assert.False(Active("Star3"));
		// Each button is tried on a freshly loaded menu, because the previous button has already
		// left the scene.
		foreach (var (method, scene) in new[] { ("NextLevel", "SelectionMenu"), ("Home", "MainMenu"), ("Garage", "SelectionMenu") })
		{
			Load("LevelCompleteMenu");
			Send("GameController", method);
			Run(0.05f);
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// With iCurrentLevel 1 set above, a restart loads Level2, so the level index counts from 0
		// while scene names count from 1.
		Load("LevelFailMenu");
		Send("GameController", "RestartLevel");
		Run(0.05f);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void J22_SlotMachine()
	{
		Start();
		// With three levels unlocked and no slot spin recorded, the menu must open on the spin
		// panel, not the level-complete panel.
		Data.SetUnlockedLevelCount(3);
		Load("LevelCompleteMenu");
		Assert.True(Active("SpinMenu"));
		Assert.False(Active("LevelComplete"));
		// A press at y 300 alone must not start the handle; dragging down to y 250 on a later
		// frame must start its animation.
		Engine.MousePosition = new Vector3(0, 300, 0);
		Send("SlotMachine", "StartClick");
		Run(0.1f);
		Assert.False(Get<Animation>("Handle").isPlaying);
		Engine.MousePosition = new Vector3(0, 250, 0);
		Run(0.05f);
		Assert.True(Get<Animation>("Handle").isPlaying);
		Run(3.5f);
		Assert.True(Active("SuperTruck1"));
		Assert.Equal(1, PlayerPrefs.GetInt("FreeSuperTruck1"));
		Assert.Equal(3, Data.GetLastSlotLevel());
		Assert.Equal(new Vector3(300, 0, 0), Find("Roll3").transform.localEulerAngles);
		Run(4);
		Assert.False(Active("SlotMachine"));
		Assert.False(Active("SpinMenu"));
		Assert.True(Active("LevelComplete"));
	}

	[Fact]
	public void J23_Achievements()
	{
		Start();
		AchievementsManager achievements = GameObject.FindGameObjectWithTag("Cake").GetComponent<AchievementsManager>();
		achievements.UnlockAchievement(5);
		// Unlocking the same achievement twice must leave exactly one popup, which is gone 2.5 s
		// later.
		achievements.UnlockAchievement(5);
		Assert.Single(Object.FindObjectsOfType<AchievementUnlock>());
		Assert.True(Data.GetAchievementStatus(5));
		Assert.True(Active("AchievementUnlock(Clone)/Achievement6"));
		Assert.False(Active("AchievementUnlock(Clone)/Achievement1"));
		Run(0.5f);
		Assert.Equal(-150, Find("AchievementUnlock(Clone)").transform.localPosition.y);
		Run(2);
		Assert.Empty(Object.FindObjectsOfType<AchievementUnlock>());
		PlayerPrefs.SetInt("StuntsPerformed", 99);
		// Slots i/3 and i%3 cover level and task indexes; all 90 are set except slot 0, so
		// completing level 1 with one stunt must unlock achievements 7, 8, 9 and 13.
		for (int i = 0; i < 90; i++) Data.SetTaskStatus(i / 3, i % 3, i > 0 ? 1 : 0);
		Load("Level1");
		Run(3.3f);
		Key(KeyCode.Z);
		Run(0.5f);
		Enter("Rider", "Finish");
		Run(0.05f);
		foreach (int unlocked in new[] { 7, 8, 9, 13 }) Assert.True(Data.GetAchievementStatus(unlocked));
	}

	[Fact]
	public void J24_Ads()
	{
		Start();
		// Two menu loads show no interstitial, the third shows one, and the fail menu that follows
		// brings the count to two.
		for (int i = 0; i < 2; i++) Load("LevelCompleteMenu");
		Assert.DoesNotContain("interstitial shown", output.ToString());
		Load("LevelCompleteMenu");
		Assert.Contains("interstitial shown", output.ToString());
		Load("LevelFailMenu");
		Assert.Equal(2, output.ToString().Split("interstitial shown").Length - 1);
		Run(0.5f);
		Assert.Contains("[vivo] interstitial ad 1", output.ToString());
	}
}
