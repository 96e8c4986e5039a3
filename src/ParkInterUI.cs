using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The park's interaction screen: the pet interacted with, and paying a prop's cost.
/// </summary>
public class ParkInterUI : YxBaseUI
{
    /// <summary>
    /// The other player's pet the interaction is with (set when its pet is tapped, ParkFG).
    /// </summary>
    public static PetData petData;

    /// <summary>
    /// Takes the prop's cost in bones from the player, bound bones first; without enough bones
    /// nothing is taken and false comes back.
    /// </summary>
    public static bool DecreaseUserMoney(ParkInterProp prop)
    {
        MoneyData money = UserMgr.i.MyUserData.moneyData;
        if (money.BindBone + money.Bone < prop.cost)
        {
            TipMgr.i.Alert(LocalLang.POOR_BONE_TO_BUY);
            return false;
        }
        int fromBind = prop.cost < money.BindBone ? prop.cost : money.BindBone;
        money.BindBone -= fromBind;
        money.Bone -= prop.cost - fromBind;
        return true;
    }
}
