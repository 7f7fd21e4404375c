// Stand-in for UnityEngine.PlayerPrefs: Int and String values kept in one file, so they survive a
// restart of the program. The host chooses the folder with Engine.PrefsFolder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Writes the whole file on every SetInt, SetString or DeleteKey, and reads it only on first
    /// use or after PrefsFolder is set. Unity instead writes to disk on PlayerPrefs.Save or when
    /// the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Engine.PrefsFolder, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
                    if (p[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                    else values[key] = text;
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                string kind = pair.Value is int ? "i" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(Uri.EscapeDataString(text)).Append('\n');
            }
            Directory.CreateDirectory(Engine.PrefsFolder);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }
    }

    public static partial class Engine
    {
        static string prefsFolder = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");

        /// <summary>Folder of the PlayerPrefs file; setting it reads the prefs from there.</summary>
        public static string PrefsFolder
        {
            get { return prefsFolder; }
            set { prefsFolder = value; PlayerPrefs.Reload(); }
        }
    }
}
