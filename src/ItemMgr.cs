/*
 * Defines item data types. BaseItem resolves its StdItem through ItemMgr.i by string id when std
 * is first read, takes its numeric id from it, and decodes type, sub-type and sub-sub-type from
 * bit fields of that id, caching each behind a -1 sentinel. StdItem adds fields for clothes,
 * paintings, photo albums and street skins, fills name and description lazily from
 * ItemMgr.i.GetItemDes, and classifies bar items through ItemConstants.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using System;
using UnityEngine;

public class PaintFindProp
{
    public int id;
    public int level;
    public int cost;
    public int minutes;
    public int harvest;
}

public class TypeSub
{
    public int type;
    public int sub;

    public TypeSub(int type, int sub)
    {
        this.type = type;
        this.sub = sub;
    }
}

public class BaseItem
{
    public string sId;
    private StdItem _std;

    /// <summary>
    /// A null lookup result is not cached, so each read of std retries GetStdItem until it returns
    /// an item or a value is assigned.
    /// </summary>
    public StdItem std
    {
        get
        {
            if (_std == null)
            {
                _std = ItemMgr.i.GetStdItem(sId);
            }
            return _std;
        }

        set
        {
            this._std = value;
        }
    }

    private int _nId = -1;
    /// <summary>
    /// Unless nId is assigned, it needs std to resolve. If GetStdItem gives null, reading nId
    /// throws NullReferenceException.
    /// </summary>
    public int nId
    {
        get
        {
            if (_nId == -1)
            {
                _nId = std.nId;
            }
            return _nId;
        }

        set
        {
            this._nId = value;
        }
    }

    private int type = -1;
    public int Type
    {
        get
        {
            if (type == -1)
            {
                // Bits 28 to 30 give 0 to 7, e.g. nId 0x10500300 yields 1. The mask excludes the
                // sign bit, so the result is never -1 and is computed once, and it is not
                // recomputed if nId later changes.
                type = (nId & 0x70000000) >> 28;
            }
            return type;
        }
    }
    private int sub = -1;
    public int Sub
    {
        get
        {
            if (sub == -1)
            {
                // Bits 20 to 27 give 0 to 255; for 0x10500300 this is 5.
                sub = (nId & 0xFF00000) >> 20;
            }
            return sub;
        }
    }

    private int subSub = -1;
    public int Subsub
    {
        get
        {
            if (subSub == -1)
            {
                // Bits 8 to 15 give 0 to 255; for 0x10500300 this is 3. Bits 16 to 19 are not read
                // by any of these properties.
                subSub = (nId & 0xFF00) >> 8;
            }
            return subSub;
        }
    }
}

public class StdItem : BaseItem
{
    public string[] platArr;
    private string _name = string.Empty;
    private string _des = string.Empty;
    public int maxAddNum;
    public int buyAddNum;
    public bool isTradeable;
    public int level;
    public int vip;
    public int extremeVIP;
    public int expire;
    public string iconId;
    public string fbxId;
    public float fbxScale = 1f;
    public string pngId;

    public List<TypeSub> bagTypeSub;
    public TypeSub shopTypeSub;
    public string productId;
    public string emboitement;

    public AttributeType attributeType;
    public int addAttributeValue;

    public int powerAddVal;

    // 服饰专用字段
    public ClothesLevel mClothRank;
    public ClothesSeason mClothSeason;
    public ClothesStyle mClothStyle;
    public int mQuality;
    public int mPrimaryRarity;
    public string[] mHidenBodyPart;

    // 油画属性
    public bool paintCanFind;
    public PaintFindProp[] paintFindLevel;
    public bool paintIsRotatable;
    public int paintOccurScene;
    public PaintItemShakeType shakeType;
    private int _paintMaxTtlMoney = -1;
    public int PaintMaxTtlMoney
    {
        get
        {
            return _paintMaxTtlMoney;
        }
        set
        {
            _paintMaxTtlMoney = value;
        }
    }
    public float paintHeight;
    public Vector3 paintDefaultPosition;
    public Vector3 paintDefaultRotation;

    /// <summary>
    /// Photo Album
    /// </summary>
    public int photoAlbumWidth;
    public int photoAlbumHeight;
    public int minZPosition;
    public int maxZPosition;
    public float scaleAlbumFbx = 1;
    public float scaleAlbumIcon = 1;
    public bool hasAddedEffect;
    public bool hasAddedTexture;

    //是否属于酒吧物料
    private int _isBar = -1;

    public int dogType;
    public string dogSkin;
    /// <summary>
    /// 是否酒吧
    /// </summary>
    public bool isBar
    {
        get
        {
            // _isBar uses -1 for not yet computed, 0 for false and 1 for true, so the
            // classification runs once per object.
            if (_isBar == -1)
            {
                _isBar = 0;
                ItemTypes type = ItemConstants.GetItemTypeById(nId);
                if (type == ItemTypes.CLOTH || type == ItemTypes.ITEM)
                {
                    // expire is read through the std property. That property resolves by sId from
                    // ItemMgr unless std was assigned, rather than reading this object's own
                    // field.
                    if (std.expire > 0)
                    {
                        _isBar = 1;
                    }
                }
                else if (type == ItemTypes.FIXTURES)
                {
                    int subType = ItemConstants.GetItemSubById(nId);
                    // Among fixtures only desks, chairs, bars, bar stools, stages and stage seats
                    // count. Other fixture sub-types and all other item types stay 0.
                    if (subType == (int)FixturesType.DESK || subType == (int)FixturesType.CHAIR 
                        || subType == (int)FixturesType.BAR || subType == (int)FixturesType.BARSTOOL 
                        || subType == (int)FixturesType.STAGE || subType == (int)FixturesType.STAGESEAT)
                    {
                        _isBar = 1;
                    }
                }
            }
            return _isBar==1;
        }
    }

    /// <summary>
    /// 小行星皮肤
    /// </summary>
    public string[] dftStreetItemIds = new string[0];

    /// <summary>
    /// 街道默认开门
    /// </summary>
    public string dftStreetDoorId
    {
        get
        {
            // The first element of dftStreetItemIds is the door and the second the window, and a
            // shorter array yields string.Empty. The field starts as an empty array; assigning
            // null would make Length throw.
            if (dftStreetItemIds.Length >= 1)
            {
                return dftStreetItemIds[0];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 街道默认窗户
    /// </summary>
    public string dftStreetWindownId
    {
        get
        {
            if (dftStreetItemIds.Length >= 2)
            {
                return dftStreetItemIds[1];
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// 骨骼Sprite
    /// </summary>
    public string bone_key;
    /// <summary>
    /// 祝福物品增益比率
    /// </summary>
    public float blessingAddedPer;

    /// <summary>
    /// 所需的前置条件
    /// </summary>
    public string[] requiredItem;
    /// <summary>
    /// 物品名
    /// </summary>
    public string name
    {
        get
        {
            // name and des are filled from one description lookup, so reading either one primes
            // the other. When no description exists, or its name is empty, the lookup repeats on
            // every read.
            if (CommonUtils.IsEmpty(this._name))
            {
                ItemDescription desc = ItemMgr.i.GetItemDes(this.sId);
                if (desc != null)
                {
                    this._name = desc.name;
                    this._des = desc.des;
                }
            }
            return this._name;
        }
        set
        {
            this._name = value;
        }
    }

    /// <summary>
    /// description
    /// </summary>
    public string des
    {
        get
        {
            if (CommonUtils.IsEmpty(this._des))
            {
                ItemDescription desc = ItemMgr.i.GetItemDes(this.sId);
                if (desc != null)
                {
                    this._name = desc.name;
                    this._des = desc.des;
                }
            }
            return this._des;
        }
        set
        {
            this._des = value;
        }
    }

    public bool IsTargetPlat(string plat)
    {
        // A null or empty platArr allows every platform. Otherwise plat must equal an entry
        // exactly: with entries a and b, b returns true and c returns false.
        if (platArr == null || platArr.Length <= 0)
        {
            return true;
        }
        else
        {
            for (int s = 0; s < platArr.Length; s++)
            {
                if (plat == platArr[s])
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsEmboitement
    {
        get
        {
            return (emboitement != null && emboitement.Length > 0);
        }
    }

    /// <summary>
    /// 尺寸高宽比
    /// </summary>
    public float FbxScaleValue
    {
        get
        {
            // Float division: width 300 and height 200 give 1.5. A height of 0 gives Infinity, or
            // NaN when both are 0, without an exception.
            return (float)photoAlbumWidth / photoAlbumHeight;
        }
    }
}

public class ItemDescription
{
    public string sId;
    public string name;
    public string des;
}
