using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using log4net;
using System.Configuration;

namespace Common
{
    /// <summary>
    /// Holds configuration-backed settings, shared constants and database limits. The public static
    /// fields keep their declared defaults until InitializeFromAppConfig is called on an instance,
    /// and that call overwrites every setting it reads, so it should run once at startup before any
    /// reader depends on them.
    /// </summary>
    public class DataConstants
    {
        /// <summary>
        /// Product Name to be used globally
        /// </summary>
        public const string productName = @"IXVEVO JetAdvantage Security Manager";

        /// <summary>
        /// EAP Id for locksmith support verification.
        /// </summary>
        public const string VerifyLocksmithSupportEapId = "VerifyLocksmithSupport";

        /// <summary>
        /// EAP ID for network device support verification.
        /// </summary>
        public const string verifyNetworkSupportEapId = "VerifyNetworkSupport";

        /// <summary>
        /// certification anager thread default
        /// </summary>
        private const int caManagerMaxThreadCountDefaultValue = 100;

        /// <summary>
        /// eapThread
        /// </summary>
        private const int eapMaxThreadCountDefaultValue = 100;

        /// <summary>
        /// NumberDevicesInEAPTaskCheckpointIntervalDefaultValue
        /// </summary>
        private const int numberDevicesInEAPTaskCheckpointIntervalDefaultValue = 25;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const bool isLocksmithServerDefaultValue = true;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const bool inDebugModeDefaultValue = false;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const int licenseConnectPortNumberDefaultValue = 8888;

        /// <summary>
        /// Port number to be used for communicating with DC
        /// </summary>
        private const int directConnectPortNumberDefaultValue = 3329;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const int eapRetryLimitDefaultValue = 2;

        /// <summary>
        /// numberDevicesInEAPRequestDefaultValue
        /// </summary>
        private const int numberDevicesInEAPRequestDefaultValue = 25;

        /// <summary>
        /// maxNumberTasksDefaultValue
        /// </summary>
        private const int maxNumberTasksDefaultValue = 10;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const bool manageDBDefaultValue = true;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const bool shrinkDBDefaultValue = true;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private const bool restartTasksASAPDefaultValue = false;

        /// <summary>
        /// default value of URL for downloading the printer firmware
        /// </summary>
        private const string PRINTER_FW_URL_DEFAULT = @"https://firmware.example/pub/networking/software/pfirmware/pfirmware.glf";

        /// <summary>
        /// default value of URL for downloading jetdirect firmware
        /// </summary>
        private const string JD_FW_URL_DEFAULT = @"https://firmware.example/pub/networking/software/jetdirect/firmware/firmware.glf";

        /// <summary>
        /// EAP Id for verifying device authority.
        /// </summary>
        public static string verifyDeviceEapId = "VerifyCredentials";

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private static bool ignoreDSSManagementServerDefaultValue = false;

        /// <summary>
        /// Default value of the setting
        /// </summary>
        private static bool showSystemCreatedTasksDefaultValue = false;

        /// <summary>
        /// Decides if the scheduled tasks should be queued up ASAP or
        /// wait for the next regularly scheduled time.
        /// </summary>
        public static bool restartTasksASAP = restartTasksASAPDefaultValue;

        /// <summary>
        /// error substring out of device storage
        /// </summary>
        public const string DB_ERROR_COULD_NOT_ALLOCATE_SPACE = "Could not allocate space";

        /// <summary>
        /// error substring file group full
        /// </summary>
        public const string DB_ERROR_FILE_GROUP_IS_FULL = "filegroup is full";

        /// <summary>
        /// error substring insufficient disk space
        /// </summary>
        public const string DB_ERROR_INSUFFICIENT_DISK_SPACE = "insufficient disk space";

        /// <summary>
        /// error substring connection error
        /// </summary>
        public const string DB_ERROR_CONNECTION_ERROR = "error occurred while establishing a connection";

        /// <summary>
        /// error substring cannot open database
        /// </summary>
        public const string DB_ERROR_CANNOT_OPEN_DATABASE = "Cannot open database";

