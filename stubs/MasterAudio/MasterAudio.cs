/*
 * Stand-in for the MasterAudio sound manager: no audio is played. Sounds belong to buses (SFX
 * unless SetSoundBus says otherwise); a sound on a bus whose volume is 0 is not played. Played
 * sounds are kept in RecentSounds and the playing BGM sound in CurrentMusic, for the host.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        public bool SoundPlayed;
    }

    public class MasterAudio : MonoBehaviour
    {
        public static List<string> RecentSounds = new List<string>();
        public static string CurrentMusic;

        static readonly Dictionary<string, float> busVolumes = new Dictionary<string, float>();
        static readonly Dictionary<string, string> soundBuses = new Dictionary<string, string>();

        public static void SetSoundBus(string sound, string bus)
        {
            soundBuses[sound] = bus;
        }

        public static float GetBusVolume(string busName)
        {
            float volume;
            return busVolumes.TryGetValue(busName, out volume) ? volume : 1f;
        }

        public static void SetBusVolumeByName(string busName, float newVolume)
        {
            busVolumes[busName] = newVolume;
        }

        public static void StopBus(string busName)
        {
            if (busName == "BGM")
                CurrentMusic = null;
        }

        public static PlaySoundResult PlaySound(string sType)
        {
            string bus;
            if (!soundBuses.TryGetValue(sType, out bus))
                bus = "SFX";
            PlaySoundResult result = new PlaySoundResult();
            if (GetBusVolume(bus) <= 0f)
                return result;
            result.SoundPlayed = true;
            RecentSounds.Add(sType);
            if (RecentSounds.Count > 20)
                RecentSounds.RemoveAt(0);
            if (bus == "BGM")
                CurrentMusic = sType;
            return result;
        }
    }
}
