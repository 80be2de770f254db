/*
 * Defines the shared enumerations for filters, statuses, recommendations, credentials and
 * permissions. None of these types has behavior, so what matters is member order and value.
 * Members without an explicit value count up from zero or from the last explicit value, so
 * inserting a member shifts every later one. A zero value, which is the default for any enum
 * field, is None in most of these types and the first member where there is no None. It matches no
 * member where None starts at 20 or higher. Util.GetPreferredDateTime reads PreferenceValue, and
 * Util.FlagsHelper works on int-backed flag enums such as ItemIdType.
 */
using System;

namespace Common
{
    public enum AssessmentQueryType
    {
        None,
        StringLabel
    }

    /// <summary>
    /// There is no None member, so a default-initialized value reads as Success (0), the opposite
    /// order from Status and SettingStatus, where Failed is 0.
    /// </summary>
    public enum AuditLoggingOutcome
    {
        Success,
        Failure
    }

    /// <summary>
    /// None (0) is separate from NoInformation (1), so an unset value and a reported lack of
    /// information stay distinguishable.
    /// </summary>
    public enum ConnectivityStatus
    {
        None,
        NoInformation,
        Success,
        NotReachable,
        UnknownError
    }

    /// <summary>
    /// There is no None member, so a default value is Device (0).
    /// </summary>
    public enum CredentialType
    {
        Device,
        Default,
        Global
    }

    /// <summary>
    /// Members are numbered 0 to 3 in the order listed, and a default value is
    /// DVVerifySnmpV1V2Read.
    /// </summary>
    public enum CredentialsMCO
    {
        DVVerifySnmpV1V2Read,
        DVVerifySnmpV1V2ReadWrite,
        DVVerifySnmpV3,
        DVVerifyAdmin
    }

    /// <summary>
    /// This has the same layout as IsAuthorizedFilter and IsHdapDiscoveredFilter (None, Any, Set,
    /// NotSet as 0 to 3), so equal names share numbers, but converting between these distinct types
    /// needs an explicit cast.
    /// </summary>
    public enum CredentialsSetFilter
    {
        None,
        Any,
        Set,
        NotSet
    }

    /// <summary>
    /// The explicit values are 0, 1, 2 and 4, so each non-zero member is a single distinct bit, and
    /// 3 is not a named member.
    /// </summary>
    public enum DLSupportedStatus
    {
        None = 0,
        Unknown = 1,
        NotSupported = 2,
        Supported = 4
    }

    /// <summary>
    /// Many names here also appear in ReasonId, but the numbers differ: Error is 2 here and 3 in
    /// ReasonId, so converting between the two by integer value would pick the wrong member, while
    /// converting by name would not.
    /// </summary>
    public enum DLValueStatus
    {
        None,
        Success,
        Error,
        HttpAuthorizationFailed,
        SnmpAuthorizationFailed,
        DsmpAuthorizationFailed,
        DsmpNetworkTimeout,
        InvalidInput,
        MapError,
        UnderDSSManagement,
        NotSupported,
        NotImplemented,
        NetworkTimeout,
        SetVerifyFailed,
        FileSystemAccessAuthorizationFailed,
        FileSystemAccessPasswordChangeFailed,
        ConversionError,
        OperationError,
        DeviceCurrentConfigDoesNotSupportItem,
        AclDuplicateServerAddress,
        SnmpReadOnlyMode,
        PjlAuthorizationFailed,
        NetworkConnectionRefused,
        DeviceError,
        DeviceDoesNotSupportRemediationOnItem,
        DeviceCurrentConfigDoesNotSupportValue
    }

    /// <summary>
    /// Member casing is mixed (processingCompleted beside Error), and Enum.Parse matches names
    /// case-sensitively unless its ignore-case overload is used.
    /// </summary>
    public enum DelegateStatus
    {
        None,
        processingCompleted,
        needTranslationProcessing,
        Error
    }

    public enum DelegateSubStatus
    {
        None,
        hasExtraDLs
    }

    /// <summary>
    /// Success is 3 here but 2 in ConnectivityStatus, because Any and Unknown come before it, so
    /// the two types cannot be cast into each other by value.
    /// </summary>
    public enum DeviceConnectivityStateFilter
    {
        None,
        Any,
        Unknown,
        Success,
        NotReachable
    }

