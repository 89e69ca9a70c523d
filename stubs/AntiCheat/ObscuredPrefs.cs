// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: plain keys kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string FileName = "ObscuredPrefs.json";

        static Dictionary<string, string> s_keys = new Dictionary<string, string>();
        static string s_loadedPath;

        /// <summary>The keys of the current persistentDataPath: read from its file when that path changes.</summary>
        static Dictionary<string, string> Keys
        {
            get
            {
                string path = Application.persistentDataPath;
                // A change of persistentDataPath drops values not yet saved and rereads that
                // path's file.
                if (s_loadedPath != path)
                {
                    s_loadedPath = path;
                    string file = Path.Combine(path ?? string.Empty, FileName);
                    s_keys = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return s_keys;
            }
        }

        static string Get(string _key)
        {
            string value;
            return Keys.TryGetValue(_key, out value) ? value : null;
        }

        static void Set(string _key, string _value)
        {
            Keys[_key] = _value;
        }

        public static void Save()
        {
            Dictionary<string, string> keys = Keys;
            if (string.IsNullOrEmpty(s_loadedPath)) return;
            Directory.CreateDirectory(s_loadedPath);
            // Only Save writes the file, so values set after the last Save are lost at exit; the
            // real ObscuredPrefs sits on PlayerPrefs, which Unity also writes on quit.
            File.WriteAllText(Path.Combine(s_loadedPath, FileName), JsonSerializer.Serialize(keys));
        }

        public static long GetLong(string _key, long _defaultValue = 0)
        {
            long value;
            return long.TryParse(Get(_key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : _defaultValue;
        }

        public static void SetLong(string _key, long _value)
        {
            Set(_key, _value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string _key, float _defaultValue = 0f)
        {
            float value;
            return float.TryParse(Get(_key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : _defaultValue;
        }

        public static void SetFloat(string _key, float _value)
        {
            Set(_key, _value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static bool GetBool(string _key, bool _defaultValue = false)
        {
            bool value;
            return bool.TryParse(Get(_key), out value) ? value : _defaultValue;
        }

        public static void SetBool(string _key, bool _value)
        {
            Set(_key, _value.ToString());
        }
    }
}
