/*
 * On the level's GameController. Awake sets the level number and mode from the loaded scene and
 * spawns the player's vehicle; the vehicle respawns at the place SetRespawn keeps.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public GameObject vehiclePrefab;
	public int crushTarget;
	public int jumpTarget;

	private GameObject vehicle;
	private Vector3 respawnPosition;

	void Awake()
	{
		// Level1 is build index 5, so it becomes level 0, and Level30 becomes 29.
		GlobalVars.iCurrentLevel = Application.loadedLevel - 5;
		// The levels are counted from 0. Levels 4, 10, 16 and so on are crush levels, and 5, 11,
		// 17 and so on are long-jump levels. The two never overlap.
		GlobalVars.bCrushCars = GlobalVars.iCurrentLevel % 6 == 4;
		GlobalVars.bLongJump = GlobalVars.iCurrentLevel % 6 == 5;
		GlobalVars.crushTarget = crushTarget;
		GlobalVars.jumpTarget = jumpTarget;
		// The counters are reset on each level load.
		GlobalVars.crushCurrent = 0;
		GlobalVars.jumpCurrent = 0;
		GlobalVars.raceEndPos = 0;
		SpawnVehicle(transform.position);
	}

	private void SpawnVehicle(Vector3 position)
	{
		// The stunt-crash flag is cleared for every spawn, including a respawn.
		VehicleController.bStuntCrash = false;
		vehicle = Instantiate(vehiclePrefab, position, Quaternion.identity);
		// The prefab's Body must have a child named CameraTarget, or Find gives null.
		Camera.main.GetComponent<SmoothFollow>().target = vehicle.GetComponent<VehicleController>().body.transform.Find("CameraTarget");
	}

	public bool GetCrushWinStatus()
	{
		return GlobalVars.crushCurrent >= GlobalVars.crushTarget;
	}

	public bool GetJumpWinStatus()
	{
		return GlobalVars.jumpCurrent >= GlobalVars.jumpTarget;
	}

	public void SetRespawn(Vector3 position)
	{
		respawnPosition = position;
	}

	public void RespawnLevel()
	{
		GlobalVars.bRespawn = true;
		// The old vehicle is replaced by a new one at the last SetRespawn position. That position
		// is the zero vector if SetRespawn was never called.
		Destroy(vehicle);
		SpawnVehicle(respawnPosition);
		vehicle.GetComponent<VehicleController>().BlinkVehicle();
	}

	public void StartAIVehicles()
	{
		foreach (AIVehicleController ai in FindObjectsOfType<AIVehicleController>())
			ai.isControllable = true;
	}
}
