/*
 * Runs the end-of-level slot machine. Start decides whether this level earns a spin, Update waits
 * for a handle pull, and SpinSlots stops the three reels one by one before paying a prize. Each
 * rolled symbol's enum value indexes both imageRotationValues, for the reel angle, and
 * prizeDisplay, for the prize panel. SetLastSlotLevel records the level once a spin resolves, so
 * the same level never offers a second spin. Both outcome coroutines wait four seconds, restore
 * the level-complete menu and the music, then disable this object.
 */
using UnityEngine;
using System.Collections;

public class SlotMachine : MonoBehaviour
{
	private PlayerPrefsData playerPrefsData;
	/// <summary>
	/// EnumLength is not a symbol; it bounds Random.Range so only the six real symbols are drawn.
	/// </summary>
	private enum RollImages { Coin, PowerMagnet, PowerBoost, FreeUpgrade, SuperTruck1, SuperTruck2, EnumLength };
	private RollImages[] rollImages = new RollImages[3];
	public Transform[] rolls = new Transform[3];
	private float spinTimer;
	private float[] spinSpeed = new float[3];
	private bool startSpin, spinDone, prizeGiven;

	public GameObject spinMenu, spinPrizeUI, levelCompleteMenu;
	public Animation handle;

	private float startPos;
	private bool mouseClicked;
	private int currentSlot;
	/// <summary>
	/// Reel x angle that shows each symbol, indexed by RollImages value; for example PowerBoost (2)
	/// maps to 0 degrees.
	/// </summary>
	private Vector3[] imageRotationValues = new Vector3[6];
	public GameObject[] prizeDisplay = new GameObject[6];
	public GameObject noPrize;


	void Start ()
	{
		playerPrefsData = GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>();

		imageRotationValues [0] = new Vector3(60, 0, 0);
		imageRotationValues [1] = new Vector3(180, 0, 0);
		imageRotationValues [2] = new Vector3(0, 0, 0);
		imageRotationValues [3] = new Vector3(240, 0, 0);
		imageRotationValues [4] = new Vector3(300, 0, 0);
		imageRotationValues [5] = new Vector3(120, 0, 0);

		// A spin is offered only on these unlocked-level counts, and only if no spin has been
		// recorded for this count yet.
		if (playerPrefsData.GetUnlockedLevelCount () == 3 || playerPrefsData.GetUnlockedLevelCount () == 6 || 
			playerPrefsData.GetUnlockedLevelCount () == 9 || playerPrefsData.GetUnlockedLevelCount () == 12 ||
			playerPrefsData.GetUnlockedLevelCount () == 15 || playerPrefsData.GetUnlockedLevelCount () == 18 ||
			playerPrefsData.GetUnlockedLevelCount () == 21 || playerPrefsData.GetUnlockedLevelCount () == 24 ||
			playerPrefsData.GetUnlockedLevelCount () == 27 || playerPrefsData.GetUnlockedLevelCount () == 29)
		{
			if (playerPrefsData.GetUnlockedLevelCount () > playerPrefsData.GetLastSlotLevel ()) 
			{
				spinMenu.SetActive (true);
				spinPrizeUI.SetActive (true);
				levelCompleteMenu.SetActive (false);
			} else 
			{
				// No spin: clear the free super truck flags once the player is beyond levels 3 and
				// 6, then show the normal level-complete menu.
				gameObject.SetActive (false);
				if (playerPrefsData.GetUnlockedLevelCount () > 3)
				{
					playerPrefsData.SetFreeSuperTruck1Status (false);
				}

				if (playerPrefsData.GetUnlockedLevelCount () > 6)
				{
					playerPrefsData.SetFreeSuperTruck2Status (false);
				}

				spinMenu.SetActive (false);
				spinPrizeUI.SetActive (false);
				levelCompleteMenu.SetActive (true);
			}
		} else 
		{
			gameObject.SetActive (false);
			if (playerPrefsData.GetUnlockedLevelCount () > 3)
			{
				playerPrefsData.SetFreeSuperTruck1Status (false);
			}

			if (playerPrefsData.GetUnlockedLevelCount () > 6)
			{
				playerPrefsData.SetFreeSuperTruck2Status (false);
			}

			spinMenu.SetActive (false);
			spinPrizeUI.SetActive (false);
			levelCompleteMenu.SetActive (true);
		}

		for (int i = 0; i < prizeDisplay.Length; i++) 
		{
			prizeDisplay[i].SetActive(false);
		}

		noPrize.SetActive (false);
	}


	void Update ()
	{
		if (startSpin && !spinDone)
		{
			SpinSlots();
		}

		if (!startSpin)
		{
			// A held press dragged more than 40 pixels below where StartClick recorded it counts
			// as pulling the handle, and Space does the same; startSpin is never cleared, so this
			// fires once.
			if ((mouseClicked && Input.mousePosition.y < startPos - 40) || Input.GetKeyUp(KeyCode.Space))
			{
				StartSpin();
			}
		}
	}


