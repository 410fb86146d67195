/*
 * Checks the front-end scenes reached from the splash. These are the managers that persist across
 * scenes, main-menu panels opened by message and closed with Escape, and the exit flow. They also
 * cover volume sliders kept across a restart, achievement lock icons, the daily bonus and paging
 * through level sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void J01_StartUp()
	{
		Start();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("SelectionMenu");
		Load("MainMenu");
		// After a trip to the selection menu and back, each persistent manager must exist exactly
		// once.
		Assert.Single(Object.FindObjectsOfType<PlayerPrefsData>());
		Assert.Single(Object.FindObjectsOfType<AchievementsManager>());
		Assert.Single(Object.FindObjectsOfType<SoundEffects>());
		Assert.True(PlayerPrefsData.bPlayerPrefsLoaded);
		Assert.Contains("[vivo] native ad", output.ToString());
		Assert.Contains("[ads] banner loaded", output.ToString());
	}

	[Fact]
	public void J02_MainMenu()
	{
		Start();
		Run(1);
		// Within one second the Achievements panel must sit at y -300.
		Assert.Equal(new Vector3(0, -300, 0), Find("Achievements").transform.localPosition);
		foreach (string panel in new[] { "Settings", "Instructions", "Achievements" })
		{
			Send("GameController", "Click" + panel);
			Assert.True(Active(panel + "Menu"));
			Assert.False(Active("MainMenu"));
			Key(KeyCode.Escape);
			Assert.True(Active("MainMenu"));
			Assert.False(Active(panel + "Menu"));
		}
		Send("GameController", "ClickPlayFromMenu");
		Run(0.05f);
		Assert.Equal("SelectionMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J03_Exit()
	{
		Start();
		Key(KeyCode.Escape);
		// Escape shows an interstitial first; the exit dialog and the quit come only about a
		// second later.
		Assert.Contains("[vivo] interstitial ad 1", output.ToString());
		Assert.False(Engine.QuitCalled);
		Run(1.1f);
		Assert.Contains("[vivo] exit dialog", output.ToString());
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void J04_Volume()
	{
		Start();
		Send("GameController", "ClickSettings");
		Get<UISlider>("SettingsMenu/MusicSlider").value = 0.4f;
		Get<UISlider>("SettingsMenu/SoundSlider").value = 0.5f;
		Assert.Equal(0.4f, Sound.menuBGM.volume);
		// A music slider at 0.4 gives the menu music 0.4 but the game music 0.1, a quarter of it.
		Assert.Equal(0.1f, Sound.gameBGM.volume);
		Assert.Equal(0.5f, Sound.otherSounds[0].volume);
		// Restart keeps the saved-data file, so the settings menu must reload both volumes and
		// slider positions.
		Restart();
		Start();
		Send("GameController", "ClickSettings");
		Assert.Equal(0.4f, Sound.menuBGM.volume);
		Assert.Equal(0.5f, Sound.otherSounds[0].volume);
		Assert.Equal(0.4f, Get<UISlider>("SettingsMenu/MusicSlider").value);
		Assert.Equal(0.5f, Get<UISlider>("SettingsMenu/SoundSlider").value);
	}

	[Fact]
	public void J05_AchievementsMenu()
	{
		Start();
		Data.SetAchievementStatus(2, true);
		Send("GameController", "ClickAchievements");
		// Achievement index 2 appears as Achievement3, since object names count from 1.
		Assert.True(Active("Achievement3/Unlocked"));
		Assert.False(Active("Achievement3/Locked"));
		Assert.True(Active("Achievement1/Locked"));
	}

	[Fact]
	public void J06_DailyBonus()
	{
		Start();
		Assert.True(Active("BonusBoard"));
		Send("DailyBonus", "ClaimBonus");
		Assert.Equal(100, Data.GetTotalMoney());
		Assert.False(Active("DailyBonus"));
		// Once claimed, today's bonus must compute to -1.
		Assert.Equal(-1, Data.CalculateBonusDays(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day));
	}

	[Fact]
	public void J07_SelectionMenu()
	{
		Start();
		Load("SelectionMenu");
		Send("GameController", "LevelSelection");
		Run(0.05f);
		Assert.True(Active("LevelSet1"));
		// The first set hides the left arrow, and moving right shows it.
		Assert.False(Active("LeftArrow"));
		Send("GameController", "RightPressed");
		Assert.True(Active("LevelSet2"));
		Assert.False(Active("LevelSet1"));
		Assert.True(Active("LeftArrow"));
		// Escape steps back from the level sets to rider selection, and a second Escape goes to
		// the main menu.
		Key(KeyCode.Escape);
		Assert.True(Active("PlayerSelection"));
		Send("GameController", "ResetRider");
		Assert.Equal(-1, GlobalVars.iSelectedRider);
		Key(KeyCode.Escape);
		Run(0.05f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
