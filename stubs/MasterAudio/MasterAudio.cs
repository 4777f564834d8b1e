/*
 * Stand-in for the MasterAudio sound manager: no audio is played. Sounds belong to buses (SFX
 * unless SetSoundBus says otherwise); a sound on a bus whose volume is 0 is not played. Played
 * sounds are kept in RecentSounds, for the host; StopBus does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static List<string> RecentSounds = new List<string>();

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
        }

        public static void PlaySound(string sType)
        {
            string bus;
            if (!soundBuses.TryGetValue(sType, out bus))
                bus = "SFX";
            if (GetBusVolume(bus) <= 0f)
                return;
            RecentSounds.Add(sType);
            if (RecentSounds.Count > 20)
                RecentSounds.RemoveAt(0);
        }
    }
}