        /// wait time while checking for work
        public const int WAIT_TIME_CHECK_FOR_WORK = 5000;
        /// <summary>
        /// The wait times below are in milliseconds, so 5000 is a five-second interval.
        /// </summary>
        public const int WAIT_TIME_BETWEEN_CHECKING_DB_FOR_WAITING_TASKS = 5000; //ms
        /// <summary>
        /// Upper bound for a timer wait, so a queued task thread cannot wait without limit and can
        /// still stop.
        /// </summary>
        public const int MAX_WAIT_FOR_TIMER = 10000; //error case when otherwise the queued task thread would never stop.
        /// <summary>
        /// Lower bound for a timer wait; a near-zero wait would make the polling thread spin.
        /// </summary>
        public const int MIN_WAIT_FOR_TIMER = 100; //a minimum wait is needed.. (used to be 1ms)

        /// <summary>
        /// Group names used for service access checks; they must match the names of the groups that
        /// exist on the host.
        /// </summary>
        public const string serviceAccessGroup = "HPIPSC";

        public const string serviceAccessGroupGuest = "HPIPSC_GUEST";

        public const string serviceAccessGuest = "Guest";

        public const string SystemAdministrator = "Administrator";

        /// <summary>
        /// Placeholder serial number for devices whose serial could not be read; code comparing
        /// serial numbers should treat it as "no value", not as a real device.
        /// </summary>
        public const string UNKNOWN_SERIAL_NUMBER = "XXXXXXXXXX";

        public const string UNKNOWN_DATA = "unknown";

        /// <summary>
        /// Value in seconds, unlike the millisecond wait times above.
        /// </summary>
        public const int MAX_SECONDS_TO_WAIT_FOR_SCHEDULED_TASK_SHUTDOWN = 50;

        /// <summary>
        /// Locksmith App.Config setting
        /// </summary>
        public static bool isLocksmithServer;

        /// <summary>
        /// Locksmith App.Config setting
        /// </summary>
        public static bool inDebugMode;

        /// <summary>
        /// Locksmith App.Config setting
        /// </summary>
        public static int licenseConnectPortNumber;

        /// There is the possibility to ignore the management server for the hpm.cfg generation
        public static bool ignoreDSSManagementServer;

        /// the port number used to communicate with DC
        public static int directConnectPortNumber;

        /// limit of number of times to retry a failed EAP
        public static int eapRetryLimit;

        /// Don't show the "Update System" tasks in the view - they are usually daily repeat and pollute the list
        /// the price of not showing them might be that some ID is not displayed in the lists and operations fail..
        /// good to to use with debug and double check on the DB itself.. ultimately these should be removed or at least hide to admin.
        public static bool showSystemCreatedTasks;

        /// Number of device in each EAP request. If the number of device in task is huge, split them into number of device in task/this constant
        public static int numberDevicesInEAPRequest;

        /// limit the number of tasks waiting for execution to a maximum number
        public static int maxNumberTasks;

        /// flag to indicate if the database monitoring and maintenance should be running
        public static bool manageDB;

        /// flag to indicate if the database shrinking should be running
        public static bool shrinkDB;

        /// <summary>
        /// Static Firmware URL for printer downloading
        /// </summary>
        public static string PRINTER_FW_URL = PRINTER_FW_URL_DEFAULT;

        /// <summary>
        /// Static Firmware URL for jetdirect downloading
        /// </summary>
        public static string JD_FW_URL = JD_FW_URL_DEFAULT;

        /// the database connection
        public static readonly string DBConnectionString = ConfigurationManager.AppSettings["dbConnection"];

        /// the database name
        public const string DB_NAME = "HPIPSC";

        /// the assembly holding the database mappings
        public const string DB_HIBERNATE_ASSEMBLY_NAME = @"DataObjects";

        /// the database owner (needed for queries)
        public static string QUERY_TABLE_PREFIX = ConfigurationManager.AppSettings["dbOwner"];

        /// the WCF endpoint for contacting the Locksmith Service
        public const string LICENSE_SERVER_WCF_END_POINT = @"/LicenseServer";

