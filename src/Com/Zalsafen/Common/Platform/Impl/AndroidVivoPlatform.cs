/*
 * Vivo Android platform whose payment takes two steps. DoPay asks the game server for an order
 * through PayLogic.GenVivoOrder. Only when that reply succeeds does CallBackGenOrder store the
 * order and signature and start the native "pay" call. GetPayParams adds the stored pair to the
 * base parameters.
 */
using UnityEngine;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl
{
    public class AndroidVivoPlatform : AbsClientPlatform
    {
        /// <summary>
        /// 支付order
        /// </summary>
        private string vivoOrder;

        /// <summary>
        /// 支付签名
        /// </summary>
        private string vivoSignature;

        public AndroidVivoPlatform() : base()
        {
        }

        public override bool PlatLogin()
        {
            return false;
        }

        public override void DoPay(NativePayParam param)
        {
            DebugTool.LogError("[AndroidNormalPlatform.DoPay]");
            // Stored in the inherited payParam field before the order request goes out.
            this.payParam = param; //做成全局的.

            PayDto dto = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();

            dto.uiCallback = CallBackGenOrder;
            dto.itemId = param.itemId;

            YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().GenVivoOrder(dto);
        }


        private void CallBackGenOrder(BaseDto dto)
        {
            // A failed order reply ends the payment here; no native call is made, and the previous
            // order and signature stay in place.
            if (dto.IsSuccess)
            {
                this.vivoOrder = dto.GetRecd<string>("vivoOrder");
                this.vivoSignature = dto.GetRecd<string>("vivoSignature");

                NativeDto nativeDto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();

                nativeDto.payType = "8";
                YxPlat.CallNativeJSON("pay", nativeDto);
            }
        }

        public override JSONObject GetPayParams(NativePayParam param)
        {
            // Starts from the base class's parameters and appends vivoOrder and vivoSignature.
            JSONObject json = base.GetPayParams(param);

            json.Add("vivoOrder", this.vivoOrder);
            json.Add("vivoSignature", this.vivoSignature);

            return json;
        }
    }
}
