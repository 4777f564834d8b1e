/*
 * Stand-in for UnityEngine.PlayerPrefs: int/float values by key, in memory, or kept in a
 * file when the host sets PlayerPrefs.FilePath (one "type key value" line per key, escaped).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        // Host-facing: when set, the values are those of the file (none if it does not exist yet)
        // and the file is written after each change; null (the default) keeps them in memory only.
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                if (filePath == null)
                    return;
                values.Clear();
                if (File.Exists(filePath))
                    Load();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (filePath == null)
                return;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(filePath, lines);
        }

        static void Load()
        {
            foreach (string line in File.ReadAllLines(filePath))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3)
                    continue;
                string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "int")
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "float")
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else
                    values[key] = text;
            }
        }
    }
}
