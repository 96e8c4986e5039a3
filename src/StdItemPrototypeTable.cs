/*
 * Loads standard item entries keyed by string id into a lazily created shared instance. ParseXml
 * hands a resource path to LoadXml, which replaces the dictionary with an empty one and asks
 * UnityTools.GetRes for the text with OnXmlLoaded as callback. The callback builds one StdItem per
 * node from selected attributes.
 */
using System.Collections.Generic;

using System.Xml;

using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;


public class StdItemPrototypeTable
{
	private Dictionary<string, StdItem> stdItemPrototypeTable;
	
	static StdItemPrototypeTable ins;
	
	public StdItemPrototypeTable()
	{
	}
	
	public static StdItemPrototypeTable i
	{
		get
		{
			if (ins == null)
			{
				ins = new StdItemPrototypeTable();
			}
			
			return ins;
		}
	}
	
	public void
	ParseXml(string path)
	{
		LoadXml(path);
	}
	
	private void
	LoadXml(string path)
	{
		stdItemPrototypeTable = new Dictionary<string, StdItem>();
		UnityTools.GetRes<string>(path, "cfg_std_item", OnXmlLoaded, "cfg_std_item");
	}
	
	
	private void
	OnDestroy()
	{
		
	}
	
	void
	OnXmlLoaded(string path, string name, object obj, object param)
	{
		string xml = obj as string;

		XmlNodeList xnl = XMLFactory.GetChildNodes(xml);

		foreach (XmlNode xn in xnl)
		{
            StdItem item = new StdItem();
            foreach (XmlAttribute attr in xn.Attributes)
            {
                switch (attr.Name)
                {
                    case "item_id":
                        item.sId = attr.Value;
                        break;
                    case "name":
                        // Assigning through the setters stores name and des directly, so those
                        // getters look them up from ItemMgr only if the value is empty.
                        item.name = attr.Value;
                        break;
                    case "des":
                        item.des = attr.Value;
                        break;
                    case "fbxId":
                        item.fbxId = attr.Value;
                        break;
                    case "iconId":
                        item.iconId = attr.Value;
                        break;
                    case "pngId":
                        item.pngId = attr.Value;
                        break;
                }
            }
			
            // Add throws ArgumentException for a repeated item_id and ArgumentNullException for a
            // node without item_id.
            stdItemPrototypeTable.Add(item.sId, item);
		}
	}
}
