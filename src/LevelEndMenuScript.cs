/*
 * Builds the end-of-level screen once, when the scene starts, from values in GlobalVars and the
 * saved money kept by a PlayerPrefsData component. Start shows one result panel, turns the
 * finishing place into a label and a prize, credits the prize on the completion scene, starts menu
 * music and schedules an ad. The public methods only load other scenes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Used for the level end menu in the game.
/// </summary>
public class LevelEndMenuScript : MonoBehaviour 
{
	private PlayerPrefsData playerPrefsData;
	public GameObject raceEnd;
	public GameObject crushEnd;
	public GameObject jumpEnd;
	public UILabel totalMoney;
	public UILabel levelMoney;
	public UILabel prizeMoney;
	public UILabel position;
	
	public UILabel crushTarget;
	public UILabel crushCurrent;
	
	public UILabel jumpTarget;
	public UILabel jumpCurrent;

	/// <summary>
	/// Used for initialization.
	/// </summary>
	private void Start()
	{
		//Pull the current status data for the player
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		// All three panels are hidden first so that exactly one is shown afterwards.
		raceEnd.SetActive(false);
		crushEnd.SetActive(false);
		jumpEnd.SetActive(false);
		// Crush mode is checked before long jump, so it wins if both flags are set; the race panel
		// shows only when neither is set.
		if(GlobalVars.bCrushCars)
		{
			crushEnd.SetActive(true);
			crushCurrent.text = GlobalVars.crushCurrent.ToString();
			crushTarget.text = GlobalVars.crushTarget.ToString();
		} else if (GlobalVars.bLongJump) 
		{
			jumpEnd.SetActive(true);
			// The jump distance is shown with two decimals, for example 12.345 becomes "12.35".
			jumpCurrent.text = GlobalVars.jumpCurrent.ToString("F2");
			jumpTarget.text = GlobalVars.jumpTarget.ToString();
		}
		else
		{
			raceEnd.SetActive(true);
		}

		//Determine the race position and the prize money for it
		int prize = 0;
		// Any place but 1 to 3 leaves the prize at 0.
		switch(GlobalVars.raceEndPos)
		{
		case 1:
			position.text = "第一名!";
			prize = 300;
			break;
		case 2:
			position.text = "第二名!";
			prize = 150;
			break;
		case 3:
			position.text = "第三名!";
			prize = 50;
			break;
		case 4:
			position.text = "第四名!";
			break;
		case 5:
			position.text = "第五名!";
			break;
		case 6:
			position.text = "第六名!";
			break;
		case 7:
			position.text = "第七名!";
			break;
		default:
			position.text = string.Format("第{0}名", GlobalVars.raceEndPos);
			break;
		}
		
		//If the player has won the level
		if(Application.loadedLevelName == "LevelCompleteMenu")
		{
			//Add new money to the player and record
			prizeMoney.text = prize.ToString();
			// Incrementing before reading back makes the shown total include this prize; since
			// Start runs once per scene load, the prize is credited once per visit.
			playerPrefsData.IncrementTotalMoney(prize);
			levelMoney.text = GlobalVars.iLevelMoney.ToString();
			totalMoney.text = playerPrefsData.GetTotalMoney().ToString();
		}
		
		//Play music for the menu
		GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_Music_Menu();
		StartCoroutine(ShowAd());
	}
	private IEnumerator ShowAd()
	{
		// The ad is shown half a second after the screen opens.
		yield return new WaitForSeconds(0.5f);
		VivoSDKManager.Inst.ShowInterstialAd(1);
	}
	/// <summary>
    /// Used for restarting the level if the player didn't win.
	/// </summary>
	public void RestartLevel()
	{
		GlobalVars.bRespawn = false; //Don't keep any cars invisible
		// The scene index is the level number plus 5, so level 2 loads scene 7.
		Application.LoadLevel(GlobalVars.iCurrentLevel + 5); //Reload the current level
	}

	/// <summary>
	/// Used for going to the selection menu after the current level.
	/// </summary>
	public void NextLevel()
	{
		Application.LoadLevel("SelectionMenu");
	}

	public void Home()
	{
		Application.LoadLevel("MainMenu");
	}

	public void Garage()
	{
		Application.LoadLevel("SelectionMenu");
	}

	public void MoreGames()
	{

	}
}
