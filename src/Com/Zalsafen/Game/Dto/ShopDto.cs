using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Shop requests (msg "shop"): cmd "1" buys num of the item (item_id) at its shop price. The
    /// reply's received part is the new bag entry: item_id, idx, num (and expire for an item with
    /// a time limit); its money_data holds the money left (CallFunctions.DoProcessEnd).
    /// </summary>
    public class ShopDto : BaseDto
    {
        public string itemId;
        public int num = 1;

        public ShopDto()
        {
            msg = "shop";
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1":
                    sendDto.Add("item_id", itemId);
                    sendDto.Add("num", num);
                    break;
            }
            return sendDto;
        }
    }
}
