/*
 * Converts config text to numbers and booleans, and compares ints for sorting. Null or empty text
 * gives 0 or false. The int and long versions log a message and return 0 when the text does not
 * parse.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public static class gdk_stringPlus
    {

        public static int string2int(string str)
        {
            int n = 0;
            // TryParse sets n to 0 on failure, so "12a" logs a message and returns 0, while null
            // or empty returns 0 with no log.
            if (!string.IsNullOrEmpty(str) && !int.TryParse(str, out n))
            {
                Debug.Log("string2int error str = " + str);
            }
            return n;
        }

        public static long string2long(string str)
        {
            long n = 0L;
            if (!string.IsNullOrEmpty(str) && !long.TryParse(str, out n))
            {
                Debug.Log("string2long error str = " + str);
            }
            return n;
        }

        /// <summary>
        /// Only this conversion is an extension method, so it can also be called as
        /// "1.5".string2float().
        /// </summary>
        public static float string2float(this string str)
        {
            if (str == null || str.Equals(string.Empty))
            {
                return 0;
            }
            // Unlike the int and long versions, text that does not parse throws here. The decimal
            // separator is a dot, as in the configs, whatever the device's culture.
            return float.Parse(str, CultureInfo.InvariantCulture);
        }

        public static bool string2bool(string str)
        {
            if (str == null || str.Equals(string.Empty))
            {
                return false;
            }
            // True only for an int above zero: "1" and "7" give true, "0" and "-3" give false, and
            // "true" does not parse, so it logs and gives false.
            return string2int(str) > 0;
        }

        /// <summary>
        /// Ascending comparer for List.Sort that returns 1, 0 or -1 instead of a - b, which can
        /// overflow: sortAsc(3, 5) returns -1.
        /// </summary>
        public static int sortAsc(int a, int b)
        {
            if (a > b)
            {
                return 1;
            }
            if (a == b)
            {
                return 0;
            }
            return -1;
        }
    }
}
