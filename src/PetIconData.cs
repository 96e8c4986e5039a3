using Com.Zalsafen.Common.UI;

/// <summary>
/// A row of the profile's pet list (SelfInfoUI): a pet, or the last row (bIsLast) after the pets.
/// </summary>
public class PetIconData : YxWrapItemData
{
    public PetData data;
    public bool bIsLast = false;
}
