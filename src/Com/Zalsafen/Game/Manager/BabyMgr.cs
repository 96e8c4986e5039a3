using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The litters the player has a part in (BabyData), by their ids. Check opens the choice of a
    /// puppy (SelectPetUI) for the first litter where it is the player's turn.
    /// </summary>
    public class BabyMgr
    {
        private static BabyMgr _i;

        public static BabyMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BabyMgr();
                }
                return _i;
            }
        }

        private Dictionary<int, BabyData> babyDict = new Dictionary<int, BabyData>();

        /// <summary>
        /// A litter from its table, kept in place of an earlier record of it.
        /// </summary>
        public BabyData ParseBabyData(Hashtable table)
        {
            if (table == null)
            {
                return null;
            }
            BabyData babyData = new BabyData();
            babyData.Parse(table);
            babyDict[babyData.babyId] = babyData;
            return babyData;
        }

        /// <summary>
        /// The litter of the id, or null.
        /// </summary>
        public BabyData GetBabyData(int babyId)
        {
            BabyData babyData;
            babyDict.TryGetValue(babyId, out babyData);
            return babyData;
        }

        /// <summary>
        /// Drops the litters the player is done with (claimed a puppy, or none left), then opens the
        /// choice for the first one where it is the player's turn, unless the choice or the naming
        /// is open already.
        /// </summary>
        public void Check()
        {
            List<int> done = new List<int>();
            foreach (BabyData babyData in babyDict.Values)
            {
                if (babyData.IsMyAdopted || babyData.GetValidPetDatas().Count == 0)
                {
                    done.Add(babyData.babyId);
                }
            }
            foreach (int babyId in done)
            {
                babyDict.Remove(babyId);
            }

            if (UIParent.GetUI<SelectPetUI>() != null || UIParent.GetUI<InputPetNameUI>() != null)
            {
                return;
            }
            foreach (BabyData babyData in babyDict.Values)
            {
                if (babyData.CanChoose)
                {
                    SelectPetUI.OpenUI(babyData);
                    return;
                }
            }
        }
    }
}
