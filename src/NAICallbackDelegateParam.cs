/// <summary>
/// What a pet AI's callback is told when the state or action it waited for ends
/// (NAIUtils.SetState): the pet, the behaviour or action that ended and the caller's param.
/// </summary>
public class NAICallbackDelegateParam
{
    public NNPetAI petAI;
    public string name;
    public object param;
}
