using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace EapXmlRepository
{
    /// <summary>
    /// An XmlDocument tied to a set of XSD schemas: it loads only valid documents, and adds
    /// attributes and elements where the schemas declare them.
    /// </summary>
    public class EapXmlDocument : XmlDocument
    {
        #region Private Variables/Objects

        private XmlSchemaSet schemaSet;

        #endregion

        #region Public Properties

        /// <summary>
        /// The root element paired with its schema declaration.
        /// </summary>
        public ParticleTreeNode RootContext { get; private set; }

        /// <summary>
        /// Holds the prefix and target namespace of each loaded schema.
        /// </summary>
        public XmlNamespaceManager NsMgr { get; private set; }

        /// <summary>
        /// The prefix of the first loaded schema.
        /// </summary>
        public String DefaultPrefix { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the xml text and validates it against the schemas. Any validation error or
        /// warning, such as an element that no schema declares, throws.
        /// </summary>
        public void LoadAndValidateStrings(String xml, String[] schemas)
        {
            LoadSchemas(schemas);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            settings.Schemas = schemaSet;
            settings.ValidationEventHandler += (sender, e) => { throw e.Exception; };
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                Load(reader);
            }

            RootContext = new ParticleTreeNode(DocumentElement, GlobalDeclaration(DocumentElement));
        }

        /// <summary>
        /// Starts a new document whose only node is an empty root element in the first schema's
        /// target namespace, with that schema's prefix.
        /// </summary>
        public void LoadEmptyDocument(String rootElementName, String[] schemas)
        {
            LoadSchemas(schemas);

            RemoveAll();
            XmlElement root = CreateElement(DefaultPrefix, rootElementName, NsMgr.LookupNamespace(DefaultPrefix));
            AppendChild(root);
            RootContext = new ParticleTreeNode(root, GlobalDeclaration(root));
        }

        /// <summary>
        /// Sets the attribute name on context's element where the schema declares it there;
        /// otherwise adds the child element name with value as its text.
        /// </summary>
        public void InsertNodeValue(XmlQualifiedName name, ParticleTreeNode context, String value)
        {
            XmlSchemaComplexType type = context.SchemaElement.ElementSchemaType as XmlSchemaComplexType;
            if (type != null && type.AttributeUses.Contains(name))
            {
                XmlAttribute attribute = CreateAttribute(NsMgr.LookupPrefix(name.Namespace), name.Name, name.Namespace);
                attribute.Value = value;
                context.DocumentNode.Attributes.SetNamedItem(attribute);
            }
            else
            {
                ParticleTreeNode node;
                InsertNode(name, context, out node);
                node.DocumentNode.InnerText = value;
            }
        }

        /// <summary>
        /// Appends an empty child element name under context's element. A name that the schema
        /// does not allow there throws.
        /// </summary>
        public void InsertNode(XmlQualifiedName name, ParticleTreeNode context, out ParticleTreeNode node)
        {
            XmlSchemaComplexType type = context.SchemaElement.ElementSchemaType as XmlSchemaComplexType;
            XmlSchemaElement declaration = (type == null) ? null : FindChildDeclaration(type.ContentTypeParticle, name);
            if (declaration == null)
            {
                throw new XmlSchemaException(String.Format("Element {0} is not allowed under {1}", name, context.SchemaElement.QualifiedName));
            }

            XmlElement element = CreateElement(NsMgr.LookupPrefix(name.Namespace), name.Name, name.Namespace);
            context.DocumentNode.AppendChild(element);
            node = new ParticleTreeNode(element, declaration);
        }

        /// <summary>
        /// Adds another empty element like node to node's parent, after the last sibling of the
        /// same name, and sets newNode to it.
        /// </summary>
        public void AddRepeatedElement(ParticleTreeNode node, ref ParticleTreeNode newNode)
        {
            XmlNode original = node.DocumentNode;
            XmlNode last = original;
            foreach (XmlNode sibling in original.ParentNode.ChildNodes)
            {
                if (sibling.LocalName == original.LocalName && sibling.NamespaceURI == original.NamespaceURI)
                {
                    last = sibling;
                }
            }

            XmlElement element = CreateElement(original.Prefix, original.LocalName, original.NamespaceURI);
            original.ParentNode.InsertAfter(element, last);
            newNode = new ParticleTreeNode(element, node.SchemaElement);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Compiles the schema texts into one set and records each schema's prefix.
        /// </summary>
        private void LoadSchemas(String[] schemas)
        {
            schemaSet = new XmlSchemaSet(NameTable);
            NsMgr = new XmlNamespaceManager(NameTable);
            DefaultPrefix = null;

            foreach (String schemaText in schemas)
            {
                XmlQualifiedName name;
                schemaSet.Add(EapXml.ReadSchema(schemaText, out name));
                NsMgr.AddNamespace(name.Name, name.Namespace);
                if (DefaultPrefix == null)
                {
                    DefaultPrefix = name.Name;
                }
            }

            schemaSet.Compile();
        }

        private XmlSchemaElement GlobalDeclaration(XmlNode element)
        {
            return (XmlSchemaElement)schemaSet.GlobalElements[new XmlQualifiedName(element.LocalName, element.NamespaceURI)];
        }

        /// <summary>
        /// Looks through a content model for the declaration of the child element name.
        /// </summary>
        private static XmlSchemaElement FindChildDeclaration(XmlSchemaParticle particle, XmlQualifiedName name)
        {
            XmlSchemaElement element = particle as XmlSchemaElement;
            if (element != null)
            {
                return (element.QualifiedName == name) ? element : null;
            }

            XmlSchemaGroupBase group = particle as XmlSchemaGroupBase;
            if (group != null)
            {
                foreach (XmlSchemaParticle item in group.Items)
                {
                    XmlSchemaElement found = FindChildDeclaration(item, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
