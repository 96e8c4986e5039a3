using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The rankings received (msg "phb"), one record by ranking type.
    /// </summary>
    public class PhbMgr
    {
        private static PhbMgr _i;

        public static PhbMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new PhbMgr();
                }
                return _i;
            }
        }

        private Dictionary<int, PhbRecord> records = new Dictionary<int, PhbRecord>();

        /// <summary>
        /// The record of a ranking type; an empty one before its first reply.
        /// </summary>
        public PhbRecord GetRecord(int type)
        {
            PhbRecord record;
            if (!records.TryGetValue(type, out record))
            {
                record = new PhbRecord();
                record.type = type;
                records[type] = record;
            }
            return record;
        }

        /// <summary>
        /// A ranking reply: its rows ("phb_list") are the ranking's rows from start on, ranked by
        /// their place; "my_rank" is the player's own rank.
        /// </summary>
        public void ParseRecord(int type, int start, JSONObject json)
        {
            PhbRecord record = GetRecord(type);
            if (start <= 0)
            {
                record.datas.Clear();
            }
            ArrayList list = json.GetRecd<ArrayList>("phb_list");
            if (list != null)
            {
                foreach (object row in list)
                {
                    PhbData data = new PhbData();
                    data.Parese(row as Hashtable, type);
                    data.rank = record.datas.Count + 1;
                    record.datas.Add(data);
                }
            }
            record.myRank = json.GetRecd<int>("my_rank", 0);
            record.resposeJSON = json;
        }
    }
}
