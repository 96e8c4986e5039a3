/// <summary>
/// What a price or a fee is paid in: coins (gold, game money) or bones (bought).
/// </summary>
public enum ResourceTypeEnums
{
    COIN = 1,
    BONE = 2,
}
