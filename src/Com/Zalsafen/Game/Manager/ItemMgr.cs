using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Items: holds the entries of xml/cfg_item, their descriptions and the paint-find settings.
    /// </summary>
    public class ItemMgr
    {
        private static ItemMgr _i;

        public static ItemMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new ItemMgr();
                }
                return _i;
            }
        }

        private XmlNodeList itemNodes;
        private XmlNodeList itemDesNodes;
        private XmlNodeList paintFindNodes;

        /// <summary>
        /// The text of xml/cfg_item; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                itemNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_item_des; its entries are kept as parsed.
        /// </summary>
        public string itemDesXml
        {
            set
            {
                itemDesNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/cfg_paint_find; its entries are kept as parsed.
        /// </summary>
        public string paintFindXml
        {
            set
            {
                paintFindNodes = XMLFactory.GetChildNodes(value);
            }
        }

        private XmlNodeList parsedItemNodes;
        private XmlNodeList parsedItemDesNodes;
        private Dictionary<string, StdItem> stdItems = new Dictionary<string, StdItem>();
        private Dictionary<string, ItemDescription> itemDess = new Dictionary<string, ItemDescription>();

        /// <summary>
        /// The prototype of an item id from cfg_item, null for an id it does not hold.
        /// </summary>
        public StdItem GetStdItem(string sId)
        {
            StdItem item;
            if (sId != null && StdItems.TryGetValue(sId, out item))
            {
                return item;
            }
            return null;
        }

        public bool HasItem(string sId)
        {
            return GetStdItem(sId) != null;
        }

        /// <summary>
        /// The name and description of an item id from cfg_item_des, null for an id it does not hold.
        /// </summary>
        public ItemDescription GetItemDes(string sId)
        {
            if (itemDesNodes != parsedItemDesNodes)
            {
                parsedItemDesNodes = itemDesNodes;
                itemDess = new Dictionary<string, ItemDescription>();
                foreach (XmlNode node in XMLFactory.Elements(itemDesNodes))
                {
                    ItemDescription des = new ItemDescription();
                    des.sId = XMLFactory.Attr(node, "item_id", string.Empty);
                    des.name = XMLFactory.Attr(node, "name", string.Empty);
                    des.des = XMLFactory.Attr(node, "des", string.Empty);
                    itemDess[des.sId] = des;
                }
            }
            ItemDescription found;
            if (sId != null && itemDess.TryGetValue(sId, out found))
            {
                return found;
            }
            return null;
        }

        /// <summary>
        /// cfg_item's entries by item id, read again when the xml was set anew. The numeric id is
        /// the item id read as hex (0x60500001 is an ITEM of sub 5); required lists item ids
        /// joined with "_".
        /// </summary>
        private Dictionary<string, StdItem> StdItems
        {
            get
            {
                if (itemNodes != parsedItemNodes)
                {
                    parsedItemNodes = itemNodes;
                    stdItems = new Dictionary<string, StdItem>();
                    foreach (XmlNode node in XMLFactory.Elements(itemNodes))
                    {
                        StdItem item = new StdItem();
                        item.sId = XMLFactory.Attr(node, "item_id", string.Empty);
                        item.nId = System.Convert.ToInt32(item.sId, 16);
                        item.std = item;
                        item.iconId = XMLFactory.Attr(node, "icon", item.sId);
                        item.fbxId = XMLFactory.Attr(node, "fbx", item.sId);
                        item.maxAddNum = int.Parse(XMLFactory.Attr(node, "max_add", "1"));
                        item.buyAddNum = int.Parse(XMLFactory.Attr(node, "buy_add", "1"));
                        item.expire = int.Parse(XMLFactory.Attr(node, "expire", "0"));
                        item.isTradeable = XMLFactory.Attr(node, "tradeable", "0") == "1";
                        item.vip = int.Parse(XMLFactory.Attr(node, "vip", "0"));
                        // level: the family level the family shop sells it from (FamilyShopItem).
                        item.level = int.Parse(XMLFactory.Attr(node, "level", "0"));
                        item.productId = XMLFactory.Attr(node, "product_id", string.Empty);
                        // attr_type, attr_value: the care values a pot or wash raises (AttributeType),
                        // and by how much a second.
                        item.attributeType = (AttributeType)int.Parse(XMLFactory.Attr(node, "attr_type", "0"));
                        item.addAttributeValue = int.Parse(XMLFactory.Attr(node, "attr_value", "0"));
                        // paint_find: a placed item searched for coins; paint_height: how high it is.
                        item.paintCanFind = XMLFactory.Attr(node, "paint_find", "0") == "1";
                        item.paintHeight = float.Parse(XMLFactory.Attr(node, "paint_height", "0"), System.Globalization.CultureInfo.InvariantCulture);
                        // shake: how a tap shakes it when placed (PaintItemShakeType), none when absent.
                        item.shakeType = (PaintItemShakeType)int.Parse(XMLFactory.Attr(node, "shake", "0"));
                        // shop: the shop tab and sub tab it is sold on ("type_sub"); bag: the bag
                        // tabs it shows on ("type_sub,type_sub"), type as BagUITypeDef.
                        string shop = XMLFactory.Attr(node, "shop", string.Empty);
                        if (shop.Length > 0)
                        {
                            string[] typeSub = shop.Split('_');
                            item.shopTypeSub = new TypeSub(int.Parse(typeSub[0]), int.Parse(typeSub[1]));
                        }
                        item.bagTypeSub = new List<TypeSub>();
                        foreach (string bag in XMLFactory.Attr(node, "bag", string.Empty).Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] typeSub = bag.Split('_');
                            item.bagTypeSub.Add(new TypeSub(int.Parse(typeSub[0]), int.Parse(typeSub[1])));
                        }
                        string required = XMLFactory.Attr(node, "required", string.Empty);
                        if (required.Length > 0)
                        {
                            item.requiredItem = required.Split('_');
                        }
                        stdItems[item.sId] = item;
                    }
                }
                return stdItems;
            }
        }

    }
}
