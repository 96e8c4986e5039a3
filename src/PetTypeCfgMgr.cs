using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Pet types: holds the entries of xml/cfg_pettype (id, name, the model's prefab, the fur's
/// texture).
/// </summary>
public class PetTypeCfgMgr
{
    /// <summary>
    /// The type a pet of an unknown type is given (the golden retriever).
    /// </summary>
    public const int DftTypeId = 1;

    private static XmlNodeList typeNodes;

    private static Dictionary<int, PetTypeData> mDict = new Dictionary<int, PetTypeData>();

    private static PetTypeCfgMgr _i;

    public static PetTypeCfgMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetTypeCfgMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// The text of xml/cfg_pettype; its entries are kept as parsed.
    /// </summary>
    public static string xml
    {
        set
        {
            typeNodes = XMLFactory.GetChildNodes(value);
            mDict.Clear();
            foreach (XmlNode node in typeNodes)
            {
                if (node.Attributes == null)
                {
                    continue;
                }
                PetTypeData data = new PetTypeData();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            data.mId = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "name":
                            data.mName = attr.Value;
                            break;
                        case "prefab":
                            data.mPrefabName = attr.Value;
                            break;
                        case "fur":
                            data.furName = attr.Value;
                            break;
                    }
                }
                mDict[data.mId] = data;
            }
        }
    }

    public bool HasId(int id)
    {
        return mDict.ContainsKey(id);
    }

    /// <summary>
    /// The type's entry; the default type's for an unknown id.
    /// </summary>
    public PetTypeData GetDataById(int id)
    {
        PetTypeData data;
        if (mDict.TryGetValue(id, out data))
        {
            return data;
        }
        DebugTool.LogWarning("[PetTypeCfgMgr.GetDataById] no pet type ", id);
        if (mDict.TryGetValue(DftTypeId, out data))
        {
            return data;
        }
        return new PetTypeData();
    }
}
