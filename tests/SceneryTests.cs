/*
 * Checks the scenery and effect scripts by loading a scene, moving objects or sending input,
 * advancing time with Run or Engine.Frame, and asserting on positions, rotations, activity,
 * materials and text. Level loads "Level1" after Start. The cloud and boat tests only call Start,
 * so those objects are already present without loading "Level1". Checks on continuous motion use
 * ranges or three-decimal precision rather than exact equality.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static void Level()
	{
		Start();
		Load("Level1");
	}

	[Fact]
	public void J25_SmoothFollow()
	{
		Level();
		Player.transform.position = new Vector3(20, 4, 0);
		Transform camera = Find("Main Camera").transform;
		float height = camera.position.y;
		Run(1 / 60f);
		Vector3 target = Find("CameraTarget").transform.position;
		// Camera x matches the target and z sits 10 behind it, while y moves toward target.y + 5
		// by 2/60 of the gap in one 1/60 s step. For example, height 10 and target.y 3 give 10 +
		// (8 - 10) * 2 / 60 ≈ 9.933.
		Assert.Equal(new Vector3(target.x, height + (target.y + 5 - height) * 2 / 60, target.z - 10), camera.position);
		// The camera must face a point 5 units above the target, with world up as its up axis.
		Assert.Equal(Quaternion.LookRotation(target + new Vector3(0, 5, 0) - camera.position, Vector3.up).eulerAngles, camera.eulerAngles);
	}

	[Fact]
	public void J26_CameraFollow2D()
	{
		Level();
		Find("AI1/Body").transform.position = new Vector3(7, 3, 0);
		Run(0.05f);
		Assert.Equal(new Vector3(7, 3, 0), Find("MiniMap").transform.position);
	}

	[Fact]
	public void J27_CameraTarget()
	{
		Level();
		Transform target = Find("CameraTarget").transform;
		target.localPosition = new Vector3(2, 1, 0);
		Get<CameraTarget>("CameraTarget").NormalCamera();
		Run(0.4f);
		Assert.InRange(target.localPosition.x, 0.5f, 1.5f);
		Run(0.5f);
		Assert.Equal(Vector3.zero, target.localPosition);
		Assert.Equal(8, Get<SmoothFollow>("Main Camera").distance);
		Assert.Equal(4, Get<SmoothFollow>("Main Camera").height);
	}

	[Fact]
	public void J28_Background()
	{
		Level();
		Transform half1 = Find("BG1/Half1").transform, half2 = Find("BG1/Half2").transform;
		Find("BodyTrigger").transform.position = new Vector3(150, 10, 50);
		Engine.Contact(Find("BG1/Half2"), Find("BodyTrigger"), false);
		// The trigger is at x 150 when it touches Half2, so Half1 is expected at x 200 with y and
		// z unchanged.
		Assert.Equal(new Vector3(200, 10, 50), half1.position);
		Find("BodyTrigger").transform.position = new Vector3(-50, 10, 50);
		Engine.Contact(Find("BG1/Half1"), Find("BodyTrigger"), false);
		// The trigger is at x -50 when it touches Half1, so Half2 is expected at x 100.
		Assert.Equal(new Vector3(100, 10, 50), half2.position);
	}

	[Fact]
	public void J29_Clouds()
	{
		Start();
		Transform cloud = Find("Cloud2").transform;
		float x = cloud.position.x;
		Run(1);
		// The cloud should drift left by 10 to 20 units in one second.
		Assert.InRange(x - cloud.position.x, 10, 20);
		cloud.position = new Vector3(-200, cloud.position.y, 0);
		Run(0.05f);
		// Once the cloud is at x -200, it must reappear to the right (x > 50) within one short
		// step.
		Assert.True(cloud.position.x > 50);
	}

	[Fact]
	public void J30_Boat()
	{
		Start();
		Transform boat = Find("Boat").transform;
		boat.localEulerAngles = Vector3.zero;
		boat.localPosition = new Vector3(15899, 0, 0);
		Run(0.1f);
		// At x 15899 the boat turns to yaw 180 and heads toward smaller x, and at -9999 it turns
		// back to 0. The check uses three-decimal precision.
		Assert.Equal(180, boat.localEulerAngles.y, 3);
		Assert.True(boat.localPosition.x < 15899);
		boat.localPosition = new Vector3(-9999, 0, 0);
		Run(0.1f);
		Assert.Equal(0, boat.localEulerAngles.y, 3);
		Assert.True(boat.localPosition.x > -9999);
	}

	[Fact]
	public void J31_Rain()
	{
		Level();
		Run(0.5f);
		Vector2 offset = Get<Renderer>("Rain").material.mainTextureOffset;
		Assert.InRange(offset.y, 0, 1);
		Assert.InRange(offset.x, 0.001f, 1);
	}

	[Fact]
	public void J32_Lightning()
	{
		Level();
		int flashes = 0;
		// 1300 frames at 1/60 s cover about 21.7 s, and every frame in which "Bolt1/Normal" is
		// active counts as one flash.
		for (int i = 0; i < 1300; i++)
		{
			Engine.Frame(1f / 60f);
			if (Active("Bolt1/Normal")) flashes++;
		}
		Assert.InRange(flashes, 1, 300);
		Assert.InRange(Find("Bolt1").transform.position.x, -425, 890);
	}

	[Fact]
	public void J33_LightFog()
	{
		Level();
		// With the obstacle present, the expected scale is 9.5 / 15 * 0.75 = 0.475.
		Assert.Equal(9.5f / 15 * 0.75f, Find("LightFog").transform.localScale.x, 3);
		Find("Obstacle").SetActive(false);
		Run(0.05f);
		Assert.Equal(Vector3.one, Find("LightFog").transform.localScale);
	}

	[Fact]
	public void J34_PingPongAxis()
	{
		Level();
		Run(2);
		Assert.Equal(Time.time, Find("Platform").transform.localPosition.x, 3);
		Run(5);
		// The platform moves at one unit per second and reverses at 5, so at t = 2 x is 2, and at
		// t = 7 x is 10 - 7 = 3.
		Assert.Equal(10 - Time.time, Find("Platform").transform.localPosition.x, 3);
	}

	[Fact]
	public void J35_BlinkObject()
	{
		Level();
		bool shown = Active("Arrow/Sign");
		Run(0.15f);
		Assert.NotEqual(shown, Active("Arrow/Sign"));
	}

	[Fact]
	public void J36_RandomMaterial()
	{
		Level();
		Assert.Contains(Get<Renderer>("Car").sharedMaterial, Get<RandomMaterial>("Car").materials);
	}

	[Fact]
	public void J37_StarBlast()
	{
		Level();
		Game.InstantiateStarBlast(new Vector3(3, 2, 0));
		Run(0.2f);
		StarEffect[] stars = Object.FindObjectsOfType<StarEffect>();
		// The blast spawns 2 to 6 stars, and the first one sits at the spawn point. All of them
		// are gone by one second in total.
		Assert.InRange(stars.Length, 2, 6);
		Assert.Equal(new Vector3(3, 2, 0), stars[0].transform.position);
		Run(0.8f);
		Assert.Empty(Object.FindObjectsOfType<StarEffect>());
	}

	[Fact]
	public void J38_Dust()
	{
		Level();
		ParticleSystem dust = Get<ParticleSystem>("Dust/Particles");
		Assert.Equal(0, dust.emissionRate);
		Enter("Dust", "Ground");
		Run(0.05f);
		// Dust emits at 4 only while touching ground and returns to 0 after the contact that is
		// passed false.
		Assert.Equal(4, dust.emissionRate);
		Engine.Contact(Find("Dust"), Find("Ground"), false);
		Run(0.05f);
		Assert.Equal(0, dust.emissionRate);
	}

	[Fact]
	public void J39_DestroyParticles()
	{
		Level();
		Run(4.8f);
		// The smoke puff is still active at 4.8 s and has been deactivated by 5.1 s.
		Assert.True(Active("SmokePuff"));
		Run(0.3f);
		Assert.False(Active("SmokePuff"));
	}

	[Fact]
	public void J40_Fireworks()
	{
		Start();
		Load("LevelCompleteMenu");
		Assert.False(Active("Left1"));
		Get<FireworksStarter>("Fireworks").StartFireworks();
		Assert.True(Active("Left1") && Active("Right1"));
		Assert.False(Active("Left2"));
		Run(0.55f);
		Assert.True(Active("Left2") && Active("Right2"));
		Get<FireworksStarter>("Fireworks").StopFireworks();
		Assert.False(Active("Left1"));
	}

	[Fact]
	public void J41_RacePosition()
	{
		Level();
		// The position argument appears zero-based, so position 1 activates "Place2" and hides
		// "Place1".
		Get<RacePositionManager>("InGame").SetPosition(1);
		Assert.True(Active("Place2"));
		Assert.False(Active("Place1"));
		Assert.Equal(Find("Places").transform.position.x, Get<RacePositionManager>("InGame").GetVehiclePos());
	}

	[Fact]
	public void J42_CoinMagnetism()
	{
		Level();
		Transform coin = Find("Coin").transform;
		Engine.Contact(Find("Coin/Magnet"), Find("BodyTrigger"), true);
		float distance = Vector3.Distance(coin.position, Find("BodyTrigger").transform.position);
		Run(0.2f);
		// The coin should close 4 to 6 units of distance in 0.2 s, which is about 20 to 30 units
		// per second.
		Assert.InRange(distance - Vector3.Distance(coin.position, Find("BodyTrigger").transform.position), 4, 6);
	}

	[Fact]
	public void J43_FakeWheels()
	{
		Level();
		Get<Rigidbody>("TestBike/RearWheel").angularVelocity = new Vector3(0, 0, -2);
		Run(0.1f);
		Assert.NotEqual(0, Find("Wheel1").transform.localEulerAngles.z);
		// Both visual wheels must show the same nonzero rotation, driven by the rear wheel's spin.
		Assert.Equal(Find("Wheel1").transform.localEulerAngles, Find("Wheel2").transform.localEulerAngles);
	}

	[Fact]
	public void J44_LockBlink()
	{
		Start();
		Load("SelectionMenu");
		Send("GameController", "LevelSelection");
		Send("Lock", "TweenLock");
		Run(0.5f);
		Assert.InRange(Get<TweenScale>("Lock").transform.localScale.x, 1.1f, 1.2f);
		Run(0.6f);
		Assert.Equal(new Color(1, 0, 0), Get<TweenColor>("Lock").value);
		Assert.False(Get<TweenColor>("Lock").enabled);
	}

	[Fact]
	public void J45_TempTimer()
	{
		Level();
		Run(1);
		// Invariant culture makes the timer text parse with '.' as the decimal point on any
		// locale. About 59 is expected after one second.
		Assert.InRange(float.Parse(Text("Timer"), System.Globalization.CultureInfo.InvariantCulture), 58.9f, 59.1f);
	}

	[Fact]
	public void J46_BikeTest()
	{
		Level();
		Engine.Press(KeyCode.UpArrow);
		Run(0.2f);
		Assert.True(Get<Rigidbody>("TestBike/RearWheel").angularVelocity.z < -1);
		Engine.Release(KeyCode.UpArrow);
		Engine.Press(KeyCode.LeftArrow);
		Run(0.1f);
		// Pressing left must give the body a positive z spin within 0.1 s.
		Assert.True(Get<Rigidbody>("TestBike/Body").angularVelocity.z > 0);
	}
}
