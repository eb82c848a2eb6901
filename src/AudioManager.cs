/*
 * Controls the background-music and sound-effect AudioSources and keeps both mute settings in
 * Preferences, where true means muted and a missing key means audible. Each toggle reads the
 * stored flag, flips it and writes it back, while the music icon sprite follows the music setting.
 */
using UnityEngine;

[System.Serializable]
public class AudioManager
{
    public GameObject musicAudioSource;
    public GameObject fxAudioSource;

    public Sprite musicOn;
    public Sprite musicOff;

    public bool isIcon = true;

    /// <summary>
    /// Name of the music GameObject that SetMusicMute looks up; it is not a Preferences key.
    /// </summary>
    public static string BACKGROUND_MUSIC = "backgroundMusic";

    void Start()
    {
    }

    void Update()
    {
        // The Escape key quits the application.
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();	
		}
    }

    public void SwitchBackgroundMusic()
    {
        SetMusicMute(!IsMusicMute());
    }

    public void SwitchSounds()
    {
        SetSoundMute(!isSoundMute());
    }

    /// <summary>
    /// Index selects a clip from the active Sage skin's backgroundMusics. Stop then Play makes the
    /// new clip start from the beginning, and the stored mute settings for music and sounds are
    /// applied again each time.
    /// </summary>
    public void RestartBackgroundMusic(int index)
    {
		if (this.musicAudioSource == null) {
			return;
		}

        bool musicMute = IsMusicMute();
        musicAudioSource.GetComponent<AudioSource>().mute = musicMute;
        SwitchMusicIcon(musicMute);

        musicAudioSource.GetComponent<AudioSource>().clip = App.app.sage.sageSkin.sounds.backgroundMusics[index];
				
		musicAudioSource.GetComponent<AudioSource>().Stop();
		musicAudioSource.GetComponent<AudioSource>().Play();

        SetSoundMute(isSoundMute());
    }

    public void SwitchMusicIcon(bool shoudBeMute)
    {
        // Screens without an "iconMusic" object or a SpriteRenderer on it leave the icon
        // unchanged.
        GameObject iconMusicGo = GameObject.Find("iconMusic");
        if (iconMusicGo == null)
        {
            return;
        }

        SpriteRenderer sr = iconMusicGo.GetComponent<SpriteRenderer>();
        if (sr == null)
        {
            return;
        }

        if (shoudBeMute)
        {
            sr.sprite = musicOff;
        }
        else
        {
            sr.sprite = musicOn;
        }
    }

    /// <summary>
    /// The new setting is saved even when no music object is found in the scene. Unmuting also
    /// starts playback.
    /// </summary>
    public void SetMusicMute(bool mute)
    {
        Preferences.SetBool(Preferences.BACKGROUND_MUSIC, mute);

        GameObject bgm = GameObject.Find(BACKGROUND_MUSIC);

        if (bgm != null)
        {
            AudioSource audioSource = bgm.GetComponent<AudioSource>();
            audioSource.mute = mute;
            SwitchMusicIcon(mute);
            if (!mute)
            {
                audioSource.Play();
            }
        }
    }

    public bool IsMusicMute()
    {
        return Preferences.GetBool(Preferences.BACKGROUND_MUSIC, false);
    }

    public void SetSoundMute(bool mute)
    {
        Preferences.SetBool(Preferences.SOUND, mute);

        if (fxAudioSource.GetComponent<AudioSource>() != null)
        {
            fxAudioSource.GetComponent<AudioSource>().mute = mute;
        }
    }

    public bool isSoundMute()
    {
        return Preferences.GetBool(Preferences.SOUND, false);
    }

    public void PauseBackgroundMusic()
    {
        if (musicAudioSource.GetComponent<AudioSource>().enabled)
        {
            musicAudioSource.GetComponent<AudioSource>().Pause();
        }
    }

    public void ResumeBackgroundMusic()
    {
        // Play is called only when the source is not already playing.
        if (musicAudioSource.GetComponent<AudioSource>().enabled && !musicAudioSource.GetComponent<AudioSource>().isPlaying)
        {
            musicAudioSource.GetComponent<AudioSource>().Play();
        }
    }


    public void StopBackgroundMusic()
    {
        if (musicAudioSource.GetComponent<AudioSource>().enabled)
        {
            musicAudioSource.GetComponent<AudioSource>().Stop();
        }
    }
}
