/*
 * Drives single levels through the engine: the countdown, the powerup shop, riding and leaning,
 * boost, stunts, damage and respawn, crashes, finishing, tasks, pausing, AI riders, money and
 * breakable objects. Most tests call Race, which leaves the player in control after the 3.3 s
 * countdown. They then press keys, move bodies or send trigger contacts and run a few frames
 * before asserting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void J08_LevelStart()
	{
		Start();
		Load("Level1");
		// Scene Level1 maps to level index 0.
		Assert.Equal(0, GlobalVars.iCurrentLevel);
		Assert.Equal("1", Text("InGame/Level"));
		Assert.True(Sound.gameBGM.isPlaying);
		Assert.Contains("[vivo] banner ad", output.ToString());
		Assert.True(Active("BG1"));
		Assert.True(Active("HeadLight"));
		Assert.Equal("旋转 1 次", Text("Task1"));
		Assert.Equal(Find("CameraTarget").transform, Get<SmoothFollow>("Main Camera").target);
		Assert.True(Active("Count1"));
		// Count1 gives way to Count2 after one second, and control arrives only by 3.3 s, when
		// Count4 shows.
		Run(1);
		Assert.True(Active("Count2"));
		Assert.False(Active("Count1"));
		Assert.False(VehicleController.isControllable);
		Run(2.3f);
		Assert.True(Active("Count4"));
		Assert.True(VehicleController.isControllable);
		Assert.True(Get<AIVehicleController>("AI1").isControllable);
		Assert.False(Active("MagnetTrigger"));
	}

	[Fact]
	public void J09_PowerupShop()
	{
		Start();
		// 1000 coins open the shop and freeze time. Buying boost (500) and magnet (200) leaves 300
		// and disables both buy buttons.
		Data.IncrementTotalMoney(1000);
		Load("Level1");
		Assert.True(Active("PowerupMenu"));
		Assert.Equal(0, Time.timeScale);
		Send("GameController", "SetBoost2xMultiplier");
		Send("GameController", "SetCoinMagnet");
		Assert.Equal(300, Data.GetTotalMoney());
		Assert.Equal("300", Text("ShopMoney"));
		Assert.False(Get<UIButton>("BuyBoost").isEnabled);
		Assert.False(Get<UIButton>("BuyMagnet").isEnabled);
		Assert.True(Game.GetComponent<PowerupShop>().GetMagnetStatus());
		Send("GameController", "CloseShop");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("PowerupMenu"));
		Run(3.3f);
		Assert.True(Active("MagnetTrigger"));
	}

	[Fact]
	public void J10_Riding()
	{
		Race();
		Rigidbody rear = Get<Rigidbody>("RearWheel1");
		Engine.Press(KeyCode.W);
		Run(0.1f);
		// Six frames of throttle must already spin the rear wheel at its cap of 35 rad/s, negative
		// about z.
		Assert.Equal(-35, rear.angularVelocity.z, 3);
		Assert.Equal(35, rear.maxAngularVelocity);
		Assert.True(Sound.bikeSounds[1].isPlaying);
		Assert.NotEqual(0, Find("RearWheel1/Model").transform.localEulerAngles.z);
		Engine.Release(KeyCode.W);
		Game.PressBrake();
		Run(0.1f);
		// Braking must turn the rear wheel's spin the other way.
		Assert.True(rear.angularVelocity.z > 0);
		Game.ReleaseBrake();
		// The same lean input is measured on the ground and again 10 units up. In the air it must
		// give a positive spin of at most half the grounded value.
		float onGround = Lean();
		Player.transform.position += new Vector3(0, 10, 0);
		Run(0.05f);
		Assert.InRange(Lean(), 0.01f, onGround / 2);
	}

	static float Lean()
	{
		// The spin is zeroed first, so the result is only what two 0.02 s frames of A add about z.
		Player.body.angularVelocity = Vector3.zero;
		Engine.Press(KeyCode.A);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Engine.Release(KeyCode.A);
		return Player.body.angularVelocity.z;
	}

	[Fact]
	public void J11_Boost()
	{
		Race();
		UISlider bar = Get<UISlider>("BoostBar");
		Engine.Press(KeyCode.B);
		Engine.Press(KeyCode.W);
		Run(0.2f);
		// Boost multiplies the wheel cap by 1.7, from 35 to 59.5.
		Assert.Equal(35 * 1.7f, Get<Rigidbody>("RearWheel1").maxAngularVelocity, 3);
		Assert.True(Active("BoostParticles"));
		// Twelve frames of boost from a full bar must leave it between 0.1 and 0.6.
		Assert.InRange(bar.value, 0.1f, 0.6f);
		Engine.Release(KeyCode.B);
		float drained = bar.value;
		// Collecting a boost refills part of the bar and hides BoostIcon.
		Get<InGameUIEffects>("InGame").BoostCollected();
		Run(0.2f);
		Assert.True(bar.value > drained);
		Assert.False(Active("BoostIcon"));
		// An AutoBoost zone starts the particles without draining the bar.
		Enter("Rider", "AutoBoost");
		float before = bar.value;
		Run(0.3f);
		Assert.True(Active("BoostParticles"));
		Assert.Equal(before, bar.value);
	}

	[Fact]
	public void J12_Stunts()
	{
		Race();
		// A Z stunt shows StuntDummy for less than half a second, then Popup2, counts one stunt in
		// saved data and clears level 1's first task.
		Key(KeyCode.Z);
		Assert.True(Active("StuntDummy"));
		Run(0.5f);
		Assert.False(Active("StuntDummy"));
		Assert.True(Active("Popup2"));
		Assert.False(Active("Task1"));
		Assert.Equal(1, Data.GetStuntsPerformed());
		Game.PressStunt2();
		Run(0.05f);
		Game.ReleaseStunt2();
		Run(1);
		Assert.True(Active("Popup3"));
		Run(1);
		Assert.False(Active("Popup3"));
		// Turning the body to 215° and then 330° on consecutive frames must show Popup0.
		Player.body.rotation = Quaternion.Euler(0, 0, 215);
		Run(0.02f);
		Player.body.rotation = Quaternion.Euler(0, 0, 330);
		Run(0.02f);
		Assert.True(Active("Popup0"));
		Run(1);
		Key(KeyCode.Z);
		// A stunt that meets an obstacle sets bRespawn; only three of the stunts started in this
		// test are expected to count.
		Enter("StuntCheck", "Obstacle");
		Run(0.05f);
		Assert.True(GlobalVars.bRespawn);
		Run(1.6f);
		Key(KeyCode.Z);
		Run(0.5f);
		Assert.Equal(3, Data.GetStuntsPerformed());
	}

	[Fact]
	public void J13_DamageAndRespawn()
	{
		Race();
		Engine.Press(KeyCode.B);
		Run(0.1f);
		Engine.Release(KeyCode.B);
		float kept = Get<UISlider>("BoostBar").value;
		GameObject old = Player.gameObject;
		// The player is moved to (5, 1.5, 0) before the hit; the new bike must appear 2 units
		// higher at (5, 3.5, 0), and the old object must be destroyed.
		Player.body.transform.position = new Vector3(5, 1.5f, 0);
		Enter("HitCollider", "Obstacle");
		Run(0.05f);
		Assert.True(old == null);
		Assert.True(GlobalVars.bRespawn);
		Assert.Equal(new Vector3(5, 3.5f, 0), Player.transform.position);
		Assert.False(VehicleController.isControllable);
		Run(1.6f);
		Assert.True(VehicleController.isControllable);
		// Boost left in the bar is carried over to the respawned bike.
		Assert.Equal(kept, Get<UISlider>("BoostBar").value);
		Assert.True(kept < 1);
	}

	[Fact]
	public void J14_Crash()
	{
		// raceEndPos is 2 before the race, yet after the crash the fail menu must show place 0.
		GlobalVars.raceEndPos = 2;
		Race();
		Enter("Rider", "Ground");
		Run(0.05f);
		Assert.True(VehicleController.crashed);
		Assert.False(VehicleController.isControllable);
		Assert.True(Sound.otherSounds[1].isPlaying);
		// A crash must remove the rear wheel's joint and every constraint on the body.
		Assert.Null(Get<ConfigurableJoint>("RearWheel1"));
		Assert.Equal(RigidbodyConstraints.None, Player.body.constraints);
		Run(2);
		Assert.Equal("LevelFailMenu", Application.loadedLevelName);
		Assert.Equal("第0名", Text("Position"));
	}

	[Fact]
	public void J15_Finish()
	{
		Race();
		Key(KeyCode.Z);
		Run(0.5f);
		Game.IncrementCurrentMoney(40);
		// With one AI already finished the player comes second, so the total after the menu loads
		// is the 150 prize plus the 40 collected: 190.
		Get<AIVehicleController>("AI2").bFinished = true;
		Enter("Rider", "Finish");
		Run(0.05f);
		Assert.Equal(2, GlobalVars.raceEndPos);
		Assert.Equal(1, Data.GetTaskStatus(0, 0));
		Assert.Equal(1, StarAnim.iStars);
		Assert.Equal(1, Data.GetUnlockedLevelCount());
		Assert.True(Data.GetAchievementStatus(0));
		Assert.Equal(40, GlobalVars.iLevelMoney);
		Run(2);
		Assert.Equal("LevelCompleteMenu", Application.loadedLevelName);
		Assert.Equal(190, Data.GetTotalMoney());
	}

	[Fact]
	public void J16_Tasks()
	{
		Start();
		Load("Level2");
		Assert.Equal("旋转 5 次", Text("Task1"));
		TaskManager tasks = Game.GetComponent<TaskManager>();
		// Level 2's first task asks for 5 spins, and each counted stunt lowers the number in its
		// label by one.
		tasks.IncrementTaskCounter(TaskList.Stunt1);
		Assert.Equal("旋转 4 次", Text("Task1"));
		// A break count of 5 meets the level 2 break task, so its label must hide.
		tasks.SetTaskCounter(TaskList.BreakObjects, 5);
		Assert.False(Active("Task3"));
		tasks.SaveTasks();
		Assert.Equal(1, tasks.GetTaskCount());
	}

	[Fact]
	public void J17_Pause()
	{
		Race();
		// Escape must pause time, disable the camera and log an interstitial ad.
		Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("PauseMenu"));
		Assert.False(Get<Camera>("Main Camera/Camera").enabled);
		Assert.Contains("[vivo] interstitial ad 1", output.ToString());
		Send("GameController", "ClickSettingsFromPause");
		Assert.True(Active("SettingsMenu"));
		Send("GameController", "ExitSettings");
		Assert.True(Active("PauseMenu"));
		Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("InGame"));
		Assert.True(Sound.gameBGM.isPlaying);
		// R must reload the current level with control off again for the countdown.
		Key(KeyCode.R);
		Run(0.05f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(VehicleController.isControllable);
		// Going home from pause must set timeScale back to 1.
		Send("GameController", "Pause");
		Send("GameController", "ClickHome");
		Run(0.05f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void J18_AIOpponents()
	{
		Race();
		AIVehicleController ai2 = Get<AIVehicleController>("AI2");
		// AI2 lifted 10 units and tilted to 260° with no spin must gain a positive z spin within
		// three frames.
		ai2.transform.position += new Vector3(0, 10, 0);
		ai2.body.rotation = Quaternion.Euler(0, 0, 260);
		ai2.body.angularVelocity = Vector3.zero;
		Run(0.05f);
		Assert.True(ai2.body.angularVelocity.z > 0);
		AIVehicleController ai = Get<AIVehicleController>("AI1");
		Assert.True(ai.rearWheel.angularVelocity.z < 0);
		// An obstacle placed 1.5 units ahead of AI1's front wheel must also give it a positive z
		// spin.
		Find("Obstacle").transform.position = ai.frontWheel.position + new Vector3(1.5f, 0, 0);
		ai.body.angularVelocity = Vector3.zero;
		Run(0.05f);
		Assert.True(ai.body.angularVelocity.z > 0);
		// AIStatusChange drops speed_AI to 0, and it must be back at 1 within 0.6 s.
		Engine.Contact(Find("AI1/Body/Trigger"), Find("AIStatusChange"), true);
		Assert.Equal(0, ai.speed_AI);
		Run(0.6f);
		Assert.Equal(1, ai.speed_AI);
		Engine.Contact(Find("AI1/Body/Trigger"), Find("AutoBoost"), true);
		Run(0.1f);
		// The AI wheel cap is 25, raised by the same 1.7 factor to 42.5.
		Assert.Equal(25 * 1.7f, ai.rearWheel.maxAngularVelocity, 3);
		Engine.Contact(Find("AI1/Body/Trigger"), Find("Finish"), true);
		Assert.True(ai.bFinished);
		Assert.False(ai.isControllable);
		Assert.Equal(5, ai.body.drag);
	}

	[Fact]
	public void J19_MoneyInTheLevel()
	{
		Race();
		// Two pickups of 25 show 50 in the level. After a crash, saved money must hold just those
		// 50.
		Game.IncrementCurrentMoney(25);
		Game.IncrementCurrentMoney(25);
		Assert.Equal("50", Text("InGame/Money"));
		Enter("Rider", "Ground");
		Run(2.1f);
		Assert.Equal(50, Data.GetTotalMoney());
	}

	[Fact]
	public void J20_Breakables()
	{
		Start();
		Load("Level2");
		Run(0.05f);
		// Here the crate's trigger is the first argument to Enter, the reverse of the other tests.
		Enter("Crate/Trigger", "Rider");
		Assert.Equal("Break", Sound.oneShot_Others.lastOneShot.name);
		Assert.False(Active("Crate/Trigger"));
		Assert.False(Active("Crate/Single"));
		GameObject pieces = Find("Crate/Pieces");
		Assert.True(pieces.activeInHierarchy);
		Assert.NotNull(pieces.transform.GetChild(0).GetComponent<Rigidbody>());
		Assert.Equal("破坏 4 个障碍物", Text("Task3"));
		GameObject part = Find("BrokenBike/Part2");
		Get<BreakBike>("BrokenBike").ExplodeBike();
		// ExplodeBike must throw parts toward positive x and keep them as children of the player.
		Assert.True(part.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.Equal(Player.transform, part.transform.parent);
	}
}
