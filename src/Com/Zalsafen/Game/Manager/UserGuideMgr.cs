using System.Xml;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The user guide: holds the steps of xml/lan/&lt;lang&gt;/cfg_userGuide.
    /// </summary>
    public class UserGuideMgr
    {
        private static UserGuideMgr _i;

        public static UserGuideMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new UserGuideMgr();
                }
                return _i;
            }
        }

        private XmlNodeList guideNodes;

        /// <summary>
        /// The user guide is running: other notices (level-up, update notes) wait until it ends.
        /// </summary>
        public bool IsGuideGoing;

        /// <summary>
        /// The user guide is over (not running).
        /// </summary>
        public bool isEnd
        {
            get { return !IsGuideGoing; }
        }

        /// <summary>
        /// Where the player is in the guide.
        /// </summary>
        public UserGuideRecord guideRecord = new UserGuideRecord();

        /// <summary>
        /// The player has done what the guide's step asked: the guide goes on to its next step.
        /// </summary>
        public void DoNextStep()
        {
            guideRecord.nCurrentStep++;
        }

        /// <summary>
        /// The text of xml/lan/&lt;lang&gt;/cfg_userGuide; its entries are kept as parsed.
        /// </summary>
        public string xml
        {
            set
            {
                guideNodes = XMLFactory.GetChildNodes(value);
            }
        }
    }

    /// <summary>
    /// Where the player is in the user guide: the guide (nCurrentGuideID, 5 is the ball's) and its
    /// step.
    /// </summary>
    public class UserGuideRecord
    {
        public int nCurrentGuideID;
        public int nCurrentStep;
    }
}
