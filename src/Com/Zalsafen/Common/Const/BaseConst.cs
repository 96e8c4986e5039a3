namespace Com.Zalsafen.Common.Const
{
    /// <summary>
    /// Base of the constant classes.
    /// </summary>
    public class BaseConst
    {
    }
}
