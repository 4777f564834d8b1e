/*
 * Static audio settings: the music and sound on/off flags are stored in PlayerPrefs, where a
 * stored 1 means off and the unset default 0 means on. Each toggle writes its flag, sets the
 * matching Master Audio bus volume to 1 or 0, and then raises its event so that listeners can
 * redraw their buttons.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

    public static System.Action<bool> OnSoundClick;
    public static System.Action<bool> OnMusicClick;

    public const string KEY_MUSIC = "music";
    public const string KEY_SOUND = "sound";

    private const string BGM = "BGM";
    private const string SFX = "SFX";
    public static bool isMusicOn()
    {
        // The flag is inverted: any stored value other than 1, including the unset default 0,
        // counts as on.
        return (PlayerPrefs.GetInt(KEY_MUSIC, 0) != 1);
    }

    public static bool isSoundOn()
    {
        return (PlayerPrefs.GetInt(KEY_SOUND, 0) != 1);
    }

    public static void Sound(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetInt(KEY_SOUND, 0);
            DarkTonic.MasterAudio.MasterAudio.SetBusVolumeByName(SFX, 1);
        }
        else
        {
            PlayerPrefs.SetInt(KEY_SOUND, 1);
            DarkTonic.MasterAudio.MasterAudio.SetBusVolumeByName(SFX, 0);
        }
        OnSoundClick(state);
    }

    public static void Music(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetInt(KEY_MUSIC, 0);
            DarkTonic.MasterAudio.MasterAudio.SetBusVolumeByName(BGM, 1);
        }
        else
        {
            PlayerPrefs.SetInt(KEY_MUSIC, 1);
            DarkTonic.MasterAudio.MasterAudio.SetBusVolumeByName(BGM, 0);
        }
        OnMusicClick(state);
    }

    public static void PlayBGM(string name)
    {
        // Stopping the BGM bus first makes the previous track on the music bus end before the new
        // one starts.
        DarkTonic.MasterAudio.MasterAudio.StopBus(BGM);
        DarkTonic.MasterAudio.MasterAudio.PlaySound(name);
    }

    public static void PlaySFX(string name)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound(name);
    }
}
