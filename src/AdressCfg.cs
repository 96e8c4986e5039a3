/*
 * Reads server connection settings out of an XML string and keeps them in a lazily created shared
 * instance. Assigning xml parses the text and stores an address and port. GetSmartFoxHostInfo
 * returns what the last parse found, or null before any Server element has been parsed.
 */
using UnityEngine;


using Com.Zalsafen.Common.Factory;
using System.Xml;
using Com.Zalsafen.Common.Tool;

public class AdressCfg
{
    private HostInfo smartFoxServerInfo;

    static AdressCfg ins;
    public static AdressCfg Instance
    {
        get
        {
            if (ins == null)
            {
                ins = new AdressCfg();
            }
            return ins;
        }
    }

    public string
    xml
    {
        // Scans each child of each node returned by XMLFactory.GetChildNodes. Every Server element
        // creates a fresh HostInfo, so with several Server elements the last one wins, and
        // attributes other than Address and Port are ignored.
        set
        {
            XmlNodeList xnl = XMLFactory.GetChildNodes(value);

            foreach (XmlNode xn in xnl)
            {
                foreach (XmlNode child in xn.ChildNodes)
                {
                    if (child.Name == "Server")
                    {
                        smartFoxServerInfo = new HostInfo();

                        foreach (XmlAttribute attr in child.Attributes)
                        {
                            switch (attr.Name)
                            {
                                case "Address":
                                    smartFoxServerInfo.ip = attr.Value;
                                    break;
                                case "Port":
                                    smartFoxServerInfo.port = CommonUtils.ParseInt(attr.Value);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    public HostInfo GetSmartFoxHostInfo()
    {
        return smartFoxServerInfo;
    }
}
