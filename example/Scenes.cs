/*
 * The game's scenes in build order, built in code in place of Unity scene files: each builder makes
 * the objects its scripts read, with the names, tags, children and public fields they use. Art is
 * a blank placeholder (a Renderer, an AudioSource without sound).
 */
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// These prefabs are built once in Register. Splash hands out cake and sound, and Level hands
	/// out vehicle and star.
	/// </summary>
	static GameObject cakePrefab, soundPrefab, vehiclePrefab, starPrefab;

	/// <summary>Makes the prefabs and registers the scenes: 0 Splash ... 4 LevelFailMenu, 5-34 Level1-Level30.</summary>
	public static void Register()
	{
		// The prefabs are made before the scenes are registered, because the scene builders read
		// these fields when they run.
		cakePrefab = Engine.MakePrefab(Cake);
		soundPrefab = Engine.MakePrefab(Sound);
		vehiclePrefab = Engine.MakePrefab(Vehicle);
		starPrefab = Engine.MakePrefab(Star);
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("SelectionMenu", SelectionMenu);
		// Both end menus share one builder. The flag decides whether the extras for a completed
		// level are added.
		Engine.AddScene("LevelCompleteMenu", () => LevelEnd(true));
		Engine.AddScene("LevelFailMenu", () => LevelEnd(false));
		// Registration order gives the build index, so Level1 is index 5 and Level30 is 34. All
		// thirty levels use the same builder.
		for (int level = 1; level <= 30; level++) Engine.AddScene("Level" + level, Level);
	}

	/// <summary>
	/// The parent is set before localPosition, so the zero position is relative to the parent. With
	/// no parent, the object is a root at the origin.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = Vector3.zero;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The object is placed in parent space at z 0, with scale z fixed at 1. The same object is
	/// returned, so calls can chain.
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float sx = 1, float sy = 1)
	{
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(sx, sy, 1);
		return go;
	}

	/// <summary>
	/// The collider is left at its default size, so an object's scale alone sets the box's extent.
	/// </summary>
	static GameObject Box(string name, GameObject parent, string tag = "Untagged", bool trigger = false)
	{
		GameObject go = New(name, parent, tag);
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	static UILabel Label(string name, GameObject parent) => New(name, parent).AddComponent<UILabel>();

	/// <summary>
	/// Numbering starts at 1: Children(p, "Part", 2) makes Part1 and Part2.
	/// </summary>
	static GameObject[] Children(GameObject parent, string prefix, int count, bool active = true) =>
		Enumerable.Range(1, count).Select(i => New(prefix + i, parent, "Untagged", active)).ToArray();

	static GameObject Cake()
	{
		// The object is named GlobalVars but tagged Cake, and it carries GlobalVars,
		// PlayerPrefsData and AchievementsManager together.
		GameObject cake = New("GlobalVars", null, "Cake");
		cake.AddComponent<GlobalVars>();
		cake.AddComponent<PlayerPrefsData>();
		cake.AddComponent<AchievementsManager>().unlockPrefab = Engine.MakePrefab(() =>
		{
			GameObject popup = New("AchievementUnlock");
			// The popup holds itself as achievementHolder, and its 15 children are named
			// Achievement1 to Achievement15.
			popup.AddComponent<AchievementUnlock>().achievementHolder = popup;
			Children(popup, "Achievement", 15);
			return popup;
		});
		return cake;
	}

	/// <summary>
	/// All the sources sit on the same object, one AddComponent call for each index.
	/// </summary>
	static AudioSource[] Sources(GameObject go, int count) => Enumerable.Range(0, count).Select(_ => go.AddComponent<AudioSource>()).ToArray();

	static GameObject Sound()
	{
		GameObject go = New("Sound", null, "Sound");
		SoundEffects sound = go.AddComponent<SoundEffects>();
		sound.menuBGM = go.AddComponent<AudioSource>();
		sound.gameBGM = go.AddComponent<AudioSource>();
		sound.oneShot_Coin = go.AddComponent<AudioSource>();
		sound.oneShot_Others = go.AddComponent<AudioSource>();
		sound.menuSounds = Sources(go, 4);
		sound.otherSounds = Sources(go, 7);
		sound.bikeSounds = Sources(go, 5);
		// The index order must match the OneShots enum: Coin at 0, Break at 1.
		sound.oneShots = new[] { new AudioClip { name = "Coin" }, new AudioClip { name = "Break" } };
		return go;
	}

	static GameObject[] Wheels(GameObject parent, string name, float x)
	{
		// Four copies of a wheel share one x. Each has its own Rigidbody, collider, joint and
		// Model child.
		return Children(parent, name, 4).Select(w =>
		{
			At(w, x, 0.5f).AddComponent<Rigidbody>();
			w.AddComponent<BoxCollider>();
			w.AddComponent<ConfigurableJoint>();
			New("Model", w);
			return w;
		}).ToArray();
	}

	/// <summary>
	/// The parent's name gets an "s", so ("Engine", root) makes Engines holding Engine1 to Engine4.
	/// The parent's transform is returned.
	/// </summary>
	static Transform ParentOfFour(string child, GameObject parent)
	{
		GameObject go = New(child + "s", parent);
		Children(go, child, 4);
		return go.transform;
	}

	/// <summary>
	/// A single wheel: a box at height 0.5 with a Rigidbody, returned so a script field can take it
	/// directly.
	/// </summary>
	static Rigidbody Wheel(string name, GameObject parent, float x) => At(Box(name, parent), x, 0.5f).AddComponent<Rigidbody>();

	static GameObject Vehicle()
	{
		// The root is named Stigma and tagged Player. The scripts reach its parts through the
		// VehicleController fields set below.
		GameObject root = New("Stigma", null, "Player");
		VehicleController vc = root.AddComponent<VehicleController>();
		GameObject body = At(New("Body", root), 0, 1.5f, 2, 0.5f);
		vc.body = body.AddComponent<Rigidbody>();
		// Freezing z position and rotation about x and y keeps the body in the x-y plane, turning
		// only about z.
		vc.body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		body.AddComponent<BoxCollider>();
		New("Model", body).AddComponent<Renderer>();
		// The child must be named CameraTarget directly under Body, because
		// LevelManager.SpawnVehicle finds it by that name.
		New("CameraTarget", body).AddComponent<CameraTarget>();
		// The magnet trigger sits one level down, under Events.
		Box("MagnetTrigger", New("Events", body), "Untagged", true);
		Box("Rider", body, "Untagged", true).AddComponent<RiderTrigger>();
		Box("HitCollider", body, "Untagged", true).AddComponent<VehicleHitCollider>();
		Box("StuntCheck", body, "Untagged", true).AddComponent<StuntCheck>();
		// The name and the tag are both BodyTrigger.
		Box("BodyTrigger", body, "BodyTrigger", true);
		New("HeadLight", body).AddComponent<DisableHeadLight>();
		GameObject dust = Box("Dust", root, "Untagged", true);
		dust.AddComponent<DustEmitter>();
		New("Particles", dust).AddComponent<ParticleSystem>().loop = true;
		vc.wheelLevel_R = Wheels(root, "RearWheel", -1);
		vc.wheelLevel_F = Wheels(root, "FrontWheel", 1);
		// The first copy in each wheel set is the one assigned as the controller's wheel.
		vc.rearWheel = vc.wheelLevel_R[0].GetComponent<Rigidbody>();
		vc.frontWheel = vc.wheelLevel_F[0].GetComponent<Rigidbody>();
		vc.engineParent = ParentOfFour("Engine", root);
		vc.boostParent = ParentOfFour("Boost", root);
		vc.boostParticleParent = New("BoostParticles", root);
		vc.shockF = New("ShockF", root);
		vc.shockR = New("ShockR", root);
		vc.smokeParent = New("Smoke", root);
		// The dummy starts inactive. Its children repeat the names BoostParticles, Engines and
		// Engine1 to Engine4 found under the root, so any lookup of these needs a path.
		vc.stuntDummy = New("StuntDummy", root, "Untagged", false);
		vc.dummyBoostParticleParent = New("BoostParticles", vc.stuntDummy);
		vc.dummyEngineParent = ParentOfFour("Engine", vc.stuntDummy);
		vc.dummyBoostParent = ParentOfFour("Boost", vc.stuntDummy);
		vc.dummyWheelLevel = Children(vc.stuntDummy, "Wheels", 4);
		GameObject broken = New("BrokenBike", root);
		BreakBike breakBike = broken.AddComponent<BreakBike>();
		// Two parts at x = 2*i - 1: Part1 at -1 and Part2 at 1, both at height 1.
		breakBike.bikeParts = Children(broken, "Part", 2).Select((part, i) => At(part, 2 * i - 1, 1)).ToArray();
		foreach (GameObject part in breakBike.bikeParts) part.AddComponent<AddExplosionForce>();
		return root;
	}

	static GameObject Star()
	{
		GameObject star = New("StarParticle");
		star.AddComponent<StarEffect>();
		New("Star", star).AddComponent<Renderer>();
		return star;
	}

	static void Splash()
	{
		// Scene 0 gives CheckOneInstancePrefabs the shared cake and sound prefabs.
		CheckOneInstancePrefabs prefabs = New("Prefabs").AddComponent<CheckOneInstancePrefabs>();
		prefabs.globalVars = cakePrefab;
		prefabs.sound = soundPrefab;
		New("Splash").AddComponent<LoadSceneOnStart>();
		New("AdBanner").AddComponent<AD_Banner>();
	}

	static void Settings(GameObject controller, GameObject panel)
	{
		// The script lives on the controller and the sliders on the panel. Each slider reports
		// changes to its own handler.
		SettingsMenuScript settings = controller.AddComponent<SettingsMenuScript>();
		settings.musicSlider = New("MusicSlider", panel).AddComponent<UISlider>();
		settings.soundSlider = New("SoundSlider", panel).AddComponent<UISlider>();
		settings.musicSlider.onChange.Add(settings.MusicSliderChange);
		settings.soundSlider.onChange.Add(settings.SoundSliderChange);
	}

	static void MainMenu()
	{
		GameObject controller = New("GameController", null, "GameController");
		MainMenuScript menu = controller.AddComponent<MainMenuScript>();
		GameObject ui = New("UI Root");
		GameObject main = New("MainMenu", ui);
		menu.mainMenu = main.transform;
		// The items stack 100 units apart, from Play at y 0 to Achievements at -300. Each tween
		// starts 1000 units to the left on the same row.
		menu.menuObjects = new[] { "Play", "Settings", "Instructions", "Achievements" }.Select((name, i) =>
		{
			GameObject item = At(New(name, main), 0, -100 * i);
			item.AddComponent<TweenPosition>().from = new Vector3(-1000, -100 * i, 0);
			return item;
		}).ToArray();
		// The instructions, settings and achievements menus start inactive, while the exit menu
		// and the daily bonus start active.
		menu.instructionsMenu = New("InstructionsMenu", ui, "Untagged", false).transform;
		GameObject settings = New("SettingsMenu", ui, "Untagged", false);
		menu.settingsMenu = settings.transform;
		Settings(controller, settings);
		GameObject achievements = New("AchievementsMenu", ui, "Untagged", false);
		menu.achievementsMenu = achievements.transform;
		// There are 15 entries, each with Unlocked and Locked children.
		foreach (GameObject a in Children(achievements, "Achievement", 15))
		{
			a.AddComponent<AchievementMenuObject>();
			New("Unlocked", a);
			New("Locked", a);
		}
		menu.exitMenu = New("ExitMenu", ui).transform;
		GameObject bonus = New("DailyBonus", ui);
		bonus.AddComponent<DailyBonus>();
		// Seven panels, Panel1 to Panel7, sit under BonusBoard, each with Locked and Claimed
		// children.
		foreach (GameObject panel in Children(New("BonusBoard", bonus), "Panel", 7))
		{
			panel.AddComponent<DailyBonusPanel>();
			New("Locked", panel);
			New("Claimed", panel);
		}
		GameObject clouds = New("Clouds");
		clouds.AddComponent<CloudControl>();
		// The clouds sit at x -100, 0 and 100, at y 50.
		for (int i = 0; i < 3; i++) At(New("Cloud" + (i + 1), clouds), 100 * i - 100, 50).AddComponent<Cloud>();
		New("Boat").AddComponent<Boat>();
	}

	static void SelectionMenu()
	{
		SelectionMenuScript menu = New("GameController", null, "GameController").AddComponent<SelectionMenuScript>();
		GameObject ui = New("UI Root");
		menu.playerSelectionMenu = New("PlayerSelection", ui);
		// Level selection starts inactive, so its five sets, arrows and lock are inactive in the
		// hierarchy until it is shown.
		menu.levelSelectMenu = New("LevelSelection", ui, "Untagged", false);
		menu.levelSet = Children(menu.levelSelectMenu, "LevelSet", 5);
		menu.leftArrow = New("LeftArrow", menu.levelSelectMenu);
		menu.rightArrow = New("RightArrow", menu.levelSelectMenu);
		GameObject lockIcon = New("Lock", menu.levelSelectMenu);
		LockBlink blink = lockIcon.AddComponent<LockBlink>();
		(blink.tweenColor = lockIcon.AddComponent<TweenColor>()).enabled = false;
		// The colour tween is created disabled, so it does not run until enabled. It goes to red.
		blink.tweenColor.to = new Color(1, 0, 0);
		(blink.tweenScale = lockIcon.AddComponent<TweenScale>()).enabled = false;
		// The scale tween is also created disabled, and it grows to 1.3 times in x and y.
		blink.tweenScale.to = new Vector3(1.3f, 1.3f, 1);
	}

	static void LevelEnd(bool complete)
	{
		GameObject controller = New("GameController", null, "GameController");
		LevelEndMenuScript menu = controller.AddComponent<LevelEndMenuScript>();
		GameObject ui = New("UI Root");
		GameObject panel = New("LevelComplete", ui);
		// One panel holds the end views for race, crush and jump, and each view carries its own
		// labels.
		menu.raceEnd = New("RaceEnd", panel);
		menu.crushEnd = New("CrushEnd", panel);
		menu.jumpEnd = New("JumpEnd", panel);
		menu.position = Label("Position", menu.raceEnd);
		menu.crushCurrent = Label("CrushCurrent", menu.crushEnd);
		menu.crushTarget = Label("CrushTarget", menu.crushEnd);
		menu.jumpCurrent = Label("JumpCurrent", menu.jumpEnd);
		menu.jumpTarget = Label("JumpTarget", menu.jumpEnd);
		menu.prizeMoney = Label("PrizeMoney", panel);
		menu.levelMoney = Label("LevelMoney", panel);
		menu.totalMoney = Label("TotalMoney", panel);
		// A failed level stops here, with only the interstitial ad added to the labels both menus
		// share.
		if (!complete)
		{
			New("Ads").AddComponent<AD_Interstitial>();
			return;
		}
		StarAnim stars = New("Stars", panel).AddComponent<StarAnim>();
		stars.stars = Children(stars.gameObject, "Star", 3);
		// Each of the three stars scales up from zero.
		foreach (GameObject star in stars.stars) star.AddComponent<TweenScale>().from = Vector3.zero;
		GameObject slot = New("SlotMachine", ui);
		SlotMachine machine = slot.AddComponent<SlotMachine>();
		machine.levelCompleteMenu = panel;
		machine.spinMenu = New("SpinMenu", ui, "Untagged", false);
		machine.spinPrizeUI = New("SpinPrize", ui, "Untagged", false);
		// The three rolls are kept as transforms, under the spin menu, which starts inactive.
		machine.rolls = Children(machine.spinMenu, "Roll", 3).Select(r => r.transform).ToArray();
		machine.handle = New("Handle", machine.spinMenu).AddComponent<Animation>();
		// The prize order is fixed, from Coins at index 0 to SuperTruck2 at 5. Only the Coins
		// entry gets a label.
		machine.prizeDisplay = new[] { "Coins", "Magnet", "Boost", "Upgrade", "SuperTruck1", "SuperTruck2" }
			.Select(name => New(name, machine.spinPrizeUI)).ToArray();
		machine.prizeDisplay[0].AddComponent<UILabel>();
		machine.noPrize = New("NoPrize", machine.spinPrizeUI);
		New("Ads").AddComponent<AD_LevelComplete>();
		FireworksStarter fireworks = New("Fireworks").AddComponent<FireworksStarter>();
		// There are two emitters on each side.
		fireworks.leftFireworks = Children(fireworks.gameObject, "Left", 2).Select(f => f.AddComponent<ParticleEmitter>()).ToArray();
		fireworks.rightFireworks = Children(fireworks.gameObject, "Right", 2).Select(f => f.AddComponent<ParticleEmitter>()).ToArray();
	}

	static GameObject AIVehicle(string name, float x)
	{
		// The vehicle is placed at the given x on the ground line, behind the player's spawn at
		// the origin.
		GameObject root = At(New(name), x, 0);
		AIVehicleController ai = root.AddComponent<AIVehicleController>();
		// The AI stays idle until LevelManager.StartAIVehicles sets this field on every
		// AIVehicleController.
		ai.isControllable = false;
		// ~0 sets every bit, so the mask takes in all layers.
		ai.layerMask = ~0;
		ai.body = At(New("Body", root), 0, 1.5f, 2, 0.5f).AddComponent<Rigidbody>();
		ai.rearWheel = Wheel("RearWheel", root, -1);
		ai.frontWheel = Wheel("FrontWheel", root, 1);
		// The wheel models are children of the wheel bodies, named Model.
		ai.wheelModelR = New("Model", ai.rearWheel.gameObject).transform;
		ai.wheelModelF = New("Model", ai.frontWheel.gameObject).transform;
		Box("Trigger", ai.body.gameObject, "Untagged", true).AddComponent<AITrigger>();
		return root;
	}

	static void Level()
	{
		GameObject controller = New("GameController", null, "GameController");
		LevelManager levelManager = controller.AddComponent<LevelManager>();
		levelManager.vehiclePrefab = vehiclePrefab;
		// Every level gets these targets, crush 50 and jump 135. LevelManager copies them into
		// GlobalVars in Awake.
		levelManager.crushTarget = 50;
		levelManager.jumpTarget = 135;
		InGameScript game = controller.AddComponent<InGameScript>();
		TaskManager tasks = controller.AddComponent<TaskManager>();
		PowerupShop shop = controller.AddComponent<PowerupShop>();
		game.StarParticle = starPrefab;

		GameObject ui = New("UI Root");
		GameObject hud = New("InGame", ui);
		game.inGame = hud.transform;
		game.currentMoneyDisplay = Label("Money", hud);
		game.currentLevelDisplay = Label("Level", hud);
		game.boostBar = At(New("BoostBar", hud), 100, 0).AddComponent<UISlider>();
		// The Task1 to Task3 labels each also carry a TaskDisplayer.
		tasks.taskDisplayer = Enumerable.Range(1, 3).Select(i => Label("Task" + i, hud).gameObject.AddComponent<TaskDisplayer>()).ToArray();
		game.popups = Children(hud, "Popup", 5, false).Select((p, i) =>
		{
			// Children names these Popup1 to Popup5. The renaming counts from 0, so each name
			// matches its array index.
			p.name = "Popup" + i;
			p.AddComponent<TweenScale>().from = Vector3.zero;
			p.AddComponent<TweenPosition>().to = new Vector3(0, 100, 0);
			p.AddComponent<Popup>();
			p.AddComponent<AutoScaleDisappear>();
			return p;
		}).ToArray();
		game.countdownMenu = New("Countdown", hud, "Untagged", false);
		// Count1 to Count4 are created under the countdown, which starts inactive.
		Children(game.countdownMenu, "Count", 4);
		InGameUIEffects effects = hud.AddComponent<InGameUIEffects>();
		effects.boostIcon = New("BoostIcon", hud);
		effects.boostBar = game.boostBar.transform;
		RacePositionManager places = hud.AddComponent<RacePositionManager>();
		places.positionDisplayParent = New("Places", hud).transform;
		// There are three place displays, Place1 to Place3.
		Children(places.positionDisplayParent.gameObject, "Place", 3);
		Label("Timer", hud).gameObject.AddComponent<TempTimer>();
		game.pauseMenu = New("PauseMenu", ui, "Untagged", false).transform;
		game.instructionsMenu = New("InstructionsMenu", ui, "Untagged", false).transform;
		GameObject settings = New("SettingsMenu", ui, "Untagged", false);
		game.settingsMenu = settings.transform;
		Settings(controller, settings);
		game.crashed = New("Crashed", ui, "Untagged", false);
		shop.powerupMenu = New("PowerupMenu", ui);
		shop.buyBoost = New("BuyBoost", shop.powerupMenu).AddComponent<UIButton>();
		shop.buyMagnet = New("BuyMagnet", shop.powerupMenu).AddComponent<UIButton>();
		shop.txtMoney = Label("ShopMoney", shop.powerupMenu);

		// LevelManager.SpawnVehicle reads SmoothFollow from Camera.main to aim at the new vehicle,
		// so this camera carries it.
		GameObject camera = New("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>();
		GameObject hideCamera = New("Camera", camera);
		hideCamera.AddComponent<Camera>();
		hideCamera.AddComponent<HideCamera>();

		// With a unit box, x 100 and width 400 span -100 to 300, and the top face is at y 0.
		At(Box("Ground", null, "Ground"), 100, -0.5f, 400, 1);
		// The finish line is a trigger tagged Finish at the ground's far end. RiderTrigger ends
		// the race on it.
		At(Box("Finish", null, "Finish", true), 300, 2, 1, 4);
		At(Box("Obstacle", null, "Obstacle"), 60, 0.5f);
		// RiderTrigger needs both the Boost tag and a name containing AutoBoost before it applies
		// this pad's duration.
		At(Box("AutoBoost", null, "Boost", true), 40, 0.2f).AddComponent<AutoBoost>();
		At(Box("AIStatusChange", null, "AIStatusChange", true), 80, 1);
		GameObject crate = At(New("Crate"), 30, 0.5f), trigger = Box("Trigger", crate, "Untagged", true);
		trigger.AddComponent<Renderer>();
		BreakObject breakable = trigger.AddComponent<BreakObject>();
		// The break sound is taken from OneShots, index 1 of the sound list.
		breakable.soundType = OneShots.Break;
		breakable.single = New("Single", crate);
		breakable.pieceGroup = New("Pieces", crate);
		Children(breakable.pieceGroup, "Piece", 2);
		// The two AI vehicles start 3 and 6 units behind the player.
		AIVehicle("AI1", -3);
		AIVehicle("AI2", -6);

		BGControl bgs = New("BGs").AddComponent<BGControl>();
		bgs.bg = Children(bgs.gameObject, "BG", 5);
		for (int i = 0; i < 5; i++)
		{
			// These writes need BGControl's arrays to already hold five slots.
			bgs.initialPos1[i] = new Vector3(0, 10, 50);
			bgs.initialPos2[i] = new Vector3(100, 10, 50);
			// Each background gets Half1 and Half2, tagged BG, with bgNum 1 and 2.
			for (int half = 1; half <= 2; half++) Box("Half" + half, bgs.bg[i], "BG", true).AddComponent<BGTrigger>().bgNum = half;
		}

		// The lookup uses the path AI1/Body, so it depends on AI1 being built above.
		New("MiniMap").AddComponent<CameraFollow2D>().target = GameObject.Find("AI1/Body").transform;
		GameObject rain = At(New("Rain"), 0, 20);
		rain.AddComponent<Renderer>();
		rain.AddComponent<Rain>();
		GameObject lightning = New("Lightning");
		lightning.AddComponent<Lightning>();
		foreach (GameObject bolt in Children(lightning, "Bolt", 2))
		{
			New("Normal", bolt);
			New("Glow", bolt);
		}
		GameObject fog = At(New("LightFog"), 50, 1);
		fog.AddComponent<LightFog>();
		At(New("Beam", fog), 0, 0, 20, 1).AddComponent<Renderer>();
		// The platform's ping-pong length is 5.
		New("Platform").AddComponent<PingPongAxis>().pingPongLength = 5;
		GameObject arrow = New("Arrow");
		arrow.AddComponent<BlinkObject>();
		New("Sign", arrow);
		RandomMaterial paint = New("Car").AddComponent<RandomMaterial>();
		paint.materials = new[] { new Material { name = "Red" }, new Material { name = "Blue" } };
		paint.renderers = new[] { paint.gameObject.AddComponent<Renderer>() };
		New("SmokePuff").AddComponent<ParticleSystem>().gameObject.AddComponent<DestroyParticles>();
		GameObject coin = At(New("Coin"), 20, 1);
		Box("Magnet", coin, "Untagged", true).AddComponent<CoinMagnetism>();
		// The test rig sits at y -20, away from the course, with its own 10-wide ground.
		GameObject rig = At(New("TestBike"), 0, -20);
		At(Box("TestGround", rig), 0, -0.5f, 10, 1);
		BikeTest bike = rig.AddComponent<BikeTest>();
		bike.body = At(New("Body", rig), 0, 1.5f).AddComponent<Rigidbody>();
		bike.rearWheel = Wheel("RearWheel", rig, -1);
		bike.frontWheel = Wheel("FrontWheel", rig, 1);
		FakeWheels fake = New("FakeWheels", rig).AddComponent<FakeWheels>();
		// The fake wheels follow the rig's rear wheel.
		fake.realWheel = bike.rearWheel.transform;
		fake.wheels = Children(fake.gameObject, "Wheel", 2).Select(w => w.transform).ToArray();
	}
}
