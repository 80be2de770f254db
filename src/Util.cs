/*
 * Static helpers for module paths, timestamp text, single-line log values and bit operations on
 * int-backed flag enums.
 */
using System;
using System.Reflection;

namespace Common
{
    public sealed class Util
    {
        #region Constructors
        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        private Util()
		{
		}
		#endregion

        #region Public static members
        public static string GetModulePath(Object caller)
        {
            Module module = caller.GetType().Module;
            
            // Keeps everything up to and including the last backslash, so C:\App\Lib.dll gives
            // C:\App\. With no backslash idx is -1, and Substring(0, 0) returns an empty string.
            int idx = module.FullyQualifiedName.LastIndexOf("\\");
            string path = module.FullyQualifiedName.Substring(0, idx + 1);

            return path;
        }

        public static string GetCurrentDateTime()
        {
            DateTime dt = DateTime.Now;
            // Uses local time with its UTC offset, formatted with the invariant culture so month
            // and AM/PM text do not follow the machine's locale.
            const string format = "yyyy-MMM-dd hh:mm tt (UTCzzzz)";
            return dt.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static string FilterUserInputForLogging(string LogData)
        {
            // Each line feed and carriage return becomes an underscore, so a CRLF turns into two
            // underscores and the logged value stays on one line. A null argument throws.
            return LogData.Replace("\n", "_").Replace("\r", "_");
        }
        
        public static string GetPreferredDateTime(DateTime dateTime, PreferenceValue timeFormat)
        {
            // Only TwentyFourHours selects the HH pattern. Unlike GetCurrentDateTime, both
            // patterns use the current culture.
            if (timeFormat == PreferenceValue.TwentyFourHours)
            {
                return dateTime.ToString("dd MMM yyyy | HH:mm:ss");
            }
            else
            {
                return dateTime.ToString("dd MMM yyyy | hh:mm:ss tt");
            }
        }
        #endregion

        #region Public members
        
        public static class FlagsHelper
        {
            public static bool IsSet<T>(T flags, T flag) where T : struct
            {
                // Unboxing through object requires T to be an enum whose underlying type is int;
                // any other type throws InvalidCastException. IsSet is true when any bit of flag
                // is present, so 9 and 3 give 1, which is true.
                int flagsValue = (int)(object)flags;
                int flagValue = (int)(object)flag;

                return (flagsValue & flagValue) != 0;
            }

            public static void Set<T>(ref T flags, T flag) where T : struct
            {
                int flagsValue = (int)(object)flags;
                int flagValue = (int)(object)flag;

                flags = (T)(object)(flagsValue | flagValue);
            }

            public static void Unset<T>(ref T flags, T flag) where T : struct
            {
                int flagsValue = (int)(object)flags;
                int flagValue = (int)(object)flag;

                // Clears the bits of flag and keeps the rest, so unsetting Guid (1) from 9 leaves
                // 8, which is Index.
                flags = (T)(object)(flagsValue & (~flagValue));
            }
        }
        #endregion
    }   
}
