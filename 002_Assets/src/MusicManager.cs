/*
 * Wraps the static SoundManager with game-level music and sound switches. Init must run first. It
 * loads the active scene's sound set, resets both volumes to 1, selects the looping main track,
 * creates the effects controller and applies the initial mute and pause flags. The current track
 * and its loop flag are remembered, so unmuting music or unpausing restarts that track. Sound
 * muting also reaches location items and the scene wind once content is loaded.
 */
using Assets.Entities;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager
{
    public enum BackgroundSoundType
    {
        TlenBackgroundMusic,
        MainBackgroundMusic
    }
    /// <summary>
    /// Bit flags meant to be combined. For example, MutedSound | Paused is 5, which mutes effects
    /// and pauses but leaves music to the player preference.
    /// </summary>
    public enum InitalSettings
    {
        MutedSound = 1 << 0,
        MutedMusic = 1 << 1,
        Paused = 1 << 2
    }

    private SoundConnection _sceneSoundConnection;
    private bool _awaliableToChangeBackgroundMusic;
    private BackgroundSoundType _currentBackgroundMusic;
    private bool _backgroundMusicLopping;    

    public MusicManager() { }
    public AudioEffectsController AudioController { get; protected set; }

    public float MusicVolume { get { return SoundManager.GetVolumeMusic(); } set { SoundManager.SetVolumeMusic(value); } }
    public float SoundsVolume { get { return SoundManager.GetVolumeSFX(); } set { SoundManager.SetVolumeSFX(value); } }

    public void Init(InitalSettings settings) 
    {
        _sceneSoundConnection = SoundManager.GetSoundConnectionForThisLevel(SceneManager.GetActiveScene().name); 
        EnableBackgroundMusicChanging(true);
        MusicVolume = 1.0f;
        SoundsVolume = 1.0f;
        _awaliableToChangeBackgroundMusic = true;
        _currentBackgroundMusic = BackgroundSoundType.MainBackgroundMusic;
        _backgroundMusicLopping = true;
        AudioController = new AudioEffectsController();
        MuteSounds((settings & InitalSettings.MutedSound) == InitalSettings.MutedSound);
        MuteMusic((settings & InitalSettings.MutedMusic) == InitalSettings.MutedMusic);
        Pause((settings & InitalSettings.Paused) == InitalSettings.Paused);
    }

    private AudioClip GetBackgroundAudio(BackgroundSoundType music)
    {
        AudioClip result = null;
        // Returns null with a debug message when Init has not yet loaded the scene's sounds.
        if (_sceneSoundConnection == null)
        {
            SystemInformationController.Debug("Sounds not loaded yet, but you tried to select some", false);
            return result;
        }
        switch (music)
        {
            case BackgroundSoundType.MainBackgroundMusic:
                // Index 0 of the scene's sound list is the main track and index 1 the other one.
                result = _sceneSoundConnection.soundsToPlay[0];
                break;
            case BackgroundSoundType.TlenBackgroundMusic:
                result = _sceneSoundConnection.soundsToPlay[1];
                break;
        }
        return result;
    }

    public void ChangeBackgroundMusic(BackgroundSoundType music, bool loop = true)
    {
        if (_awaliableToChangeBackgroundMusic)
        {
            _currentBackgroundMusic = music;
            _backgroundMusicLopping = loop;
            // The music mute state is read before playing and reapplied afterwards.
            bool musicMuted = SoundManager.IsMusicMuted();
            SoundManager.Play(GetBackgroundAudio(music), loop);
            MuteMusic(musicMuted);
        }
    }

    /// <summary>
    /// The &amp;&amp; operator skips MuteSounds when MuteMusic returns false.
    /// </summary>
    public bool Mute(bool willBeMuted = true) { return MuteMusic(willBeMuted) && MuteSounds(willBeMuted); }

    public bool MuteMusic(bool willBeMuted = true) 
    { 
        // A request to mute is always honoured. A request to unmute still mutes whenever the music
        // preference is off.
        bool mute = willBeMuted ? willBeMuted: willBeMuted || !PlayerPrefsData.IsMusicOn;                
        bool rez = SoundManager.MuteMusic(mute);
        // When not muted, the remembered track is played again with its loop setting.
        if (!mute)
        {
            SoundManager.Play(GetBackgroundAudio(_currentBackgroundMusic), _backgroundMusicLopping);
        }
        return rez;
    }

    public bool MuteSounds(bool willBeMuted = true)
    { 
        bool mute = willBeMuted ? willBeMuted : willBeMuted || !PlayerPrefsData.IsSoundOn;
        if (Toolbox.Instance.ContentIsLoaded)
        {
            if (Toolbox.Instance.DynamicData.LocationItems != null)
            {
                Toolbox.Instance.DynamicData.LocationItems.Mute(mute);
            }
            if (Toolbox.Instance.SceneController != null) { Toolbox.Instance.SceneController.MuteWind(mute); }
        }
        return SoundManager.MuteSFX(mute); 
    }

    public bool Pause(bool willBePaused = true) 
    {
        if (willBePaused) { SoundManager.Pause(); }
        else
        {
            SoundManager.UnPause();
            SoundManager.Play(GetBackgroundAudio(_currentBackgroundMusic), _backgroundMusicLopping);
        }
        
        return SoundManager.IsPaused(); 
    }

    public void EnableBackgroundMusicChanging(bool willBeEnabled) { _awaliableToChangeBackgroundMusic = willBeEnabled; }

    public void SetGlobalVolume(float globalMusicVolume = -1, float globalSoundVolume = -1)
    {
        // Values outside 0 to 1, such as the default -1, leave that channel unchanged, so
        // SetGlobalVolume(0.5f) changes only the music volume.
        if (globalMusicVolume >= 0 && globalMusicVolume <= 1)
        {
            SoundManager.SetVolumeMusic(globalMusicVolume);
        }
        if (globalSoundVolume >= 0 && globalSoundVolume <= 1)
        {
            SoundManager.SetVolumeSFX(globalSoundVolume);
        }
    }
}
