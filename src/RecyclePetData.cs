using Com.Zalsafen.Common.UI;

/// <summary>
/// A row of RecyclePetUI's list: a pet of the player and whether it is checked to be released.
/// </summary>
public class RecyclePetData : YxWrapItemData
{
    public PetData petData;
    public bool isChecked;
}
