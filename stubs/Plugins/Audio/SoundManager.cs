// Stand-in for the sound-manager plug-in's SoundManager (the plug-in is a host these machines
// lack): plays nothing, and keeps what it was told: the music clip and whether it loops, the
// music and effects volumes, mute and pause. The scene's list of music per level is not written:
// a level without one gets two blank clips (its main and its second background music).
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager sInstance;

    public List<SoundConnection> soundConnections = new List<SoundConnection>();
    public List<GameObject> cappedSFXObjects = new List<GameObject>();

    private AudioClip mMusic;
    private bool mMusicLoops;
    private float mVolumeMusic = 1f;
    private float mVolumeSFX = 1f;
    private bool mMusicMuted;
    private bool mSFXMuted;
    private bool mPaused;

    public static SoundManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                var go = new GameObject("SoundManager");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<SoundManager>();
            }
            return sInstance;
        }
    }

    public static SoundConnection GetSoundConnectionForThisLevel(string levelName)
    {
        SoundManager sm = Instance;
        foreach (SoundConnection c in sm.soundConnections)
        {
            if (c != null && c.level == levelName)
            {
                return c;
            }
        }
        var made = new SoundConnection(levelName,
            HostAssets.Blank<AudioClip>(levelName + " music 1"),
            HostAssets.Blank<AudioClip>(levelName + " music 2"));
        sm.soundConnections.Add(made);
        return made;
    }

    /// Makes clip the music; nothing sounds.
    public static void Play(AudioClip clip, bool loop)
    {
        Instance.mMusic = clip;
        Instance.mMusicLoops = loop;
    }

    public static void PlayCappedSFX(string clipName, string cappedID, float volume)
    {
    }

    public static void Pause()
    {
        Instance.mPaused = true;
    }

    public static void UnPause()
    {
        Instance.mPaused = false;
    }

    public static bool IsPaused()
    {
        return Instance.mPaused;
    }

    /// Returns whether the music is muted now.
    public static bool MuteMusic(bool toggle)
    {
        Instance.mMusicMuted = toggle;
        return Instance.mMusicMuted;
    }

    public static bool IsMusicMuted()
    {
        return Instance.mMusicMuted;
    }

    /// Returns whether the effects are muted now.
    public static bool MuteSFX(bool toggle)
    {
        Instance.mSFXMuted = toggle;
        return Instance.mSFXMuted;
    }

    public static float GetVolumeMusic()
    {
        return Instance.mVolumeMusic;
    }

    public static void SetVolumeMusic(float volume)
    {
        Instance.mVolumeMusic = Mathf.Clamp01(volume);
    }

    public static float GetVolumeSFX()
    {
        return Instance.mVolumeSFX;
    }

    public static void SetVolumeSFX(float volume)
    {
        Instance.mVolumeSFX = Mathf.Clamp01(volume);
    }

    public override string HostDescribe()
    {
        string music = mMusic != null ? mMusic.name + (mMusicLoops ? " (loop)" : string.Empty) : "none";
        return "music " + music + (mMusicMuted ? " muted" : string.Empty) + (mSFXMuted ? ", effects muted" : string.Empty)
            + (mPaused ? ", paused" : string.Empty);
    }
}
