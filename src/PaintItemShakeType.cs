/// <summary>
/// How a placed item shakes (StdItem.shakeType); None does not shake.
/// </summary>
public enum PaintItemShakeType
{
    None,
    /// <summary>
    /// A tap swings it, less each swing, until it rests (ItemManager.ShakeItem).
    /// </summary>
    SlowDown,
}
