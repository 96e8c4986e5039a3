/// <summary>
/// An interaction between the player's pet and another player's pet (opened in the park by a tap on
/// the other pet, ParkFG): the two pets and whether the player asks for it.
/// </summary>
public class InterUI : YxBaseUI
{
    public NNPetAI myPetAI;
    public NNPetAI otherPetAI;

    /// <summary>
    /// The player asks for the interaction (not asked by the other).
    /// </summary>
    public bool isInviter;

    public static InterUI Open(NNPetAI myPetAI, NNPetAI otherPetAI, bool isInviter)
    {
        InterUI ui = UIParent.AddUIToLayer<InterUI>(UILayerDef.MiddleLayer);
        ui.myPetAI = myPetAI;
        ui.otherPetAI = otherPetAI;
        ui.isInviter = isInviter;
        return ui;
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<InterUI>();
    }
}