    /// <summary>
    /// There is no None member, so a default value is recommendation (0).
    /// </summary>
    public enum DeviceIDFilterType
    {
        recommendation,
        device,
        deviceChange,
        assessmentSummary
    }

    /// <summary>
    /// None is 0 and the four query modes run from macAddressOnly (1) to HostName (4).
    /// </summary>
    public enum DeviceQueryMode
    {
        None,
        macAddressOnly,
        IpWithMacBlank,
        IpOnly,
        HostName
    }

    public enum DiscoveryTaskType
    {
        Automatic,
        Immediate,
        Range
    }

    /// <summary>
    /// There is no None member, so an unset function defaults to Contains.
    /// </summary>
    public enum FilterFunction
    {
        Contains,
        EndsWith,
        EQ,
        StartsWith
    }

    /// <summary>
    /// None (0) is the default, so an unset operator is None rather than AND.
    /// </summary>
    public enum FilterOperator
    {
        None,
        AND,
        OR,
        NOT
    }

    /// <summary>
    /// This type and FilterPropertyInternalName both have seven members numbered 0 to 6.
    /// </summary>
    public enum FilterProperty
    {
        NewDevice,
        IPAddress,
        IPRange,
        DeviceModel,
        DeviceStatus,
        SysName,
        HostName
    }

    /// <summary>
    /// This type lines up position by position with FilterProperty, but the names differ at some
    /// positions: value 5 is SysName there and DeviceHostName here, and value 4 is DeviceStatus
    /// there and DeviceStatusExtended here.
    /// </summary>
    public enum FilterPropertyInternalName
    {
        IsNewDevice,
        IPAddress,
        IPRange,
        Model,
        DeviceStatusExtended,
        DeviceHostName,
        HostName
    }

    /// <summary>
    /// There is no None member, so a default value is Enum (0).
    /// </summary>
    public enum FilterValueType
    {
        Enum,
        String,
        Integer,
        Boolean
    }

    public enum FirmwareIndexFileUpdatedFrom
    {
        Web,
        UserFile
    }

    public enum FirmwareIndexLocationType
    {
        DeviceFW,
        JetDirectFW
    }

    /// <summary>
    /// Unknown is 0, so a firmware type that was never assigned reads as Unknown.
    /// </summary>
    public enum FirmwareType
    {
        Unknown,
        JetDirect,
        Printer,
        Projector,
        NetMfp
    }

    public enum GroupFilterOption
    {
        IgnoreCase,
        MatchCase
    }

    /// <summary>
    /// None (0) is the default, and RootCustom, RootAllDevices and Custom follow as 1 to 3.
    /// </summary>
    public enum GroupType
    {
        None,
        RootCustom,
        RootAllDevices,
        Custom
    }

    public enum HdapAuthenticationMode
    {
        None,
        NoAuthentication,
        MutualAuthentication
    }

    public enum IsAuthorizedFilter
    {
        None,
        Any,
        Set,
        NotSet
    }

    /// <summary>
    /// This type and IsManagedFilter use the same pattern of None, Any, a positive member and a
    /// negative member (0 to 3), so IsSupported and IsManaged are both 2.
    /// </summary>
    public enum IsDeviceSupportedFilter
    {
        None,
        Any,
        IsSupported,
        NotSupported
    }

    public enum IsHdapDiscoveredFilter
    {
        None,
        Any,
        Set,
        NotSet
    }

    public enum IsManagedFilter
    {
        None,
        Any,
        IsManaged,
        NotManaged
    }

    /// <summary>
    /// As a Flags enum, members combine bitwise: Guid | Index is 9, and Util.FlagsHelper.IsSet(9,
    /// Name) computes 9 &amp; 2 = 0 and returns false.
    /// </summary>
    [Flags]
    public enum ItemIdType
    {
        None = 0,
        Guid = 1,
        Name = 2,
        Usage = 4,
        Index = 8
    }

    /// <summary>
    /// None (0) is the default, and the three reasons run from JobAlreadyStarted (1) to
    /// JobAlreadyShuttingDown (3).
    /// </summary>
    public enum JobRerunFailureReason
    {
        None,
        JobAlreadyStarted,
        JobAlreadyRunning,
        JobAlreadyShuttingDown
    }

