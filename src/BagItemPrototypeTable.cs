/*
 * Holds a lazily created shared table of bag item prototypes keyed by string id. First access
 * through i creates the instance and calls Awake, which makes the empty dictionary and asks
 * UnityTools.GetRes to load the table resource with OnXmlLoaded as callback; OnXmlLoaded keeps the
 * text and parameter, then calls ParseXml.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

public class BagItemPrototypeTable
{
    private Dictionary<string, BagItem> bagItemPrototypeTable;

    static BagItemPrototypeTable ins;
    private string xml;
    private object param;

    public BagItemPrototypeTable()
    {
    }

    public static BagItemPrototypeTable i
    {
        get
        {
            if (ins == null)
            {
                ins = new BagItemPrototypeTable();
                ins.Awake();
            }

            return ins;
        }
    }

    public string Xml
    {
        get;
        set;
    }

    private void Awake()
    {
        bagItemPrototypeTable = new Dictionary<string, BagItem>();
        UnityTools.GetRes<string>("xml/bagItemPrototypeTable", "bagItemPrototypeTable", OnXmlLoaded, "bagItemPrototypeTable");
    }

    private void OnXmlLoaded(string path, string name, object obj, object param)
    {
        xml = obj as string;
        this.param = param;
        this.ParseXml();
    }

    private void ParseXml()
    {
    }

    /// <summary>
    /// Reads the shared instance rather than this object. Returns null when that instance or its
    /// dictionary is missing or sid is absent, and a null sid makes ContainsKey throw
    /// ArgumentNullException.
    /// </summary>
    public BagItem GetBagItemPrototype(string sid)
    {
        if (ins == null)
        {
            return null;
        }
        if (ins.bagItemPrototypeTable == null)
        {
            return null;
        }
        if (!ins.bagItemPrototypeTable.ContainsKey(sid))
        {
            return null;
        }
        return ins.bagItemPrototypeTable[sid];
    }
}
