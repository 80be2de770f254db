using System;

namespace EapXmlRepository
{
    /// <summary>
    /// Builds XPath expressions whose steps are all qualified with one namespace prefix.
    /// </summary>
    public class XPathBuilder
    {
        private readonly String prefix;

        public XPathBuilder(String prefix)
        {
            this.prefix = prefix;
        }

        /// <summary>
        /// A relative path: "prefix:a/prefix:b".
        /// </summary>
        public String QualifiedXPath(String[] names)
        {
            return QualifiedXPath(false, names);
        }

        /// <summary>
        /// "/prefix:a/prefix:b" when rooted, else the relative path.
        /// </summary>
        public String QualifiedXPath(Boolean rooted, String[] names)
        {
            return (rooted ? "/" : String.Empty) + QualifiedSteps(names);
        }

        /// <summary>
        /// "//prefix:a/prefix:b" from the root of the document, else ".//prefix:a/prefix:b" from
        /// the context node.
        /// </summary>
        public String QualifiedXPathRecursiveDescendant(Boolean fromRoot, String[] names)
        {
            return (fromRoot ? "//" : ".//") + QualifiedSteps(names);
        }

        private String QualifiedSteps(String[] names)
        {
            return String.Join("/", Array.ConvertAll(names, name => prefix + ":" + name));
        }
    }
}
