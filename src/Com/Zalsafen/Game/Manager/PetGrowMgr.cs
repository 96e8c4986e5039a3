using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Pet growth: holds the entries of xml/cfg_petgrow, the maxima of the care values by the pet's
    /// level.
    /// </summary>
    public class PetGrowMgr
    {
        private static XmlNodeList growNodes;

        private static PetGrowMgr _i;

        public static PetGrowMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new PetGrowMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// The entries by level, in the order of the file.
        /// </summary>
        private static List<PetGrowData> growList = new List<PetGrowData>();

        /// <summary>
        /// The text of xml/cfg_petgrow; its entries are kept as parsed.
        /// </summary>
        public static string xml
        {
            set
            {
                growNodes = XMLFactory.GetChildNodes(value);
                growList.Clear();
                foreach (XmlNode node in XMLFactory.Elements(growNodes))
                {
                    PetGrowData data = new PetGrowData();
                    data.m_nLv = XMLFactory.IntAttr(node, "lv");
                    data.m_nEatMax = XMLFactory.IntAttr(node, "eat_max");
                    data.m_nDrinkMax = XMLFactory.IntAttr(node, "drink_max");
                    data.m_nCleanMax = XMLFactory.IntAttr(node, "clean_max");
                    data.m_nEmotionMax = XMLFactory.IntAttr(node, "emotion_max");
                    growList.Add(data);
                }
            }
        }

        /// <summary>
        /// The entry of the highest level not above lv (the first entry for a lower level); the
        /// default maxima of 100 when the file has no entry.
        /// </summary>
        public PetGrowData GetDataByLv(int lv)
        {
            PetGrowData found = null;
            for (int n = 0; n < growList.Count; n++)
            {
                if (growList[n].m_nLv <= lv && (found == null || growList[n].m_nLv > found.m_nLv))
                {
                    found = growList[n];
                }
            }
            if (found == null)
            {
                found = growList.Count > 0 ? growList[0] : new PetGrowData();
            }
            return found;
        }
    }
}
