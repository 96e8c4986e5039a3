/*
 * Sends the handshake: the incoming dto is turned into a HandShakeDto through ParseDto, given the
 * fixed message and command from HandShakeConst, and posted over HTTP.
 */
namespace Com.Zalsafen.Common.Logic.Impl
{
    using Com.Zalsafen.Common.Const;
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Dto.Impl;
    using Com.Zalsafen.Common.Logic;

    public class HandShakeLogic : ABaseLogic
    {
        public const string METHOD_HANDSHAKE = "HandShake";

        public void HandShake(BaseDto dto)
        {
            HandShakeDto handShakeDto = dto.ParseDto<HandShakeDto>();
            handShakeDto.msg = HandShakeConst.MSG_VAL;
            handShakeDto.cmd = HandShakeConst.CMD_HANDSHAKE;
            base.SendHTTPRequest(handShakeDto);
        }
    }
}
