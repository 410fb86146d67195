/*
 * Runs one level's in-game UI and session state. On-screen buttons set public input flags, and
 * Escape moves between play, pause and settings panels. A countdown coroutine started in Start
 * calls StartRace on the vehicle tagged Player. Money collected during the run is kept in
 * iCurrentMoney and shown on a label. When the level ends, the completion or failure path waits
 * two seconds, adds that money to the saved total through PlayerPrefsData, and loads a result
 * scene. Pausing sets Time.timeScale to 0 and the static SoundEffects.bPaused flag.
 */
using UnityEngine;
using System.Collections;

public class InGameScript : MonoBehaviour {
	
	
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;
	
	// input
	public bool bFlipBack = false;
	public bool bFlipFront = false;
	public bool bAccelerate = false;
	public bool bBrake = false;
	public bool bStunt1 = false;
	public bool bStunt2 = false;
	public bool bStunt3 = false;
	public bool bBoost = false;
	public bool bPause = false;
	public bool bReset = false;
	
	
	//ingame stuff
	enum MenuState
	{
		InGame,
		Pause,
		Settings,
		Instructions,
		
		EnumLength
	};
	/// <summary>
	/// Update only acts on InGame, Pause and Settings, so Escape does nothing while menuState holds
	/// any other value.
	/// </summary>
	MenuState menuState;
	public Transform inGame;
	public Transform instructionsMenu;
	public Transform pauseMenu;
	public Transform settingsMenu;
	public bool bLevelComplete = false;
	public bool bLevelFail = false;
	
	public GameObject crashed;

	public GameObject StarParticle;
	private int iCurrentMoney = 0;	
	private int iStarCount = 0;	
	
	public UILabel currentMoneyDisplay;
	public UILabel currentLevelDisplay;
	public GameObject[] popups;
	
	public UISlider boostBar;

	public GameObject countdownMenu;
	/// <summary>
	/// Filled in Start from the first four children of countdownMenu, so that object needs at least
	/// four children or GetChild throws.
	/// </summary>
	private GameObject[] countdownObjects = new GameObject[4];
	// Use this for initialization
	void Start () 
	{
		menuState = MenuState.InGame;
		menuState = MenuState.InGame;
		// FindGameObjectWithTag returns null when no object has the tag, so these lines throw
		// unless objects tagged Cake and Sound exist in the scene.
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
		// The level index is zero-based and shown one-based: index 0 displays "1".
		currentLevelDisplay.text =  (GlobalVars.iCurrentLevel+1).ToString();
		soundEffects.Play_Music_Game();
		for(int i = 0; i < countdownObjects.Length; i++){
			countdownObjects[i] = countdownMenu.transform.GetChild(i).gameObject;
		}
		StartCoroutine(StartCountdown());

        VivoSDKManager.Inst.ShowBannerAd();
    }

