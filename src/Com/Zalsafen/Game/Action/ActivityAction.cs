using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "activity" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class ActivityAction : AbstractBaseAction
    {
        /// <summary>
        /// A reward of the summer activity (its rows send their SummerActivityData along) goes to
        /// SummerActivityMgr; any other reply to CommonActivityMgr, the list (cmd "1") to both.
        /// What a reply gives ("bag_data") is in the bag, what it costs or gives in money
        /// ("money_data") in the player's money.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (dto.uiCallbackParam is SummerActivityData)
            {
                SummerActivityMgr.i.ParseExchangeMsg(dto.resposeJSON);
                return;
            }
            if (dto.cmd == "1")
            {
                SummerActivityMgr.i.ParseGetMsg(dto.resposeJSON);
            }
            if (dto.resposeJSON.RecdHasKey("activity_data"))
            {
                CommonActivityMgr.i.ParseCommonActivityMsg(dto.resposeJSON);
            }
            if (dto.resposeJSON.RecdHasKey("money_data"))
            {
                UserMgr.i.MyUserData.moneyData.ParseData(dto.resposeJSON);
            }
        }
    }
}
