/*
 * Holds one string constant for each result column that database query code reads, so every reader
 * uses one shared spelling per column. Several member names differ from their values, for example
 * DeviceId holds "DeviceID", ModelName holds "Model" and TaskStatus holds "Status", so the value,
 * not the member name, is what must match the query. Because these are const, each value is copied
 * into every compiled caller, so a changed value takes effect only once those callers are rebuilt.
 */
namespace Common
{
    /// <summary>
    /// Column names provide a centralized way to validate the name of columns in the results in DB queries.
    /// That is important for security.  Column names should be parsed and chosen from lists which are considered safe.
    /// </summary>
    public class ColumnName
    {
        public const string ActualPL = "ActualPL";
        public const string Date = "Date";
        public const string DesiredPL = "DesiredPL";
        public const string LabelName = "LabelName";
        public const string DeviceName = "DeviceName";
        /// <summary>
        /// The value ends in upper-case "ID", so a lookup written as "DeviceId" does not match it
        /// under a case-sensitive comparison.
        /// </summary>
        public const string DeviceId = "DeviceID";
        public const string DeviceStatusText = "DeviceStatusText";
        public const string ConnectivityStatus = "ConnectivityStatus";
        /// <summary>
        /// The value puts the words in a different order than the member name: the column is
        /// "NapConnectivityStatus".
        /// </summary>
        public const string ConnectivityStatusNap = "NapConnectivityStatus";
        public const string ConnectivityStatusText = "ConnectivityStatusText";
        public const string ErrorMessage = "ErrorMessage";
        public const string GroupName = "GroupName";
        public const string HostName = "HostName";
        public const string DeviceHostName = "DeviceHostName";
        public const string Icon = "Icon";
        /// <summary>
        /// This is the same "ID" string as DataConstants.DB_COLUMN_ID, so changing one of them
        /// means checking the other as well.
        /// </summary>
        public const string Id = "ID";
        public const string IpAddress = "IpAddress";
        public const string PolicyState = "PolicyState";
        public const string LastAssessedDate = "LastAssessedDate";
        /// <summary>
        /// The member is spelled as it stands, but its value is the shorter "LastPolicyName".
        /// </summary>
        public const string LastAsssessedPolicyName = "LastPolicyName";
        public const string LastChangedWhen = "LastChangedWhen";
        public const string LastRunDate = "LastRunDate";
        public const string LastUpdated = "LastUpdated";
        public const string LastUsed = "LastUsed";
        public const string MatchStatus = "MatchStatus";
        /// <summary>
        /// The value is just "Model", not "ModelName".
        /// </summary>
        public const string ModelName = "Model";
        public const string NextRunDate = "NextRunDate";
        /// <summary>
        /// The value spells the word out in full as "NumberRecommendations".
        /// </summary>
        public const string NumRecommendations = "NumberRecommendations";
        public const string PolicySetId = "PolicySetId";
        public const string PolicyId = "PolicyID";
        public const string PolicyLabelSeverity = "PolicyLabelSeverity";
        public const string PolicyName = "PolicyName";
        public const string LockedBy = "LockedBy";
        public const string DateLocked = "DateLocked";
        public const string AssessName = "AssessName";
        public const string PolicyItemName = "PolicyItemName";
        public const string PolicyLabelName = "PolicyLabelName";
        public const string ToValue = "ToValue";
        public const string FromValue = "FromValue";
        public const string ReasonId = "ReasonId";
        public const string RecAssessmentStatus = "RecAssessmentStatus";
        public const string RecAssessmentSubStatus = "RecAssessmentSubStatus";
        public const string RecState = "RecState";
        public const string RepeatCycle = "RepeatCycle";
        public const string SerialNumber = "SerialNumber";
        public const string UIDeviceStatus = "UIDeviceStatus";
        public const string UIDeviceStatusExtended = "UIDeviceStatusExtended";
        public const string UIAssessmentStatus = "UIAssessmentStatus";
        public const string TaskName = "TaskName";
        public const string TaskType = "TaskType";
        /// <summary>
        /// This is the bare column "Status", the same string as DataConstants.DB_COLUMN_STATUS, not
        /// a task-prefixed name.
        /// </summary>
        public const string TaskStatus = "Status";
        public const string TaskJob = "TaskJob";
        /// <summary>
        /// Like DeviceId, this value ends in upper-case "ID".
        /// </summary>
        public const string UniqueId = "UniqueID";
        /// <summary>
        /// The value is "IsDeviceSupported", while ModelIsSupported and the other support flags
        /// below keep their member names as values.
        /// </summary>
        public const string IsSupported = "IsDeviceSupported";
        public const string HasCredentialsSet = "HasCredentialsSet";
        public const string HasValidCredentials = "HasValidCredentials";
        /// <summary>
        /// This is the same string as DataConstants.DB_COLUMN_HAS_LICENSE_SET, even though that
        /// constant's name differs.
        /// </summary>
        public const string IsLicensed = "IsLicensed";
        public const string IsAuthorized = "IsAuthorized";
        public const string IsManaged = "IsManaged";
        public const string WasHdapDiscovered = "WasHdapDiscovered";
        public const string NetworkModel = "NetworkModel";
        public const string DeviceFWVersion = "DeviceFWVersion";
        public const string NetworkFWVersion = "NetworkFWVersion";
        public const string ModelIsSupported = "ModelIsSupported";
        public const string NetworkModelIsSupported = "NetworkModelIsSupported";
        public const string FwIsSupported = "FwIsSupported";
        public const string NetworkFwIsSupported = "NetworkFwIsSupported";
        public const string UsageReferenceName = "UsageReferenceName";

        // LU report summary
        public const string AssessSummaryName = "AssessItemName";

        /// <summary>
        /// This constant and AssessSummaryTotal belong to the report summary group above, yet their
        /// values are the bare words "SeverityType" and "Total", with no summary prefix.
        /// </summary>
        public const string AssessSummarySeverityType = "SeverityType";
        public const string AssessSummaryTotal = "Total";
    }
}
