using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Login, charge and invite awards: holds the entries of their xml files.
    /// </summary>
    public class LoginAwardsMgr
    {
        private static LoginAwardsMgr _i;

        public static LoginAwardsMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new LoginAwardsMgr();
                }
                return _i;
            }
        }

        private XmlNodeList loginAwardNodes;
        private XmlNodeList continueAwardNodes;
        private XmlNodeList inviteAwardNodes;

        /// <summary>
        /// The player's state of these awards.
        /// </summary>
        public LoginAwardsData data = new LoginAwardsData();

        /// <summary>
        /// The first-charge packages of cfg_charge_awards and the super-invite gifts of
        /// cfg_super_invite_awards, in their order.
        /// </summary>
        public List<ChargeAwardsProp> chargeAwardsList = new List<ChargeAwardsProp>();
        public List<SuperInviteAwardsProp> superInviteAwardsList = new List<SuperInviteAwardsProp>();

        /// <summary>
        /// The text of xml/cfg_login_awards; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                loginAwardNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/cfg_login_continue_awards; its entries are kept as parsed.
        /// </summary>
        public string XmlContinueAwards
        {
            set
            {
                continueAwardNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_charge_awards: each entry (id, name, credit, and
        /// awards as "itemId_count" joined by commas) becomes a ChargeAwardsProp, not taken yet.
        /// </summary>
        public string chargeXML
        {
            set
            {
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                chargeAwardsList.Clear();
                foreach (XmlNode node in XMLFactory.GetChildNodes(value))
                {
                    if (CommonUtils.IsEmpty(XMLFactory.Attr(node, "id")))
                    {
                        continue;
                    }
                    ChargeAwardsProp prop = new ChargeAwardsProp();
                    prop.id = XMLFactory.IntAttr(node, "id");
                    prop.name = XMLFactory.Attr(node, "name");
                    prop.nCredit = XMLFactory.IntAttr(node, "credit");
                    foreach (string award in XMLFactory.Attr(node, "awards").Split(','))
                    {
                        string[] idNum = award.Split('_');
                        if (idNum.Length == 2)
                        {
                            prop.awardsIdNum[idNum[0]] = CommonUtils.ParseInt(idNum[1]);
                        }
                    }
                    chargeAwardsList.Add(prop);
                    if (!data.haveGotChargeGift.ContainsKey(prop.id))
                    {
                        data.haveGotChargeGift[prop.id] = false;
                    }
                }
            }
        }

        /// <summary>
        /// The text of xml/cfg_invite_awards; its entries are kept as parsed.
        /// </summary>
        public string inviteXML
        {
            set
            {
                inviteAwardNodes = XMLFactory.GetChildNodes(value);
            }
        }

        /// <summary>
        /// The text of xml/cfg_super_invite_awards: each entry (id, item_id, num, level,
        /// min_match_num) becomes a SuperInviteAwardsProp.
        /// </summary>
        public string superInviteXML
        {
            set
            {
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                superInviteAwardsList.Clear();
                foreach (XmlNode node in XMLFactory.GetChildNodes(value))
                {
                    if (CommonUtils.IsEmpty(XMLFactory.Attr(node, "id")))
                    {
                        continue;
                    }
                    SuperInviteAwardsProp prop = new SuperInviteAwardsProp();
                    prop.id = XMLFactory.IntAttr(node, "id");
                    prop.item_id = XMLFactory.Attr(node, "item_id");
                    prop.num = XMLFactory.IntAttr(node, "num");
                    prop.level = XMLFactory.IntAttr(node, "level");
                    prop.minMatchNum = XMLFactory.IntAttr(node, "min_match_num");
                    superInviteAwardsList.Add(prop);
                }
            }
        }
    }
}
