/*
 * Maps numeric face ids to FaceData entries built from XML, in a lazily created shared instance
 * with a private constructor. Assigning xml adds entries, and GetPrototype looks them up.
 */
using Com.Zalsafen.Common.Factory;
using System.Collections.Generic;

using System.Xml;

public class FacePrototypeTable
{
    private FacePrototypeTable()
    {
    }

    private Dictionary<int, FaceData> faceDict = new Dictionary<int, FaceData>();
    private static FacePrototypeTable ins;

    public static FacePrototypeTable i
    {
        get
        {
            if (ins == null)
            {
                ins = new FacePrototypeTable();
            }

            return ins;
        }
    }

    public string xml
    {
        // Entries are added without clearing first, so assigning xml again merges into the table,
        // and an id seen twice keeps the later node.
        set
        {
            XmlNodeList xnl = XMLFactory.GetChildNodes(value);

            foreach (XmlNode xn in xnl)
            {
                FaceData item = new FaceData();
                foreach (XmlAttribute attr in xn.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            // A value that is not an integer makes TryParse set id to 0, so all
                            // such nodes share key 0.
                            int.TryParse(attr.Value, out item.id);
                            break;
                        case "name":
                            item.name = attr.Value;
                            break;
                        case "iconName":
                            item.iconName = attr.Value;
                            break;
                    }
                }
                faceDict[item.id] = item;
            }
        }
    }

    public FaceData GetPrototype(int id)
    {
        if (faceDict == null)
        {
            return null;
        }
        if (!faceDict.ContainsKey(id))
        {
            return null;
        }
        return faceDict[id];
    }
}
