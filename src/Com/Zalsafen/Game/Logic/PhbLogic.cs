using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// The rankings (msg "phb", PhbAction, PhbMgr).
    /// </summary>
    public class PhbLogic : ABaseLogic
    {
        /// <summary>
        /// Asks for a ranking type: a ranking already held answers at once from its last reply,
        /// unless isMust, which asks the server for the rows after those held.
        /// </summary>
        public void GetDatas(PhbDto dto)
        {
            PhbRecord record = PhbMgr.i.GetRecord(dto.type);
            if (!dto.isMust && record.resposeJSON != null)
            {
                dto.resposeJSON = record.resposeJSON;
                dto.ExecuteUICallback();
                return;
            }
            dto.msg = "phb";
            dto.cmd = "1";
            dto.start = dto.isMust ? record.datas.Count : 0;
            SendHTTPRequest(dto);
        }
    }
}
