using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Factory
{
    /// <summary>
    /// Parses xml config text. ParseXML gives the root element, GetChildNodes the root's children;
    /// Elements, Attr and IntAttr read the entries of a config.
    /// </summary>
    public class XMLFactory
    {
        public static XmlNode ParseXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        public static XmlNodeList GetChildNodes(string xml)
        {
            return ParseXML(xml).ChildNodes;
        }

        /// <summary>
        /// The element nodes of the list (comments and text left out).
        /// </summary>
        public static IEnumerable<XmlNode> Elements(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// The value of the node's attribute, or dftVal when it has none.
        /// </summary>
        public static string Attr(XmlNode node, string name, string dftVal = "")
        {
            XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
            return attr == null ? dftVal : attr.Value;
        }

        /// <summary>
        /// The node's attribute as a whole number; 0 when it has none or it is not one.
        /// </summary>
        public static int IntAttr(XmlNode node, string name)
        {
            return CommonUtils.ParseInt(Attr(node, name));
        }
    }
}
