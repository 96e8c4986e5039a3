/*
 * Sends baby requests with msg "baby". GetBaby takes a dto from dtoMgr and sends cmd "1"; on a
 * successful reply, BabyMgr runs Check. Adopt sends the caller's dto as cmd "2" and sets no
 * callback of its own.
 */
using UnityEngine;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Logic
{
    public class BabyLogic : ABaseLogic
    {
        public void GetBaby()
        {
            BabyDto dto = dtoMgr.GetDto<BabyDto>();
            dto.msg = "baby";
            dto.cmd = "1";
            dto.netResponseCallback = GetBabyCallBack;
            SendHTTPRequest(dto);
        }

        private void GetBabyCallBack(BaseDto dto)
        {
            if (dto.IsSuccess)
            {
                BabyMgr.i.Check();
            }
        }

        /// <summary>
        /// 领养
        /// </summary>
        public void Adopt(BabyDto babyDto)
        {
            babyDto.msg = "baby";
            babyDto.cmd = "2";
            SendHTTPRequest(babyDto);
        }
    }
}
