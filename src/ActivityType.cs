/// <summary>
/// The kinds of the activities of cfg_activity (its "type" attribute, CommonActivityData.type):
/// 1 recharge, 2 sign-in, 3 exchange and 4 buy (ActivityUI lists 1 and 3), 5 VIP, 6 online time.
/// </summary>
public enum ActivityType
{
    RECHARGE = 1,
    REGISTER = 2,
    EXCHANGE = 3,
    BUY = 4,
    VIP = 5,
    ONLINE = 6,
}
