/*
 * Drives the two-step selection screen: players are chosen first, then levels, which are shown in
 * sets with left and right arrows to page between them. Start picks which level set to show from
 * the current level and the unlocked count. Update lets Escape step back one screen at a time.
 * currentSet is static, so the page last viewed survives scene reloads until Start recalculates
 * it.
 */
using System.Collections;
using UnityEngine;

public class SelectionMenuScript : MonoBehaviour
{
  private SelectionMenuScript.MenuState menuState;
  private PlayerPrefsData playerPrefsData;
  private SoundEffects soundEffects;
  public GameObject playerSelectionMenu;
  public GameObject levelSelectMenu;
  public GameObject leftArrow;
  public GameObject rightArrow;
  public GameObject[] levelSet;
  /// <summary>
  /// Index into levelSet of the set being shown; LeftPressed and RightPressed move it by one and
  /// hide the arrow at each end.
  /// </summary>
  private static int currentSet;

  private void Start()
  {
    this.menuState = SelectionMenuScript.MenuState.PlayerSelection;
    this.menuState = SelectionMenuScript.MenuState.PlayerSelection;
    this.playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
    this.soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
    // Every set is hidden first so that exactly one ends up visible.
    for (int index = 0; index < this.levelSet.Length; ++index)
      this.levelSet[index].SetActive(false);
    int unlockedLevelCount = this.playerPrefsData.GetUnlockedLevelCount();
    // Opens on the set that holds the current level, but only if the level that starts that set is
    // unlocked. For example, iCurrentLevel 12 with 13 levels unlocked gives set 2. levelSet must
    // hold at least currentSet + 1 entries.
    if (GlobalVars.iCurrentLevel >= 23 && unlockedLevelCount >= 24)
      SelectionMenuScript.currentSet = 4;
    else if (GlobalVars.iCurrentLevel >= 17 && unlockedLevelCount >= 18)
      SelectionMenuScript.currentSet = 3;
    else if (GlobalVars.iCurrentLevel >= 11 && unlockedLevelCount >= 12)
      SelectionMenuScript.currentSet = 2;
    else if (GlobalVars.iCurrentLevel >= 5 && unlockedLevelCount >= 6)
      SelectionMenuScript.currentSet = 1;
    else
      SelectionMenuScript.currentSet = 0;
    this.levelSet[SelectionMenuScript.currentSet].SetActive(true);
    this.rightArrow.SetActive(true);
    this.leftArrow.SetActive(true);
    if (SelectionMenuScript.currentSet == 0)
      this.leftArrow.SetActive(false);
    if (SelectionMenuScript.currentSet == this.levelSet.Length - 1)
      this.rightArrow.SetActive(false);
    this.soundEffects.Play_Music_Menu();
  }

  private void Update()
  {
    // GetKeyUp fires once per release, so one press moves back only one screen.
    if (!Input.GetKeyUp(KeyCode.Escape))
      return;
    switch (this.menuState)
    {
      case SelectionMenuScript.MenuState.PlayerSelection:
        this.ClickHome();
        break;
      case SelectionMenuScript.MenuState.LevelSelection:
        this.PlayerSelection();
        break;
    }
  }

  public void ClickHome()
  {
    this.soundEffects.Play_MenuSound(0);
    Application.LoadLevel("MainMenu");
  }

  public void PlayerSelection()
  {
    this.soundEffects.Play_MenuSound(0);
    this.playerSelectionMenu.SetActive(true);
    this.levelSelectMenu.SetActive(false);
    this.menuState = SelectionMenuScript.MenuState.PlayerSelection;
  }

  public void LevelSelection()
  {
    this.soundEffects.Play_MenuSound(0);
    this.playerSelectionMenu.SetActive(false);
    this.levelSelectMenu.SetActive(true);
    this.menuState = SelectionMenuScript.MenuState.LevelSelection;
    this.StartCoroutine(this.LevelMenuSwitch());
  }

  /// <summary>
  /// Waits one frame, then steps currentSet back (or forward at 0) and calls the opposite arrow
  /// handler. The net index is unchanged, but the visible set and both arrows are refreshed after
  /// the level menu becomes active.
  /// </summary>
  private IEnumerator LevelMenuSwitch()
  {
    yield return new WaitForEndOfFrame();
    if (SelectionMenuScript.currentSet > 0)
    {
      --SelectionMenuScript.currentSet;
      this.RightPressed();
    }
    else
    {
      ++SelectionMenuScript.currentSet;
      this.LeftPressed();
    }
  }

  public void LeftPressed()
  {
    this.soundEffects.Play_MenuSound(0);
    --SelectionMenuScript.currentSet;
    for (int index = 0; index < this.levelSet.Length; ++index)
      this.levelSet[index].SetActive(false);
    this.levelSet[SelectionMenuScript.currentSet].SetActive(true);
    this.rightArrow.SetActive(true);
    if (SelectionMenuScript.currentSet != 0)
      return;
    this.leftArrow.SetActive(false);
  }

  public void RightPressed()
  {
    this.soundEffects.Play_MenuSound(0);
    ++SelectionMenuScript.currentSet;
    for (int index = 0; index < this.levelSet.Length; ++index)
      this.levelSet[index].SetActive(false);
    this.levelSet[SelectionMenuScript.currentSet].SetActive(true);
    this.leftArrow.SetActive(true);
    if (SelectionMenuScript.currentSet != this.levelSet.Length - 1)
      return;
    this.rightArrow.SetActive(false);
  }

  public void ResetRider()
  {
    GlobalVars.iSelectedRider = -1;
    GarageBlink.bGarage1 = GarageBlink.bGarage2 = false;
  }

  private enum MenuState
  {
    PlayerSelection,
    LevelSelection,
    EnumLength,
  }
}