        /// DB query column ID
        public const string DB_COLUMN_ID = "ID";

        /// DB query column hostname
        public const string DB_COLUMN_HOSTNAME = "HostName";

        /// DB query column IpAddress
        public const string DB_COLUMN_IPADDRESS = "IpAddress";

        /// DB query column HasLicenseSet
        public const string DB_COLUMN_HAS_LICENSE_SET = "IsLicensed";

        /// DB query column State
        public const string DB_COLUMN_STATE = "State";

        /// DB query column Status
        public const string DB_COLUMN_STATUS = "Status";

        /// window of time when client can longer update order on server.
        public const int ORDER_LOCK_WINDOW_IN_HOURS = 2;

        /// when scheduling a task a min is needed before the task has to be acted upon in the past.. this adds all the delays
        public const int TASK_MIN_IN_THE_PAST = 10;

        /// DB query column Name
        public const string DB_COLUMN_NAME = "Name";

        /// DB query column WhenCompleted
        public const string DB_COLUMN_WHEN_COMPLETED = "WhenCompleted";

        /// DB query column ParentID
        public const string DB_COLUMN_PARENTID = "ParentID";

        /// DB query column QFilterDevice_Ref
        public const string DB_COLUMN_QFILTERDEVICE_REF = "QFilterDevice_Ref";

        /// DB query column GroupId
        public const string DB_COLUMN_GROUPID = "GroupID";

        /// DB query column GroupName
        public const string DB_COLUMN_GROUPNAME = "GroupName";

        /// DB query column PolicyName
        public const string DB_COLUMN_POLICYNAME = "PolicyName";

        /// DB query column SchemaVersion
        public const string DB_COLUMN_SCHEMAVERSION = "SchemaVersion";

        /// Max num retries trying to save info to the device
        public const int MAX_DB_SAVE_RETRY = 2;

        /// max string size in the database
        public const int MAX_DB_STRING_LARGE_PASSWORD = 256; //some devices allow ridiculously long passwords.. 256 + I am seeing 20, 40,4000 passwords...

        /// Max name length
        public const int MAX_DB_STRING_NAME = 80;

        /// Max task name length
        public const int MAX_DB_TASK_NAME = 1000000; // 1M

        /// Max version string length
        public const int MAX_DB_STRING_VERSION = 80;

        /// Max fw version string length
        public const int MAX_DB_FW_MODEL_STRING_VERSION = 80;

        /// Parameters are extensible - policy manager uses to store data that can be up to the MAX_POLICY string size
        public const int MAX_DB_STRING_DATA_VALUE = 1000000; // 1M..1024 * 1024 * sizeof(char(2)) = 2M (using a couple MBs should be safe)

        /// Max address length (there is nIPv6 on some products.. so this includes a long IP + Port number
        public const int MAX_DB_STRING_ADDRESS = 256;

        /// Max usage length (stores some user info)
        public const int MAX_DB_STRING_PL_USAGE_REF = 256;

        /// Max MAC length as printed 6*3, where each byte takes 2 chars + colon separators + \0
        public const int MAX_DB_STRING_MAC_ADDRESS = 20;

        /// Max Model string length - THEY ARE REALLY LONG like this ... LaserJet 5100 Printer Copier Fax Type C9189A
        public const int MAX_DB_STRING_MODEL = 256;

        /// Max hostname length
        public const int MAX_DB_STRING_HOSTNAME = 256;

        /// Max group name length
        public const int MAX_DB_STRING_GROUP_NAME = 256;

        /// Max Policy length - there is no size on the policy..
        public const int MAX_DB_STRING_POLICY = 5000000;

        /// this is just a constant suggesting no expiration no need for a policy key to be created upon expiration
        public const int NOEXPIRATION = 100000;

        /// <summary>
        /// Fixed sentinel date used where no real date is known. Compare against this method's
        /// result rather than DateTime.MinValue.
        /// </summary>
        public static DateTime DefaultDate()
        {
            // Each call returns a new DateTime with the same value, so equality checks against it
            // are stable.
            return new DateTime(1970, 5, 20);
        }