    public enum LSCheckFWSettingListEnableType
    {
        Disable,
        EnableOnSet,
        EnableOnGetSet
    }

    public enum LSCredentialStatus
    {
        None,
        Success,
        Failed,
        NotTried,
        NotTriedReadOnly,
        Inconclusive
    }

    public enum LSSnmpV3AuthenticationProtocolType
    {
        MD5,
        SHA
    }

    public enum LSSnmpV3PrivacyProtocolType
    {
        DES,
        AES
    }

    /// <summary>
    /// Ascending is 1 and Desending is 2, and None at 0 is the default.
    /// </summary>
    public enum LSSortOrder
    {
        None,
        Ascending,
        Desending
    }

    public enum LSSupportedStatus
    {
        None,
        Success,
        Failed,
        Unknown
    }

    public enum LabelApplicabilityType
    {
        None,
        Device,
        Network
    }

    public enum LicenseServerConnectionStatus
    {
        None,
        Success,
        Error,
        NotEnoughLicenses
    }

    public enum LicenseType
    {
        Demo,
        Limited,
        Full
    }

    public enum LocksmithManager
    {
        None,
        DirectListenerManager,
        ScheduleTaskManager,
        DirectSSLListenerManager,
        MaintenanceTaskManager,
        ThreadPoolManager,
        DiscoveryTaskManager,
        LicenseTaskManager,
        AutoGroupsTaskManager
    }

    /// <summary>
    /// The explicit values are None = -1, NoMatch = 0 and Pass = 10, after which NotAssessed, Low,
    /// Medium and High take 11 to 14. Numeric order therefore ranks High highest, and a default
    /// value is NoMatch, not None.
    /// </summary>
    public enum MaxAssessmentStatus
    {
        None = -1,
        NoMatch = 0,
        Pass = 10,
        NotAssessed,
        Low,
        Medium,
        High
    }

    /// <summary>
    /// There is no None member, so a default value is ReplaceAll (0).
    /// </summary>
    public enum OverwirteOption
    {
        ReplaceAll,
        AppendNewReplaceExisting,
        AppendNewIgnoreExisting
    }

    public enum PermissionType
    {
        None,
        Policy,
        Device,
        DeviceFilters,
        Groups,
        Recommendation,
        Report,
        Task,
        Server,
        ServerConfig,
        AssessmentResults,
        UserRoles,
        ImportDevice
    }

    /// <summary>
    /// None is -1, so a default value is Default (0) and ViewData is 1.
    /// </summary>
    public enum PermissionsType
    {
        None = -1,
        Default,
        ViewData
    }

    public enum PolicyImportFailureReason
    {
        None,
        InvalidPolicy,
        PassphraseMismatch,
        InvalidPolicyVersion,
        InvalidPolicyName
    }

    public enum PolicyQueryType
    {
        None,
        Normal,
        PendingDeletion
    }

    public enum PolicyState
    {
        None,
        New,
        Valid,
        Invalid
    }

    public enum PolicyStateFilter
    {
        None,
        Valid,
        InValid,
        Any
    }

    public enum PreferenceName
    {
        TimeFormat
    }

    /// <summary>
    /// Util.GetPreferredDateTime tests only for TwentyFourHours, so TweleveHours and any unnamed
    /// integer both get the 12-hour format.
    /// </summary>
    public enum PreferenceValue
    {
        TweleveHours,
        TwentyFourHours
    }

