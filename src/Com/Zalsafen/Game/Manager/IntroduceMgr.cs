using Com.Zalsafen.Common.Manager;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The introductions' texts (IntroduceUI), from the language's txt.xml: the title is
    /// "INTRODUCE_TITLE_" and the text "INTRODUCE_TEXT_" followed by the type's name; the text's
    /// lines are separated by "\n".
    /// </summary>
    public class IntroduceMgr
    {
        private static IntroduceMgr _i;

        public static IntroduceMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new IntroduceMgr();
                }
                return _i;
            }
        }

        public string GetIntroduceTitle(E_INTRODUCE_TYPE type)
        {
            return LangMgr.GetMsgContent("INTRODUCE_TITLE_" + type);
        }

        public string GetIntroduceText(E_INTRODUCE_TYPE type)
        {
            return LangMgr.GetMsgContent("INTRODUCE_TEXT_" + type);
        }
    }
}
