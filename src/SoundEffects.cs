/*
 * Keeps the game's music and sound AudioSources on one object that persists across scenes. Volume
 * levels and pause and settings flags are static so other code can set them. The Set methods apply
 * those levels to every source and store them through PlayerPrefsData.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

    private PlayerPrefsData playerPrefsData;

    /// <summary>
    /// Static fields are shared by every instance and every scene.
    /// </summary>
    public static bool bSettingsMenu = false;
    public static bool bSound;

    public static bool bPaused;

    public static float fSoundLevel;
    public static float fMusicLevel;



    public AudioSource menuBGM;
    public AudioSource gameBGM;

    public AudioSource oneShot_Coin;
    public AudioSource oneShot_Others;

    public AudioSource[] menuSounds;
    public AudioSource[] otherSounds;
    public AudioSource[] bikeSounds;
    public AudioClip[] oneShots;

    /// <summary>
    /// Records whether Play_BikeMove was the last bike call, which decides which sound
    /// Play_BikeLeave starts.
    /// </summary>
    private bool bikeAccel;

	void Start () {
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
        
        // Applies the static levels as they are at startup. If nothing has set them, they are 0.
        SetMusicVolume();
        SetSoundVolume();
        Play_Music_Menu();
        DontDestroyOnLoad(gameObject);
    }

    public void Play_Music_Menu()
    {
        // Does nothing if menu music is already playing, so repeated calls don't restart it.
        if (!menuBGM.isPlaying)
        {
            menuBGM.Play();
            gameBGM.Stop();
        }
    }

    public void Play_Music_Game()
    {
        if (!gameBGM.isPlaying)
        {
            menuBGM.Stop();
            gameBGM.Play();
        }
    }

    public void Stop_Music_Game()
    {
        gameBGM.Stop();
    }

    public void StopAllMusic()
    {
        menuBGM.Stop();
        gameBGM.Stop();
    }

    public void Play_MenuSound(int index)
    {
        menuSounds[index].Play();
    }

    public void Play_OtherSounds(int index)
    {
        otherSounds[index].Play();
    }
    
    public void Play_BikeSounds(int index)
    {
        // Bike sounds are not started while VehicleController.crashed is set.
        if (!bikeSounds[index].isPlaying && !VehicleController.crashed)
            bikeSounds[index].Play();
    }

    public void Play_OneShots(int index)
    {
        // Index 0 goes through the coin source, which SetSoundVolume plays quieter. Every other
        // clip uses the shared source.
        if (index == 0)
            oneShot_Coin.PlayOneShot(oneShots[index]);
        else
            oneShot_Others.PlayOneShot(oneShots[index]);
    }
    


    public void Play_BikeMove()
    {

        // Plays the acceleration loop, index 1, and silences sources 3 and 0, which Play_BikeLeave
        // uses.
        if (!bikeSounds[1].isPlaying && !VehicleController.crashed)
            bikeSounds[1].Play();

        // stop the other two audiosources
        bikeSounds[3].Stop();
        bikeSounds[0].Stop();

        bikeAccel = true;
    }

    public void Play_BikeLeave()
    {
        
        if (!bikeSounds[3].isPlaying && !VehicleController.crashed)
        {
            // After accelerating, sound 3 plays. Otherwise sound 0 plays, and only when it isn't
            // already playing and the game is not paused.
            if (bikeAccel)
                bikeSounds[3].Play();
            else
            {
                if (!bikeSounds[0].isPlaying && !bPaused)
                    bikeSounds[0].Play();
            }
        }
          

        // stop the accelerating audiosource
        bikeSounds[1].Stop();

        // set bool to false
        bikeAccel = false;
    }
    


    public void Stop_MenuSound(int index)
    {
        menuSounds[index].Stop();
    }

    public void Stop_OtherSounds(int index)
    {
        otherSounds[index].Stop();
    }

    public void Stop_BikeSounds(int index)
    {
        bikeSounds[index].Stop();
    }

    public void StopAllSounds()
    {
        // The fixed counts of 4, 7 and 5 must not exceed the array lengths, or indexing throws.
        for (int i = 0; i < 4; i++)
            Stop_MenuSound(i);

        for (int i = 0; i < 7; i++)
            Stop_OtherSounds(i);

        for (int i = 0; i < 5; i++)
            Stop_BikeSounds(i);

    }

    public void SetMusicVolume()
    {
        menuBGM.volume = fMusicLevel;
        // Game music plays at a quarter of the music level. For example, 0.8 becomes 0.2.
        gameBGM.volume = fMusicLevel / 4;
        playerPrefsData.SetMusicLevel(fMusicLevel);
    }

    public void SetSoundVolume()
    {
        for (int i = 0; i < 4; i++)
            menuSounds[i].volume = fSoundLevel;

        for (int i = 0; i < 7; i++)
            otherSounds[i].volume = fSoundLevel;

        for (int i = 0; i < 5; i++)
            bikeSounds[i].volume = fSoundLevel;

        // The coin source is divided by 2.5, so a level of 1.0 gives 0.4.
        oneShot_Coin.volume = fSoundLevel / 2.5f;
        oneShot_Others.volume = fSoundLevel;

        // These three overrides must come after the loops above, or the loops would reset them to
        // the full level.
        otherSounds[3].volume = fSoundLevel / 1.8f;
        menuSounds[0].volume = fSoundLevel / 1.25f;
        bikeSounds[2].volume = fSoundLevel / 1.6f;

        playerPrefsData.SetSoundLevel(fSoundLevel);

    }

    public void TempLowerMusicVolume()
    {
        // Quarters both music volumes without saving anything. Calling SetMusicVolume restores the
        // normal levels.
        menuBGM.volume = fMusicLevel / 4;
        gameBGM.volume = fMusicLevel / 16;
    }

}