    /// <summary>
    /// This is the largest enumeration, and every member after None is numbered by position. Adding
    /// a member anywhere but the end renumbers everything after it.
    /// </summary>
    public enum ReasonId
    {
        None,
        UnsupportedItem,
        MismatchedResult,
        Error,
        ValueMismatch,
        PasswordMismatch,
        PasswordNotSet,
        PasswordisAlreadySetOntheDevice,
        PasswordCannotDetermine,
        CredentialsMismatch,
        CredentialsNotSet,
        CredentialsCannotDetermine,
        HttpAuthorizationFailed,
        SnmpAuthorizationFailed,
        DsmpAuthorizationFailed,
        DsmpNetworkTimeout,
        InvalidInput,
        UnderDSSManagement,
        NotImplemented,
        NetworkTimeout,
        SetVerifyFailed,
        FileSystemAccessAuthorizationFailed,
        FileSystemAccessPasswordChangeFailed,
        ConversionError,
        OperationError,
        DeviceCurrentConfigDoesNotSupportItem,
        AclDuplicateServerAddress,
        SnmpReadOnlyMode,
        PjlAuthorizationFailed,
        NetworkConnectionRefused,
        DeviceError,
        DeviceMd5PolcySha,
        DeviceFips140PolicyMd5,
        DeviceMd5PolicyShaNoMatch,
        DeviceFips140PolicyMd5NoMatch,
        CredentialsMismatchDowngradeToMd5,
        CredentialsNotSetDowngradeToMd5,
        DeviceMd5PolicyShaNotSet,
        DeviceFips140PolicyMd5NotSet,
        UnexpectedTypeOrValue,
        OperationNotSupported,
        DeviceCommunicationError,
        DeviceDoesNotSupportValue,
        UnsupportedCertTemplate,
        CertEnrollDenied,
        CertTemplateDenied,
        CertBadRequestSubject,
        CertKeyLength,
        CertSubmissionFailure,
        CertificateAuthorityName,
        CertServerUnavailable,
        CertInstallDenied,
        CertPendingRequestId,
        CertHashAlgorithmName,
        CertInvalidDeviceCsr,
        CaManagerRequestId,
        CertUnknown,
        FailedToObtainCertReqFromDevice,
        CertRequestDenied,
        CertRequestDidNotComplete,
        CertPending,
        CertExpired,
        CertCtlNotSignatureValid,
        CertCtlNotTimeValid,
        CertCtlNotValidForUsage,
        CertCyclic,
        CertHasExcludedNameConstraint,
        CertHasNotDefinedNameConstraint,
        CertHasNotPermittedNameConstraint,
        CertHasNotSupportedNameConstraint,
        CertInvalidBasicConstraints,
        CertInvalidExtension,
        CertInvalidNameConstraints,
        CertInvalidPolicyConstraints,
        CertNoIssuanceChainPolicy,
        CertNotSignatureValid,
        CertNotTimeNested,
        CertNotTimeValid,
        CertNotValidForUsage,
        CertOfflineRevocation,
        CertPartialChain,
        CertRevocationStatusUnknown,
        CertRevoked,
        CertUntrustedRoot,
        CertNoHostName,
        CertInstalled,
        CsrEmpty,
        DeviceFirmwareIndexFileNotReachable,
        DeviceFirmwareNotPresentInIndexFile,
        ValueMismatchFirmwareUpgradeNeeded,
        SnmpV3NonFipsAlgorithm,
        KerberosNonFipsAlgorithm,
        NonFipsIDCert,
        NonFipsCACert,
        TLSProtocolsDisabled,
        NonFipsEncryptStrength,
        EncryptionStrengthNotConfiguredFipsEnabled,
        CipherNotConfiguredFipsEnabled,
        InvalidPasswordLength,
        ValueIsGreaterthanLockoutTime,
        ItemNotSupportedByCurrentDeviceConfiguration,
        SymantecCertEnrollFailCsr,
        SymantecOrgNotFound,
        SymantecOrgUnitNotFound,
        SymantecStateNotFound,
        SymantecCityNotFound,
        SymantecCountryNotFound,
        SymantecSanNotFound,
        SymantecPolicyNotFound,
        SymantecWebServiceConnectionFailure,
        SymantecWebServiceConnectionInitFailure,
        SymantecParametersNull,
        SymantecSanNotSupportedCsr,
        SymantecCertificateRequestTimedOut,
        SymantecPolicyRequestTimedOut,
        Snmpv3PassphraseshoulddifferfromSnmpV3Username,
        PasswordinPolicyisnotCompliantwithPasswordPolicyonthedevice,
        DeviceDoesNotSupportRemediationOnItem,
        DeviceCurrentConfigDoesNotSupportValue,
        PjlDeviceAccessCommandsDisabled,
        WrongDeviceSnmpV3CredentialsinHPSM,
        SnmpV1V2Disabled,
        OpenTrustCertEnrollFailCsr,
        OpenTrustWebServiceConnectionFailure,
        OpenTrustWebServiceConnectionInitFailure,
        OpenTrustParametersNull,
        RoleMismatch,
        RoleContainMismatch,
        PermissionMismatch,
        CACertNotInstalled,
        AssignRolesCountMismtach,
        AssignRolesUserMismatch,
        IdentityCertificateUsageNotSet,
        CertificateEnrollFailedCsr,
        OrganizationNameNotFound,
        OrganizationUnitNameNotFound,
        StateNotFound,
        CityNotFound,
        CountryNotFound,
        SanNotFound,
        PolicyNotFound,
        WebServiceConnectionFailure,
        WebServiceConnectionInitFailure,
        ParametersNull,
        SanNotSupportedCsr,
        CertificateRequestTimedOut,
        PolicyRequestTimedOut,
        IPSecSpecificSettingsMismatch,
        IPSecStatusMismatch,
        IPSecAdvancedSettingsMismatch,
        IPSecRulesCountMismatch,
        IPSecRulesActionTypeMismatch,
        IPSecRulesStatusMismatch,
        IPSecRulesAddressTemplateMismatch,
        IPSecRulesServiceTemplateMismatch,
        IPSecRulesIPSecTemplateMismatch,
        SnmpV3EnabledFailureForNonCompliantPassword,
        ServerBusy,
        BetaDeviceFirmwareNotPresentInIndexFile,
        ValueMismatchBetaFirmwareUpgradeNeeded
    }

