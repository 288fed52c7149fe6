// Stand-in for the engine's PlayerPrefs: strings and ints kept apart, saved to PlayerPrefs.txt that the next launch reads back.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        /// <summary>
        /// Here a key can hold a string and an int at once; in Unity a key has one value, so
        /// setting either type replaces the other.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        static PlayerPrefs()
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] part = line.Split('\t', 3);
                if (part[0] == "int") ints[part[1]] = int.Parse(part[2]);
                else strings[part[1]] = part[2];
            }
        }

        public static string GetString(string key)
        {
            return strings.TryGetValue(key, out string value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            strings[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            strings.Clear();
            ints.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in strings) lines.Add("string\t" + p.Key + "\t" + p.Value);
            foreach (KeyValuePair<string, int> p in ints) lines.Add("int\t" + p.Key + "\t" + p.Value);
            File.WriteAllLines(file, lines);
        }
    }
}
