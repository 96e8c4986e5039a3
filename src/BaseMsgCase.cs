using System.Collections.Generic;

/// <summary>
/// The handling of one request's reply: req is the request's path (e.g. "/res/resver"), result the
/// reply, actionParams the request's parameters; Process handles it.
/// </summary>
public abstract class BaseMsgCase
{
    public string req;
    public MsgCaseResult result = new MsgCaseResult();
    public Dictionary<string, string> actionParams = new Dictionary<string, string>();

    public abstract void Process();
}
