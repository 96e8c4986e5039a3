using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Interactions: holds the entries of xml/cfg_inter.
    /// </summary>
    public class InterMgr
    {
        private static InterMgr _i;

        public static InterMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new InterMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// The names of the intimacy levels between two players, by level (0 up); a friend who
        /// harvests a placed item at level 3 or more gets a share by level (BagConst.EXTEND_MONEY).
        /// </summary>
        public static string[] DifferentInterLevelName
        {
            get { return Com.Zalsafen.Game.Tool.LocalLang.INTER_LEVEL_NAMES.Split('_'); }
        }

        /// <summary>
        /// The highest intimacy level between the player and the user visited, sent when the
        /// player harvests that user's placed item; the client is told no intimacy between players,
        /// so it is -1 (none), which the request leaves out.
        /// </summary>
        public int GetMaxInterLevelBetweenVisit()
        {
            return -1;
        }

        /// <summary>
        /// The text of xml/cfg_inter; its entries are kept as parsed.
        /// </summary>
        public string Xml
        {
            set
            {
                inters.Clear();
                foreach (XmlNode node in XMLFactory.Elements(XMLFactory.GetChildNodes(value)))
                {
                    InterItem item = new InterItem();
                    item.id = XMLFactory.IntAttr(node, "id");
                    item.cmd = XMLFactory.Attr(node, "cmd");
                    item.name = XMLFactory.Attr(node, "name");
                    item.tip = XMLFactory.Attr(node, "tip");
                    inters.Add(item);
                }
            }
        }

        private List<InterItem> inters = new List<InterItem>();

        /// <summary>
        /// The interactions the player's pet can ask another pet for (InterUI), in the order of
        /// cfg_inter.
        /// </summary>
        public List<InterItem> Inters
        {
            get { return inters; }
        }

        /// <summary>
        /// The interaction sent as that cmd of msg "inter", null when cfg_inter has none.
        /// </summary>
        public InterItem GetInter(string cmd)
        {
            return inters.Find(item => item.cmd == cmd);
        }
    }

    /// <summary>
    /// An interaction of cfg_inter: its id, the cmd of msg "inter" it is sent as (InterDto), its
    /// name, and the tip its reply shows, empty for none ({0} the other pet, {1} the words sent,
    /// {2} the value the pets' mood changes by).
    /// </summary>
    public class InterItem
    {
        public int id;
        public string cmd;
        public string name;
        public string tip;
    }
}
