/*
 * ReqGet takes a BagIdxDto from GameTool and sends it as cmd "1", setting no msg or callback here.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Logic
{
    public class BagIdxLogic : ABaseLogic
    {
        public void ReqGet()
        {
            BagIdxDto dto = GameTool.GetDto<BagIdxDto>();
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }
    }
}
