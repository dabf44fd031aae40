using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background music and sound effects, by index. The settings keep sound and music on while
/// "enableSound" and "enableMusic" are 0. There is no audio device here: what plays is only kept.
/// </summary>
public class AudioManager
{
    private static AudioManager _instance;
    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AudioManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The music playing, or -1.
    /// </summary>
    public int CurrentBGM = -1;

    /// <summary>
    /// The sounds playing now, with their volume.
    /// </summary>
    public Dictionary<int, float> Sounds = new Dictionary<int, float>();

    public void PlayBGM(BGMType type)
    {
        PlayBGM((int)type, 1f);
    }

    public void PlayBGM(int index, float volume)
    {
        if (PlayerPrefs.GetInt("enableMusic") != 0)
        {
            return;
        }
        CurrentBGM = index;
    }

    public void StopBGM()
    {
        CurrentBGM = -1;
    }

    public void PlaySound(eAudioNameType type)
    {
        PlaySound((int)type);
    }

    /// <summary>
    /// The sounds named by hidden ids, kept apart from the numbered ones.
    /// </summary>
    public HashSet<place> PlacedSounds = new HashSet<place>();

    public void PlaySound(place sound)
    {
        if (PlayerPrefs.GetInt("enableSound") != 0)
        {
            return;
        }
        PlacedSounds.Add(sound);
    }

    public void PlaySound(int index, float volume = 1f)
    {
        if (PlayerPrefs.GetInt("enableSound") != 0)
        {
            return;
        }
        Sounds[index] = volume;
    }

    /// <summary>
    /// The voice that reads a number out.
    /// </summary>
    public void PlayNumberVoice(int index)
    {
        PlaySound(index);
    }

    public void StopSound(int index)
    {
        Sounds.Remove(index);
    }
}
