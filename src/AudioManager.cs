/*
 * Plays background music and sound effects from a single shared instance. Effects are loaded from
 * Resources under Audio/ by LoadSfx and played by PlaySfx, which checks the player's SFX setting
 * and plays them on the one AudioSource attached to this object. Background music is a prefab
 * chosen by the current scene's music type and instantiated by LoadMusic. SetMusic then shows or
 * hides that object, loading it if none exists yet. LevelLoaded is the scene-load entry point and
 * does nothing while music is turned off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Any later copy only logs an error and leaves this pointing at the
    /// first instance.
    /// </summary>
    public static AudioManager Instance { get; private set; }

    // Common sfx
    public AudioClip buttonClick;
    public AudioClip getCoin;

    private AudioSource audioSource;
    /// <summary>
    /// Created by LoadMusic. SetMusic switches it on and off rather than destroying it.
    /// </summary>
    private GameObject music;
    #region Instance Functions

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many AudioManager!");
        }
    }

    /// <summary>
    /// With music turned off nothing is created here; a later SetMusic(true) loads it then.
    /// </summary>
    public void LevelLoaded()
    {
        if (!PlayerData.IsMusicOn)
        {
            return;
        }

        LoadMusic();
    }

    public void LoadMusic()
    {
        // The path is chosen by the loaded scene's music type. Each call instantiates a new music
        // object and overwrites the stored reference.
        SceneMusicType type = SceneManager.GetMusicType(Application.loadedLevel);
        string musicResPath = string.Empty;
        switch (type)
        {
            case SceneMusicType.UI:
                musicResPath = "Audio/BG_Sound_UI";
                break;
            case SceneMusicType.Light:
                musicResPath = "Audio/BG_Sound_s1";
                break;
            case SceneMusicType.Black:
                musicResPath = "Audio/BG_Sound_s2";
                break;
        }
        var musicObj = Resources.Load(musicResPath);
        music = Instantiate(musicObj) as GameObject;
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    public void ButtonClick()
    {
        if(buttonClick == null)
        {
            buttonClick = LoadSfx("UI/button");
        }
        PlaySfx(buttonClick);
    }

    public void PlayGetCoin()
    {
        if (getCoin == null)
        {
            getCoin = LoadSfx("UI/GetCoin");
        }
        PlaySfx(getCoin);
    }

	public void PlayGetDrop(){
		PlaySfx(LoadSfx("UI/GetDrop"));
	}

	public void Traffic1(){
		PlaySfx(LoadSfx("UI/Traffic1"));
	}


	public void Traffic2(){
		PlaySfx(LoadSfx("UI/Traffic2"));
	}

    public void SetSfx(bool on)
    {
        // Effect muting is handed to a SoundController found in the scene; if there is none, the
        // call has no effect.
        SoundController sc = (SoundController)FindObjectOfType(typeof(SoundController));
        if (sc)
        {
            sc.SetSfx(on);
        }
    }

    public void SetMusic(bool on)
    {
        if (on)
        {
            if (music)
            {
                music.SetActiveRecursively(true);
            }
            else
            {
                LoadMusic();
            }
        }
        else 
        {
            if (music)
            {
                music.SetActiveRecursively(false);
            }
        }
    }


    public void PlayPropSfx(PropType prop)
    {
        switch(prop)
        {
            case PropType.ink:
                PlaySfx(LoadSfx("prop/Ink"));
                break;
            case PropType.Charm:
                PlaySfx(LoadSfx("prop/Charm"));
                break;
            case PropType.UFO:
                PlaySfx(LoadSfx("prop/UFO"));
                break;
            case PropType.Lightning:
                PlaySfx(LoadSfx("prop/Lighting"));
                break;
            case PropType.SeekerMissile:
            case PropType.SimpleMissile:
                PlaySfx(LoadSfx("prop/Missile"));
                break;
        }
        
    }

    public void PlayBloom()
    {
        PlaySfx(LoadSfx("prop/Bloom"));
    }

    public void PlayGetStar()
    {
        PlaySfx(LoadSfx("UI/GetStar"));
    }

    public void PlayLevelUp(float delay = 0f)
    {
        // Delays below 0.01 s play at once. Longer delays go through Invoke by method name, so
        // PlayLevelUpSfx must keep its name or delayed playback stops working.
        if (delay < 0.01f)
        {
            PlayLevelUpSfx();
        }
        else
        {
            Invoke("PlayLevelUpSfx", delay);
        }
    }

	private void PlayLevelUpSfx(){
        PlaySfx(LoadSfx("UI/LevelUp"));
    }

    public void PlayWin()
    {
        PlaySfx(LoadSfx("UI/Win"));
    }

    public void PlayLose()
    {
        PlaySfx(LoadSfx("UI/Lose"));
    }

    /// <summary>
    /// Every effect shares one AudioSource, so starting a clip cuts off whatever effect is already
    /// playing.
    /// </summary>
    void PlaySfx(AudioClip audioClip)
    {
        if (!PlayerData.IsSFXOn)
        {
            return;
        }

        if (audioSource == null)
        {
            // The AudioSource is fetched on the first effect and then reused.
            audioSource = GetComponent<AudioSource>();
        }

        // A repeat of the same clip is ignored until 30% of it has played. Example: for a
        // 44100-sample clip the limit is 13230, so at timeSamples 10000 the call is ignored, while
        // at 20000 the clip restarts from the beginning.
        if (audioSource.clip == audioClip && audioSource.isPlaying 
            && audioClip.samples * 0.3f > audioSource.timeSamples)
        {
            return;
        }

        audioSource.clip = audioClip;
        audioSource.Play();
    }

	#endregion

	public AudioClip LoadSfx(string name)
	{
		MyDebug.Log("[AudioManger] Load Audio : " + name);
		// The name is relative to Audio/ inside Resources, so UI/button loads Audio/UI/button. An
		// asset that is not an AudioClip becomes null through the as cast.
		return Resources.Load(string.Format("Audio/{0}", name)) as AudioClip;
	}
}
