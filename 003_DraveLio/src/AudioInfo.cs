/*
 * Describes one named sound made of clip groups and loads or unloads their audio on demand. Load
 * walks the first size groups, fetches each non-empty resource path either from the sound asset
 * bundle or from Resources, and appends each clip it gets to that group's clip list. isLoaded
 * makes repeat calls do nothing until Unlaod releases every clip, clears the lists and resets the
 * flag.
 */
using UnityEngine;
using System;
using Common;

[Serializable]
public class AudioInfo 
{
    public string key = "noName";
    public int size = 0;
    public AudioClipInfo[] audioClipInfos;
    public int uid;
    public bool isLoaded { get; set; }
    public AudioInfo()
    {
        // One group by default. size drives the loops in Load and Unlaod, so it must not exceed
        // audioClipInfos.Length.
        size = 1;
        audioClipInfos = new AudioClipInfo[size];
        audioClipInfos[0] = new AudioClipInfo();
    }

    public void Load()
    {
        if (isLoaded)
        {
            return;
        }
        AudioClip clip = null;
        for(int j = 0; j < size; j++)
        {
            if(audioClipInfos[j] !=null && audioClipInfos.Length >0)
            {
                for (int i = 0; i < audioClipInfos[j].resPaths.Count; i++)
                {
                    if (audioClipInfos[j].resPaths[i] == null || audioClipInfos[j].resPaths[i] == string.Empty)
                    {
                        continue;
                    }
                    // Paths containing "www" go through the asset bundle manager; all others are
                    // loaded from Resources.
                    if (audioClipInfos[j].resPaths[i].Contains("www"))
                    {
                        clip = Util.getObject<AudioClip>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_SOUND, audioClipInfos[j].resPaths[i]);
                    }
                    else
                    {
                        clip = Resources.Load(audioClipInfos[j].resPaths[i], typeof(AudioClip)) as AudioClip;
                    }

                    // Unity's bool conversion skips clips that failed to load, so a missing asset
                    // leaves that group without the clip rather than adding null.
                    if (clip)
                    {
                        audioClipInfos[j].audioClips.Add(clip);
                    }
                }
            }
        }
        isLoaded = true;
    }

    public void Unlaod()
    {
        for (int j = 0; j < size; j++)
        {
            if(audioClipInfos[j] !=null)
            {
                if (audioClipInfos[j].audioClips != null)
                {
                    for (int i = 0; i < audioClipInfos[j].audioClips.Count; i++)
                    {
                        Resources.UnloadAsset(audioClipInfos[j].audioClips[i]);
                        audioClipInfos[j].audioClips[i] = null;
                    }
                    audioClipInfos[j].audioClips.Clear();
                }
            }
        }
        isLoaded = false;
    }

    public void OnDestroy()
    {
        Util.Del<AudioClipInfo>(ref audioClipInfos);
        Util.Del<string>(ref key);
    }
}
