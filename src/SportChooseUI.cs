/// <summary>
/// The choice of sports on the street; it is closed with the street.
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
