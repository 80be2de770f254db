using EapXmlRepository;
using PolicyManager;
using System.Xml;
using System.Xml.Schema;


namespace Common
{
	/// <summary>
	/// Class defining the Common xml namespace used in xml to label elements or
	/// attributes.
	/// </summary>
	public sealed class LocksmithXml
	{
        #region Constants

        /// <summary>
        /// These names are used as XML element and attribute names, so changing a value changes the
        /// documents that are written and read.
        /// </summary>
        public const string XsiPrefix = @"xsi";
        public const string schemaLocationAttribute = @"schemaLocation";
        public const string NameElement = @"Name";
        public const string NameAttribute = @"Name";
        public const string IdElement = @"Id";
        public const string IdAttribute = @"Id";
        public const string LabelValueElement = @"LabelValue";
        public const string ValueElement = @"Value";
        public const string ItemNameElement = @"ItemName";
        public const string PolicyLabelNameElement = @"PolicyLabelName";
        public const string PolicyLabelIdElement = @"PolicyLabelId";
        public const string PolicyLabelGroupNameElement = @"PolicyLabelGroupName";
        /// <summary>
        /// The text is "PolicyLabelGroupId", with a capital L, even though the constant name uses a
        /// lower-case l.
        /// </summary>
        public const string PolicylabelGroupIdElement = @"PolicyLabelGroupId";
        public const string FeatureGroupUsageNameElement = @"FeatureGroupUsageName";
        public const string DeviceLabelNameElement = @"DeviceLabelName";
        public const string EventTypeElement = @"EventType";
        public const string TriggerEventTypeElement = @"TriggerEventType";

        #endregion


        #region Private Variables/Objects

        /// <summary>
        /// Both fields are filled once, by the static constructor, and every caller shares them
        /// afterwards.
        /// </summary>
        private static XmlNamespaceManager commonNsMgr;
        private static XmlQualifiedName commonDefaultName;

        #endregion


        #region Constructors

        /// <summary>
        /// Static constructor.
        /// </summary>
        static LocksmithXml()
        {
            // This runs before first use of any static member. An exception here surfaces as a
            // TypeInitializationException, and the type cannot be used for the rest of the
            // AppDomain.
            InitCommonSchemaSettings();
        }

        /// <summary>
        /// Private constructor to prevent instantiation.
        /// </summary>
        private LocksmithXml()
        {
        }

        #endregion


        #region Public Methods/Properties

        /// <summary>
        /// Returns a common schema namespace manager.
        /// </summary>
        public static XmlNamespaceManager CommonNsMgr
        {
            get
            {
                // The same manager instance is handed to every caller, so prefixes added by one
                // caller are visible to all the others.
                return commonNsMgr;
            }
        }

        /// <summary>
        /// Returns the prefix associated with the common schema namespace.
        /// </summary>
        public static string CommonPrefix
        {
            get
            {
                // The qualified name is used as a pair here: its Name holds the prefix and its
                // Namespace holds the URI.
                return commonDefaultName.Name;
            }
        }

        /// <summary>
        /// Returns the uri associated with the common schema namespace. 
        /// </summary>
        public static string CommonUri
        {
            get
            {
                return commonDefaultName.Namespace;
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Initializes easy to use constructs for
        /// storing common schema settings.
        /// </summary>
        static private void InitCommonSchemaSettings()
        {
            // Both fields are passed by ref, so their values come from whatever
            // GetTargetNamespaceForSchema assigns for the common schema.
            EapXml.GetTargetNamespaceForSchema(PolicyMgr.GetCommonSchema(),
                ref commonDefaultName, ref commonNsMgr);
        }

        #endregion
	}
}