        /// <summary>
        /// Format strings for displaying dates. They use the short year and no culture-specific
        /// pattern, so output looks the same across locales apart from the AM/PM designator.
        /// </summary>
        public const string DATE_FORMAT_TIME = "M/d/yy h tt";

        public const string DATE_FORMAT_TIME_MIN = "M/d/yy HH:mm";

        public const string DATE_FORMAT_TIME_MIN_AM_PM = "M/d/yy hh:mm tt";

        /// Used to define quotes for old versions of postgreSQL db.
        public const string QUOTE = "'";

        /// <summary>
        /// Matches a whole string only if it has none of the characters &lt; &gt; { } " ' \ /. The
        /// negative lookahead is anchored at the start, so one bad character anywhere makes the
        /// match fail. An empty string matches.
        /// </summary>
        public const string RegexSpecialCharacters = @"^(?!(.*[<>{}""'\\/])).*$";

        /// max number of schedulable auto groups
        public const int maxActiveAutoGroups = 10;

        /// <summary>
        /// Upper limit on filter functions accepted as valid for a filter.
        /// </summary>
        public const int maxValidFilterFunctions = 10;

        /// Snmp timeout for get, get walk and set requests.
        private const int snmpRequestTimeoutDefaultValue = 30000;

        /// Snmp timeout for get, get walk and set requests.
        private const int snmpRequestTimeoutMinimumValue = 1000;

        /// Snmp timeout for verification scenario get, get walk and set requests.
        private const int verificationSnmpRequestTimeoutDefaultValue = 2000;

        /// Snmp timeout for verification scenario get, get walk and set requests.
        private const int verificationSnmpRequestTimeoutMinimumValue = 2000;

        /// Time between retries of Eap operations.
        private const int timeBetweenEapRetryDefaultValue = 5000;

        /// <summary>
        /// This default is an instance field, not static, so it exists only on the instance that
        /// runs InitializeFromAppConfig. The static field below carries its own copy of the same
        /// 24-hour value for use before initialization.
        /// </summary>
        private TimeSpan firmwareIndexUpdateThresholdDefaultVaue = new TimeSpan(24, 0, 0);

        /// <summary>
        /// Holds 24 hours until the configuration is loaded; it is replaced only by a value that
        /// parses as a TimeSpan.
        /// </summary>
        public static TimeSpan firmwareIndexUpdateThreshold = new TimeSpan(24, 0, 0);

        /// SAN name for certificates issued by either or the CA to the DC
        public static string raCertificateSubjectName = string.Empty;

        /// <summary>
        /// Used when the raCertificateSubjectName setting is absent. A present but empty setting
        /// yields an empty string, not this default.
        /// </summary>
        private static string raCertificateSubjectNameDefaultValue = "Registration Authority";

        /// Attempted by EAP to update printer firmware index
        public static DateTime devicefirmwareIndexUpdateLastAttemptedTime = new DateTime(1900, 1, 1);

        /// Attempted by EAP to update JD firmware index
        public static DateTime jetdirectfirmwareIndexUpdateLastAttemptedTime = new DateTime(1900, 1, 1);

        /// <summary>
        /// Shared, mutable dictionary with no locking here. Callers that modify it from several
        /// threads need their own synchronization.
        /// </summary>
        public static IDictionary<string, IList<PermissionsType>> permissionsList = new Dictionary<string, IList<PermissionsType>>();

        /// sql query to test the database connection
        public string TEST_DB_CONNECTION_QUERY = "select * from " + QUERY_TABLE_PREFIX + ".ServerConfigTable ";

        /// <summary>
        /// The certification manager threads maximum count.
        /// </summary>
        public static int caManagerMaxThreadCount;

        /// <summary>
        /// The EAP threads maximum count.
        /// </summary>
        public static int eapMaxThreadCount;

        /// <summary>
        /// Number of devices between checkpoints of an EAP task; defaults to 25 when the setting is
        /// absent or is not an integer.
        /// </summary>
        public static int numberDevicesInEAPTaskCheckpointInterval;

