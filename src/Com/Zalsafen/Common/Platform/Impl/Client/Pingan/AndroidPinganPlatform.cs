/*
 * Pingan client platform built on AbsClientPlatform, with an empty PinganDto type alongside it.
 * Login and server processing run the base class behaviour first. DoPay keeps the request in
 * payParam and builds a pay message with command "7", request type "3" and the item id.
 */
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Common.Platform.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Platform.Impl.Client.Pingan
{
    public class PinganDto : BaseDto
    {
        public PinganDto()
        { }
    }

    public class PinganPlatform : AbsClientPlatform
    {
        public PinganPlatform()
            : base()
        { }

        public override void Login()
        {
            // The base login runs before any platform-specific handling.
            base.Login();

            switch (YxPlat.GetPlat())
            {
                case "1000":
                    break;

                case "1001":
                    break;
            }
        }

        public override void DoPay(NativePayParam param)
        {
            // payParam is a field inherited from AbsClientPlatform.
            this.payParam = param;
            JSONObject json = CommonTool.GenJSONObject("pay", "7"
                , "req_type", "3", "item_id", param.itemId, "plat_miei", string.Empty);
             
        }

        public override void DoProcessServer(BaseDto dto)
        {
            base.DoProcessServer(dto);

            // The command is read from the received data under "cmd", not from dto.cmd.
            string platName = dto.resposeJSON.GetRecd<string>("cmd");
            switch (platName) {
                    case "1001":
                        break;

                    case "1000":
                        break;
                }
        } 
    }
}
