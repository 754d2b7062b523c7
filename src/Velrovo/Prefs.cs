using UnityEngine;

namespace Velrovo
{
    /// <summary>
    /// Saved flags and strings, kept in PlayerPrefs. A flag is stored as 1 or 0.
    /// </summary>
    public static class Prefs
    {
        public static bool GetBoolean(string _key, bool _default)
        {
            return PlayerPrefs.GetInt(_key, _default ? 1 : 0) == 1;
        }

        public static void SetBoolean(string _key, bool _value)
        {
            PlayerPrefs.SetInt(_key, _value ? 1 : 0);
        }

        public static string GetString(string _key, string _default)
        {
            return PlayerPrefs.GetString(_key, _default);
        }

        public static void SetString(string _key, string _value)
        {
            PlayerPrefs.SetString(_key, _value);
        }
    }
}
