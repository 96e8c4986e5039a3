using System.Collections.Generic;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One first-charge package of xml/lan/&lt;lang&gt;/cfg_charge_awards: the credit (VIP bones)
    /// that unlocks it and the items it gives, item id to count.
    /// </summary>
    public class ChargeAwardsProp
    {
        public int id;
        public string name = string.Empty;
        public int nCredit;
        public Dictionary<string, int> awardsIdNum = new Dictionary<string, int>();
    }
}
