using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using System.Globalization;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The shop: holds the entries of xml/cfg_shop.
    /// </summary>
    public class ShopMgr
    {
        private static ShopMgr _i;

        public static ShopMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new ShopMgr();
                }
                return _i;
            }
        }

        private XmlNodeList shopNodes;

        /// <summary>
        /// The text of xml/cfg_shop; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                shopNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// Set when the shop was opened to buy energy (OpenShopPower): the energy item bought is used
        /// at once, and its use says so (BagLogic).
        /// </summary>
        public bool isAutoUse;

        private XmlNodeList parsedShopNodes;
        private List<ShopItem> shopItems = new List<ShopItem>();

        /// <summary>
        /// cfg_shop's entries in their order, read again when the xml was set anew: item_id,
        /// currency (CurrencyType), price, hot, vip_off (1: VIP discount), sale_type
        /// (ShopItemSaleType), max_sale, sale_start / sale_end, act_type and is_sale (0: not
        /// listed).
        /// </summary>
        public List<ShopItem> ShopItems
        {
            get
            {
                if (shopNodes != parsedShopNodes)
                {
                    parsedShopNodes = shopNodes;
                    shopItems = new List<ShopItem>();
                    foreach (XmlNode node in XMLFactory.Elements(shopNodes))
                    {
                        ShopItem item = new ShopItem();
                        item.sId = XMLFactory.Attr(node, "item_id", string.Empty);
                        item.currencyType = (CurrencyType)int.Parse(XMLFactory.Attr(node, "currency", "1"));
                        item.strPrice = XMLFactory.Attr(node, "price", "0");
                        item.price = float.Parse(item.strPrice, CultureInfo.InvariantCulture);
                        item.hot = int.Parse(XMLFactory.Attr(node, "hot", "0"));
                        item.vipOff = int.Parse(XMLFactory.Attr(node, "vip_off", "0"));
                        item.saleType = (ShopItemSaleType)int.Parse(XMLFactory.Attr(node, "sale_type", "0"));
                        item.maxSaleCount = int.Parse(XMLFactory.Attr(node, "max_sale", "0"));
                        item.saleStartTime = CommonUtils.DateParse(XMLFactory.Attr(node, "sale_start", string.Empty));
                        item.saleEndTime = CommonUtils.DateParse(XMLFactory.Attr(node, "sale_end", string.Empty));
                        item.actType = int.Parse(XMLFactory.Attr(node, "act_type", "0"));
                        item.isSale = XMLFactory.Attr(node, "is_sale", "1") == "1";
                        shopItems.Add(item);
                    }
                }
                return shopItems;
            }
        }

        /// <summary>
        /// The shop entry of an item id, null when the shop does not sell it.
        /// </summary>
        public ShopItem GetData(string sId)
        {
            return ShopItems.Find(x => x.sId == sId);
        }

        /// <summary>
        /// Opens the shop on its bone tab (bones are bought for cash).
        /// </summary>
        public void OpenShopBone(object param)
        {
            ShopUI.OpenUI(0, ShopUI.TYPE_BONE, 0);
        }

        /// <summary>
        /// Opens the shop on its energy items; the one bought is used at once.
        /// </summary>
        public void OpenShopPower(object param)
        {
            ShopUI.OpenUI(0, 0, ShopUI.SUB_POWER);
            isAutoUse = true;
        }

    }
}
