using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Gifts: holds the entries of xml/cfg_gift and the gifts the player has received (from the gift
    /// replies' "gift_list"), by their ids.
    /// </summary>
    public class GiftMgr
    {
        private static GiftMgr _i;

        public static GiftMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new GiftMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// The gifts that can be sent (GiftUI): the item ids of xml/cfg_gift's entries, in order.
        /// </summary>
        public List<string> giftItemIds = new List<string>();

        /// <summary>
        /// The text of xml/cfg_gift; its entries are kept as parsed.
        /// </summary>
        public string Xml
        {
            set
            {
                giftItemIds.Clear();
                foreach (XmlNode node in XMLFactory.Elements(XMLFactory.GetChildNodes(value)))
                {
                    giftItemIds.Add(XMLFactory.Attr(node, "item_id"));
                }
            }
        }

        /// <summary>
        /// The gifts received, by their ids.
        /// </summary>
        public Dictionary<int, GiftData> giftDict = new Dictionary<int, GiftData>();

        /// <summary>
        /// The highest id of the gifts kept (0 with none): the server sends only newer ones.
        /// </summary>
        public int GetMaxId()
        {
            int maxId = 0;
            foreach (int id in giftDict.Keys)
            {
                if (id > maxId)
                {
                    maxId = id;
                }
            }
            return maxId;
        }

        /// <summary>
        /// The gifts of a reply's list join the kept ones.
        /// </summary>
        public void ParseGiftList(ArrayList list)
        {
            if (list == null)
            {
                return;
            }
            foreach (object entry in list)
            {
                Hashtable table = entry as Hashtable;
                if (table == null)
                {
                    continue;
                }
                GiftData gift = new GiftData();
                gift.Parse(table);
                giftDict[gift.id] = gift;
            }
        }

        public void RemoveGift(int id)
        {
            giftDict.Remove(id);
        }

        public GiftData GetGift(int id)
        {
            GiftData gift;
            giftDict.TryGetValue(id, out gift);
            return gift;
        }
    }
}
