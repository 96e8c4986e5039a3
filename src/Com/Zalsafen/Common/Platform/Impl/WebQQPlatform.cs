/*
 * Web QQ platform that drives login and payment through native calls and PayLogic. Login arrives
 * as a native "getToken" callback; its openid, openkey, pf and pfkey are kept and later added to
 * server requests by AddPlatParam. A payment starts in DoPay, which stores the request in param.
 * The server's reply to command "8", request type "5" supplies url_params and triggers a native
 * "buy". A "buy" callback with pay type "7" runs WaitToCheck, which alerts, waits and reports the
 * payment. Every later step reads param, so DoPay must come first.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using UnityEngine;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// WebQQPlatform. 
    /// 网页qq平台.
    /// </summary>
    public class WebQQPlatform : AbsWebPlatform
    {
        /// <summary>
        /// 网页qq平台.
        /// </summary>
        private string openid;

        /// <summary>
        /// 网页qq平台.
        /// </summary>
        private string openkey;

        /// <summary>
        /// 网页qq平台.
        /// </summary>
        private string pf;

        /// <summary>
        /// 网页qq平台.
        /// </summary>
        private string pfkey;

        /// <summary>
        /// Payment URL parameters, taken from the server reply in DoProcessServer and passed on as
        /// pay_url by AddPayParam.
        /// </summary>
        private string urlParams;
        /// <summary>
        /// The current pay request, set by DoPay and read by the pay callbacks, WaitToCheck and
        /// AddServerPayParam.
        /// </summary>
        private NativePayParam param;
        private bool isTest = false;
        public WebQQPlatform()
            : base()
        {
        }

        public override void DoNativeCallback(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            DebugTool.LogError("=====================================webQQ java回调：" + dto.resposeJSON.RecdDataJosn);
            string method = json.GetRecd<string>("method");

            switch (method)
            {
                case "getToken":
                    string openid = json.GetRecd<string>("openid");
                    string openkey = json.GetRecd<string>("openkey");
                    string pf = json.GetRecd<string>("pf");
                    string pfkey = json.GetRecd<string>("pfkey");

                    this.openid = openid;
                    this.openkey = openkey;
                    this.pf = pf;
                    this.pfkey = pfkey;

                    json.AddRecv("user_name", openid);
                    // pwd joins openkey and pf with one space, e.g. openkey "k1" and pf "p1" give
                    // "k1 p1".
                    json.AddRecv("pwd", openkey + " " + pf);

                    GameBridge.yxClient.DispatchEvent(YxEventType.NATIVE_LOGIN_CALLBACK, dto);
                    break;

                case "pay":
                    // Pay type "9" matches the test path in DoPay; the stored item id is then
                    // passed to PayWebQQAddBone.
                    string payType = dto.GetRecd<string>("pay_type");
                    
                    //充值回调.
                    if (payType == "9")
                    {
                        PayDto payDto = GameTool.GetDto<PayDto>();
                        payDto.itemId = param.itemId;

                        PayLogic payLogic = GameBridge.yxClient.logicMgr.GetLogic<PayLogic>();
                        payLogic.PayWebQQAddBone(payDto);
                    }
                    break;

                case "buy":
                    payType = dto.GetRecd<string>("pay_type");

                    if (payType == "7")
                    {
                        // The check runs as a coroutine on Global.i so that it can wait without
                        // blocking.
                        Global.i.StartCoroutine(WaitToCheck());
                    }
                    break;
            }
        }

        System.Collections.IEnumerator WaitToCheck()
        {
            // Cash purchases show the delayed-payment notice through the payment-success alert;
            // other purchases show the buy-success tip.
            if (param.isCash)
            {
                Com.Zalsafen.Game.Tool.PlatTools.AlertPaySuccess(
                    Com.Zalsafen.Game.Tool.GameTool.GetDto<Com.Zalsafen.Common.Dto.Impl.NativeDto>(), LocalLang.PAY_SUCCESS_DELAY_NOTICE);
            }
            else {
                TipMgr.i.Alert(LocalLang.BUY_SUCC);
            }
            
		    // Waits five seconds before reporting, after the alert has already been shown.
		    yield return new UnityEngine.WaitForSeconds( 5f);
            var dto = GameTool.GetDto<PayDto>();
            // Cash purchases are reported with request type "2", others with "7".
            if (param.isCash)
            {
                dto.reqType = "2";
            }
            else { 
                dto.reqType = "7"
                    ;
            }                
            var  payLogic = GameBridge.yxClient.logicMgr.GetLogic<PayLogic>();
            payLogic.PayWebQQPayOk(dto);
        }

        public override void DoPay(NativePayParam param)
        {            
            this.param = param;
		   
            // In test mode the native pay call is made directly with pay type "9". Otherwise the
            // server is asked first with request type "5", and DoProcessServer handles its reply.
            if (isTest)
            {
                NativeDto nativeDto = GameTool.GetDto<NativeDto>();
                nativeDto.payType = "9";
                YxPlat.CallNativeJSON("pay", nativeDto);															
            }
            else{                    
                PayDto payDto = GameTool.GetDto<PayDto>();
                payDto.reqType = "5";
                PayLogic payLogic = GameBridge.yxClient.logicMgr.GetLogic<PayLogic>();                
                payLogic.PayWebQQ(payDto);                    
            }                   
        }

        public override void AddServerPayParam(JSONObject json)
        {
            json.Add("item_id", param.itemId);

            json.Add("goodsmeta", param.itemName + "*" + param.itemDesc);

            // Cash prices are multiplied by ten and others kept as they are; e.g. item "101" at
            // 6.5 in cash with count 2 gives payitem "101*65*2".
            float payPrice = 0;

            if (param.isCash)
            {
                payPrice = param.itemPrice * 10;
            }
            else
            {
                payPrice = param.itemPrice * 1;
            } 

            json.Add("payitem", param.itemId + "*" + Mathf.RoundToInt(payPrice) + "*" + param.count);                      

            // The login fields are added last, so AddPlatParam needs an earlier getToken callback
            // to have stored them.
            AddPlatParam(json);
        }

        public override void AddPayParam(JSONObject json)
        {
            DebugTool.LogError("===========================================网页qq AddPayParam urlParams:" + urlParams);
            json.Add("pay_url", urlParams); 
        }

        public override void DoProcessServer(BaseDto dto)
        {
            DebugTool.LogError("===========================================网页qqq DoProcessServer" + dto.resposeJSON.RecdDataJosn + ", send:" + dto.resposeJSON.SendDataJosn);
            System.Collections.Hashtable payHashtable = dto.resposeJSON.GetRecd<System.Collections.Hashtable>("pay_data");
            // Replies without a pay_data table are ignored.
            if (payHashtable == null)
            {
                return;
            }

            // cmd and req_type come from the sent request, so the branch tests what was asked, not
            // what was answered.
            string cmd = dto.GetSend<string>("cmd");
            string reqType = dto.GetSend<string>("req_type");
            DebugTool.LogError("===========================================网页qq DoProcessServer: cmd:" + cmd + ", reqType:" + reqType);
            //充值请求.
            if (cmd == "8" && reqType == "5")
            {
                this.urlParams = CommonUtils.GetVal<string>(payHashtable, "url_params");                
                NativeDto nativeDto = GameTool.GetDto<NativeDto>();
                nativeDto.payType = "7";
                YxPlat.CallNativeJSON("buy", nativeDto);                
            }             
        }

        public override void AddPlatParam(JSONObject json)
        {
            json.Add("openid", this.openid);
            json.Add("openkey", this.openkey);
            json.Add("pf", this.pf);
            json.Add("pfkey", this.pfkey);
        }
    }
}
