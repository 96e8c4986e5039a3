/// <summary>
/// What a pet's AI does now (NNPetAI.curPetAIParam): the behaviour it plays and the action it
/// shows.
/// </summary>
public class PetAIParam
{
    public NAIBehaviorData curPlayBehavior = new NAIBehaviorData();
    public string curAction = string.Empty;
}
