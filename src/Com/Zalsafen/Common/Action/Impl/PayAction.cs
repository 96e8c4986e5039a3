/*
 * Handles replies to payment requests by their cmd value. For cmd "2" the reported receipt content
 * is dropped from PayLogic and the remaining receipts are checked again. This happens on success,
 * and on failure with ret_type "1" or "3". Every successful reply, whatever its cmd, then raises
 * PAY_RESP and is passed to the current platform's DoProcessServer.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Common.Action.Impl
{
    public class PayAction : AbstractBaseAction
    {
        public PayAction() { }

        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            // Values of cmd other than "2" and "5" do nothing in this switch, but still reach the
            // event dispatch and platform call after it.
            switch (dto.cmd)
            {
                case "2"://iphone
                
                    // RemoveContentIPhone runs before CheckPayContentIPhone, so the check works on
                    // the receipts still held once this reply's content is taken out.
                    PayDto payDto = dto.ParseDto<PayDto>();                    
                    YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().RemoveContentIPhone(payDto.content);
                    YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().CheckPayContentIPhone();//检查交易凭证
                    break;
                case "1001":
                    
                    break;
                case "5":
                    ParsePayYL(dto);
                    break;
            }

            //抛出充值成功事件
            actionMgr.client.DispatchEvent(YxEventType.PAY_RESP, dto);         
            //各个平台支付特殊处理
            YxPlat.GetCurrentPlatform().DoProcessServer(dto);
        }


        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);

            // Failed replies raise no PAY_RESP and skip the platform call.
            switch (dto.cmd)
            {
                case "2":
                    String retTyp = dto.GetRecd<String>("ret_type");
                    // Only ret_type "1" and "3" drop the receipt. Any other ret_type, including a
                    // missing one, matches no case and leaves the receipt in PayLogic.
                    switch (retTyp)
                    {
                        case "1":
                        case "3":
                            PayDto payDto = dto.ParseDto<PayDto>();
                            YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().RemoveContentIPhone(payDto.content);
                            YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().CheckPayContentIPhone();//检查交易凭证
                            break;
                    }

                    break;

                case "1001":

                    break;
                case "5":
                    break;

            }
        }

        public override void DoNative(BaseDto dto)
        {
            base.DoNative(dto);
            switch (dto.cmd)
            {
                case "2"://iphone

                    String retTyp = dto.GetRecd<String>("ret_type");
                    switch (retTyp)
                    {
                        case "1":
                            break;
                        case "2":

                            break;
                    }
                    break;

                case "1001":

                    break;
                case "5":
                    break;

            }
        }


        private static Dictionary<String, int> ylPriceMap1;
        private static Dictionary<String, int> ylPriceMap2;
        private static Dictionary<String, int> ylPriceMap3;
        private static Dictionary<String, int> ylPriceMap4;
        private static Dictionary<String, int> ylPriceMap5;

        #region 发红包计价代码
        private void ParsePayYL(BaseDto dto)
        {

        }
        #endregion


    }
}
