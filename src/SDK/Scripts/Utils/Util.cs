using Assets.Scripts.GDK;

namespace SDK.Scripts.Utils
{
    /// <summary>
    /// Safe text to number conversions, the same as gdk_stringPlus.
    /// </summary>
    public static class Util
    {
        public static int string2int(string str)
        {
            return gdk_stringPlus.string2int(str);
        }

        public static long string2long(string str)
        {
            return gdk_stringPlus.string2long(str);
        }

        public static float string2float(string str)
        {
            return gdk_stringPlus.string2float(str);
        }
    }
}
