/*
 * Base type whose virtual ParseData returns null unless a subclass overrides it.
 */
using System.Collections.Generic;

public class PristineItem
{
    public string sId;

    public virtual Dictionary<string, PristineItem> ParseData(string xml)
    {
        return null;
    }
}
