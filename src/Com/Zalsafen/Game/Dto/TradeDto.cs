/*
 * Builds the JSON body of a market request: GetSendJSONObject starts from msg and cmd, then adds
 * only the fields that cmd uses, so fields set for another cmd are not sent. A cmd outside 1 to 6
 * sends msg and cmd alone.
 */
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Market requests (msg "trade", TradeLogic, TradeAction): cmd 1 listings newer than id, 2 older
    /// than id, 3 put a listing up, 4 buy one, 5 take one back, 6 one's own listings.
    /// </summary>
    public class TradeDto : BaseDto
    {
        public long id;
        public int tradeType;
        public int timeLimit;
        public string itemId;
        public string itemIdx;
        public int petId;
        public string des;
        public int moneyType;
        public int price;
        public string pwd;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                // Both page directions send the same two fields; only cmd tells newer from older.
                case "1":
                case "2":
                    sendDto.Add("id", id);
                    sendDto.Add("trade_type", tradeType);
                    break;
                case "3":
                    sendDto.Add("id", id);
                    sendDto.Add("trade_type", tradeType);
                    sendDto.Add("time_limit", timeLimit);
                    // An item listing sends the item and its bag slot; any other trade type sends
                    // petId instead, so itemId and itemIdx are left out for a pet.
                    if (tradeType == (int)TradeType.ITEMS)
                    {
                        sendDto.Add("item_id", itemId);
                        sendDto.Add("item_idx", itemIdx);
                    }
                    else
                    {
                        sendDto.Add("pets_id", petId);
                    }
                    sendDto.Add("des", des);
                    sendDto.Add("money_type", moneyType);
                    sendDto.Add("price", price);
                    sendDto.Add("pwd", pwd);
                    break;
                case "4":
                    sendDto.Add("id", id);
                    sendDto.Add("pwd", pwd);
                    break;
                case "5":
                    sendDto.Add("id", id);
                    break;
                case "6":
                    // The listings' owner is userId, which this class does not declare, sent as
                    // t_user_id.
                    sendDto.Add("t_user_id", userId);
                    break;
            }
            return sendDto;
        }
    }
}
