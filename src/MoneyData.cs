using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A player's money: gold (game money), bones (paid) and bound bones; a change of each is told to
/// the screens that show it.
/// </summary>
public class MoneyData
{
    public static event Action<int> GoldChanged;
    public static event Action<int> BoneChanged;
    public static event Action<int> BindBoneChanged;

    private int gold;
    private int bone;
    private int bindBone;

    public int Gold
    {
        get { return gold; }
        set
        {
            gold = value;
            if (GoldChanged != null)
            {
                GoldChanged(value);
            }
        }
    }

    public int Bone
    {
        get { return bone; }
        set
        {
            bone = value;
            if (BoneChanged != null)
            {
                BoneChanged(value);
            }
        }
    }

    public int BindBone
    {
        get { return bindBone; }
        set
        {
            bindBone = value;
            if (BindBoneChanged != null)
            {
                BindBoneChanged(value);
            }
        }
    }

    /// <summary>
    /// All the bones, paid and bound, that can pay for a thing.
    /// </summary>
    public int TotalBone
    {
        get { return bone + bindBone; }
    }

    /// <summary>
    /// The bones (paid and bound) are enough to pay that many.
    /// </summary>
    public bool HasEnoughBone(int need)
    {
        return TotalBone >= need;
    }

    /// <summary>
    /// The "money_data" of a reply.
    /// </summary>
    public void ParseData(Com.Zalsafen.Common.JSON.JSONObject json)
    {
        ParseData(json.GetRecd<Hashtable>("money_data"));
    }

    /// <summary>
    /// A "money_data" table: the amounts it holds replace the kept ones, the others stay.
    /// </summary>
    public void ParseData(Hashtable table)
    {
        if (table == null)
        {
            return;
        }
        if (table.ContainsKey("game_money"))
        {
            Gold = table.GetVal<int>("game_money");
        }
        if (table.ContainsKey("money"))
        {
            Bone = table.GetVal<int>("money");
        }
        if (table.ContainsKey("bind_money"))
        {
            BindBone = table.GetVal<int>("bind_money");
        }
    }
}
