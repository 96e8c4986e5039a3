using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The bags: the player's own and those of the players visited, each item by its key
    /// (item id + "_" + idx), in the order they came; and the number of cells of each bag tab.
    /// A bag entry of a reply is a table with item_id, idx, num, expire, bind, pets_id, location,
    /// find_id, find_end_time, find_user_id, find_nick_name and ttl_money.
    /// </summary>
    public class BagMgr
    {
        public delegate void VoidListBagItemDelegate(List<BagItem> items);

        /// <summary>
        /// Told the new cell count of the bag tab shown when a bag cell card or an extension was
        /// bought or used.
        /// </summary>
        public static VoidIntDelegate BagGridNumberChanged;

        private static BagMgr _i;

        public static BagMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BagMgr();
                }
                return _i;
            }
        }

        private Dictionary<string, List<BagItem>> bags = new Dictionary<string, List<BagItem>>();
        private Dictionary<string, int> bagGrids = new Dictionary<string, int>();

        /// <summary>
        /// The bag of a player: the list of its items, made empty the first time.
        /// </summary>
        public List<BagItem> GetBag(string userId)
        {
            if (userId == null)
            {
                userId = string.Empty;
            }
            List<BagItem> bag;
            if (!bags.TryGetValue(userId, out bag))
            {
                bag = new List<BagItem>();
                bags[userId] = bag;
            }
            return bag;
        }

        /// <summary>
        /// The player's own bag.
        /// </summary>
        public List<BagItem> MyBag
        {
            get { return GetBag(UserMgr.i.strMyUserId); }
        }

        /// <summary>
        /// A new item from a bag entry of a reply.
        /// </summary>
        public BagItem ParseBagItem(Hashtable table, string userId)
        {
            return ParseBagItem(new BagItem(), table, userId, userId == UserMgr.i.strMyUserId);
        }

        /// <summary>
        /// Fills the item with the bag entry: the fields the entry holds replace the item's, the
        /// others stay.
        /// </summary>
        public BagItem ParseBagItem(BagItem item, Hashtable table, string userId, bool isMy)
        {
            if (item == null || table == null)
            {
                return item;
            }
            item.uId = userId;
            item.isMy = isMy;
            if (table.ContainsKey("item_id"))
            {
                item.sId = table.GetVal<string>("item_id");
            }
            if (table.ContainsKey("idx"))
            {
                item.idx = table.GetVal<ulong>("idx");
            }
            item.key = item.sId + "_" + item.idx;
            if (table.ContainsKey("num"))
            {
                item.num = table.GetVal<int>("num");
            }
            else if (item.num < 0)
            {
                item.num = 1;
            }
            if (table.ContainsKey("expire"))
            {
                item.expireDay = CommonUtils.DateParse(table.GetVal<string>("expire"));
            }
            if (table.ContainsKey("bind"))
            {
                item.bind = table.GetVal<int>("bind");
            }
            if (table.ContainsKey("location"))
            {
                item.location = (Location)table.GetVal<int>("location");
            }
            if (table.ContainsKey("pets_id"))
            {
                item.petsId = table.GetVal<int>("pets_id");
            }
            if (table.ContainsKey("find_id"))
            {
                item.findId = table.GetVal<int>("find_id");
            }
            if (table.ContainsKey("find_end_time"))
            {
                item.findEndTime = CommonUtils.DateParse(table.GetVal<string>("find_end_time"));
            }
            if (table.ContainsKey("find_user_id"))
            {
                item.findUserId = table.GetVal<string>("find_user_id");
            }
            if (table.ContainsKey("find_nick_name"))
            {
                item.find_nick_name = table.GetVal<string>("find_nick_name");
            }
            if (table.ContainsKey("ttl_money"))
            {
                item.ttlMoney = table.GetVal<int>("ttl_money");
            }
            return item;
        }

        /// <summary>
        /// The entries of a "bag_data" table (each value one entry) into a player's bag; entries
        /// of items cfg_item does not know are skipped. clearFirst: the bag is emptied first (the
        /// whole bag came); showNote: each item got is told in a tip; isUpdate: an entry replaces
        /// the item of its key (UpdateItem) instead of adding to it (AddItem).
        /// </summary>
        public void ParseDataAndAddItem(Hashtable bagData, string userId, bool clearFirst, bool showNote, bool isUpdate)
        {
            List<BagItem> bag = GetBag(userId);
            if (clearFirst)
            {
                bag.Clear();
            }
            if (bagData == null)
            {
                return;
            }
            foreach (object val in bagData.Values)
            {
                Hashtable table = val as Hashtable;
                if (table == null)
                {
                    continue;
                }
                if (!ItemMgr.i.HasItem(table.GetVal<string>("item_id")))
                {
                    continue;
                }
                BagItem item = ParseBagItem(table, userId);
                if (isUpdate)
                {
                    UpdateItem(item, userId);
                }
                else
                {
                    AddItem(item, userId);
                }
                if (showNote)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.GET_SOME_ITEM, item.num, item.std.name));
                }
            }
        }

        /// <summary>
        /// A bag entry of a reply into the player's bag.
        /// </summary>
        public BagItem AddItem(Hashtable table)
        {
            return AddItem(ParseBagItem(table, UserMgr.i.strMyUserId));
        }

        public BagItem AddItem(BagItem item)
        {
            return AddItem(item, UserMgr.i.strMyUserId);
        }

        /// <summary>
        /// An item into a bag; one of the same key already there takes its values instead (an item
        /// that stacks adds its count). Gives the item kept in the bag.
        /// </summary>
        public BagItem AddItem(BagItem item, string userId)
        {
            if (item == null)
            {
                return null;
            }
            List<BagItem> bag = GetBag(userId);
            BagItem old = Find(bag, item.key);
            if (old == null)
            {
                bag.Add(item);
                return item;
            }
            int num = old.IsAdditive ? old.num + item.num : item.num;
            item.CopyTo(old);
            old.num = num;
            return old;
        }

        /// <summary>
        /// An item of a reply replaces the one of its key in that player's bag, or joins it.
        /// </summary>
        public void UpdateItem(BagItem item, string userId)
        {
            if (item == null)
            {
                return;
            }
            List<BagItem> bag = GetBag(userId);
            int at = bag.FindIndex(x => x.key == item.key);
            if (at < 0)
            {
                bag.Add(item);
            }
            else
            {
                bag[at] = item;
            }
        }

        /// <summary>
        /// A pet's clothes were taken off (PetDressMgr.HandleDressEvent; param: the pet's object):
        /// the bag's items it wore are worn no more.
        /// </summary>
        public void DressCallBack(object param)
        {
            UnityEngine.GameObject pet = param as UnityEngine.GameObject;
            NNPetAI petAI = pet == null ? null : pet.GetComponent<NNPetAI>();
            if (petAI == null || petAI.mPetData == null)
            {
                return;
            }
            foreach (BagItem item in MyBag)
            {
                if (item.petsId == petAI.mPetData.m_PetId)
                {
                    item.petsId = 0;
                }
            }
        }

        public void DeleteItem(BagItem item)
        {
            if (item == null)
            {
                return;
            }
            foreach (List<BagItem> bag in bags.Values)
            {
                bag.RemoveAll(x => x == item || (x.uId == item.uId && x.key == item.key));
            }
        }

        /// <summary>
        /// One of the item used up: its count goes down, and at none it leaves the bag.
        /// </summary>
        public void DecreaseItemNum(BagItem item)
        {
            if (item == null)
            {
                return;
            }
            item.num = item.num - 1;
            if (item.num <= 0)
            {
                DeleteItem(item);
            }
        }

        public BagItem GetItemByKey(string key)
        {
            return Find(MyBag, key);
        }

        public BagItem GetItemByKey(string userId, string key)
        {
            return Find(GetBag(userId), key);
        }

        public BagItem GetItemByItemIdIdx(string itemId, ulong idx)
        {
            return MyBag.Find(x => x.sId == itemId && x.idx == idx);
        }

        /// <summary>
        /// The first item of that id in the player's bag, or null.
        /// </summary>
        public BagItem GetDataByItemId(string itemId)
        {
            return MyBag.Find(x => x.sId == itemId);
        }

        private static BagItem Find(List<BagItem> bag, string key)
        {
            return bag.Find(x => x.key == key);
        }

        /// <summary>
        /// A "cell_cnt" table: the number of cells of each bag tab, keyed "type_sub" (type as
        /// BagUITypeDef).
        /// </summary>
        public void ParseBagGrid(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in table)
            {
                bagGrids[entry.Key.ToString()] = Com.Zalsafen.Common.JSON.JSONObject.ConvertVal<int>(entry.Value, 0);
            }
        }

        /// <summary>
        /// The number of cells of a bag tab, 0 when none was told.
        /// </summary>
        public int GetBagGrid(int type, int sub)
        {
            int count;
            if (bagGrids.TryGetValue(type + "_" + sub, out count))
            {
                return count;
            }
            return 0;
        }
    }
}
