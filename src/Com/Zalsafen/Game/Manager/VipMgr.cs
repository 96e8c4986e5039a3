using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// VIP levels: holds the entries of xml/lan/&lt;lang&gt;/cfg_Vip.
    /// </summary>
    public class VipMgr
    {
        private static VipMgr _i;

        public static VipMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new VipMgr();
                }
                return _i;
            }
        }

        private XmlNodeList vipNodes;

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_Vip; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                vipNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The VIP levels of cfg_Vip in its order: each entry's "lv" and "privilege".
        /// </summary>
        public List<VipItem> GetVipItems()
        {
            List<VipItem> items = new List<VipItem>();
            if (vipNodes == null)
            {
                return items;
            }
            foreach (XmlNode node in vipNodes)
            {
                if (node.Attributes == null || node.Attributes["lv"] == null)
                {
                    continue;
                }
                VipItem item = new VipItem();
                item.nLv = CommonUtils.ParseInt(node.Attributes["lv"].Value);
                item.strPrivilege = node.Attributes["privilege"] == null ? string.Empty : node.Attributes["privilege"].Value;
                items.Add(item);
            }
            return items;
        }
    }
}
