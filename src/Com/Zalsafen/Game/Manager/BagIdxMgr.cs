using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The sold counts of the shop items limited in count (ShopItem.leftCount), from the reply of
    /// "bag_idx" cmd "1": "bag_idx_data" holds the count sold of each item id.
    /// </summary>
    public class BagIdxMgr
    {
        private static BagIdxMgr _i;

        public static BagIdxMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BagIdxMgr();
                }
                return _i;
            }
        }

        private Dictionary<string, BagIdxData> datas = new Dictionary<string, BagIdxData>();

        public void ParseData(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            foreach (DictionaryEntry entry in table)
            {
                BagIdxData data = new BagIdxData();
                data.itemId = entry.Key.ToString();
                data.nowSaleCnt = Com.Zalsafen.Common.JSON.JSONObject.ConvertVal<int>(entry.Value, 0);
                datas[data.itemId] = data;
            }
        }

        /// <summary>
        /// The sold count of an item id, null when none was told.
        /// </summary>
        public BagIdxData GetBagIdxData(string itemId)
        {
            BagIdxData data;
            if (itemId != null && datas.TryGetValue(itemId, out data))
            {
                return data;
            }
            return null;
        }
    }
}
