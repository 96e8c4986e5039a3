/// <summary>
/// The choice of sports on the street. For now only what StreetUI calls: closed with the street.
/// </summary>
public class SportChooseUI : YxBaseUI
{
    /// <summary>
    /// The open screen, or null.
    /// </summary>
    public static SportChooseUI i
    {
        get { return UIParent.GetUI<SportChooseUI>(); }
    }
}
