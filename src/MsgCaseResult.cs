using System.Collections;
using Newtonsoft.Json;

/// <summary>
/// The reply a BaseMsgCase handles, by key; a missing key reads as null.
/// </summary>
public class MsgCaseResult : Hashtable
{
    public bool HasObjectKey(string key)
    {
        return ContainsKey(key);
    }

    public string Serialize()
    {
        return JsonConvert.SerializeObject(this);
    }
}
