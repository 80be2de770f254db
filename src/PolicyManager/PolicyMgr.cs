using System;
using System.IO;
using System.Reflection;

namespace PolicyManager
{
    /// <summary>
    /// Hands out the common XSD schema and the choice definition documents, which ship embedded in
    /// this assembly.
    /// </summary>
    public static class PolicyMgr
    {
        #region Constants

        private const String CommonSchemaResource = "CommonSchema.xsd";

        /// <summary>
        /// Read once: every label written as XML asks for the schema.
        /// </summary>
        private static readonly String CommonSchema = ReadResource(CommonSchemaResource);

        /// <summary>
        /// The choice documents, in the order that they are loaded and merged.
        /// </summary>
        private static readonly String[] ChoiceValuesResources = { "SnmpV3AuthenticationProtocolChoices.xml", "SnmpV3PrivacyProtocolChoices.xml" };

        #endregion

        #region Public Methods/Properties

        /// <summary>
        /// Returns the text of the common schema.
        /// </summary>
        public static String GetCommonSchema()
        {
            return CommonSchema;
        }

        /// <summary>
        /// The choice definition documents, each as XML text.
        /// </summary>
        public static String[] ChoiceValuesSet
        {
            get
            {
                return Array.ConvertAll(ChoiceValuesResources, ReadResource);
            }
        }

        #endregion

        #region Private Methods

        private static String ReadResource(String name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        #endregion
    }
}
