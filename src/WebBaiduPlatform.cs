/*
 * Web platform whose login data comes from a native "getToken" callback. The callback's key names
 * are listed in PlatBaiduConst. Its anti-addiction URL, pay URL and cm flag go into
 * GlobalParameters, and six of its values are joined into the credentials dispatched as
 * NATIVE_LOGIN_CALLBACK. DoPay only asks the native side to open its pay page.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Platform.Impl;


/// <summary>
/// PlatBaiduConst.
/// 例如: 百度, 爱我等
/// </summary>
public class PlatBaiduConst : BaseConst
{
    /// <summary>
    /// api_key
    /// </summary>
    public const string API_KEY = "api_key";

    /// <summary>
    /// server_id
    /// </summary>
    public const string SERVER_ID = "server_id";

    /// <summary>
    /// 移动测试.
    /// </summary>
    public const string CM_FLAG = "cm_flag";

    /// <summary>
    /// 计费时间戳.
    /// </summary>
    public const string TIMESTAMP = "timestamp";

    /// <summary>
    /// 签名.
    /// </summary>
    public const string SIGN = "sign";

    /// <summary>
    /// 防沉迷系统地址
    /// </summary>
    public const string FCMURL = "fcmurl";

    /// <summary>
    /// 支付地址
    /// </summary>
    public const string PAYURL = "payurl";
}

/// <summary>
/// WebBaiduPlatform. 
/// 百度平台
/// </summary>
public class WebBaiduPlatform : AbsWebPlatform 
{
    public WebBaiduPlatform()
    {
    }

    public override void DoPay(NativePayParam param)
    {
        // No pay parameters are sent; the native "openPay" call carries no DTO.
        YxPlat.CallNativeJSON("openPay");
    }

    public override void DoNativeCallback(BaseDto dto)
    {
        JSONObject json = dto.resposeJSON;
        DebugTool.LogError("=====================================webQQ java回调：" + dto.resposeJSON.RecdDataJosn);
        string method = json.GetRecd<string>("method");

        switch (method)
        {
            // getToken is the login result; every value is read through the key constants above,
            // except plat_miei and openCM.
            case "getToken":
                string api_key = json.GetRecd<string>(PlatBaiduConst.API_KEY);
                string server_id = json.GetRecd<string>(PlatBaiduConst.SERVER_ID);
                string plat_miei = json.GetRecd<string>("plat_miei");
                string cm_flag = json.GetRecd<string>(PlatBaiduConst.CM_FLAG);
                string timestamp = json.GetRecd<string>(PlatBaiduConst.TIMESTAMP);
                string sign = json.GetRecd<string>(PlatBaiduConst.SIGN);
                GlobalParameters.fcmUrl = json.GetRecd<string>(PlatBaiduConst.FCMURL);
                GlobalParameters.payUrl = json.GetRecd<string>(PlatBaiduConst.PAYURL);
                string openCM = json.GetRecd<string>("openCM");  
              
                // cmFlag is true only when openCM is "1" and cm_flag is "y"; any other pair, such
                // as "1" and "n", turns it off.
                GlobalParameters.cmFlag = (openCM == "1" && cm_flag == "y");     

                // user_name and pwd get the same comma-joined string in the order api_key,
                // server_id, plat_miei, cm_flag, timestamp, sign, e.g. "k,s,m,y,t,g".
                dto.resposeJSON.AddRecv("user_name", api_key + "," + server_id + "," + plat_miei + "," + cm_flag + "," + timestamp + "," + sign);
                dto.resposeJSON.AddRecv("pwd", api_key + "," + server_id + "," + plat_miei + "," + cm_flag + "," + timestamp + "," + sign);

                GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_LOGIN_CALLBACK, dto);
                break;

            case "pay":
                break;

            case "buy":
                break;
        }
    }
}
