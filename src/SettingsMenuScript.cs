using UnityEngine;

/// <summary>
/// Copies the shared music and sound levels into the sliders on start, and pushes slider changes
/// back into SoundEffects.
/// </summary>
public class SettingsMenuScript : MonoBehaviour
{
  private PlayerPrefsData playerPrefsData;
  private SoundEffects soundEffects;
  public UISlider musicSlider;
  public UISlider soundSlider;

  private void Start()
  {
    this.playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
    this.soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
    this.musicSlider.value = SoundEffects.fMusicLevel;
    this.soundSlider.value = SoundEffects.fSoundLevel;
  }

  public void MusicSliderChange()
  {
    SoundEffects.fMusicLevel = this.musicSlider.value;
    this.soundEffects.SetMusicVolume();
  }

  public void SoundSliderChange()
  {
    SoundEffects.fSoundLevel = this.soundSlider.value;
    this.soundEffects.SetSoundVolume();
    // Plays a menu sound at the new level so the player hears the change.
    this.soundEffects.Play_MenuSound(0);
  }
}
