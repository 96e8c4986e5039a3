/*
 * Holds pet part configuration parsed from XML and keyed by pet id. Assigning the static xml
 * property parses the data once: each child node becomes a PetPartData whose attributes set part
 * model letters. Later assignments are ignored until GC clears the dictionary and the loaded flag.
 * Because the dictionary and flag are static, every instance reads the same data. Lookups for
 * unknown ids fall back to the default type's entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 狗身上的各个部位的配置管理器
/// </summary>
public class PetPartCfgMgr
{
    #region 单例

    public PetPartCfgMgr()
    {
    }

    private static PetPartCfgMgr _i;

    /// <summary>
    /// Created lazily on first access. The instance has no data of its own; it reads the static
    /// dictionary.
    /// </summary>
    public static PetPartCfgMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetPartCfgMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// 销毁游戏所有遗留资源文件
    /// </summary>
    public static void GC()
    {
        // Clearing happens only if the instance has been created through i. Otherwise the static
        // data and flag are left as they are.
        if (_i == null)
        {
            return;
        }
        mIsLoad = false;
        mDict.Clear();
        _i = null;
        Com.Zalsafen.Common.Tool.DebugTool.Log("______销毁PetPartCfgMgr完成");
    }

    #endregion

    #region 字段

    private static string XML_PATH = "xml/cfg_petpart";
    private static bool mIsLoad = false;
    private static Dictionary<int, PetPartData> mDict = new Dictionary<int, PetPartData>();

    #endregion //字段

    #region

    public static string xml
    {
        set
        {
            // Empty input, or any assignment after a successful load, is ignored.
            if (mIsLoad || CommonUtils.IsEmpty(value))
            {
                return;
            }
            XmlNode xn = XMLFactory.ParseXML(value);
            XmlNodeList xnList = xn.ChildNodes;

            foreach (XmlNode child in xnList)
            {
                PetPartData petPartData = new PetPartData();
                foreach (XmlAttribute item in child.Attributes)
                {
                    string tempVal = item.Value;
                    switch (item.Name)
                    {
                        case "petid":
                            // int.Parse throws on a non-numeric id, which ends parsing before the
                            // loaded flag is set.
                            petPartData.m_nID = int.Parse(tempVal);
                            break;
                        case "name":
                            petPartData.m_strName = tempVal;
                            break;
                        case "eye_ball_lid":
                            petPartData.m_eye_ball_lid = GetPetModelType(tempVal);
                            break;
                        case "ear":
                            petPartData.m_ear = GetPetModelType(tempVal);
                            break;
                        case "head":
                            petPartData.m_head = GetPetModelType(tempVal);
                            break;
                        case "tongue":
                            petPartData.m_tongue = GetPetModelType(tempVal);
                            break;
                        case "chest_bottom":
                            petPartData.m_chest_bottom = GetPetModelType(tempVal);
                            break;
                        case "arm_leg_foot":
                            petPartData.m_arm_leg_foot = GetPetModelType(tempVal);
                            break;
                        case "tail":
                            petPartData.m_tail = GetPetModelType(tempVal);
                            break;
                        case "fur":
                            // A fur value of 0 gives Z and any other integer gives A. A
                            // non-numeric value throws.
                            petPartData.m_fur = int.Parse(tempVal) == 0 ? PetModelType.Z : PetModelType.A;
                            break;
                        case "eyeball":
                            petPartData.eyeball = tempVal;
                            break;
                    }
                }
                // When two nodes share a petid, the later node replaces the earlier one.
                mDict[petPartData.m_nID] = petPartData;
            }

            Com.Zalsafen.Common.Tool.DebugTool.Log("______加载PetPartCfgMgr完成 ", mDict.Count);
            mIsLoad = true;
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. Any other text, including lowercase letters, gives
    /// None.
    /// </summary>
    private static PetModelType GetPetModelType(string str)
    {
        switch (str)
        {
            case "A":
                return PetModelType.A;
            case "B":
                return PetModelType.B;
            case "C":
                return PetModelType.C;
            case "D":
                return PetModelType.D;
            case "E":
                return PetModelType.E;
            case "F":
                return PetModelType.F;
            case "G":
                return PetModelType.G;
            case "H":
                return PetModelType.H;
            case "Z":
                return PetModelType.Z;
            default:
                return PetModelType.None;
        }
    }

    /// <summary>
    /// Z and A both map to "A". None and any unlisted value give an empty string.
    /// </summary>
    public static string GetPetModelTypeStr(PetModelType type)
    {
        switch (type)
        {
            case PetModelType.Z:
            case PetModelType.A:
                return PET_MODEL_DEF.A;
            case PetModelType.B:
                return PET_MODEL_DEF.B;
            case PetModelType.C:
                return PET_MODEL_DEF.C;
            case PetModelType.D:
                return PET_MODEL_DEF.D;
            case PetModelType.E:
                return PET_MODEL_DEF.E;
            case PetModelType.F:
                return PET_MODEL_DEF.F;
            case PetModelType.G:
                return PET_MODEL_DEF.G;
            case PetModelType.H:
                return PET_MODEL_DEF.H;
            default:
                return string.Empty;
        }
    }

    #endregion //属性

    #region

    public bool HasId(int id)
    {
        return mDict.ContainsKey(id);
    }

    /// <summary>
    /// An unknown id logs a warning and returns the default type's entry. If that entry is also
    /// missing, the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    public PetPartData GetDataById(int id)
    {
        if (mDict.ContainsKey(id))
        {
            return mDict[id];
        }
        else
        {
            Com.Zalsafen.Common.Tool.DebugTool.LogWarning("没有该宠物各部位的配置数据 ", id);
            id = PetTypeCfgMgr.DftTypeId; // 默认的金毛id
            return mDict[id];
        }
    }

    #endregion //方法
}
