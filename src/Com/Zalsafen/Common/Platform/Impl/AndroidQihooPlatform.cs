/*
 * Android platform for Qihoo: native login and pay callbacks are routed by their "method" field,
 * and server replies to command "1" refresh platId and platToken from either qihoo_data or
 * login_data. GetPayParams then sends those two values with each purchase. It therefore depends on
 * an earlier login callback or server reply having set them.
 */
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
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// AndroidQihooPlatform. 
    /// </summary>
    public class AndroidQihooPlatform : AbsClientPlatformLogin
    {
        public AndroidQihooPlatform()
            : base()
        {
        }

        public override JSONObject GetPayParams(NativePayParam param)
        {
            JSONObject json = new JSONObject();

            json.Add("token", this.platToken);
            json.Add("plat_id", this.platId);

            json.Add("user_name", param.userName);
            json.Add("item_id", param.itemId);
            json.Add("item_name", param.itemName);
            // Unlike the Oppo platform, the price is sent as it is, without rounding.
            json.Add("price", param.itemPrice);
            json.Add("user_id", param.userid);
            
            return json;
        }

        public override bool PlatExit()
        {
            return true;
        }

        public override void DoNativeCallback(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            DebugTool.LogError("=====================================java回调：" + dto.resposeJSON.RecdDataJosn);
            // The method name chooses the branch; unknown methods fall through with no action.
            string method = json.GetRecd<string>("method");

            switch (method)
            {
                case "login":
                    this.platToken = json.GetRecd<string>("token");

                    // Both user_name and pwd are set to the token, because this callback reads no
                    // separate user id.
                    json.AddRecv("user_name", this.platToken);
                    json.AddRecv("pwd", this.platToken);

                    GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_LOGIN_CALLBACK, dto);
                    break;

                case "pay":
                    string paySuccess = json.GetRecd<string>("pay_success");
                    // Only the string "true" counts as success; other results are ignored.
                    if (paySuccess == "true")
                    {
                        // A fresh NativeDto carries the callback JSON into the success alert.
                        NativeDto resetDto = GameTool.GetDto<NativeDto>();
                        resetDto.resposeJSON = json;
                        PlatTools.AlertPaySuccess(resetDto);
                    }
                    else
                    {
                        //支付失败,不处理.
                    }                    
                    break;

            }
        }

        public override void DoProcessServer(BaseDto dto)
        {
            DebugTool.LogError("===========================================DoProcessServer 处理服务器的数据" + dto.resposeJSON.RecdDataJosn);
            // Records whether the reply carries a qihoo_data table before the command is
            // inspected, so that the cmd "1" branch can pick its source.
            bool hasQihooData = true;
            if (!dto.resposeJSON.RecdHasKey("qihoo_data"))
            {
                DebugTool.LogError("===========================================不存在奇虎的数据");
                hasQihooData = false;
            }
            switch (dto.cmd)
            {
                // For command "1" with qihoo_data, both platId (plat_miei) and platToken
                // (plat_token) are replaced. Without qihoo_data, only platId is read from
                // login_data, and platToken keeps its previous value.
                case "1":
                    if (hasQihooData)
                    {
                        System.Collections.Hashtable qihooHashtable = dto.resposeJSON.GetRecd<System.Collections.Hashtable>("qihoo_data");
                        this.platId = CommonUtils.GetVal<string>(qihooHashtable, "plat_miei");
                        this.platToken = CommonUtils.GetVal<string>(qihooHashtable, "plat_token");
                    }
                    else
                    {
                        System.Collections.Hashtable loginHashtable = dto.resposeJSON.GetRecd<System.Collections.Hashtable>("login_data");
                        this.platId = CommonUtils.GetVal<string>(loginHashtable, "plat_miei");
                    }
                                        
                    break;
            }            
        }          
    }
}
