/// <summary>
/// A behaviour a pet's AI plays (PetAIParam.curPlayBehavior): its name and the state it belongs to
/// ("ai": the pet's own, "humer": one the player or the game gave it, "stand"...).
/// </summary>
public class NAIBehaviorData
{
    public string name = string.Empty;
    public string stateType = string.Empty;
}
