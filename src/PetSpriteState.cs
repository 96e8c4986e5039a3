/// <summary>
/// A pet's mood as shown by its sprite, from the stage of its emotion (PetAttrValue.GetStage): 0
/// Dispirited to 3 Happy (UserMgr.inPetsDict).
/// </summary>
public enum PetSpriteState
{
    Dispirited = 0,
    Unhappy = 1,
    Normal = 2,
    Happy = 3,
}