        /// <summary>
        /// The verification snmp request timeout.
        /// </summary>
        public static int verificationSnmpRequestTimeout = verificationSnmpRequestTimeoutDefaultValue;

        /// <summary>
        /// List used to read from EAP FW Blacklist setting in the XML.
        /// </summary>
        private static LSCheckFWSettingListEnableType eapFWBlackListSettingDefaultValue = LSCheckFWSettingListEnableType.EnableOnGetSet;

        /// <summary>
        /// List used to read from EAP FW Whitelist setting in the XML.
        /// </summary>
        private static LSCheckFWSettingListEnableType eapFWWhiteListSettingDefaultValue = LSCheckFWSettingListEnableType.Disable;

        /// <summary>
        /// FW blacklisting enables with this value at http://localhost:port/DirectConnect/DirectConnect/LicenseServer/ServerSettingsDataService
        /// </summary>
        public static LSCheckFWSettingListEnableType eapFWBlackListSetting;

        /// <summary>
        /// FW whitelisting enabled with this value at http://localhost:port/DirectConnect/DirectConnect/LicenseServer/ServerSettingsDataService.
        /// </summary>
        public static LSCheckFWSettingListEnableType eapFWWhiteListSetting;

        /// <summary>
        /// Not set by InitializeFromAppConfig, so it stays false unless other code assigns it.
        /// </summary>
        public static bool isReportOnly;

        /// <summary>
        /// RA AutoEnroll: EST Server Endpoint URL
        /// </summary>
        public static string opentrustEndPoint = string.Empty;

        /// <summary>
        /// RA AutoEnroll: Ca Manager Contact Email
        /// </summary>
        public static string contactEmail = string.Empty;

        /// <summary>
        /// RA AutoEnroll: zone
        /// </summary>
        public static string zone = string.Empty;

        /// <summary>
        /// Certificate: Ca Manager Issued By Name
        /// </summary>
        public static string issuedByName = string.Empty;

        /// <summary>
        /// Used when the issuedByName setting is absent.
        /// </summary>
        private static string issuedByNameDefaultValue = "IDnomic Demo Issuing CA";

        /// <summary>
        /// Certificate: Ca Manager issues to name
        /// </summary>
        public static string issuesToName = string.Empty;

        /// <summary>
        /// Empty when not configured; callers need to treat an empty location as "not set".
        /// </summary>
        public static string exportReportsFileLocation = string.Empty;

        public static bool sendOnlyExecutiveSummaryOverEmail = false;

