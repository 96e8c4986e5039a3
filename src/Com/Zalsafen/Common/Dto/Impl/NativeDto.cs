/*
 * Turns a native-call request into a JSON object for the native side. Every message starts with
 * method, taken from realMethod, and user_id from the current user. realMethod then chooses which
 * of the public fields are added, under snake_case or fixed keys. Callers fill the fields their
 * method needs and then call GetSendJSONObject, and fields that method does not use are ignored.
 * Methods that are not listed, and many that are, send only the two opening keys.
 */
namespace Com.Zalsafen.Common.Dto.Impl
{
    using Com.Zalsafen.Common.Const;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Game.Manager;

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

        public override JSONObject GetSendJSONObject()
        {
            JSONObject json = new JSONObject();
            json.Add("method", this.realMethod);
            // user_id comes from UserMgr, not from a field on this object, so a caller cannot set
            // it here.
            json.Add("user_id", UserMgr.i.MyUserId);
            switch (this.realMethod)
            {
                // init sends the global object name and the native-callback name, along with the
                // level, debug flag, file path, server addresses and product id.
                case "init":
                    json.Add("Global", this.globalGameObjectName);
                    json.Add("NativeCallBack", this.globalNativeCallbackName);
                    json.Add("level", this.level);
                    json.Add("debug", this.debug);
                    json.Add("file_path", this.filePath);
                    json.Add("pay_server", this.payServer);
                    json.Add("http_server", this.httpServer);
                    json.Add("product_id", this.productId);
                    return json;

                // These methods need no parameters beyond method and user_id.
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
                    return json;

                case "login":
                    // An empty loginType falls back to NativeConst.LOGIN_TYPE_LOGIN, and the
                    // fallback is written back into the field, so it stays set if the object is
                    // sent again.
                    if (CommonUtils.IsEmpty(this.loginType))
                    {
                        this.loginType = NativeConst.LOGIN_TYPE_LOGIN;
                    }
                    json.Add(NativeConst.LOGIN_TYPE, this.loginType);
                    return json;

                case "getPhoto":
                    json.Add("file_path", this.filePath);
                    // Size is sent only when width is non-zero, and both values go out as strings.
                    // With width 0 and height 300 neither key is added, so height is never sent on
                    // its own.
                    if (this.width != 0)
                    {
                        json.Add("width", this.width.ToString());
                        json.Add("height", this.height.ToString());
                    }
                    json.Add("options", this.optionText);
                    json.Add("txt_ok", this.txtOK);
                    json.Add("txt_cancel", this.txtCancel);
                    json.Add("txt_reset", this.txtReset);
                    return json;

                case "payChoose":
                    json.Add("item_id", this.itemId);
                    json.Add("item_des", this.itemDes);
                    return json;

                // pay always carries pay_type, and payType then picks the extra fields. Type 8 and
                // any type not listed let the current platform add its own parameters to the same
                // object, and type 9 adds nothing more.
                case "pay":
                    json.Add("pay_type", this.payType);
                    switch (payType)
                    {
                        case "1":
                            json.Add("item_id", this.itemId);
                            json.Add("item_name", this.itemName);
                            json.Add("item_des", this.itemDes);
                            // price is added as a float, unlike width and height, which are turned
                            // into strings.
                            json.Add("price", this.price);
                            break;

                        case "4":
                            json.Add("yl_lanch_data", this.data);
                            json.Add("yl_order_id", this.orderId);
                            json.Add("yl_order_time", this.orderTime);
                            break;

                        case "3":
                            json.Add("product_id", this.productId);
                            break;

                        case "8":
                            YxPlat.GetCurrentPlatform().AddPayParam(json);
                            break;

                        case "9":
                            break;

                        // Type 13 reuses the generic fields: data becomes nonce_str, orderId
                        // becomes prepay_id and orderTime becomes timestamp, with key and sign
                        // added as they are.
                        case "13":
                            json.Add("nonce_str", this.data);
                            json.Add("prepay_id", this.orderId);
                            json.Add("timestamp", this.orderTime);
                            json.Add("key", this.key);
                            json.Add("sign", this.sign);
                            break;

                        default:
                            YxPlat.GetCurrentPlatform().AddPayParam(json);
                            break;
                    }
                    return json;

                case "buy":
                    json.Add("pay_type", this.payType);
                    // For buy, only pay type 7 adds platform parameters; any other type sends
                    // pay_type alone.
                    switch (payType)
                    {
                        case "7":
                            YxPlat.GetCurrentPlatform().AddPayParam(json);
                            break;
                    }
                    return json;

                case "recoverMusic":
                    json.Add("recoverMusic", flagRecoverMusic);
                    return json;

                // Like the list above, these send only method and user_id.
                case "fresh_money":
                case "SpeechSynthesizer":
                case "closeSpeeck":
                case "cancelSpeeck":
                    return json;

                case "showSpeechSynthesizer":
                    json.Add("sound_key", this.soundKey);
                    return json;

                case "OpenListener":
                    json.Add("req_time", this.reqTime);
                    // req_time is always sent, but save_path only when it is non-empty, so the key
                    // is left out rather than sent empty.
                    if (!CommonUtils.IsEmpty(this.savePath))
                    {
                        json.Add("save_path", this.savePath);
                    }
                    return json;

                case "readRecord":
                    if (!CommonUtils.IsEmpty(this.filePath))
                    {
                        json.Add("file_path", this.filePath);
                    }
                    return json;

                case "userInfo":
                    // userInfo adds user_id a second time, now from the inherited userId field.
                    // Which value the message keeps depends on how JSONObject.Add treats an
                    // existing key.
                    json.Add("user_id", this.userId);
                    json.Add("level", this.level);
                    json.Add("gender", this.gender);
                    return json;

                case "test":
                    return json;

                case "saveToAblum":
                    json.Add("file_path", this.filePath);
                    return json;

                case "mail_sms":
                    json.Add("title", this.title);
                    json.Add("options", this.optionText);
                    json.Add("content", this.content);
                    json.Add("txt_ok", this.txtOK);
                    json.Add("txt_cancel", this.txtCancel);
                    return json;

                case "submitInfo":
                    // plate is added as an int, and nickName goes out as user_name.
                    json.Add("plate", this.plate);
                    json.Add("level", this.level);
                    json.Add("user_name", this.nickName);
                    return json;

                case "openURL":
                    // openURL sends the address under the key param, not url.
                    json.Add("param", url);
                    return json;

                // Any method not listed sends just method and user_id, the same as the empty cases
                // above.
                default:
                    return json;
            }
        }
    }
}
