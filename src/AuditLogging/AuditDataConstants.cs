/*
 * Sets the shared static enableLogging flag from the "enableLogging" app setting, read through
 * either the web or the application configuration manager. It falls back to true when the setting
 * is missing or is not a bool. Callers run one of the two Initialize methods at startup. Until one
 * runs, the flag keeps the bool default of false, so FileLogger writes nothing.
 */
using System.Configuration;
using System.Web.Configuration;



namespace Common.AuditLogging
{
    public static class AuditDataConstants
    {
        private const bool enableLoggingDefaultValue = true;
        /// <summary>
        /// Read by every FileLogger method before writing; static, so one value governs the whole
        /// process.
        /// </summary>
        public static bool enableLogging;

        /// <summary>
        /// Reads web.config app settings; a service or console host uses
        /// InitializeServiceAppLogging instead.
        /// </summary>
        public static void InitializeWebAuditLogging()
        {
            SetWebBoolSetting("enableLogging", enableLoggingDefaultValue, out enableLogging);
        }
        public static void InitializeServiceAppLogging()
        {
            SetAppBoolSetting("enableLogging", enableLoggingDefaultValue, out enableLogging);
        }
        // from app.config file
        private static void SetAppBoolSetting(string settingName, bool defaultValue, out bool memberSetting)
        {
            bool conversion = false;
            memberSetting = defaultValue;
            string configSetting = ConfigurationManager.AppSettings[settingName];
            if (configSetting != null)
            {
                // bool.TryParse accepts only "true" or "false", in any letter case and with
                // surrounding whitespace, so values such as "1" or "yes" fail.
                conversion = bool.TryParse(configSetting, out memberSetting);                
                if (!conversion)
                {
                    string message = "Locksmith App.Config setting for " + settingName + " - conversion error - value should be bool, got " + configSetting;
                }
            }
            // A failed TryParse writes false into memberSetting, so the default is restored here;
            // for example, a value of "yes" ends as true rather than false.
            if (!conversion)
            {
                memberSetting = defaultValue;
            }
        }
        // from web.config file
        private static void SetWebBoolSetting(string settingName, bool defaultValue, out bool memberSetting)
        {
            bool conversion = false;
            memberSetting = defaultValue;
            string configSetting = WebConfigurationManager.AppSettings[settingName];
            if (configSetting != null)
            {
                conversion = bool.TryParse(configSetting, out memberSetting);                
                if (!conversion)
                {
                    string message = "Locksmith Web.Config setting for " + settingName + " - conversion error - value should be bool, got " + configSetting;
                }
            }
            // Same reset as the app.config version: a failed parse leaves false in memberSetting,
            // so the default is written back.
            if (!conversion)
            {
                memberSetting = defaultValue;
            }
        }
    }
}
