/*
 * State shared by the scenes: the current level and its mode, how the race ended and the choice
 * of rider. Lives on the "globalVars" prefab that CheckOneInstancePrefabs makes once.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
	public static int iCurrentLevel;
	public static bool bRespawn;
	public static bool bCrushCars;
	public static bool bLongJump;
	public static int iLevelMoney;
	public static int raceEndPos;
	public static int crushCurrent;
	public static int crushTarget;
	public static float jumpCurrent;
	public static int jumpTarget;
	public static int iSelectedRider;
	public static bool bSuperTruck;
}
