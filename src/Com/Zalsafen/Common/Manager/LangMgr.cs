/*
 * Holds localized messages in a static dictionary keyed by id, filled by assigning an XML string
 * to the xml property. Lookups by id return the content or the LangProp. A missing or empty id
 * logs a warning and yields an empty string or null.
 */
namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.Factory;
    using Com.Zalsafen.Common.Tool;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class LangMgr
    {
        private static LangMgr _i;
        /// <summary>
        /// Static and never cleared, so each xml assignment adds to or overwrites earlier entries
        /// rather than replacing the whole set.
        /// </summary>
        private static IDictionary<string, LangProp> msgPropDict = new Dictionary<string, LangProp>();

        private LangMgr()
        {
        }

        public static string GetMsgContent(string id)
        {
            if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id))
            {
                return msgPropDict[id].m_strMsgContent;
            }
            DebugTool.LogWarning(new object[] { id, "没有找到对应内容GetMsgContent" });
            return string.Empty;
        }

        public static string GetMsgContent(string id, params object[] param)
        {
            string str = GetMsgContent(id);
            // A missing id gives an empty format string, so the result is empty whatever the
            // arguments. With content "Won {0} coins" and 5 it gives "Won 5 coins".
            return string.Format(str, param);
        }

        public static LangProp GetMsgProp(string id)
        {
            if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id))
            {
                return msgPropDict[id];
            }
            DebugTool.LogWarning(new object[] { id, "没有找到对应的内容GetMsgProp" });
            return null;
        }

        public static LangMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new LangMgr();
                }
                return _i;
            }
        }

        public static string xml
        {
            set
            {
                if (!CommonUtils.IsEmpty(value))
                {
                    foreach (XmlNode node in XMLFactory.ParseXML(value))
                    {
                        LangProp prop = new LangProp();
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            string name = attribute.Name;
                            if (name != null)
                            {
                                if (!(name == "id"))
                                {
                                    if (name == "content")
                                    {
                                        // The two characters backslash and n in the XML become a
                                        // real line break.
                                        prop.m_strMsgContent = attribute.Value.Replace(@"\n", "\n");
                                    }
                                }
                                else
                                {
                                    prop.m_strMsgID = attribute.Value;
                                }
                            }
                        }
                        // A later node with the same id replaces the earlier one. Each node needs
                        // an id attribute, since a null key makes the dictionary indexer throw.
                        msgPropDict[prop.m_strMsgID] = prop;
                    }
                }
            }
        }

    }

    public class LangProp
    {
        public string m_strMsgID;
        public string m_strMsgContent;
    }
}
