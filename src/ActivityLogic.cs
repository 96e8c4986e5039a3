using Com.Zalsafen.Common.Logic;

/// <summary>
/// The activity requests (msg "activity"); the reply goes to the dto's callback
/// (SummerActivityUI.SummerActivityUICallBack reads its cmd).
/// </summary>
public class ActivityLogic : ABaseLogic
{
    public const string MSG = "activity";

    /// <summary>
    /// Sends the request of an activity kind: 0 asks for the activities and the player's progress
    /// (cmd "1"); an item of a kind claims it: recharge cmd "4", exchange "3", buy "8", sign-in
    /// "11", VIP "10", online time "7" (the package of the time online, the server knows which).
    /// </summary>
    public void SendCommonActivityMsg(int type, ActivityDto dto)
    {
        dto.msg = MSG;
        switch (type)
        {
            case 0:
                dto.cmd = "1";
                break;
            case (int)ActivityType.RECHARGE:
                dto.cmd = "4";
                break;
            case (int)ActivityType.EXCHANGE:
                dto.cmd = "3";
                break;
            case (int)ActivityType.BUY:
                dto.cmd = "8";
                break;
            case (int)ActivityType.REGISTER:
                dto.cmd = "11";
                break;
            case (int)ActivityType.VIP:
                dto.cmd = "10";
                break;
            case (int)ActivityType.ONLINE:
                dto.cmd = "7";
                break;
            default:
                return;
        }
        SendHTTPRequest(dto);
    }
    /// <summary>
    /// Asks for the activities and the player's progress (cmd "1", ActivityUI).
    /// </summary>
    public void SendGetMsg(ActivityDto dto)
    {
        SendCommonActivityMsg(0, dto);
    }

    /// <summary>
    /// Asks for the player's recharge in the activity again (cmd "9").
    /// </summary>
    public void SendGetRechargeMsg(ActivityDto dto)
    {
        Send("9", dto);
    }

    /// <summary>
    /// Takes the recharge reward dto.id (cmd "4", ActivityRechargeItem).
    /// </summary>
    public void SendGetRechageItemMsg(ActivityDto dto)
    {
        SendCommonActivityMsg((int)ActivityType.RECHARGE, dto);
    }

    /// <summary>
    /// Exchanges activity points for the item of dto.id (cmd "3", ActivityExchangeItem).
    /// </summary>
    public void SendExchangeItem(ActivityDto dto)
    {
        SendCommonActivityMsg((int)ActivityType.EXCHANGE, dto);
    }

    /// <summary>
    /// Takes the sign-in reward of the day dto.id of the summer activity (cmd "5",
    /// SummerActivityMgr's activity 1).
    /// </summary>
    public void SendExchangeDailyMsg(ActivityDto dto)
    {
        Send("5", dto);
    }

    /// <summary>
    /// Takes the recharge reward dto.id of the summer activity (cmd "4", its activity 2).
    /// </summary>
    public void SendExchangePayPointMsg(ActivityDto dto)
    {
        Send("4", dto);
    }

    /// <summary>
    /// Takes the VIP reward dto.id of the summer activity (cmd "10", its activity 3).
    /// </summary>
    public void SendExchangeVipMsg(ActivityDto dto)
    {
        Send("10", dto);
    }

    private void Send(string cmd, ActivityDto dto)
    {
        dto.msg = MSG;
        dto.cmd = cmd;
        SendHTTPRequest(dto);
    }

    /// <summary>
    /// Asks for an activity point over a pet (cmd "2"); the reply's callback pops the activity
    /// item over the pet.
    /// </summary>
    public void SendAddActPoint(ActivityDto dto)
    {
        dto.msg = MSG;
        dto.cmd = "2";
        SendHTTPRequest(dto);
    }
}
