/*
 * Runs the main menu: it swaps the home, instructions, settings and achievements panels and maps
 * Escape onto them through menuState. It also plays a staggered slide-in of menuObjects with their
 * TweenPosition components. The exit path shows an ad and then asks the ad manager's exit dialog
 * whether to quit.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {
	
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;
	
	enum MenuState
	{
		MainMenu,
		Instructions,
		Settings,
		ExitMenu,
        AchievementsMenu,
		EnumLength
	};
	MenuState menuState;
	public Transform mainMenu;
	public Transform instructionsMenu;
	public Transform settingsMenu;
    public Transform achievementsMenu;
    public Transform exitMenu;
	
	public GameObject[] menuObjects;
	
	// Use this for initialization
	void Start () 
	{
		menuState = MenuState.MainMenu;
		menuState = MenuState.MainMenu;
		
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
		
		exitMenu.gameObject.SetActive(false);
		
		for(int i = 0; i < menuObjects.Length; i++)
		{
			// Each object's placed position becomes its tween target. Delays of 0.12 s per index
			// stagger them: objects 0, 1 and 2 start at 0, 0.12 and 0.24 s, each sliding for 0.2
			// s.
			menuObjects[i].GetComponent<TweenPosition>().to = menuObjects[i].transform.localPosition;
			menuObjects[i].GetComponent<TweenPosition>().duration = 0.2f;
			menuObjects[i].GetComponent<TweenPosition>().delay = 0.12f*i;
			menuObjects[i].SetActive(false);
		}
		
		StartMenuAnimation();
		
		StartCoroutine(InitialMusicVolume());
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape returns to the home panel from instructions, settings or achievements, opens the
		// exit flow from home, and closes the exit panel from ExitMenu.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			switch(menuState)
			{
				case MenuState.MainMenu:
					OpenExitMenu();
					break;
				case MenuState.Instructions:
					ClickHome();
					break;
				case MenuState.Settings:
					ClickHome();
					break;
                case MenuState.AchievementsMenu:
                    ClickHome();
                    break;
                case MenuState.ExitMenu:
					CloseExitMenu();
					break;
			}
		}
	}
	
	public void StartMenuAnimation()
	{
		for(int i = 0; i < menuObjects.Length; i++)
		{
			// Rewinding each tween before hiding it lets ClickHome replay the slide-in from the
			// start.
			menuObjects[i].GetComponent<TweenPosition>().ResetToBeginning();
			menuObjects[i].SetActive(false);
		}
		
		StartCoroutine(MenuAnim());
		
		menuState = MenuState.MainMenu;
	}
	
	#region Buttons stuff
	public void ClickHome()
	{
		soundEffects.Play_MenuSound(0);
		
		mainMenu.gameObject.SetActive(true);
		instructionsMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
        achievementsMenu.gameObject.SetActive(false);

        StartMenuAnimation();
	}
	
	public void ClickPlayFromMenu()
	{
		soundEffects.Play_MenuSound(0);
		Application.LoadLevel("SelectionMenu");
	}
	
	public void ClickInstructions()
	{
		soundEffects.Play_MenuSound(0);
		
		instructionsMenu.gameObject.SetActive(true);
		mainMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		menuState = MenuState.Instructions;
	}
	public void ClickMoreGames()
	{
	}
	
	public void ClickRate()
	{
	}
	
	public void ClickSettings()
	{
		soundEffects.Play_MenuSound(0);

		settingsMenu.gameObject.SetActive(true);
		mainMenu.gameObject.SetActive(false);
		instructionsMenu.gameObject.SetActive(false);
		menuState = MenuState.Settings;
	}

    public void ClickAchievements()
    {
        soundEffects.Play_MenuSound(0);

        achievementsMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(false);
        menuState = MenuState.AchievementsMenu;
    }
    #endregion
    
	IEnumerator MenuAnim()
	{
		// One frame passes between hiding the objects and re-enabling them with their tweens.
		yield return null;
		for(int i = 0; i < menuObjects.Length; i++)
		{
			menuObjects[i].SetActive(true);
			menuObjects[i].GetComponent<TweenPosition>().enabled = true;
		}
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Shows an interstitial at once; after one second the ad manager's exit dialog runs, and the
	/// game quits only if its callback reports true.
	/// </summary>
	public void OpenExitMenu()
	{
        VivoSDKManager.Inst.ShowInterstialAd(1);

        StartCoroutine(ShowAd());
    }

    IEnumerator ShowAd()
    {
        yield return new WaitForSeconds(1);
        VivoSDKManager.Inst.ExitGame((b) =>
        {
            if (b)
            {
                Application.Quit();
            }
        });
    }
	
	public void CloseExitMenu()
	{
		exitMenu.gameObject.SetActive(false);
		menuState = MenuState.MainMenu;
	}

	public void ResetRider()
	{
		// Sets the selected rider to -1 and clears both static garage flags.
		GlobalVars.iSelectedRider = -1;
		GarageBlink.bGarage1 = GarageBlink.bGarage2 =false;
	}
	private IEnumerator InitialMusicVolume(){
		// Waits to the end of the first frame before applying the music slider value; an object
		// tagged GameController with a SettingsMenuScript must exist.
		yield return new WaitForEndOfFrame();
		GameObject.FindGameObjectWithTag("GameController").GetComponent<SettingsMenuScript>().MusicSliderChange();
		soundEffects.Play_Music_Menu();
	}
}
