/// <summary>
/// Keys of a request's parameters (BaseMsgCase.actionParams).
/// </summary>
public class ReqConst
{
    /// <summary>
    /// The reply's content as JSON text.
    /// </summary>
    public const string REQ_PARAM = "req_param";
}
