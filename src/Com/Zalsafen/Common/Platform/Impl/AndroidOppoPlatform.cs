/*
 * Oppo Android platform: native callbacks are routed by their "method" field. Login results fill
 * platToken and platId, which GetPayParams later sends with each purchase, and a successful pay
 * result raises the payment-success alert. Login must therefore have completed before GetPayParams
 * is called, or it sends whatever token and id those fields held before.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game;
using Com.Zalsafen.Common.Platform.Impl.Client.Pingan;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// Oppo平台. 
    /// </summary>
    public class AndroidOppoPlatform : AbsClientPlatformLogin
    {
        /// <summary>
        /// 本地支付参数
        /// </summary>
        private NativePayParam param;

        public AndroidOppoPlatform()
            : base()
        {
        }

        public override bool PlatExit()
        {
            return true;
        }

        public override bool PlatAutoLogin()
        {
            return true;
        }

        public override void DoNativeCallback(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            DebugTool.LogError("=====================================java回调：" + dto.resposeJSON.RecdDataJosn);
            string method = json.GetRecd<string>("method");

            switch (method)
            {
                case "login":
                    this.platToken = json.GetRecd<string>("token");
                    this.platId = json.GetRecd<string>("plat_id");

                    // The received data gets user_name set to the platform id and pwd set to the
                    // token, so listeners of NATIVE_LOGIN_CALLBACK find the credentials under the
                    // same keys the other platforms use.
                    json.AddRecv("user_name", this.platId);
                    json.AddRecv("pwd", this.platToken);

                    DebugTool.LogError("=====================================java回调登陆：" + this.platId);

                    GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_LOGIN_CALLBACK, dto);
                    break;

                case "pay":
                    string paySuccess = json.GetRecd<string>("pay_success");
                    // pay_success is compared as the string "true"; any other value is treated as
                    // a failed payment and ignored.
                    if (paySuccess == "true")
                    {
                        // A fresh NativeDto is fetched and given the callback JSON, so the alert
                        // reads the payment data from it rather than from the incoming dto.
                        NativeDto resetDto = GameTool.GetDto<NativeDto>();
                        resetDto.resposeJSON = json;
                        PlatTools.AlertPaySuccess(resetDto);
                    }
                    else
                    {
                        //支付失败,不处理.
                    }                    
                    break;

                case "platSwitchAccount":
                    // Switch-account results are forwarded unchanged to listeners of
                    // NATIVE_SWITCH_ACCOUNT_CALLBACK.
                    GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_SWITCH_ACCOUNT_CALLBACK, dto);
                    break;
            }
        }

        private System.Collections.IEnumerator WaitToShowGameCenter()
        {
            yield return new UnityEngine.WaitForSeconds(5);
            YxPlat.CallNativeJSON("showGameCenter");
        }

        public override JSONObject GetPayParams(NativePayParam param)
        {
            JSONObject json = new JSONObject();

            json.Add("token", this.platToken);
            json.Add("plat_id", this.platId);

            json.Add("user_name", param.userName);
            json.Add("item_id", param.itemId);
            json.Add("item_name", param.itemName);
            // The price is rounded up to a whole number, e.g. 5.2 becomes 6 and 6.0 stays 6.
            json.Add("price", Mathf.CeilToInt(param.itemPrice));
            json.Add("user_id", param.userid);
            json.Add("item_des", param.itemDesc);
            
            return json;
        }
    }
}   
