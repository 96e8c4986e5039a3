/*
 * Sends charm requests. Each request method converts the given dto to a CharmDto with ParseDto,
 * sets msg "charm" and cmd "1" refresh, "2" score or "3" rank, and sends the converted dto.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    public class CharmLogic : ABaseLogic
    {
        public void GetRefrashData(BaseDto dto)
        {
            CharmDto cDto = dto.ParseDto<CharmDto>();
            cDto.msg = "charm";
            cDto.cmd = "1";
            SendHTTPRequest(cDto);
        }

        public void GetRankData(BaseDto dto)
        {
            CharmDto cDto = dto.ParseDto<CharmDto>();
            cDto.msg = "charm";
            cDto.cmd = "3";
            SendHTTPRequest(cDto);
        }

        public void SendGetScoreData(BaseDto dto)
        {
            CharmDto cDto = dto.ParseDto<CharmDto>();
            cDto.msg = "charm";
            cDto.cmd = "2";
            SendHTTPRequest(cDto);
        }
        /// <summary>
        /// Jumping to a rank sends no request; the rank goes straight to PetPrimpMgr.
        /// </summary>
        public void JumpToRank(int rank)
        {
            PetPrimpMgr.i.JumpToRank(rank);
        }
    }
}