	private void SpinSlots()
	{
		if (currentSlot < 3) 
		{
			// Every reel not yet stopped keeps turning; at speed 55 and a 0.016 s frame each turns
			// about 17.6 degrees.
			if (spinTimer > 0) 
			{
				for (int i = currentSlot; i < 3; i++)
				{
					rolls [i].Rotate (spinSpeed [i] * Time.deltaTime * 20, 0, 0);
				}
					
				spinTimer -= Time.deltaTime;
			} else 
			{
				// Timer expired: stop the current reel and give the next one 0.3 s more spin.
				spinTimer = 0.3f;

				// Levels 3, 6 and 12 force all three reels to the same symbol, so those spins
				// always win a super truck or coins.
				if (playerPrefsData.GetUnlockedLevelCount () == 3)
				{
					rollImages [currentSlot] = RollImages.SuperTruck1;
				} else if (playerPrefsData.GetUnlockedLevelCount () == 6)
				{
					rollImages [currentSlot] = RollImages.SuperTruck2;
				} else if (playerPrefsData.GetUnlockedLevelCount () == 12)
				{
					rollImages [currentSlot] = RollImages.Coin;
				} else 
				{
					// Only the third reel is rerolled, and only while it would complete a triple
					// super truck.
					do 
					{	rollImages [currentSlot] = (RollImages)Random.Range (0, (int)RollImages.EnumLength);
					} while 
						(currentSlot == 2 && (rollImages [0] == rollImages [1] && rollImages [0] == rollImages [2] && 
							(rollImages [0] == RollImages.SuperTruck1 || rollImages [0] == RollImages.SuperTruck2))); /* Remove Chance of Any GameBreaking Prize*/
				}

				rolls [currentSlot].localEulerAngles = imageRotationValues[(int)rollImages[currentSlot]]; //Set Box to Current Prize
				currentSlot ++;
			}
		} 
		else
		{
			// All three reels have stopped; spinDone blocks further calls, so this branch and its
			// coroutine run once.
			if (rollImages [0] == rollImages [1] && rollImages [0] == rollImages [2] && !prizeGiven) 
			{
				SlotPrize();
			} else
			{
				StartCoroutine(NoPrize());
			}
			playerPrefsData.SetLastSlotLevel (playerPrefsData.GetUnlockedLevelCount ()); //Give Player Next Turn
			spinDone = true;
		}
	}


	private void SlotPrize()
	{
		StartCoroutine (DisplayPrize ());

		switch (rollImages [0]) 
		{
		case RollImages.Coin:
			// The coin prize scales with level, e.g. 250 × 12 = 3000 at level 12; DisplayPrize
			// shows the same sum.
			playerPrefsData.IncrementTotalMoney (250 * playerPrefsData.GetUnlockedLevelCount ());
			break;
		case RollImages.PowerMagnet:
			playerPrefsData.SetFreePowerMagnetStatus (true);
			break;
		case RollImages.PowerBoost:
			playerPrefsData.SetFreePowerBoostStatus (true);
			break;
		case RollImages.FreeUpgrade:
			playerPrefsData.SetFreeUpgradeStatus (true);
			break;
		case RollImages.SuperTruck1:
			playerPrefsData.SetFreeSuperTruck1Status (true);
			break;
		case RollImages.SuperTruck2:
			playerPrefsData.SetFreeSuperTruck2Status (true);
			break;
		}

		prizeGiven = true;
	}


	private IEnumerator DisplayPrize()
	{
		prizeDisplay [0].GetComponent<UILabel> ().text = "金币+" + 250 * playerPrefsData.GetUnlockedLevelCount();

		for (int i = 0; i < prizeDisplay.Length; i++) 
		{
			prizeDisplay[i].SetActive(false);
		}

		// The symbol's enum value picks its panel, so prizeDisplay must follow the RollImages
		// order.
		prizeDisplay [(int)rollImages [0]].SetActive (true);

		yield return new WaitForSeconds (4);
		prizeDisplay [(int)rollImages [0]].SetActive (false);
		levelCompleteMenu.SetActive (true);
		spinMenu.SetActive (false);
		spinPrizeUI.SetActive (false);
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().SetMusicVolume ();
		prizeGiven = false;
		gameObject.SetActive (false);
	}


	private IEnumerator NoPrize()
	{
		noPrize.SetActive (true);
		yield return new WaitForSeconds (4);
		levelCompleteMenu.SetActive (true);
		spinMenu.SetActive (false);
		spinPrizeUI.SetActive (false);
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().SetMusicVolume ();
		prizeGiven = false;
		gameObject.SetActive (false);
	}


	private void StartSpin()
	{
		startSpin = true;
		handle.Play ();
		currentSlot = 0;
		// Each reel gets its own speed between 50 and 60; the first reel stops after 2.5 s, the
		// others 0.3 s apart.
		spinSpeed[0] = Random.Range(50f,60f);
		spinSpeed[1] = Random.Range(50f,60f);
		spinSpeed[2] = Random.Range(50f,60f);
		spinTimer = 2.5f;
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().Play_OtherSounds(4);
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().TempLowerMusicVolume();
	}


	public void StartClick()
	{	
		// Records the press height for the drag check in Update.
		startPos = Input.mousePosition.y;
		mouseClicked = true;
	}


	public void EndClick()
	{
		mouseClicked = false;
	}
}
