namespace Com.Zalsafen.Common.Dto.Impl
{
    using Com.Zalsafen.Common.Const;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Game.Manager;

    /// <summary>
    /// Message for the phone's native layer. Every message carries "method" and "user_id";
    /// realMethod decides which other fields are added.
    /// </summary>
    public class NativeDto : BaseDto
    {
        public string realMethod;
        public string globalGameObjectName;
        public string globalNativeCallbackName;
        public string debug;
        public string gender;
        public string payServer;
        public string httpServer;
        public string logFile;
        public string level = "1";
        public string itemId;
        public string itemName;
        public string itemDes;
        public float price;
        public string productId;
        public string payType;
        public string data;
        public string orderId;
        public string orderTime;
        public string filePath;
        public int width;
        public int height;
        public string reqTime;
        public string soundKey;
        public string savePath;
        public string title;
        public string content;
        public string optionText;
        public string txtReset;
        public string txtOK;
        public string txtCancel;
        public string flagRecoverMusic;
        public string loginType;
        public string nickName;
        public int plate;
        public string url;
        public string key;
        public string sign;

        /// <summary>
        /// Builds the JSON for realMethod. Methods listed with no fields, unknown methods and a
        /// null realMethod send only method and user_id.
        /// </summary>
        public override JSONObject GetSendJSONObject()
        {
            JSONObject obj2 = new JSONObject();
            obj2.Add("method", this.realMethod);
            obj2.Add("user_id", UserMgr.i.MyUserId);
            switch (this.realMethod)
            {
                case "init":
                    obj2.Add("Global", this.globalGameObjectName);
                    obj2.Add("NativeCallBack", this.globalNativeCallbackName);
                    obj2.Add("level", this.level);
                    obj2.Add("debug", this.debug);
                    obj2.Add("file_path", this.filePath);
                    obj2.Add("pay_server", this.payServer);
                    obj2.Add("http_server", this.httpServer);
                    obj2.Add("product_id", this.productId);
                    return obj2;

                case "autoLogin":
                case "logout":
                case "exit":
                case "getMiei":
                case "setPaySaveFile":
                case "switchAccount":
                case "isTokenValid":
                case "getToken":
                case "hasSDCard":
                case "getSysVer":
                case "getSysLanguage":
                case "platExit":
                case "checkCookie":
                case "freshPage":
                    return obj2;

                case "login":
                    // An empty loginType is written back to this object as
                    // NativeConst.LOGIN_TYPE_LOGIN, so a later send of the same dto keeps that
                    // value.
                    if (CommonUtils.IsEmpty(this.loginType))
                    {
                        this.loginType = NativeConst.LOGIN_TYPE_LOGIN;
                    }
                    obj2.Add(NativeConst.LOGIN_TYPE, this.loginType);
                    return obj2;

                case "getPhoto":
                    obj2.Add("file_path", this.filePath);
                    // Width is the only switch for the size pair. A non-zero width with height 0
                    // still sends height "0".
                    if (this.width != 0)
                    {
                        // Sizes go as strings, while price in the "1" pay branch goes as a float.
                        obj2.Add("width", this.width.ToString());
                        obj2.Add("height", this.height.ToString());
                    }
                    obj2.Add("options", this.optionText);
                    obj2.Add("txt_ok", this.txtOK);
                    obj2.Add("txt_cancel", this.txtCancel);
                    obj2.Add("txt_reset", this.txtReset);
                    return obj2;

                case "payChoose":
                    obj2.Add("item_id", this.itemId);
                    obj2.Add("item_des", this.itemDes);
                    return obj2;

                case "pay":
                    obj2.Add("pay_type", this.payType);
                    // pay_type picks the channel's fields. "9" adds nothing more; "8" and any
                    // unlisted type let the current platform add its own parameters.
                    switch (payType)
                    {
                        case "1":
                            obj2.Add("item_id", this.itemId);
                            obj2.Add("item_name", this.itemName);
                            obj2.Add("item_des", this.itemDes);
                            obj2.Add("price", this.price);
                            break;

                        case "4":
                            // Channel "4" reuses data, orderId and orderTime under its own yl_
                            // keys.
                            obj2.Add("yl_lanch_data", this.data);
                            obj2.Add("yl_order_id", this.orderId);
                            obj2.Add("yl_order_time", this.orderTime);
                            break;

                        case "3":
                            obj2.Add("product_id", this.productId);
                            break;

                        case "8":
                            YxPlat.GetCurrentPlatform().AddPayParam(obj2);
                            break;

                        case "9":
                            break;

                        case "13":
                            // Channel "13" reuses the same three fields as nonce_str, prepay_id
                            // and timestamp, and adds key and sign.
                            obj2.Add("nonce_str", this.data);
                            obj2.Add("prepay_id", this.orderId);
                            obj2.Add("timestamp", this.orderTime);
                            obj2.Add("key", this.key);
                            obj2.Add("sign", this.sign);
                            break;

                        default:
                            YxPlat.GetCurrentPlatform().AddPayParam(obj2);
                            break;
                    }
                    return obj2;

                case "buy":
                    obj2.Add("pay_type", this.payType);
                    // For buy, only pay_type "7" gets platform parameters; every other type sends
                    // just pay_type.
                    switch (payType)
                    {
                        case "7":
                            YxPlat.GetCurrentPlatform().AddPayParam(obj2);
                            break;
                    }
                    return obj2;

                case "recoverMusic":
                    obj2.Add("recoverMusic", flagRecoverMusic);
                    return obj2;

                case "fresh_money":
                case "SpeechSynthesizer":
                case "closeSpeeck":
                case "cancelSpeeck":
                    return obj2;

                case "showSpeechSynthesizer":
                    obj2.Add("sound_key", this.soundKey);
                    return obj2;

                case "OpenListener":
                    obj2.Add("req_time", this.reqTime);
                    // save_path is left out when empty, but req_time is always sent.
                    if (!CommonUtils.IsEmpty(this.savePath))
                    {
                        obj2.Add("save_path", this.savePath);
                    }
                    return obj2;

                case "readRecord":
                    if (!CommonUtils.IsEmpty(this.filePath))
                    {
                        obj2.Add("file_path", this.filePath);
                    }
                    return obj2;

                case "userInfo":
                    // Adds user_id a second time, here from the dto's own userId rather than
                    // UserMgr.
                    obj2.Add("user_id", this.userId);
                    obj2.Add("level", this.level);
                    obj2.Add("gender", this.gender);
                    return obj2;

                case "test":
                    return obj2;

                case "saveToAblum":
                    obj2.Add("file_path", this.filePath);
                    return obj2;

                case "mail_sms":
                    obj2.Add("title", this.title);
                    obj2.Add("options", this.optionText);
                    obj2.Add("content", this.content);
                    obj2.Add("txt_ok", this.txtOK);
                    obj2.Add("txt_cancel", this.txtCancel);
                    return obj2;

                case "submitInfo":
                    obj2.Add("plate", this.plate);
                    obj2.Add("level", this.level);
                    obj2.Add("user_name", this.nickName);
                    return obj2;

                case "openURL":
                    // The URL travels under the key "param", not "url".
                    obj2.Add("param", url);
                    return obj2;

                default:
                    return obj2;
            }
        }
    }
}