        /// <summary>
        /// Loads every tunable setting from the appSettings section. A missing or unparsable value
        /// falls back to its default, and an unparsable one also logs a warning, so startup does
        /// not fail on bad configuration. Integer settings are not range-checked apart from the two
        /// SNMP timeouts below. For example, a port of -5 or a thread count of 0 is accepted as
        /// written.
        /// </summary>
        public void InitializeFromAppConfig()
        {
            // The enum name match is case-insensitive. Any value outside the enum names falls back
            // to the default with a warning.
            SetBlacklistWhitelistSetting("FWBlacklistEnableOnGetSet", eapFWBlackListSettingDefaultValue, out eapFWBlackListSetting);
            SetBlacklistWhitelistSetting("FWWhitelistEnableOnSet", eapFWWhiteListSettingDefaultValue, out eapFWWhiteListSetting);

            SetBoolSetting("inDebugMode", inDebugModeDefaultValue, out inDebugMode);
            SetBoolSetting("ignoreDSSManagementServer", ignoreDSSManagementServerDefaultValue, out ignoreDSSManagementServer);
            SetBoolSetting("showSystemCreatedTasks", showSystemCreatedTasksDefaultValue, out showSystemCreatedTasks);
            SetBoolSetting("manageDB", manageDBDefaultValue, out manageDB);
            SetBoolSetting("shrinkDB", shrinkDBDefaultValue, out shrinkDB);
            SetBoolSetting("restartTasksASAP", restartTasksASAPDefaultValue, out restartTasksASAP);

            SetBoolSetting("isLocksmithServer", isLocksmithServerDefaultValue, out isLocksmithServer);

            SetIntSetting("caManagerMaxThreadCount", caManagerMaxThreadCountDefaultValue, out caManagerMaxThreadCount);
            SetIntSetting("eapRetryLimit", eapRetryLimitDefaultValue, out eapRetryLimit);
            SetIntSetting("eapMaxThreadCount", eapMaxThreadCountDefaultValue, out eapMaxThreadCount);
            SetIntSetting("numberDevicesInEAPTaskCheckpointInterval", numberDevicesInEAPTaskCheckpointIntervalDefaultValue, out numberDevicesInEAPTaskCheckpointInterval);
            SetIntSetting("licenseConnectPortNumber", licenseConnectPortNumberDefaultValue, out licenseConnectPortNumber);
            // The configuration key "numberOfDevicesInEAPRequest" differs from the field name;
            // renaming either one silently breaks the mapping.
            SetIntSetting("numberOfDevicesInEAPRequest", numberDevicesInEAPRequestDefaultValue, out numberDevicesInEAPRequest);
            SetIntSetting("maxNumberTasks", maxNumberTasksDefaultValue, out maxNumberTasks);
            SetIntSetting("directConnectPortNumber", directConnectPortNumberDefaultValue, out directConnectPortNumber);

            // URL settings are validated by actually opening the URL over the network. Startup
            // therefore waits on each reachable or timing-out host, and an unreachable one falls
            // back to the default URL.
            SetURLSetting("printerFirmwareUrl", PRINTER_FW_URL_DEFAULT, out PRINTER_FW_URL);
            SetURLSetting("jetdirectFirmwareUrl", JD_FW_URL_DEFAULT, out JD_FW_URL);
            SetTimeSpanSetting("firmwareIndexUpdateThreshold", firmwareIndexUpdateThresholdDefaultVaue, out firmwareIndexUpdateThreshold);

            // String settings are trimmed and are not validated. An empty value is kept as empty
            // rather than replaced by the default.
            SetStringSetting("raCertificateSubjectName", raCertificateSubjectNameDefaultValue, out raCertificateSubjectName);
            SetStringSetting("opentrustEndPoint", string.Empty, out opentrustEndPoint);
            SetStringSetting("contactEmail", string.Empty, out contactEmail);
            SetStringSetting("zone", string.Empty, out zone);
            SetStringSetting("issuedByName", issuedByNameDefaultValue, out issuedByName);
            SetStringSetting("issuesToName", string.Empty, out issuesToName);
            SetStringSetting("exportReportsFileLocation", string.Empty, out exportReportsFileLocation);
            SetBoolSetting("sendOnlyExecutiveSummaryOverEmail", false, out sendOnlyExecutiveSummaryOverEmail);
            // Uses an instance field declared further down. Instance field initializers all run
            // before the constructor, so it already holds 24 hours here.
            SetTimeSpanSetting("autoGroupFilterExecutionFrequency", autoGroupFilterExecutionFrequencyDefaultVaue, out autoGroupFilterExecutionFrequency);

            SetStringSetting("HPSMReportHeaderResourceKey", HPSMReportHeaderResourceKeyDefaultValue, out HPSMReportHeaderResourceKey);
            // Clamp after reading, so a configured value below 1000 ms is raised to 1000 ms. For
            // example, 200 becomes 1000, while 0 or a negative number also becomes 1000.
            SetIntSetting("snmpRequestTimeout", snmpRequestTimeoutDefaultValue, out snmpRequestTimeout);
            if (snmpRequestTimeout < snmpRequestTimeoutMinimumValue)
            {
                snmpRequestTimeout = snmpRequestTimeoutMinimumValue;
            }

            // The minimum equals the default (2000 ms), so this timeout can only be raised by
            // configuration, never lowered.
            SetIntSetting("verificationSnmpRequestTimeout", verificationSnmpRequestTimeoutDefaultValue, out verificationSnmpRequestTimeout);
            if (verificationSnmpRequestTimeout < verificationSnmpRequestTimeoutMinimumValue)
            {
                verificationSnmpRequestTimeout = verificationSnmpRequestTimeoutMinimumValue;
            }

            // Not clamped; a zero or negative retry delay is accepted as configured.
            SetIntSetting("timeBetweenEapRetry", timeBetweenEapRetryDefaultValue, out timeBetweenEapRetry);
        }

