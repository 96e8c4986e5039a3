/// <summary>
/// The wash item (ConsumablesSubs.Wash, the shampoo) used to bathe a pet: put out from the bag, it
/// opens the bath (BatheUI) for the player's pet of the moment, whose soaping it does with its care
/// value (cfg_item's attr_value); it is taken off the room when the bath ends.
/// </summary>
public class WashItem : ItemBase
{
    public override void Init()
    {
        tarPet = PetAICtrl.i == null ? null : PetAICtrl.i.CurrPetAI;
        BatheUI.OpenUI(this);
    }
}
