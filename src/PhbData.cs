/*
 * Holds one ranking row whose type, from 1 to 5, picks the single statistic that is read, stored
 * and shown: level, coin, poup, care or beautyCup. Parese fills the row from a server Hashtable,
 * ToTable writes the same keys back, and GetValues gives four display strings. Neither Parese nor
 * ToTable touches rank.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using System;
using System.Collections;

public class PhbData : YxWrapItemData
{
    public int rank;
    public int userId;
    public int platId;
    public string nickName;
    public int level;
    public int poup;
    public int care;
    public int coin;
    /// <summary>
    /// 当前排行榜类型
    /// </summary>
    public int type;
    /// <summary>
    /// 变美美丽杯
    /// </summary>
    public int beautyCup;
   
    public PhbData()
    { 
    }

    /// <summary>
    /// 解析服务器数据
    /// </summary>
    /// <param name="tab"></param>
    public void Parese(Hashtable tab,int type)
    {
        if (tab == null)
            return;
        this.type = type;
        this.userId = CommonUtils.GetVal<int>(tab, "user_id");
        this.platId = CommonUtils.GetVal<int>(tab, "plate");
        this.nickName = CommonUtils.GetVal<String>(tab, "nick_name");
        this.nickName = CommonUtils.Base64Decode(this.nickName);

        // Only the statistic matching type is read, and the other four keep whatever value they
        // already had. A type outside 1 to 5 reads none of them.
        switch (type)
        { 
            case 1:
                this.level = CommonUtils.GetVal<int>(tab, "user_level");
                break;
            case 2:
                this.coin = CommonUtils.GetVal<int>(tab, "game_money");
                break;
            case 3:
                this.poup = CommonUtils.GetVal<int>(tab, "user_popu");
                break;
            case 4:
                this.care = CommonUtils.GetVal<int>(tab, "user_care");
                break;
            case 5:
                this.beautyCup = CommonUtils.GetVal<int>(tab, "beauty_cup_num");
                break;
        }
      
    }

    public Hashtable ToTable()
    {
        Hashtable tab = new Hashtable();
        tab["user_id"] = this.userId;
        tab["plate"] = this.platId;
        // nickName was decoded by Parese, so it is encoded again to match the form Parese reads.
        tab["nick_name"] = CommonUtils.Base64Encode(this.nickName);

        switch (type)
        {
            case 1:
                tab["user_level"] = this.level;
                break;
            case 2:
                tab["game_money"] = this.coin;
                break;
            case 3:
                tab["user_popu"] = this.poup;
                break;
            case 4:
                tab["user_care"] = this.care;
                break;
            case 5:
                tab["beauty_cup_num"] = this.beautyCup;
                break;
        }
        return tab;
    }

    public string[] GetValues()
    {
        // Example: rank 3, type 2 and coin 1500 give "3", the platform id, the nickname and
        // "1500". For a type outside 1 to 5 the last element stays null.
        string[] str = new string[4];
        str[0] = this.rank + "";
        str[1] = this.platId + "" ;
        str[2] = this.nickName;

        switch (type)
        {
            case 1:
                str[3] = this.level + "";
                break;
            case 2:
                str[3] = this.coin + "";
                break;
            case 3:
                str[3] = this.poup + "";
                break;
            case 4:
                str[3] = this.care + "";
                break;
            case 5:
                str[3] = this.beautyCup + "";
                break;
        }
        return str;
    }

}