        /// <summary>
        /// Parses a list-enable enum value. Enum.Parse also accepts numeric strings, including
        /// numbers that match no named member, so such a value is stored as it stands.
        /// </summary>
        private void SetBlacklistWhitelistSetting(string settingName, LSCheckFWSettingListEnableType defaultValue, out LSCheckFWSettingListEnableType memberSetting)
        {
            bool valueSet = false;

            // The out parameter must be assigned on every path; it starts at the default so an
            // exception leaves a defined value.
            memberSetting = defaultValue;
            string tempString = ConfigurationManager.AppSettings[settingName];

            if (tempString != null)
            {
                try
                {
                    memberSetting = (LSCheckFWSettingListEnableType)Enum.Parse(typeof(LSCheckFWSettingListEnableType), tempString, true);
                    valueSet = true;
                }
                catch (Exception)
                {
                    // Unlike the other setters, this message is not passed through
                    // Util.FilterUserInputForLogging before it is written.
                    string message = "Locksmith App.Config setting for " + settingName + " - conversion error - value should be list enum, got " + tempString;
                    EventLog.WriteEntry(productName, message, EventLogEntryType.Warning);
                }
            }

            if (!valueSet)
            {
                memberSetting = defaultValue;
            }
        }

        /// <summary>
        /// A missing key yields the default. A present key is trimmed, so "  x " becomes "x" and
        /// whitespace alone becomes an empty string.
        /// </summary>
        private void SetStringSetting(string settingName, string defaultValue, out string memberSetting)
        {
            memberSetting = ConfigurationManager.AppSettings[settingName];
            memberSetting = memberSetting != null ? memberSetting.Trim() : defaultValue;
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any case, with surrounding whitespace. It
        /// does not accept values such as "1" or "yes", and those fall back to the default.
        /// </summary>
        private void SetBoolSetting(string settingName, bool defaultValue, out bool memberSetting)
        {
            bool valueSet = false;

            memberSetting = defaultValue;
            string tempString = ConfigurationManager.AppSettings[settingName];

            if (tempString != null)
            {
                // TryParse writes false into the out field on failure, so the default is restored
                // below.
                valueSet = bool.TryParse(tempString, out memberSetting);

                if (!valueSet)
                {
                    string message = Util.FilterUserInputForLogging("Locksmith App.Config setting for " + settingName + " - conversion error - value should be bool, got " + tempString);
                    EventLog.WriteEntry(productName, message, EventLogEntryType.Warning);
                }
            }

            if (!valueSet)
            {
                memberSetting = defaultValue;
            }
        }

        /// <summary>
        /// int.TryParse uses the current culture and rejects values outside the int range. For
        /// example, "3000000000" logs a warning and keeps the default.
        /// </summary>
        private void SetIntSetting(string settingName, int defaultValue, out int memberSetting)
        {
            bool valueSet = false;

            memberSetting = defaultValue;
            string tempString = ConfigurationManager.AppSettings[settingName];

            if (tempString != null)
            {
                valueSet = int.TryParse(tempString, out memberSetting);

                if (!valueSet)
                {
                    var message = Util.FilterUserInputForLogging("Locksmith App.Config setting for " + settingName + " - conversion error - value should be int, got " + tempString);
                    EventLog.WriteEntry(productName, message, EventLogEntryType.Warning);
                }
            }

            if (!valueSet)
            {
                memberSetting = defaultValue;
            }
        }

        /// <summary>
        /// A URL is accepted only if its scheme is https and opening it succeeds. Any other outcome
        /// keeps the default and logs a warning with the reason.
        /// </summary>
        private void SetURLSetting(string settingName, string defaultValue, out string memberSetting)
        {
            bool valueSet = false;
            string failureText = string.Empty;

            memberSetting = defaultValue;
            string tempString = ConfigurationManager.AppSettings[settingName];

            if (tempString != null)
            {
                try
                {
                    // UriBuilder adds "http" when no scheme is given, so a bare host name is
                    // rejected as not HTTPS instead of failing to parse.
                    valueSet = Uri.UriSchemeHttps.Equals(new UriBuilder(tempString).Scheme);
                    if (valueSet)
                    {
                        // Opening the stream proves the host is reachable and its certificate is
                        // trusted. Nothing is read from it, and both objects are disposed at once.
                        using (var webClient = new WebClient())
                        using (webClient.OpenRead(tempString))
                        {
                            //This step is required to exercise the code, nothing is required to be done here
                        }
                    }
                    else
                    {
                        failureText = "Is not a valid HTTPS URL";
                    }
                }
                catch (UriFormatException)
                {
                    failureText = "Is not a valid URL";
                }
                catch (WebException exception)
                {
                    // WebException statuses other than TrustFailure and Timeout leave failureText
                    // empty, so the logged warning then has no reason text.
                    valueSet = false;
                    switch (exception.Status)
                    {
                        case WebExceptionStatus.TrustFailure:
                            failureText = "URL does not comply to IXVEVO security standards. - Certificate Not Trusted";
                            break;
                        case WebExceptionStatus.Timeout:
                            failureText = "Could not connect to the URL site.The connection timed out.";
                            break;
                    }
                }
                catch (Exception exception)
                {
                    valueSet = false;
                    failureText = exception.Message;
                }

                if (valueSet)
                {
                    memberSetting = tempString;
                }
                else
                {
                    string message = Util.FilterUserInputForLogging("Locksmith App.Config setting for " + settingName + " : " + tempString + " - " + failureText);
                    EventLog.WriteEntry(productName, message, EventLogEntryType.Warning);
                }
            }

            if (!valueSet)
            {
                memberSetting = defaultValue;
            }
        }

        /// <summary>
        /// TimeSpan.TryParse expects forms such as "1.00:00:00" for one day or "12:00:00" for
        /// twelve hours. A plain "24" parses as 24 days, not 24 hours.
        /// </summary>
        private void SetTimeSpanSetting(string settingName, TimeSpan defaultValue, out TimeSpan memberSetting)
        {
            bool valueSet = false;
            memberSetting = defaultValue;
            var tempString = ConfigurationManager.AppSettings[settingName];
            if (tempString != null)
            {
                valueSet = TimeSpan.TryParse(tempString, out memberSetting);
                if (!valueSet)
                {
                    string message = Util.FilterUserInputForLogging("Locksmith App.Config setting for " + settingName + " - conversion error - value should be TimeSpan, got " + tempString);
                    EventLog.WriteEntry(productName, message, EventLogEntryType.Warning);
                }
            }

            if (!valueSet)
            {
                memberSetting = defaultValue;
            }
        }

        /// <summary>
        /// Instance default for the auto-group frequency; the static field below duplicates the
        /// 24-hour value for use before initialization.
        /// </summary>
        private TimeSpan autoGroupFilterExecutionFrequencyDefaultVaue = new TimeSpan(24, 0, 0);

        /// <summary>
        /// Frequency at which the Auto Group Filters will be executed
        /// </summary>
        public static TimeSpan autoGroupFilterExecutionFrequency = new TimeSpan(24, 0, 0);

        /// <summary>
        /// Default value of setting to choose in what time(ms) snmp request and response is expected.
        /// </summary>
        public static int snmpRequestTimeout = snmpRequestTimeoutDefaultValue;

        /// <summary>
        /// Default value of setting to choose in what time(ms) retry logic needs to be performed
        /// </summary>
        public static int timeBetweenEapRetry = timeBetweenEapRetryDefaultValue;

        /// <summary>
        /// Resource key of the report header
        /// </summary>
        public static string HPSMReportHeaderResourceKey = string.Empty;
        /// <summary>
        /// Default resource key for the report header. EmailClient picks its sender display name by
        /// comparing this setting, ignoring case.
        /// </summary>
        private static string HPSMReportHeaderResourceKeyDefaultValue = "stringHPSMReport";
    }
}
