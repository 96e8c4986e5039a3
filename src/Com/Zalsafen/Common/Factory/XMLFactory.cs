using System.Xml;

namespace Com.Zalsafen.Common.Factory
{
    /// <summary>
    /// Parses xml config text. ParseXML gives the root element, GetChildNodes the root's children.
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
    }
}
