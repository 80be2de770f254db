using System.Xml;
using System.Xml.Schema;

namespace EapXmlRepository
{
    /// <summary>
    /// A node of an EapXmlDocument paired with the schema element declaration that it stands for,
    /// so that the document can learn from the schema what may go under the node.
    /// </summary>
    public class ParticleTreeNode
    {
        public ParticleTreeNode(XmlNode documentNode, XmlSchemaElement schemaElement)
        {
            DocumentNode = documentNode;
            SchemaElement = schemaElement;
        }

        /// <summary>
        /// The element in the document.
        /// </summary>
        public XmlNode DocumentNode { get; private set; }

        /// <summary>
        /// The compiled schema declaration of the element.
        /// </summary>
        internal XmlSchemaElement SchemaElement { get; private set; }
    }
}
