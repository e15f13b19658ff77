// Stand-in for MasterAudio and its PersistentAudioSettings (outside code): no sound device, it records and logs what plays.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio { }

public static class MasterAudio
{
    public static List<string> Played = new List<string>();

    /// <summary>
    /// MasterAudio uses pitch, delaySoundTime, variationName, isChaining and isSingleSoundPlay, but
    /// this stub ignores them all and records the sound at once.
    /// </summary>
    public static bool PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
        string variationName = null, bool isChaining = false, bool isSingleSoundPlay = false)
    {
        float v = (PersistentAudioSettings.MixerVolume ?? 1f) * volumePercentage;
        if (v <= 0) return false;
        Played.Add(sType);
        Debug.Log("MasterAudio: sound " + sType + " at volume " + v);
        return true;
    }

    public static void StartPlaylist(string playlistName)
    {
        float v = PersistentAudioSettings.MusicVolume ?? 1f;
        if (v <= 0) return;
        Debug.Log("MasterAudio: playlist " + playlistName + " at volume " + v);
    }

    public static void StopAllPlaylists() => Debug.Log("MasterAudio: playlists stopped");
}

public static class PersistentAudioSettings
{
    public static float? MixerVolume { get => Get("MixerVolume"); set => Set("MixerVolume", value); }
    public static float? MusicVolume { get => Get("MusicVolume"); set => Set("MusicVolume", value); }

    static float? Get(string key) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;

    static void Set(string key, float? value)
    {
        if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
        else PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
    }
}
