/// <summary>
/// How a placed item shakes (StdItem.shakeType); None does not shake.
/// </summary>
public enum PaintItemShakeType
{
    None,
}
