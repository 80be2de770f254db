using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common
{
    //! ValueContentsType definition.  Enum must match the Int.
    public enum ValueContentsType
    {
        /// <summary>
        /// Values are stored and compared as integers, so existing numbers must not be renumbered
        /// or reused.
        /// </summary>
        None = 0,
        Value = 1,
        List = 2,
        OrderedList = 3,
        Dictionary = 4
    }

    //! @brief  All types of data used in an XML policy.
    /*!
     Enum must match the Int values.
    */
    public enum ValueTypeType
    {
        /// <summary>
        /// Each member's number is persisted as an int in policy data, so append new types at the
        /// end rather than inserting.
        /// </summary>
        None = 0,
        String = 1,
        Int = 2,
        Bool = 3,
        Date = 4,
        Enumeration = 5,
        /// <summary>
        /// Hex keeps the raw string and only adds the prefix for display.
        /// </summary>
        Hex = 6,  //!< String displayed with '0x' prepended.
        Hexstring = 7,  //!<  String that doesn't change.
        IPAddress = 8,
        Server = 9,
        Port = 10,
        Uri = 11,
        Password = 12,
        Pin = 13,
        EmailAddress = 14,
        X509Certificate = 15,
        Guid = 16,
        Decimal = 17,
        Role = 18,
        Binary = 19,
        AssignRoles = 20,
        IPSec = 21
    }

    public enum TaskType
    {
        None = 0,
        Worker = 1,
        Schedulable = 2,
    }

    public enum TaskJob
    {
        None = 0,
        AssessOnly = 1,
        AssessOnlyTest = 2,
        AssessAndRemediate = 3,
        AssessAndRemediateTest = 4,
        AssessAndRemediateHdap = 5,
        Discovery = 6,
        DiscoveryHdap = 7,
        Remediate = 8,
        RemediateHdap = 9,
        RemediateTest = 10,
        RemoveOldPolicyData = 11,
        Certificate = 12,
        CertificateHdap = 13,
        DeviceCsr = 14,
        DeviceCsrHdap = 15,
        Verify = 16,
        ScheduledReports = 17,
    }

    public enum TaskProcessingStep
    {
        None = 0,
        /// <summary>
        /// Lowercase member names are used as they stand; renaming them changes any text produced
        /// from the enum name.
        /// </summary>
        expanded = 1,
        notExpanded = 2,
        Other = 3,
    }

    public enum TaskStatus
    {
        /// <summary>
        /// Numbering starts at 1000, unlike the other enums here, so a zero or default TaskStatus
        /// matches no named member.
        /// </summary>
        None = 1000,
        Pending = 1001,
        Started = 1002,
        Running = 1003,
        ShuttingDown = 1004,
        Completed = 1005,
        NotRunning = 1006,
        /// <summary>
        /// Error statuses follow Completed; code that treats a range as errors would depend on this
        /// ordering.
        /// </summary>
        ErrorDBFull = 1007,           // MySQL "The table resided in full memory engine table is full" error 
        ErrorDBConnectivity = 1008,   // Issue with MySQL db connection having been lost (pulled cable, etc.)
        ErrorDB = 1009,
        ErrorBadGroupName = 1010,
        ErrorBadPolicy = 1011,
        ErrorLicenses = 1012,
        ErrorInvalidSchedule = 1013,
        ErrorInvalidRecommendation = 1014,
        ErrorInvalidFilterNoDevices = 1015,
        Error = 1016,
        ErrorSendingAutomatedEmail = 1017,
        ErrorInvalidFilterNoLicensedDevices = 1018
    }

    public enum TaskQueryType
    {
        None = 0,
        /// <summary>
        /// These values select which tasks a query returns.
        /// </summary>
        Normal = 1, //select top "x" (tasks that are wanting to be run)
        Children = 2, //select ones that were "expanded"
        /// <summary>
        /// ReadyToMarkForDeletion and ReadyForDeletion carry identical descriptions, yet the two
        /// values are distinct.
        /// </summary>
        ReadyToMarkForDeletion = 3, //(DELETE) select ones that are done and not "children" tasks that need to be deleted
        ReadyForDeletion = 4, //(DELETE) select ones that are done and not "children" tasks that need to be deleted
    }

    /// <summary>
    /// A coarser filter than TaskStatus: Error here groups the many specific error statuses.
    /// </summary>
    public enum TaskStateFilter
    {
        None = 0,
        Any = 1,
        Running = 2,
        Pending = 3,
        Error = 4,
        Completed = 5
    }

    public enum UIAssessmentStatus
    {
        None = 0,
        Pass = 1,
        NotAssessed = 2,
        Low = 3,
        Medium = 4,
        High = 5,
    }

    public enum UIDeviceStatus
    {
        None = 0,
        NoInformation = 1,      //the device is just now discovered and no scanned information has been collected on it yet.
        /// <summary>
        /// Success and Error have different numbers here than in UIDeviceStatusExtended (Error is 4
        /// here, 3 there), so convert by name, not by value.
        /// </summary>
        Success = 2,            //if device has been scanned and remediated (color=green).
        Warning = 3,            //if no errors or warnings, but device has not been remediated (not in/not managed in remediation policy) (color=orange)
        Error = 4,              //if any errors occurred, show as Error (color=red).
    }

    public enum UIDeviceStatusExtended
    {
        None = 0,
        NoInformation = 1,           // the device is just now discovered and no scanned information has been collected on it yet. 
        Success=2,                   // if device has been scanned and remediated (color=green).
        Error=3,                     // for all other errors
        ErrorNetworkConnection = 4,  // Can't contact device
        ErrorCredentialsFailedSNMP = 5,   // 401 error (WWW-Authentication: Basic realm="pred-StringVal"). Un-authorized because of the snmp bounchecker error.
        ErrorNotSupported = 6,       // Device does not have firmware supporting BIOS communication -OR- it may not be a Zebra/IXVEVO/NonSupported device
        ErrorEWS = 7,                //  EWS is disabled on the device, or, the device does not have firmware that supports EWS
        ErrorCredentialsFailedAdmin = 8, // Unauthorized because of invalid admin password
        ErrorNotAuthorized = 9,      // 401 error (WWW-Authentication: Basic realm="Settings-StringVal"). Un-authorized because of a "general" EWS error.
        ErrorLicenseRequired = 10,   // Need a license to apply the policy setting
        ErrorHostResolution = 11,
        ErrorIdentityCertNotValid = 12, // Device's Identity Certificate has expired or is invalid
        ErrorCredentialsFailed = 13, // The username and password used to communicate with the device were not valid
    }

    public enum UserRoleType
    {
        /// <summary>
        /// Administrator is 0, so an unset UserRoleType reads as Administrator.
        /// </summary>
        Administrator = 0,
        Guest = 1
    }

    //! @brief  Token usage type
    public enum TokenUsageType
    {
        /// <summary>
        /// Access is 0, so an unset usage type reads as an access token.
        /// </summary>
        Access = 0,
        Refresh = 1
    }

    //! @brief  Token Type
    public enum TokenType
    {
        Bearer = 0
    }

    //! @brief  Vendor type
    public enum VendorType
    {
        /// <summary>
        /// Unknown is 0, the default for an unset vendor.
        /// </summary>
        Unknown = 0,
        Zebra = 1,
        IXVEVO = 2
    }

    public enum WifiDirectBand
    {
        band_auto = 0,
        band_2pt4GHz = 1,
        band_5GHz = 2
    }
}
