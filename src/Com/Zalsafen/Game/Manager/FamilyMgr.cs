using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Families: holds the entries of the family level, position, power and storage-level xml, and
    /// the player's own family with its members as the family replies bring them (FamilyAction).
    /// </summary>
    public class FamilyMgr
    {
        private static FamilyMgr _i;

        public static FamilyMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new FamilyMgr();
                }
                return _i;
            }
        }

        private XmlNodeList levelNodes;
        private XmlNodeList positionNodes;
        private XmlNodeList powerNodes;
        private XmlNodeList storageLevelNodes;

        private Dictionary<int, FamilyLevel> levels = new Dictionary<int, FamilyLevel>();
        private Dictionary<int, FamilyPosition> positions = new Dictionary<int, FamilyPosition>();
        private Dictionary<int, FamilyStorageLevel> storageLevels = new Dictionary<int, FamilyStorageLevel>();

        private FamilyInfoData myFamilyInfoData;
        private List<FamilyMemData> memDatas = new List<FamilyMemData>();

        /// <summary>
        /// The family's notices, message board, news and join requests as the last family reply
        /// brought them (no screen of this client shows them).
        /// </summary>
        public Hashtable noticeData;
        public Hashtable msgBoradData;
        public Hashtable dynamicData;
        public Hashtable requestData;

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_family_level; its entries are kept as parsed: id (the
        /// level), name, total_num and the members of each rank (leader, sub_leader, mem_one, mem_two,
        /// mem_three, mem_normal), the money and liveness an upgrade to it needs, top (2: the top
        /// level).
        /// </summary>
        public string XmlFamilyLevel
        {
            set
            {
                levelNodes = XMLFactory.GetChildNodes(value);
                levels.Clear();
                foreach (XmlNode node in XMLFactory.Elements(levelNodes))
                {
                    FamilyLevel level = new FamilyLevel();
                    level.id = XMLFactory.IntAttr(node, "id");
                    level.name = XMLFactory.Attr(node, "name");
                    level.total_num = XMLFactory.IntAttr(node, "total_num");
                    level.leader = XMLFactory.IntAttr(node, "leader");
                    level.sub_leader = XMLFactory.IntAttr(node, "sub_leader");
                    level.mem_one = XMLFactory.IntAttr(node, "mem_one");
                    level.mem_two = XMLFactory.IntAttr(node, "mem_two");
                    level.mem_three = XMLFactory.IntAttr(node, "mem_three");
                    level.mem_normal = XMLFactory.IntAttr(node, "mem_normal");
                    level.money = XMLFactory.IntAttr(node, "money");
                    level.liveness = XMLFactory.IntAttr(node, "liveness");
                    level.Top = XMLFactory.IntAttr(node, "top");
                    levels[level.id] = level;
                }
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_family_position; its entries are kept as parsed: id (1
        /// an ordinary member up to 6 the leader), name and what the position asks (limit_level,
        /// limit_liveness, limit_donate_money, limit_num).
        /// </summary>
        public string XmlFamilyPosition
        {
            set
            {
                positionNodes = XMLFactory.GetChildNodes(value);
                positions.Clear();
                foreach (XmlNode node in XMLFactory.Elements(positionNodes))
                {
                    FamilyPosition position = new FamilyPosition();
                    position.id = XMLFactory.IntAttr(node, "id");
                    position.name = XMLFactory.Attr(node, "name");
                    position.initName = position.name;
                    position.limit_level = XMLFactory.IntAttr(node, "limit_level");
                    position.limit_liveness = XMLFactory.IntAttr(node, "limit_liveness");
                    position.limit_donate_money = XMLFactory.IntAttr(node, "limit_donate_money");
                    position.limit_num = XMLFactory.IntAttr(node, "limit_num");
                    positions[position.id] = position;
                }
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_family_power (read after the positions); its entries are
        /// kept as parsed: id (FamilyPowerEnum), name, limit_position (the lowest position that has
        /// it: it goes to that one and those above), limit_level, limit_liveness, donate_money,
        /// limit_num.
        /// </summary>
        public string XmlFamilyPower
        {
            set
            {
                powerNodes = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in XMLFactory.Elements(powerNodes))
                {
                    FamilyPower power = new FamilyPower();
                    power.id = XMLFactory.IntAttr(node, "id");
                    power.name = XMLFactory.Attr(node, "name");
                    power.limit_position = XMLFactory.IntAttr(node, "limit_position");
                    power.limit_level = XMLFactory.IntAttr(node, "limit_level");
                    power.limit_liveness = XMLFactory.IntAttr(node, "limit_liveness");
                    power.donate_money = XMLFactory.IntAttr(node, "donate_money");
                    power.limit_num = XMLFactory.IntAttr(node, "limit_num");
                    foreach (FamilyPosition position in positions.Values)
                    {
                        if (position.id >= power.limit_position)
                        {
                            position.AddPower(power);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_family_storage_level; its entries are kept as parsed: id
        /// (the level), name, the money an upgrade to it needs, family_lv (the family level it
        /// needs), cell_num (the pets it stores), top (2: the top level).
        /// </summary>
        public string XmlFamilyStorageLevel
        {
            set
            {
                storageLevelNodes = XMLFactory.GetChildNodes(value);
                storageLevels.Clear();
                foreach (XmlNode node in XMLFactory.Elements(storageLevelNodes))
                {
                    FamilyStorageLevel level = new FamilyStorageLevel();
                    level.id = XMLFactory.IntAttr(node, "id");
                    level.name = XMLFactory.Attr(node, "name");
                    level.money = XMLFactory.IntAttr(node, "money");
                    level.familyLv = XMLFactory.IntAttr(node, "family_lv");
                    level.cellNum = XMLFactory.IntAttr(node, "cell_num");
                    level.isTop = XMLFactory.IntAttr(node, "top") == 2;
                    storageLevels[level.id] = level;
                }
            }
        }

        public FamilyLevel GetFamilyLevel(int lv)
        {
            FamilyLevel level;
            levels.TryGetValue(lv, out level);
            return level;
        }

        public FamilyPosition GetFamilyPosition(int id)
        {
            FamilyPosition position;
            positions.TryGetValue(id, out position);
            return position;
        }

        public FamilyStorageLevel GetFamilyStorageLevel(int lv)
        {
            FamilyStorageLevel level;
            storageLevels.TryGetValue(lv, out level);
            return level;
        }

        /// <summary>
        /// The player's family, null while the player has none (or it was not asked for yet).
        /// </summary>
        public FamilyInfoData GetMyFamilyInfoData()
        {
            return myFamilyInfoData;
        }

        /// <summary>
        /// The player's family from a reply's "family_data"; the members and lists of the reply
        /// come with it.
        /// </summary>
        public void ParseMyFamilyInfoData(Hashtable table, FamilyDto familyDto)
        {
            myFamilyInfoData = FamilyInfoData.Parse(table, myFamilyInfoData, familyDto);
        }

        /// <summary>
        /// The player among the family's members, null when not in it.
        /// </summary>
        public FamilyMemData GetMyFamilyMem()
        {
            return memDatas.Find(x => x.userId == UserMgr.i.MyUserId);
        }

        /// <summary>
        /// Whether the player's position in the family has the power.
        /// </summary>
        public bool MeetMyPower(FamilyPowerEnum power)
        {
            FamilyMemData mem = GetMyFamilyMem();
            if (mem == null)
            {
                return false;
            }
            FamilyPosition position = GetFamilyPosition(mem.position);
            return position != null && position.ContainsPower(power);
        }

        /// <summary>
        /// The members of a reply's "mem_data" (tables keyed by user id) replace the kept ones and
        /// are the dto's rows.
        /// </summary>
        public void ParseFamilyMem(FamilyDto familyDto)
        {
            Hashtable table = familyDto.GetRecd<Hashtable>("mem_data");
            if (table == null)
            {
                return;
            }
            memDatas.Clear();
            foreach (object val in table.Values)
            {
                FamilyMemData mem = FamilyMemData.Parse(val as Hashtable);
                if (mem != null)
                {
                    memDatas.Add(mem);
                    familyDto.wrapDatas.Add(mem);
                }
            }
        }

        public void ParseFamilyNotice(FamilyDto familyDto)
        {
            noticeData = familyDto.GetRecd<Hashtable>("notice_data") ?? noticeData;
        }

        public void ParseFamilyMsgBorad(FamilyDto familyDto)
        {
            msgBoradData = familyDto.GetRecd<Hashtable>("msg_board_data") ?? msgBoradData;
        }

        public void ParseFamilyDynamic(FamilyDto familyDto)
        {
            dynamicData = familyDto.GetRecd<Hashtable>("dynamic_data") ?? dynamicData;
        }

        public void ParseFamilyRequest(FamilyDto familyDto)
        {
            requestData = familyDto.GetRecd<Hashtable>("request_data") ?? requestData;
        }

    }
}
