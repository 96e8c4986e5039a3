using System.Collections;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A gift sent between players; its id names it in the gift requests (InterDto, GiftDto). A
/// received gift holds its sender, its item, the words sent with it (Base64-encoded on the wire)
/// and whether it was read.
/// </summary>
public class GiftData
{
    public int id;
    public int userId;
    public string itemId = string.Empty;
    public string content = string.Empty;
    public bool isRead;

    public void Parse(Hashtable table)
    {
        id = table.GetVal<int>("id");
        userId = table.GetVal<int>("user_id");
        itemId = table.GetVal<string>("item_id", string.Empty);
        content = table.GetVal<string>("content", string.Empty).Base64Decode();
        isRead = table.GetVal<int>("is_read") != 0;
    }
}
