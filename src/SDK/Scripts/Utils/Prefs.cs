namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Key-value storage of the SDK; App binds PrefsEvent to PlayerPrefs.
    /// </summary>
    public static class Prefs
    {
        public delegate string PrefsDelegate(string type, string key, string value);

        public static event PrefsDelegate PrefsEvent;

        public static void SetItem(string key, string value)
        {
            if (PrefsEvent != null)
                PrefsEvent("SET", key, value);
        }

        public static string GetItem(string key, string defaultValue = "")
        {
            if (PrefsEvent != null)
                return PrefsEvent("GET", key, defaultValue);
            return defaultValue;
        }
    }
}