    /// <summary>
    /// Pass is 1 here but 102 in RecommendationAssessmentStatus, so the two types share names but
    /// not values.
    /// </summary>
    public enum ReasonStatus
    {
        None,
        Pass,
        FailedCanFix,
        FailedCanFixAutomatically,
        FailedNoFixNotAllowed,
        FailedNoFix
    }

    /// <summary>
    /// There is no None member, so a default value is ActualValue. Several names repeat ReasonId
    /// names with different numbers.
    /// </summary>
    public enum ReasonValueName
    {
        ActualValue,
        DesiredValue,
        TemplateName,
        SubjectName,
        KeyLength,
        CertAuthorityName,
        PendingRequestId,
        HashAlgorithm,
        SymantecCertEnrollFailCsr,
        SymantecOrgNotFound,
        SymantecOrgUnitNotFound,
        SymantecStateNotFound,
        SymantecCityNotFound,
        SymantecCountryNotFound,
        SymantecSanNotFound,
        SymantecPolicyNotFound,
        SymantecWebServiceConnectionFailure,
        SymantecWebServiceConnectionInitFailure,
        SymantecParametersNull,
        SymantecSanNotSupportedCsr,
        SymantecCertificateRequestTimedOut,
        SymantecPolicyRequestTimedOut,
        OpenTrustCertEnrollFailCsr,
        OpenTrustWebServiceConnectionFailure,
        OpenTrustWebServiceConnectionInitFailure,
        OpenTrustParametersNull,
        CertificateEnrollFailedCsr,
        OrganizationNameNotFound,
        OrganizationUnitNameNotFound,
        StateNotFound,
        CityNotFound,
        CountryNotFound,
        SanNotFound,
        PolicyNotFound,
        WebServiceConnectionFailure,
        WebServiceConnectionInitFailure,
        ParametersNull,
        SanNotSupportedCsr,
        CertificateRequestTimedOut,
        PolicyRequestTimedOut
    }

    /// <summary>
    /// None is 100, so NotAssessed is 101 and FailedNoFix is 108. A default value of 0 matches no
    /// member, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum RecommendationAssessmentStatus
    {
        None = 100,
        NotAssessed,
        Pass,
        FailedCanFix,
        FailedCanFixAutomatically,
        FailedNeedHardwardUpgrade,
        FailedNeedFirmwareUpgrade,
        FailedNoFixNotAllowed,
        FailedNoFix
    }

    /// <summary>
    /// The values run from 20 (None) to 24 (PasswordProcessingError).
    /// </summary>
    public enum RecommendationPolicySubState
    {
        None = 20,
        Set,
        Value,
        NotSet,
        PasswordProcessingError
    }

