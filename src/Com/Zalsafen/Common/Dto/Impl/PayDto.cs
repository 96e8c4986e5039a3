/*
 * Builds the JSON body of a pay request, with the variant chosen by the inherited cmd that the
 * PayLogic methods set before sending. Each body starts from CommonTool.GenJSONObject with "pay"
 * and cmd, plus a try_total_cnt of 10. Most variants then add their own fields and the configured
 * pay server from YxCfgMgr as url. Cmds 12, 13 and 14 use fixed addresses instead, and cmd 6 adds
 * plat and user_id. An unlisted cmd sends only the common part.
 */
namespace Com.Zalsafen.Common.Dto.Impl
{
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Manager;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Game.Manager;

    public class PayDto : BaseDto
    {
        public string orderId;
        public string reqType;
        public string content;
        public string itemId;
        public string signature;
        public string signedData;
        public string signed_request;
        public string accessToken;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject obj2 = CommonTool.GenJSONObject("pay", base.cmd, new object[0]);
            obj2.JustAdd("try_total_cnt", 10);
            switch (base.cmd)
            {
                case "2":
                    // content is Base64-encoded here, so callers store the raw text; cmd 6 does
                    // the same.
                    obj2.Add("content", CommonUtils.Base64Encode(this.content));
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                case "7":
                    obj2.Add("req_type", this.reqType);
                    obj2.Add("order_id", this.orderId);
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                case "4":
                    obj2.Add("signature", this.signature);
                    obj2.Add("signed_data", this.signedData);
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                // cmd 5 sends each optional field only when it is non-empty, and puts content
                // under yl_lanch_data without encoding it.
                case "5":
                    obj2.Add("req_type", this.reqType);
                    if (!CommonUtils.IsEmpty(this.orderId))
                    {
                        obj2.Add("order_id", this.orderId);
                    }
                    if (!CommonUtils.IsEmpty(this.itemId))
                    {
                        obj2.Add("item_id", this.itemId);
                    }
                    if (!CommonUtils.IsEmpty(this.content))
                    {
                        obj2.Add("yl_lanch_data", this.content);
                    }
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                case "8":
                    obj2.Add("req_type", this.reqType);
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    // reqType 5 lets the current platform add its server-side pay parameters, and
                    // reqType 6 adds item_id. Any other reqType sends only req_type and url.
                    if (this.reqType == "5")
                    {
                        YxPlat.GetCurrentPlatform().AddServerPayParam(obj2);
                    }
                    else if (this.reqType == "6")
                    {
                        obj2.Add("item_id", this.itemId);
                    }
                    return obj2;

                case "6":
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    // signed_request is skipped when empty, but item_id below is skipped only when
                    // null, so an empty item id is still sent.
                    if (!CommonUtils.IsEmpty(this.signed_request))
                    {
                        obj2.Add("signed_request", this.signed_request);
                    }
                    obj2.Add("content", CommonUtils.Base64Encode(this.content));
                    if (this.itemId != null)
                    {
                        obj2.Add("item_id", itemId);
                    }
                    obj2.Add("plat", YxPlat.GetPlat());
                    obj2.Add("user_id", UserMgr.i.MyUserId);
                    return obj2;

                case "10":
                    obj2.Add("item_id", this.itemId);
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                case "11":
                    obj2.Add("item_id", this.itemId);
                    obj2.Add("url", YxCfgMgr.i.yxCfgData.payServer);
                    return obj2;

                case "13":
                    obj2.Add("item_id", this.itemId);
                    // Cmds 13 and 14 send TradeType 1 and the configured game id to a fixed
                    // card-payment address rather than to the pay server.
                    obj2.Add("TradeType", "1");
                    obj2.Add("game_id", YxCfgMgr.i.yxCfgData.gameId);
                    obj2.Add("url", "http://card-pay.example/");
                    return obj2;

                case "14":
                    obj2.Add("TradeType", "1");
                    obj2.Add("game_id", YxCfgMgr.i.yxCfgData.gameId);
                    // orderId is sent as FacTradeSeq, alongside fixed ReturnCode and PayResult
                    // values.
                    obj2.Add("FacTradeSeq", this.orderId);
                    obj2.Add("ReturnCode", "1");
                    obj2.Add("PayResult", "3");
                    obj2.Add("url", "http://card-pay.example/mycard/pay_front.php");
                    return obj2;

                case "12":
                    obj2.Add("url", "http://cn-pay.example/");
                    obj2.Add("item_id", itemId);
                    return obj2;

                // PayLogic.PayOK sets cmd 1, which lands here and sends only the common fields.
                default:
                    return obj2;
            }
        }
    }
}
