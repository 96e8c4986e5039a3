/*
 * Keeps an item id and its expiry string. Parse fills them from a Hashtable with a fallback to a
 * default id, and ToTable writes them back under the same keys.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

public class StreetUsedItemData
{
    private string itemId = string.Empty;
    private string _expire = string.Empty;
    public StreetUsedItemData() { }

    public void Parse(Hashtable table,string dftItemId = "")
    {
        if (table == null)
        {
            // A null table leaves _expire unchanged.
            itemId = dftItemId;
            return;
        }
        
        itemId = CommonUtils.GetVal<string>(table, "item_id");
        _expire = CommonUtils.GetVal<string>(table, "expire");

        //时间过期
        if (CommonUtils.IsEmpty(itemId) || DateTime.Now.Subtract(CommonUtils.DateParse(_expire)).TotalSeconds > 0)
        {
            itemId = dftItemId;
        }
    }

    public string expire
    {
        set { _expire = value; }
    }

    public string ItemId
    {
        set { itemId = value; }
        get { return itemId; }
    }

    public Hashtable ToTable()
    {
        Hashtable outData = new Hashtable();
        outData["item_id"] = itemId;
        outData["expire"] = _expire;
        return outData;
    }
}
