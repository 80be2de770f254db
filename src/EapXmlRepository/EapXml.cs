using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace EapXmlRepository
{
    /// <summary>
    /// Helpers over schema texts and EapXmlDocuments.
    /// </summary>
    public static class EapXml
    {
        #region Public Methods

        /// <summary>
        /// Validates xml against the schemas, as LoadAndValidateStrings does, and appends the
        /// children of its root element under the root element of document.
        /// </summary>
        public static EapXmlDocument MergeEapXmlDocument(EapXmlDocument document, String xml, String[] schemas)
        {
            EapXmlDocument source = new EapXmlDocument();
            source.LoadAndValidateStrings(xml, schemas);

            foreach (XmlNode child in source.DocumentElement.ChildNodes)
            {
                document.DocumentElement.AppendChild(document.ImportNode(child, true));
            }

            return document;
        }

        /// <summary>
        /// Gives the schema's target namespace as name.Namespace and the prefix that the schema
        /// binds to it as name.Name, and a new namespace manager that holds that prefix.
        /// </summary>
        public static void GetTargetNamespaceForSchema(String schema, ref XmlQualifiedName name, ref XmlNamespaceManager nsMgr)
        {
            ReadSchema(schema, out name);
            nsMgr = new XmlNamespaceManager(new NameTable());
            nsMgr.AddNamespace(name.Name, name.Namespace);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Reads a schema text; name is (prefix, target namespace) as GetTargetNamespaceForSchema
        /// gives it. A schema that is not well formed throws.
        /// </summary>
        internal static XmlSchema ReadSchema(String schemaText, out XmlQualifiedName name)
        {
            XmlSchema schema;
            using (StringReader reader = new StringReader(schemaText))
            {
                schema = XmlSchema.Read(reader, null);
            }

            String prefix = String.Empty;
            foreach (XmlQualifiedName declared in schema.Namespaces.ToArray())
            {
                if (declared.Namespace == schema.TargetNamespace && declared.Name.Length > 0)
                {
                    prefix = declared.Name;
                }
            }

            name = new XmlQualifiedName(prefix, schema.TargetNamespace);
            return schema;
        }

        #endregion
    }
}
