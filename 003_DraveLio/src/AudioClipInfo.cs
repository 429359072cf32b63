/*
 * Holds a group of sound clips as three parallel lists of clip, resource path and volume. Add and
 * Remove keep the lists the same length by appending or dropping one entry in each list together.
 * A new instance starts with one empty entry at volume 1.0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common;

[Serializable]
public class AudioClipInfo
{
    public List<AudioClip> audioClips = new List<AudioClip>( 1 );   
    public List<string> resPaths = new List<string>(1);
    public List<float> volumes = new List<float>(1);
    public float delay;
    public int randomGroup = 0;

    public AudioClipInfo()
    {
        Add();
    }

    public void Add()
    {
        audioClips.Add( new AudioClip() );
        resPaths.Add(string.Empty);
        volumes.Add(1.0f);
    }

    public void Remove()
    {
        if( audioClips.Count > 0 )
        {
            audioClips.RemoveAt( audioClips.Count - 1 );
            resPaths.RemoveAt(resPaths.Count - 1);
            volumes.RemoveAt(volumes.Count - 1);
        }
    }

    public void OnDestroy()
    {
        Util.Del<AudioClip>(ref audioClips);
        Util.Del<string>(ref resPaths);
        volumes.Clear();
        volumes = null;
    }
}
