/// <summary>
/// What the level-up notice (UserUpgradeUI) shows.
/// </summary>
public enum E_UPGRADE_UI_TYPE
{
    E_NONE,
    //升级无物品奖励
    E_UPGRADE_NO_PRIZE,
    //升级有物品奖励
    E_UPGRADE_WITH_PRIZE,
    //获得物品奖励
    E_GOT_PRIZE,
}
