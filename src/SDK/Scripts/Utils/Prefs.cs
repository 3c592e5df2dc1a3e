namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Key-value storage of the SDK; App binds PrefsEvent to PlayerPrefs.
    /// </summary>
    public static class Prefs
    {
        public delegate string PrefsDelegate(string type, string key, string value);

        public static event PrefsDelegate PrefsEvent;
    }
}