    /// <summary>
    /// ScoreReporting1 through ScoreReporting7 take the values 4 to 10, and UniquePLs ends the list
    /// at 14.
    /// </summary>
    public enum RecommendationQueryType
    {
        None,
        Normal,
        Compact,
        CompactForUIReporting,
        ScoreReporting1,
        ScoreReporting2,
        ScoreReporting3,
        ScoreReporting4,
        ScoreReporting5,
        ScoreReporting6,
        ScoreReporting7,
        DeleteUnusedRecommendations,
        DeleteMarkedForDeletion,
        PLByServerityCounts,
        UniquePLs
    }

    /// <summary>
    /// The values run from 40 (None) to 48 (SuggestedCannotFix). They do not overlap the 20s, 50s,
    /// 80s or 100s used by the other explicitly based enums here, so a raw integer shows which of
    /// these types it came from.
    /// </summary>
    public enum RecommendationState
    {
        None = 40,
        Pending,
        Cancelled,
        Completed,
        Passed,
        Suggested,
        SuggestedAutomatically,
        SugggestedNoRemediationAllowed,
        SuggestedCannotFix
    }

    /// <summary>
    /// The values run from 50 (None) to 63 (PassedAndSuggestedAndCompleted). Filters such as
    /// AllSuggested are separate members, not bitwise combinations of the single-state members.
    /// </summary>
    public enum RecommendationStateFilter
    {
        None = 50,
        Any,
        Suggested,
        SugggestedNotAllowed,
        SuggestedCannotFix,
        Cancelled,
        AllSuggestedCanRemediate,
        AllSuggestedCannotRemediate,
        AllSuggested,
        AllSuggestedAndCompleted,
        Completed,
        Passed,
        PassedAndSuggested,
        PassedAndSuggestedAndCompleted
    }

    public enum RemediationType
    {
        None,
        Automatic,
        ReportOnly
    }

    /// <summary>
    /// None (0) and Zero (1) are distinct members, so a cycle set to Zero is not the same as an
    /// unset one.
    /// </summary>
    public enum RepeatCycle
    {
        None,
        Zero,
        Hourly,
        FourHours,
        EightHours,
        Daily,
        Weekly,
        Monthly,
        RepeatASAP
    }

    /// <summary>
    /// There is no None member, so a default value is Assessed. Recommendations is 3 here but 5 in
    /// Reports.
    /// </summary>
    public enum ReportType
    {
        Assessed,
        Unassessed,
        Remediated,
        Recommendations
    }

    public enum Reports
    {
        None,
        ExecutiveSummary,
        DevicesAssessed,
        DevicesNotAssessed,
        Remediation,
        Recommendations,
        PolicyItemsAssessed
    }

    public enum ResourceType
    {
        None,
        Policy,
        Device,
        DeviceDb,
        Display,
        Dat,
        Constraint,
        DeviceFlatten,
        DatComplex
    }

    /// <summary>
    /// The values run from 80 (None) to 83 (Success), so a default of 0 matches no member.
    /// </summary>
    public enum ServerConnectionStatus
    {
        None = 80,
        Trying,
        Failure,
        Success
    }

    public enum ServerRole
    {
        None,
        LocksmithServer,
        AssessmentServer
    }

    public enum SettingStatus
    {
        Failed,
        Success
    }

    /// <summary>
    /// High is 5 here but 14 in MaxAssessmentStatus, so the two types share severity names but not
    /// values.
    /// </summary>
    public enum SeverityType
    {
        None,
        NoMatch,
        Pass,
        Low,
        Medium,
        High
    }

    public enum State
    {
        None,
        Incomplete,
        Active,
        Deleted,
        DeletePending
    }

    /// <summary>
    /// Failed is 0, so a default-initialized Status, like a SettingStatus, reads as Failed.
    /// </summary>
    public enum Status
    {
        Failed,
        Success
    }

    /// <summary>
    /// None (0) is the default, and the four deletion kinds follow as 1 to 4.
    /// </summary>
    public enum TaskDeletionType
    {
        None,
        MarkTasksForDeletion,
        DeleteMarkedTasks,
        DeleteTaskToRecRelationships,
        DeleteTaskDevicesRemainingRelationships
    }
}
