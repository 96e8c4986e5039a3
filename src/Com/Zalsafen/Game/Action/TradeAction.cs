using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "trade" (Global.BindActions, TradeLogic): the listings they bring
    /// go to TradeLogic before the dto's callbacks (TradeUI) run through AbstractBaseAction.
    /// </summary>
    public class TradeAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            TradeDto tdto = dto.ParseDto<TradeDto>();
            TradeLogic logic = GameBridge.logicMgr.GetLogic<TradeLogic>();
            switch (dto.cmd)
            {
                case "1":
                    logic.AddTradeDatas((TradeType)tdto.tradeType, dto.GetRecd<Hashtable>("trade_data"), false);
                    break;
                case "2":
                    // Older listings: no UI callback shows them, so the page is shown here.
                    logic.AddTradeDatas((TradeType)tdto.tradeType, dto.GetRecd<Hashtable>("trade_data"), false);
                    logic.FreshCurrentPage();
                    break;
                case "3":
                    logic.OnAddedData(dto.GetRecd<Hashtable>("trade_data"));
                    // The fee in coins is open once a day.
                    if (tdto.timeLimit == TradeMgr.GetFeeData(0).id)
                    {
                        UserMgr.i.MyUserData.LastTradeDateTime = BaseData.nowServerDateTime;
                    }
                    break;
                case "4":
                case "5":
                    logic.RemoveTradeData(tdto.id);
                    break;
                case "6":
                    logic.AddTradeDatas(TradeType.MYITEM, dto.GetRecd<Hashtable>("trade_data"), true);
                    break;
            }
        }
    }
}
