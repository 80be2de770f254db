/*
 * Holds shared separator characters and fixed text values for splitting, joining, naming and
 * marking data across the program.
 */
namespace Common
{
    // This is for Shared constants
    public sealed class SharedConstants
    {

        /// <summary>
        /// These single-character arrays take the form String.Split accepts as its separator set.
        /// SlashChar holds a backslash, while the Slash string below holds a forward slash.
        /// </summary>
        public static char[] SlashChar = new char[] { '\\' };
        public static char[] PeriodChar = new char[] { '.' };
        public static char[] CommaChar = new char[] { ',' };
        public static char[] EqualChar = new char[] { '=' };
        public static char[] SpaceChar = new char[] { ' ' };

        public const string Slash = @"/";
        public const string Space = @" ";
        public const string Colon = @":";
        public const string Period = @".";
        public const string Comma = @",";
        public const string Dash = @"-";

        public const string DisplayText = @"DisplayText";
        public const string DisplayNickname = @"Nickname";
        public const string HelpText = @"HelpText";
        public const string ToolTipText = @"ToolTipText";
        public const string ReportText = @"ReportText";
        public const string Severity = @"Severity";
        public const string PolicyType = @"PolicyType";
        public const string AclPolicyLabelName = @"PLAcl";
        public const string AclEntryIpAddressRoot = @"IpAddress";
        public const string AclEntryMaskRoot = @"Mask";
        public const string AclMaskDefaultEntry = @"255.255.255.255";
        public const string NotSetString = @"NOT_SET";
        public const string SetMatchString = @"SET_Match";
        public const string PasswordAlreadySetOnDevice = @"PASSWORD_SET";
        public const string SetUnknownMatchString = @"SET_UnknownMatch";
        public const string SetNoMatchString = @"SET_NoMatch";
        public const string LicenseFeatureIPSCDEVICES = @"IPSC_DEVICES";
        public const string LicenseVersionIPSCDEVICES = @"2.0";
        public const string LicenseFeatureIPSCDEMO = @"IPSC_DEMO";
        public const string LicenseVersionIPSCDEMO = @"2.0";
        public const string LicenseFeatureIPSCCMPS = @"IPSC_CMPS";
        public const string LicenseVersionIPSCCMPS = @"2.0";
        public const string LicenseFeatureIPSCLIMITEDPOLICY = @"IPSC_LIMITED_POLICY ";
        public const string LicenseVersionIPSCLIMITEDPOLICY = @"3.0";
        public const int NoOfDeviceToDiscoverInSlice = 10;

    }
}
