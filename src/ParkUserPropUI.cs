/// <summary>
/// A player of the park (opened by a tap on the player's pet, ParkFG): the player's name and level.
/// </summary>
public class ParkUserPropUI : YxBaseUI
{
    public UILabel lblName;
    public UILabel lblLevel;

    private UserData userData;

    public UserData UserData
    {
        get { return userData; }
    }

    public static void OpenUI(UserData userData)
    {
        ParkUserPropUI ui = UIParent.AddUIToLayer<ParkUserPropUI>(UILayerDef.MiddleLayer);
        ui.SetParam(userData);
    }

    /// <summary>
    /// The player it shows.
    /// </summary>
    public void SetParam(object param)
    {
        userData = param as UserData;
        if (userData != null)
        {
            lblName.text = userData.m_NickName;
            lblLevel.text = userData.m_nLv.ToString();
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<ParkUserPropUI>();
    }
}
