/// <summary>
/// Where a picked coin comes from (PropManager.CreatPickedCoin).
/// </summary>
public enum CoinSource
{
    TouchPet,
    FindPaint,
}
