using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// One ranking as far as it has been received (PhbMgr): its rows in order, the player's own
    /// rank (0 or less: not in the top 100) and the last reply, which answers a request that need
    /// not go to the server again.
    /// </summary>
    public class PhbRecord
    {
        public int type;
        public List<PhbData> datas = new List<PhbData>();
        public int myRank;
        public JSONObject resposeJSON;
    }
}
