// Stand-in for the sound-manager plug-in's SoundConnection (the plug-in is a host these machines
// lack): the music clips that belong to one level (scene).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SoundConnection
{
    public string level;
    public List<AudioClip> soundsToPlay = new List<AudioClip>();

    public SoundConnection(string level, params AudioClip[] clips)
    {
        this.level = level;
        soundsToPlay.AddRange(clips);
    }
}
