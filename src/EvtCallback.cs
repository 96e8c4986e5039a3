/// <summary>
/// The outcome of the request whose reply is being handled (BaseMsgCase.Process).
/// </summary>
public class EvtCallback
{
    public static bool IsFail;
}