    // Update is called once per frame
    void Update () 
	{
		// Other inputs
		if(Input.GetKeyUp(KeyCode.R))
		{
			// R reloads the current scene from any menu state, including while paused.
			bLevelComplete = false;
			RestartLevel();
		}
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape goes InGame to Pause, Pause back to InGame, and Settings back to Pause.
			switch(menuState)
			{
				case MenuState.InGame:
					Pause();
					break;
					
				case MenuState.Pause:
					Resume();
					break;
				case MenuState.Settings:
					ExitSettings();
					break;
			}
		}
	}
	
	/// <summary>
	/// Stops sound effects and hides the in-game, pause, settings and crash panels; the
	/// instructions panel is left as it is.
	/// </summary>
	private void DisableAllMenu()
	{
		soundEffects.StopAllSounds();
		
		inGame.gameObject.SetActive(false);
		
		pauseMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		crashed.SetActive(false);
	}
	
	public void ResetAll()
	{
		// Clears every held input flag, the pause and end-of-level flags, and the run's stars and
		// money, then shows 0 on the money label.
		bFlipBack = bFlipFront = bAccelerate = bBrake = 
		bStunt1 = bStunt2 = bStunt3 = bBoost = false;
		bPause = bReset = false;
		SoundEffects.bPaused = false;
		
		bLevelComplete = bLevelFail = false;
		
		iStarCount = 0;
		iCurrentMoney = 0;
		currentMoneyDisplay.text = iCurrentMoney.ToString();
		crashed.SetActive(false);
	}
	
	/// <summary>
	/// Button handlers come in pairs: Press sets a flag and Release clears it, so each flag stays
	/// true exactly while its button is held.
	/// </summary>
	public void PressAccelerate() 		{bAccelerate = true;}
	public void ReleaseAccelerate() 	{bAccelerate = false;}
	
	public void PressBrake() 			{bBrake = true;	}
	public void ReleaseBrake() 			{bBrake = false;}
	
	public void PressFlipBack() 		{bFlipBack = true;	}
	public void ReleaseFlipBack() 		{bFlipBack = false;	}
	
	public void PressFlipFront() 		{bFlipFront = true;	}
	public void ReleaseFlipFront() 		{bFlipFront = false;}
	
	public void PressStunt1() 			{bStunt1 = true;}
	public void ReleaseStunt1() 		{bStunt1 = false;}
	
	public void PressStunt2() 			{bStunt2 = true;}
	public void ReleaseStunt2() 		{bStunt2 = false;}
	
	public void PressStunt3() 			{bStunt3 = true;}
	public void ReleaseStunt3() 		{bStunt3 = false;}
	
	public void PressBoost() 			{bBoost = true;	}
	public void ReleaseBoost() 			{bBoost = false;}
	
	public void ClickHome()
	{
		// Time.timeScale is global and carries over into the next scene, so it is put back to 1
		// before leaving a possibly paused level.
		Time.timeScale = 1.0f;
		soundEffects.StopAllSounds();
		SoundEffects.bPaused = false;
		soundEffects.Play_MenuSound(0);
		GlobalVars.bRespawn = false;
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		Application.LoadLevel("MainMenu");
        VivoSDKManager.Inst.ShowInterstialAd(1);

        // Cancels any pending Invoke of ShowIntersAD so it cannot fire after this scene is left.
        if (IsInvoking("ShowIntersAD"))
        {
            CancelInvoke("ShowIntersAD");
        }

    }
	
	public void Pause()
	{
		// A time scale of 0 also freezes scaled-time waits, so the countdown and the two-second
		// end-of-level delays stop while paused.
		Time.timeScale = 0.0f;
		inGame.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(true);
		menuState = MenuState.Pause;
		
		// Static flag read through the SoundEffects class, shared with every other user of it.
		SoundEffects.bPaused = true;
		soundEffects.StopAllMusic();
		soundEffects.StopAllSounds();


        VivoSDKManager.Inst.ShowInterstialAd(1);
    }


    IEnumerator ShowAd()
    {
        yield return new WaitForSeconds(0.5f);
        VivoSDKManager.Inst.ShowInterstialAd(1);
    }

    public void ShowIntersAD()
    {
    }

    public void Resume()
	{
		Time.timeScale = 1.0f;
		SoundEffects.bPaused = false;
		
		pauseMenu.gameObject.SetActive(false);
		inGame.gameObject.SetActive(true);
		menuState = MenuState.InGame;
		
		soundEffects.Play_BikeSounds(0);
		soundEffects.Play_Music_Game();
		// Game music volume is the saved music level divided by 5, so a level of 5 gives volume 1.
		soundEffects.gameBGM.volume = SoundEffects.fMusicLevel/5;
	}
	
	public void RestartLevel()
	{
		soundEffects.StopAllMusic();
		soundEffects.StopAllSounds();
		soundEffects.Play_MenuSound(0);
		GlobalVars.bRespawn = false;
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		// Reloads the scene by its build index, which restarts this level from scratch.
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	public void Respawn()
	{
	}
	
	public void ClickMoreGames()
	{
	}
	
	public void ClickRate()
	{
	}

	
	public void ClickSettingsFromPause()
	{
		// Time stays frozen while settings are open, and menu music replaces game music until
		// ExitSettings stops it.
		Time.timeScale = 0;
		
		pauseMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(true);
		menuState = MenuState.Settings;
		soundEffects.Play_Music_Menu();
		SoundEffects.bSettingsMenu = true;
	}
	
	public void ExitSettings()
	{
		settingsMenu.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(true);
		menuState = MenuState.Pause;

		soundEffects.StopAllMusic();
	}
	
	public void DisplayLevelFailed()
	{
        // Setting bLevelFail makes a later DisplayLevelComplete do nothing, so crashing and then
        // reaching the finish still ends in the fail scene.
        StartCoroutine(LoadLevelFail());

        bLevelFail = true;
		GlobalVars.bRespawn = false;

		soundEffects.Stop_BikeSounds(1);
		soundEffects.Stop_BikeSounds(3);
		soundEffects.Stop_BikeSounds(0);
	}

	IEnumerator LoadLevelFail()
	{
		// Money collected in the run is credited to the saved total even on failure, two seconds
		// of scaled time after the crash.
		yield return new WaitForSeconds(2);
		playerPrefsData.IncrementTotalMoney(iCurrentMoney);
        Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
        Application.LoadLevel("LevelFailMenu");
	}
	
	public void DisplayLevelComplete()
	{
        // Ignored once the level has failed, so only one result coroutine is started.
        if (!bLevelFail)
        {
           
            StartCoroutine(LoadLevelComplete());
            bLevelComplete = true;
            GlobalVars.bRespawn = false;

            soundEffects.Stop_BikeSounds(1);
            soundEffects.Stop_BikeSounds(3);
            soundEffects.Stop_BikeSounds(0);
        }
    }

    IEnumerator LoadLevelComplete()
	{
		yield return new WaitForSeconds(2);
		playerPrefsData.IncrementTotalMoney(iCurrentMoney);
        Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
        Application.LoadLevel("LevelCompleteMenu");
	}
	
	public void ActivatePopup(int popup)
	{
		// The index must be within the popups array or this throws.
		popups[popup].SetActive(true);
	}
	
	public void InstantiateStarBlast(Vector3 starPos)
	{
		StartCoroutine(StarCollectEffect(starPos));
	}
	
	/// <summary>
	/// Spawns ten particles 0.04 s apart, each rotated a further 25 degrees about z: 0, -25, and so
	/// on down to -225, over about 0.4 s.
	/// </summary>
	private IEnumerator StarCollectEffect(Vector3 pos)
	{
		for(int i = 0; i < 10; i++)
		{
			Instantiate(StarParticle, pos, Quaternion.Euler(new Vector3(0.0f, 0.0f, -i*25)));
			yield return new WaitForSeconds(0.04f);
		}
	}
	
	/// <summary>
	/// The star count is the TaskManager's task count. Finishing level index 2 passes 3 to
	/// SetUnlockedLevelCount. Stars and money go into static fields that outlive the scene change.
	/// </summary>
	public void CheckStarConditions()
	{ // get number of stars based on number of tasks
		iStarCount = GameObject.FindGameObjectWithTag("GameController").GetComponent<TaskManager>().GetTaskCount();
		StarAnim.iStars = iStarCount;
		
		playerPrefsData.SetUnlockedLevelCount(GlobalVars.iCurrentLevel+1);
		
		// Check Achivements
		AchievementsManager achievementsManager = GameObject.FindGameObjectWithTag("Cake").GetComponent<AchievementsManager>();
		achievementsManager.CheckLevelCompleteAchievements();
		achievementsManager.CheckStarAchievements();
		achievementsManager.CheckStuntAchievements();

		playerPrefsData.SetFreeSuperTruck1Status(false);
		playerPrefsData.SetFreeSuperTruck2Status(false);

		GlobalVars.iLevelMoney = iCurrentMoney;
    }

    public int GetCurrentMoney()
    {
        return iCurrentMoney;
    }

    public void IncrementCurrentMoney(int value)
    {
        // The label is refreshed on every change; a negative value lowers the total.
        iCurrentMoney += value;
        currentMoneyDisplay.text = iCurrentMoney.ToString();      
    }
	
	public int GetStarCount() 		{return iStarCount;}
	public bool GetFinishStatus() 	{ return bLevelComplete; }
	
	public void SetFinishStatus(bool value) { bLevelComplete = value; }
	
	public void SetBoostBarValue(float value) { boostBar.value = value; }
	
	/// <summary>
	/// With four children, objects 0, 1 and 2 each show for one second, then object 3 shows.
	/// StartRace is called 0.15 s later, so the race starts about 3.15 s after Start. The panel
	/// hides one second after that.
	/// </summary>
	private IEnumerator StartCountdown(){
		int currentCount = 0;
		countdownMenu.SetActive(true);
		while(currentCount < countdownObjects.Length - 1){
			for(int i = 0; i < countdownObjects.Length; i++){
				countdownObjects[i].SetActive(false);
			}
			countdownObjects[currentCount].SetActive(true);
			yield return new WaitForSeconds(1);
			currentCount++;
		}
		for(int i = 0; i < countdownObjects.Length; i++){
			countdownObjects[i].SetActive(false);
		}
		countdownObjects[currentCount].SetActive(true);
		yield return new WaitForSeconds(0.15f);
		GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().StartRace();
		yield return new WaitForSeconds(1);
		countdownMenu.SetActive(false);
	}

    private void OnDestory()
    {
        if (IsInvoking("ShowIntersAD"))
        {
            CancelInvoke("ShowIntersAD");
        }

    }

}
