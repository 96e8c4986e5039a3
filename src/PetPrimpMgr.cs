using System.Xml;
using Com.Zalsafen.Common.Factory;

/// <summary>
/// Pet primping: holds the entries of xml/lan/&lt;lang&gt;/cfg_mlxc.
/// </summary>
public class PetPrimpMgr
{
    private static XmlNodeList cfgNodes;

    /// <summary>
    /// The text of xml/lan/&lt;lang&gt;/cfg_mlxc; its entries are kept as parsed.
    /// </summary>
    public static string cfgXml
    {
        set
        {
            cfgNodes = XMLFactory.GetChildNodes(value);
        }
    }
    private static PetPrimpMgr _i;

    public static PetPrimpMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetPrimpMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// The rank the charm list shows from (0: the top).
    /// </summary>
    public int curRank;

    /// <summary>
    /// The charm list goes to the rank (CharmLogic.JumpToRank); no request is needed.
    /// </summary>
    public void JumpToRank(int rank)
    {
        curRank = rank < 0 ? 0 : rank;
    }
}
