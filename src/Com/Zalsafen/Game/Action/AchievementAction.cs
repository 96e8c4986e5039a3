using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "achieve" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class AchievementAction : AbstractBaseAction
    {
        /// <summary>
        /// cmd "1": the progress ("achieve_data") of the player asked for (the loading screen's
        /// request and AchievementDto.userId 0 or the player's own id ask for the player's own);
        /// cmd "3": the reward is taken, and what it gives ("bag_data", "money_data") is the
        /// player's.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            switch (dto.cmd)
            {
                case "1":
                    AchievementDto achieveDto = dto as AchievementDto;
                    bool isMine = achieveDto == null || achieveDto.userId == 0 || achieveDto.userId == UserMgr.i.MyUserId;
                    AchievementMgr.i.ParseAchieveData(dto.GetRecd<Hashtable>("achieve_data"), isMine);
                    break;
                case "3":
                    AchievementMgr.i.SetRewarded(((AchievementDto)dto).id);
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        BagMgr.i.ParseDataAndAddItem(dto.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId, false, false, false);
                    }
                    if (dto.resposeJSON.RecdHasKey("money_data"))
                    {
                        UserMgr.i.MyUserData.moneyData.ParseData(dto.resposeJSON);
                    }
                    break;
            }
        }
    }
}
