/*
 * Maps each readable UI text to a lookup: every property getter passes one fixed string key to
 * LangMgr.GetMsgContent and returns whatever comes back, unchanged. No field stores a result, so
 * each read is a new call and always reflects what LangMgr returns at that moment. The nested
 * classes only group properties for callers, such as LocalLang.TRADE.TRADE_TIME. Their keys carry
 * no prefix from the nested class name, so all of them share one flat key space with the top-level
 * properties. Adding a string means adding a property here and an entry with the same key in the
 * language data LangMgr reads.
 */
namespace Com.Zalsafen.Game.Tool
{
    using Com.Zalsafen.Common.Manager;

    /// <summary>
    /// The game's strings: each is the text of its name in the language's txt.xml (LangMgr).
    /// </summary>
    public class LocalLang
    {
        /// <summary>
        /// The lookup uses the string literal, not the property name. Renaming the property changes
        /// only how callers reach it, while editing the literal changes which entry is read. There
        /// is no null check or fallback here, so for a key LangMgr cannot match, the caller gets
        /// whatever GetMsgContent returns in that case.
        /// </summary>
        public static string HINT
        {
            get { return LangMgr.GetMsgContent("HINT"); }
        }

        /// <summary>
        /// OKBTN and CONFIRM are separate keys. Two buttons can therefore show different words even
        /// though neither property refers to the other.
        /// </summary>
        public static string OKBTN
        {
            get { return LangMgr.GetMsgContent("OKBTN"); }
        }

        public static string CONFIRM
        {
            get { return LangMgr.GetMsgContent("CONFIRM"); }
        }

        public static string CANCEL
        {
            get { return LangMgr.GetMsgContent("CANCEL"); }
        }

        public static string EXIT_GAME_TITLE
        {
            get { return LangMgr.GetMsgContent("EXIT_GAME_TITLE"); }
        }

        public static string EXIT_GAME
        {
            get { return LangMgr.GetMsgContent("EXIT_GAME"); }
        }

        public static string LOADING_TIPS
        {
            get { return LangMgr.GetMsgContent("LOADING_TIPS"); }
        }

        public static string LOGIN_FAIL
        {
            get { return LangMgr.GetMsgContent("LOGIN_FAIL"); }
        }

        public static string LOGIN_ANOTHER
        {
            get { return LangMgr.GetMsgContent("LOGIN_ANOTHER"); }
        }

        public static string LOST_CONNECT
        {
            get { return LangMgr.GetMsgContent("LOST_CONNECT"); }
        }

        public static string NET_UNABLE
        {
            get { return LangMgr.GetMsgContent("NET_UNABLE"); }
        }

        public static string TIME_WRONG
        {
            get { return LangMgr.GetMsgContent("TIME_WRONG"); }
        }

        public static string WEB_MULT_CLIENT
        {
            get { return LangMgr.GetMsgContent("WEB_MULT_CLIENT"); }
        }

        public static string BUY_SUCC
        {
            get { return LangMgr.GetMsgContent("BUY_SUCC"); }
        }

        /// <summary>
        /// PAY_SUCCESS_DELAY_NOTICE is its own key, not PAY_SUCCESS plus a suffix joined in code.
        /// Each of the two texts comes whole from its own entry.
        /// </summary>
        public static string PAY_SUCCESS
        {
            get { return LangMgr.GetMsgContent("PAY_SUCCESS"); }
        }

        public static string PAY_SUCCESS_DELAY_NOTICE
        {
            get { return LangMgr.GetMsgContent("PAY_SUCCESS_DELAY_NOTICE"); }
        }

        /// <summary>
        /// These three payment notices are three independent entries. Adding another one takes a
        /// new property and key, since no method here builds the key from a parameter.
        /// </summary>
        public static string NOT_ALLLOW_SMS_YIDONG_PAY
        {
            get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_YIDONG_PAY"); }
        }

        public static string NOT_ALLLOW_SMS_DIANXIN_PAY
        {
            get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_DIANXIN_PAY"); }
        }

        public static string NOT_ALLLOW_SMS_UNICOM
        {
            get { return LangMgr.GetMsgContent("NOT_ALLLOW_SMS_UNICOM"); }
        }

        /// <summary>
        /// The hour count lives only in the key name. There is no method that takes a number of
        /// hours and picks a key, so a new threshold needs its own property such as these three.
        /// </summary>
        public static string ONLINE_MORE_1_HOUR
        {
            get { return LangMgr.GetMsgContent("ONLINE_MORE_1_HOUR"); }
        }

        public static string ONLINE_MORE_3_HOUR
        {
            get { return LangMgr.GetMsgContent("ONLINE_MORE_3_HOUR"); }
        }

        public static string ONLINE_MORE_5_HOUR
        {
            get { return LangMgr.GetMsgContent("ONLINE_MORE_5_HOUR"); }
        }
    

        public static string NEW_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("NEW_ACCOUNT"); }
        }

        public static string EXIST_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("EXIST_ACCOUNT"); }
        }

        public static string QUIT_GAME
        {
            get { return LangMgr.GetMsgContent("QUIT_GAME"); }
        }

        public static string ENTER_GAME
        {
            get { return LangMgr.GetMsgContent("ENTER_GAME"); }
        }

        public static string BACK
        {
            get { return LangMgr.GetMsgContent("BACK"); }
        }

        public static string FIND_PWD
        {
            get { return LangMgr.GetMsgContent("FIND_PWD"); }
        }

        public static string ACCOUNT
        {
            get { return LangMgr.GetMsgContent("ACCOUNT"); }
        }

        /// <summary>
        /// PSW, INPUT_PSW, LIMIT_PSW and the later *_PWD properties all use different literals. Two
        /// texts that look alike can still be edited apart in the language data.
        /// </summary>
        public static string PSW
        {
            get { return LangMgr.GetMsgContent("PSW"); }
        }

        public static string REGISTER_SUCC
        {
            get { return LangMgr.GetMsgContent("REGISTER_SUCC"); }
        }

        public static string PLATE
        {
            get { return LangMgr.GetMsgContent("PLATE"); }
        }

        public static string PRICE_ITEM
        {
            get { return LangMgr.GetMsgContent("PRICE_ITEM"); }
        }

        public static string NICK_NAME
        {
            get { return LangMgr.GetMsgContent("NICK_NAME"); }
        }

        public static string GENDER
        {
            get { return LangMgr.GetMsgContent("GENDER"); }
        }

        public static string INPUT_HERE
        {
            get { return LangMgr.GetMsgContent("INPUT_HERE"); }
        }

        public static string NEW_PSW
        {
            get { return LangMgr.GetMsgContent("NEW_PSW"); }
        }

        public static string PSW_REPEAT
        {
            get { return LangMgr.GetMsgContent("PSW_REPEAT"); }
        }

        public static string SEND
        {
            get { return LangMgr.GetMsgContent("SEND"); }
        }

        public static string FIND_PWD_TIPS
        {
            get { return LangMgr.GetMsgContent("FIND_PWD_TIPS"); }
        }

        /// <summary>
        /// INPUT_ACCOUNT and LIMIT_ACCOUNT sit next to INPUT_PSW and LIMIT_PSW as pairs, but each
        /// is read on its own. No validation rule is held or applied in this class, only the
        /// message text.
        /// </summary>
        public static string INPUT_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("INPUT_ACCOUNT"); }
        }

        public static string LIMIT_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("LIMIT_ACCOUNT"); }
        }

        public static string INPUT_PSW
        {
            get { return LangMgr.GetMsgContent("INPUT_PSW"); }
        }

        public static string LIMIT_PSW
        {
            get { return LangMgr.GetMsgContent("LIMIT_PSW"); }
        }

        public static string LOGIN_ING
        {
            get { return LangMgr.GetMsgContent("LOGIN_ING"); }
        }

        public static string INPUT_NAME
        {
            get { return LangMgr.GetMsgContent("INPUT_NAME"); }
        }

        public static string SEL_GENDER
        {
            get { return LangMgr.GetMsgContent("SEL_GENDER"); }
        }

        public static string CONFIRM_PSW_CANT_BE_NULL
        {
            get { return LangMgr.GetMsgContent("CONFIRM_PSW_CANT_BE_NULL"); }
        }

        public static string PSW_DIAGREE
        {
            get { return LangMgr.GetMsgContent("PSW_DIAGREE"); }
        }

        public static string SENDING
        {
            get { return LangMgr.GetMsgContent("SENDING"); }
        }

        public static string FIND_SUCCESS_HINT
        {
            get { return LangMgr.GetMsgContent("FIND_SUCCESS_HINT"); }
        }

        public static string CANT_FIND_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("CANT_FIND_ACCOUNT"); }
        }

        public static string SEND_MAIL_FAIL
        {
            get { return LangMgr.GetMsgContent("SEND_MAIL_FAIL"); }
        }

        public static string FIND_PWD_FREQUENTLY
        {
            get { return LangMgr.GetMsgContent("FIND_PWD_FREQUENTLY"); }
        }

        /// <summary>
        /// The digit in the key is part of the name only. No count is compared or checked here.
        /// </summary>
        public static string FIND_PWD_CNT_MORE5
        {
            get { return LangMgr.GetMsgContent("FIND_PWD_CNT_MORE5"); }
        }

        /// <summary>
        /// As with every getter, the key is passed exactly as written, digit and underscore
        /// included.
        /// </summary>
        public static string STAR_5
        {
            get { return LangMgr.GetMsgContent("STAR_5"); }
        }

        public static string OPEN_HELP
        {
            get { return LangMgr.GetMsgContent("OPEN_HELP"); }
        }

        public static string WASH_BOME_STATE_HINT
        {
            get { return LangMgr.GetMsgContent("WASH_BOME_STATE_HINT"); }
        }

        public static string GET_SOME_ITEM
        {
            get { return LangMgr.GetMsgContent("GET_SOME_ITEM"); }
        }

        public static string SALE_OUT
        {
            get { return LangMgr.GetMsgContent("SALE_OUT"); }
        }

        public static string BONE
        {
            get { return LangMgr.GetMsgContent("BONE"); }
        }

        public static string POOR_GOLD
        {
            get { return LangMgr.GetMsgContent("POOR_GOLD"); }
        }

        public static string BUY_USE_BONE_LACK
        {
            get { return LangMgr.GetMsgContent("BUY_USE_BONE_LACK"); }
        }

        public static string GOLD
        {
            get { return LangMgr.GetMsgContent("GOLD"); }
        }

        public static string BIND_BONE
        {
            get { return LangMgr.GetMsgContent("BIND_BONE"); }
        }
    

        public static string POOR_BONE_TO_BUY
        {
            get { return LangMgr.GetMsgContent("POOR_BONE_TO_BUY"); }
        }

        public static string SOME_DAYS_LATER_START
        {
            get { return LangMgr.GetMsgContent("SOME_DAYS_LATER_START"); }
        }

        public static string LY_ACTIVITY
        {
            get { return LangMgr.GetMsgContent("LY_ACTIVITY"); }
        }

        public static string FIRST_PAGE
        {
            get { return LangMgr.GetMsgContent("FIRST_PAGE"); }
        }

        public static string CHECK_IN
        {
            get { return LangMgr.GetMsgContent("CHECK_IN"); }
        }

        public static string BUY
        {
            get { return LangMgr.GetMsgContent("BUY"); }
        }

        public static string ACTIVITY_RECHARGE
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_RECHARGE"); }
        }

        public static string ACTIVITY_EXCHANGR
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_EXCHANGR"); }
        }

        public static string ACTIVITY_TIME
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_TIME"); }
        }

        public static string CHRISTMAS_ACTIVITY_CONTENT
        {
            get { return LangMgr.GetMsgContent("CHRISTMAS_ACTIVITY_CONTENT"); }
        }

        public static string TOTAL_RECHARGE_BONE
        {
            get { return LangMgr.GetMsgContent("TOTAL_RECHARGE_BONE"); }
        }

        public static string SUCCESS_GET_RECHARGE
        {
            get { return LangMgr.GetMsgContent("SUCCESS_GET_RECHARGE"); }
        }

        public static string SUCCESS_GET_EXCHANGE
        {
            get { return LangMgr.GetMsgContent("SUCCESS_GET_EXCHANGE"); }
        }

        public static string SIGN_SUCCESS
        {
            get { return LangMgr.GetMsgContent("SIGN_SUCCESS"); }
        }

        public static string EXCHANGE_TIPS_CHOCOLATE
        {
            get { return LangMgr.GetMsgContent("EXCHANGE_TIPS_CHOCOLATE"); }
        }

        public static string MALE
        {
            get { return LangMgr.GetMsgContent("MALE"); }
        }

        public static string FEMALE
        {
            get { return LangMgr.GetMsgContent("FEMALE"); }
        }

        public static string CHG_EMAIL_TITLE
        {
            get { return LangMgr.GetMsgContent("CHG_EMAIL_TITLE"); }
        }

        public static string SEND_GIFT
        {
            get { return LangMgr.GetMsgContent("SEND_GIFT"); }
        }

        public static string SEND_GIFT_SUCC
        {
            get { return LangMgr.GetMsgContent("SEND_GIFT_SUCC"); }
        }

        public static string CHOOSE_GIFT
        {
            get { return LangMgr.GetMsgContent("CHOOSE_GIFT"); }
        }

        public static string BIND_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("BIND_ACCOUNT"); }
        }

        public static string BIND_SUCC
        {
            get { return LangMgr.GetMsgContent("BIND_SUCC"); }
        }

        public static string EMAIL
        {
            get { return LangMgr.GetMsgContent("EMAIL"); }
        }

        public static string FRD_LIST
        {
            get { return LangMgr.GetMsgContent("FRD_LIST"); }
        }

        public static string FRD_NEAR
        {
            get { return LangMgr.GetMsgContent("FRD_NEAR"); }
        }

        public static string AD_DETAIL
        {
            get { return LangMgr.GetMsgContent("AD_DETAIL"); }
        }

        public static string CLOSE
        {
            get { return LangMgr.GetMsgContent("CLOSE"); }
        }

        public static string NO_REMIND
        {
            get { return LangMgr.GetMsgContent("NO_REMIND"); }
        }

        public static string UPDATE_CONTENT_TITLE
        {
            get { return LangMgr.GetMsgContent("UPDATE_CONTENT_TITLE"); }
        }

        public static string NEVER_NOTICE
        {
            get { return LangMgr.GetMsgContent("NEVER_NOTICE"); }
        }

        public static string KNOWN
        {
            get { return LangMgr.GetMsgContent("KNOWN"); }
        }

        public static string UPDATE_CONTENT
        {
            get { return LangMgr.GetMsgContent("UPDATE_CONTENT"); }
        }

        public static string TO_BLACKED
        {
            get { return LangMgr.GetMsgContent("TO_BLACKED"); }
        }

        public static string REPLY
        {
            get { return LangMgr.GetMsgContent("REPLY"); }
        }

        public static string IS_NULL
        {
            get { return LangMgr.GetMsgContent("IS_NULL"); }
        }

        public static string CONTENT
        {
            get { return LangMgr.GetMsgContent("CONTENT"); }
        }

        public static string POPULARITY
        {
            get { return LangMgr.GetMsgContent("POPULARITY"); }
        }

        public static string CARE
        {
            get { return LangMgr.GetMsgContent("CARE"); }
        }

        public static string BEAUTY_CUP
        {
            get { return LangMgr.GetMsgContent("BEAUTY_CUP"); }
        }

        public static string MY_RANK
        {
            get { return LangMgr.GetMsgContent("MY_RANK"); }
        }

        /// <summary>
        /// MY_RANK_AFTER_100 does not compute or compare a rank. It returns one fixed entry, which
        /// the caller chooses to show in place of MY_RANK.
        /// </summary>
        public static string MY_RANK_AFTER_100
        {
            get { return LangMgr.GetMsgContent("MY_RANK_AFTER_100"); }
        }

        public static string ADDRESS
        {
            get { return LangMgr.GetMsgContent("ADDRESS"); }
        }

        public static string BIRTHDAY
        {
            get { return LangMgr.GetMsgContent("BIRTHDAY"); }
        }

        public static string SIGN
        {
            get { return LangMgr.GetMsgContent("SIGN"); }
        }

        public static string SAVE_INFO_CONFIRM
        {
            get { return LangMgr.GetMsgContent("SAVE_INFO_CONFIRM"); }
        }

        /// <summary>
        /// The getter takes no arguments and inserts nothing into the text. The string is returned
        /// as GetMsgContent gives it, so any limit shown with it must come from the caller or the
        /// entry itself.
        /// </summary>
        public static string INPUT_CANT_MORE_THAN
        {
            get { return LangMgr.GetMsgContent("INPUT_CANT_MORE_THAN"); }
        }

        public static string SAVE_SET
        {
            get { return LangMgr.GetMsgContent("SAVE_SET"); }
        }

        public static string CANT_OPT
        {
            get { return LangMgr.GetMsgContent("CANT_OPT"); }
        }

        public static string OPTIONS_ALBUM_CAMERA
        {
            get { return LangMgr.GetMsgContent("OPTIONS_ALBUM_CAMERA"); }
        }

        public static string RESET
        {
            get { return LangMgr.GetMsgContent("RESET"); }
        }

        public static string IF_ADD_FRD
        {
            get { return LangMgr.GetMsgContent("IF_ADD_FRD"); }
        }

        public static string MODIFY_INFO
        {
            get { return LangMgr.GetMsgContent("MODIFY_INFO"); }
        }

        public static string SAVE_INFO
        {
            get { return LangMgr.GetMsgContent("SAVE_INFO"); }
        }

        public static string NOT_ASSIGNED
        {
            get { return LangMgr.GetMsgContent("NOT_ASSIGNED"); }
        }

        /// <summary>
        /// The two SWITCH_ACCOUNT_HINT_* keys differ only in their suffix. They are separate
        /// entries, and nothing here chooses between them.
        /// </summary>
        public static string SWITCH_ACCOUNT_HINT_MINU
        {
            get { return LangMgr.GetMsgContent("SWITCH_ACCOUNT_HINT_MINU"); }
        }

        public static string SWITCH_ACCOUNT_HINT_HUWEI
        {
            get { return LangMgr.GetMsgContent("SWITCH_ACCOUNT_HINT_HUWEI"); }
        }

        public static string MUSIC
        {
            get { return LangMgr.GetMsgContent("MUSIC"); }
        }

        public static string SOUND_EFFECT
        {
            get { return LangMgr.GetMsgContent("SOUND_EFFECT"); }
        }

        public static string SETTINGS
        {
            get { return LangMgr.GetMsgContent("SETTINGS"); }
        }

        public static string SWITCH_ACCOUNT
        {
            get { return LangMgr.GetMsgContent("SWITCH_ACCOUNT"); }
        }

        public static string SUBMIT_INFO
        {
            get { return LangMgr.GetMsgContent("SUBMIT_INFO"); }
        }

        public static string ABOUT_US
        {
            get { return LangMgr.GetMsgContent("ABOUT_US"); }
        }

        public static string CANCEL_CURRENT_USER
        {
            get { return LangMgr.GetMsgContent("CANCEL_CURRENT_USER"); }
        }

        public static string UPGRADE
        {
            get { return LangMgr.GetMsgContent("UPGRADE"); }
        }

        public static string SHARE
        {
            get { return LangMgr.GetMsgContent("SHARE"); }
        }

        public static string CONGRATULATION
        {
            get { return LangMgr.GetMsgContent("CONGRATULATION"); }
        }

        public static string ADOPT_TITLE
        {
            get { return LangMgr.GetMsgContent("ADOPT_TITLE"); }
        }

        public static string SEND_HINT
        {
            get { return LangMgr.GetMsgContent("SEND_HINT"); }
        }

        public static string INPUT_ADOPT_CODE
        {
            get { return LangMgr.GetMsgContent("INPUT_ADOPT_CODE"); }
        }

        public static string ADOPT_SUC
        {
            get { return LangMgr.GetMsgContent("ADOPT_SUC"); }
        }

        public static string ADOPT_FAIL
        {
            get { return LangMgr.GetMsgContent("ADOPT_FAIL"); }
        }

        public static string ADOPT_NOT_MAIN_PET
        {
            get { return LangMgr.GetMsgContent("ADOPT_NOT_MAIN_PET"); }
        }

        public static string RECYCLE_PET
        {
            get { return LangMgr.GetMsgContent("RECYCLE_PET"); }
        }

        public static string RECYCLE_PET_HINT
        {
            get { return LangMgr.GetMsgContent("RECYCLE_PET_HINT"); }
        }

        public static string RECYCLE
        {
            get { return LangMgr.GetMsgContent("RECYCLE"); }
        }

        public static string RESPITE
        {
            get { return LangMgr.GetMsgContent("RESPITE"); }
        }

        public static string RECYCLE_MUST_HAS_A_PET
        {
            get { return LangMgr.GetMsgContent("RECYCLE_MUST_HAS_A_PET"); }
        }

        public static string RECYCLE_PET_CONFIRM
        {
            get { return LangMgr.GetMsgContent("RECYCLE_PET_CONFIRM"); }
        }

        public static string RESPITE_CONFIRM
        {
            get { return LangMgr.GetMsgContent("RESPITE_CONFIRM"); }
        }

        /// <summary>
        /// SLT_BABY_ONE and SLT_BABY_TWO and their _TA forms are four distinct keys. No code here
        /// picks one by count or by suffix.
        /// </summary>
        public static string SLT_BABY_ONE
        {
            get { return LangMgr.GetMsgContent("SLT_BABY_ONE"); }
        }

        public static string SLT_BABY_TWO
        {
            get { return LangMgr.GetMsgContent("SLT_BABY_TWO"); }
        }

        public static string SLT_BABY_ONE_TA
        {
            get { return LangMgr.GetMsgContent("SLT_BABY_ONE_TA"); }
        }

        public static string SLT_BABY_TWO_TA
        {
            get { return LangMgr.GetMsgContent("SLT_BABY_TWO_TA"); }
        }

        public static string LACK_SLT_DOG
        {
            get { return LangMgr.GetMsgContent("LACK_SLT_DOG"); }
        }

        public static string OTHER_PRIORITY
        {
            get { return LangMgr.GetMsgContent("OTHER_PRIORITY"); }
        }

        public static string NAME_DES
        {
            get { return LangMgr.GetMsgContent("NAME_DES"); }
        }

        public static string NEW_NAME
        {
            get { return LangMgr.GetMsgContent("NEW_NAME"); }
        }

        public static string REQUEST_BABY_BIRTH_TITLE
        {
            get { return LangMgr.GetMsgContent("REQUEST_BABY_BIRTH_TITLE"); }
        }

        public static string BABY_BIRTH_DESC
        {
            get { return LangMgr.GetMsgContent("BABY_BIRTH_DESC"); }
        }

        public static string SELECT_BIRTH_ALLOCATION
        {
            get { return LangMgr.GetMsgContent("SELECT_BIRTH_ALLOCATION"); }
        }

        public static string SELF
        {
            get { return LangMgr.GetMsgContent("SELF"); }
        }

        public static string OTHER
        {
            get { return LangMgr.GetMsgContent("OTHER"); }
        }

        public static string PRIORITY
        {
            get { return LangMgr.GetMsgContent("PRIORITY"); }
        }

        public static string READY_TO_BIRTH
        {
            get { return LangMgr.GetMsgContent("READY_TO_BIRTH"); }
        }

        public static string LACK_TO_BIRTH_POWER
        {
            get { return LangMgr.GetMsgContent("LACK_TO_BIRTH_POWER"); }
        }

        public static string NO_LOVER_NO_BIRTH
        {
            get { return LangMgr.GetMsgContent("NO_LOVER_NO_BIRTH"); }
        }

        public static string BIRTH_FAIL
        {
            get { return LangMgr.GetMsgContent("BIRTH_FAIL"); }
        }

        /// <summary>
        /// MIXED_DEGREE and PURE_BLOOD are plain label lookups. No value is computed here.
        /// </summary>
        public static string MIXED_DEGREE
        {
            get { return LangMgr.GetMsgContent("MIXED_DEGREE"); }
        }

        public static string PURE_BLOOD
        {
            get { return LangMgr.GetMsgContent("PURE_BLOOD"); }
        }

        /// <summary>
        /// The strings of the pet care and bath.
        /// </summary>
        public static string ACHIEVE_HAVE_DONE
        {
            get { return LangMgr.GetMsgContent("ACHIEVE_HAVE_DONE"); }
        }

        public static string ACHIEVEMENT_HAVE_DONE
        {
            get { return LangMgr.GetMsgContent("ACHIEVEMENT_HAVE_DONE"); }
        }

        public static string ACHIEVEMENT_HAVE_REWARD
        {
            get { return LangMgr.GetMsgContent("ACHIEVEMENT_HAVE_REWARD"); }
        }

        public static string ACHIEVE_DONE_NOTICE
        {
            get { return LangMgr.GetMsgContent("ACHIEVE_DONE_NOTICE"); }
        }

        public static string ACTIVITY
        {
            get { return LangMgr.GetMsgContent("ACTIVITY"); }
        }

        public static string ACTIVITY_DAYILY
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_DAYILY"); }
        }

        public static string ACTIVITY_EXCHANGE_TIPS
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_EXCHANGE_TIPS"); }
        }

        public static string ACTIVITY_GET_RECHARGE_AWARD
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_GET_RECHARGE_AWARD"); }
        }

        public static string ACTIVITY_HAPPY_NEWYEAR
        {
            get { return LangMgr.GetMsgContent("ACTIVITY_HAPPY_NEWYEAR"); }
        }

        public static string ANY_CREDIT
        {
            get { return LangMgr.GetMsgContent("ANY_CREDIT"); }
        }

        public static string BUY_MONEY_CONFIRM
        {
            get { return LangMgr.GetMsgContent("BUY_MONEY_CONFIRM"); }
        }

        public static string CANT_GET_LOGIN_PACK
        {
            get { return LangMgr.GetMsgContent("CANT_GET_LOGIN_PACK"); }
        }

        public static string CAN_GET_AWARD
        {
            get { return LangMgr.GetMsgContent("CAN_GET_AWARD"); }
        }

        public static string CHECK_IN_COMPLETE
        {
            get { return LangMgr.GetMsgContent("CHECK_IN_COMPLETE"); }
        }

        public static string CONFIRM_IF_GET_LOGIN_PACK
        {
            get { return LangMgr.GetMsgContent("CONFIRM_IF_GET_LOGIN_PACK"); }
        }

        public static string CONRATULATE_GOT
        {
            get { return LangMgr.GetMsgContent("CONRATULATE_GOT"); }
        }

        public static string CREDIT
        {
            get { return LangMgr.GetMsgContent("CREDIT"); }
        }

        public static string GET_RECHARGE_AWARD
        {
            get { return LangMgr.GetMsgContent("GET_RECHARGE_AWARD"); }
        }

        public static string HAVE_SOME_PAY_POINT
        {
            get { return LangMgr.GetMsgContent("HAVE_SOME_PAY_POINT"); }
        }

        public static string MYSTERY_GIFT
        {
            get { return LangMgr.GetMsgContent("MYSTERY_GIFT"); }
        }

        public static string NEED_PAY_POINT
        {
            get { return LangMgr.GetMsgContent("NEED_PAY_POINT"); }
        }

        public static string NEW_ACTIVITY_INTRODUCTIONS
        {
            get { return LangMgr.GetMsgContent("NEW_ACTIVITY_INTRODUCTIONS"); }
        }

        public static string NOT_ENOUGH_ACT_POINT
        {
            get { return LangMgr.GetMsgContent("NOT_ENOUGH_ACT_POINT"); }
        }

        public static string ONLINE_TIME
        {
            get { return LangMgr.GetMsgContent("ONLINE_TIME"); }
        }

        public static string ONLINE_TIME_AWARD
        {
            get { return LangMgr.GetMsgContent("ONLINE_TIME_AWARD"); }
        }

        public static string SUCCESS_GET_EXCHANGE_PET
        {
            get { return LangMgr.GetMsgContent("SUCCESS_GET_EXCHANGE_PET"); }
        }

        public static string SUPER_AWARD_CONDITION
        {
            get { return LangMgr.GetMsgContent("SUPER_AWARD_CONDITION"); }
        }

        public static string TIP_GET_LOGIN_AWARDS
        {
            get { return LangMgr.GetMsgContent("TIP_GET_LOGIN_AWARDS"); }
        }

        /// <summary>
        /// The level in the name is part of the literal key. This class checks no friend level.
        /// </summary>
        public static string YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH
        {
            get { return LangMgr.GetMsgContent("YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH"); }
        }

        public static string CHG_PWD
        {
            get { return LangMgr.GetMsgContent("CHG_PWD"); }
        }

        public static string FORGOT_PWD
        {
            get { return LangMgr.GetMsgContent("FORGOT_PWD"); }
        }

        public static string INPUT_NEW_PWD
        {
            get { return LangMgr.GetMsgContent("INPUT_NEW_PWD"); }
        }

        public static string INPUT_OLD_PWD
        {
            get { return LangMgr.GetMsgContent("INPUT_OLD_PWD"); }
        }

        public static string INPUT_PWD
        {
            get { return LangMgr.GetMsgContent("INPUT_PWD"); }
        }

        public static string INPUT_TRADE_PWD_HERE
        {
            get { return LangMgr.GetMsgContent("INPUT_TRADE_PWD_HERE"); }
        }

        public static string MODIFY_SUCC
        {
            get { return LangMgr.GetMsgContent("MODIFY_SUCC"); }
        }

        public static string NEW_PWD
        {
            get { return LangMgr.GetMsgContent("NEW_PWD"); }
        }

        public static string OLD_PWD
        {
            get { return LangMgr.GetMsgContent("OLD_PWD"); }
        }

        public static string OLD_PWD_ERROR
        {
            get { return LangMgr.GetMsgContent("OLD_PWD_ERROR"); }
        }

        /// <summary>
        /// No price is validated here. The property only returns the message entry with this key.
        /// </summary>
        public static string SALE_PRICE_MUST_MORE_THAN_2
        {
            get { return LangMgr.GetMsgContent("SALE_PRICE_MUST_MORE_THAN_2"); }
        }

        public static string SET_FAILED
        {
            get { return LangMgr.GetMsgContent("SET_FAILED"); }
        }

        public static string SET_PWD
        {
            get { return LangMgr.GetMsgContent("SET_PWD"); }
        }

        public static string SET_SUCCESS
        {
            get { return LangMgr.GetMsgContent("SET_SUCCESS"); }
        }

        public static string CARRY
        {
            get { return LangMgr.GetMsgContent("CARRY"); }
        }

        /// <summary>
        /// The key is passed exactly as spelled here. Changing its spelling would make this
        /// property read a different entry from the language data.
        /// </summary>
        public static string CELLL_NUM
        {
            get { return LangMgr.GetMsgContent("CELLL_NUM"); }
        }

        public static string CONFIRM_OPEN_FAMILY_STORAGE
        {
            get { return LangMgr.GetMsgContent("CONFIRM_OPEN_FAMILY_STORAGE"); }
        }

        public static string CONFIRM_SET_FAMILY_STORAGE_LIMIT
        {
            get { return LangMgr.GetMsgContent("CONFIRM_SET_FAMILY_STORAGE_LIMIT"); }
        }

        public static string CONFIRM_UPGRADE
        {
            get { return LangMgr.GetMsgContent("CONFIRM_UPGRADE"); }
        }

        public static string CONFIRM_UPGRADE_STORAGE
        {
            get { return LangMgr.GetMsgContent("CONFIRM_UPGRADE_STORAGE"); }
        }

        public static string COST
        {
            get { return LangMgr.GetMsgContent("COST"); }
        }

        public static string FAMILY_LEVEL_NOT_REACH
        {
            get { return LangMgr.GetMsgContent("FAMILY_LEVEL_NOT_REACH"); }
        }

        public static string FAMILY_SHOP_DES
        {
            get { return LangMgr.GetMsgContent("FAMILY_SHOP_DES"); }
        }

        public static string FAMILY_STORAGE_INTRODUCE
        {
            get { return LangMgr.GetMsgContent("FAMILY_STORAGE_INTRODUCE"); }
        }

        public static string FAMILY_STORAGE_LACK_CONTRIBUTION
        {
            get { return LangMgr.GetMsgContent("FAMILY_STORAGE_LACK_CONTRIBUTION"); }
        }

        public static string FAMILY_STORAGE_OVERDUA
        {
            get { return LangMgr.GetMsgContent("FAMILY_STORAGE_OVERDUA"); }
        }

        public static string FAMILY_TREE_INFO_CONTENT
        {
            get { return LangMgr.GetMsgContent("FAMILY_TREE_INFO_CONTENT"); }
        }

        public static string FAMILY_TREE_INFO_TITLE
        {
            get { return LangMgr.GetMsgContent("FAMILY_TREE_INFO_TITLE"); }
        }

        public static string FAMILY_UPGRADE_CONDITION
        {
            get { return LangMgr.GetMsgContent("FAMILY_UPGRADE_CONDITION"); }
        }

        public static string FAMILY_UPGRADE_STORAGE_CONDITION
        {
            get { return LangMgr.GetMsgContent("FAMILY_UPGRADE_STORAGE_CONDITION"); }
        }

        public static string HARVEST
        {
            get { return LangMgr.GetMsgContent("HARVEST"); }
        }

        public static string HARVEST_ONLY_WATER_MEMBER
        {
            get { return LangMgr.GetMsgContent("HARVEST_ONLY_WATER_MEMBER"); }
        }

        public static string HARVEST_SUCCESS
        {
            get { return LangMgr.GetMsgContent("HARVEST_SUCCESS"); }
        }

        public static string INPUT_USE_FAMILY_STORAGE_LIMIT
        {
            get { return LangMgr.GetMsgContent("INPUT_USE_FAMILY_STORAGE_LIMIT"); }
        }

        public static string IS_TOP_LEVEL
        {
            get { return LangMgr.GetMsgContent("IS_TOP_LEVEL"); }
        }

        public static string LACK_CONDITION
        {
            get { return LangMgr.GetMsgContent("LACK_CONDITION"); }
        }

        public static string LACK_OPEN_STORAGE_POWER
        {
            get { return LangMgr.GetMsgContent("LACK_OPEN_STORAGE_POWER"); }
        }

        /// <summary>
        /// As with CELLL_NUM, the literal and the entry name in the language data must stay
        /// identical for this lookup to find the intended text.
        /// </summary>
        public static string NEEED_FAMILY
        {
            get { return LangMgr.GetMsgContent("NEEED_FAMILY"); }
        }

        public static string NEXT_WATER_HINT
        {
            get { return LangMgr.GetMsgContent("NEXT_WATER_HINT"); }
        }

        public static string NO_MODIFY
        {
            get { return LangMgr.GetMsgContent("NO_MODIFY"); }
        }

        public static string NO_POWER_TO_WATER
        {
            get { return LangMgr.GetMsgContent("NO_POWER_TO_WATER"); }
        }

        public static string NO_WATER_COUNT
        {
            get { return LangMgr.GetMsgContent("NO_WATER_COUNT"); }
        }

        public static string OVER_STORAGE_CAPACITY
        {
            get { return LangMgr.GetMsgContent("OVER_STORAGE_CAPACITY"); }
        }

        public static string POWER_LACK
        {
            get { return LangMgr.GetMsgContent("POWER_LACK"); }
        }

        public static string QUICKLY_HARVEST_BONE
        {
            get { return LangMgr.GetMsgContent("QUICKLY_HARVEST_BONE"); }
        }

        public static string REMAIN_TIME
        {
            get { return LangMgr.GetMsgContent("REMAIN_TIME"); }
        }

        public static string REPEAT_HARVESTED
        {
            get { return LangMgr.GetMsgContent("REPEAT_HARVESTED"); }
        }

        public static string SAVE
        {
            get { return LangMgr.GetMsgContent("SAVE"); }
        }

        public static string SAVE_SET_HINT
        {
            get { return LangMgr.GetMsgContent("SAVE_SET_HINT"); }
        }

        public static string SAVE_SUCC
        {
            get { return LangMgr.GetMsgContent("SAVE_SUCC"); }
        }

        public static string SHOP
        {
            get { return LangMgr.GetMsgContent("SHOP"); }
        }

        public static string STORAGE
        {
            get { return LangMgr.GetMsgContent("STORAGE"); }
        }

        public static string TODAY_REMAIN_WATER_TIME
        {
            get { return LangMgr.GetMsgContent("TODAY_REMAIN_WATER_TIME"); }
        }

        public static string TREE_WILL_RESET
        {
            get { return LangMgr.GetMsgContent("TREE_WILL_RESET"); }
        }

        public static string UPGRADE_FAMILY
        {
            get { return LangMgr.GetMsgContent("UPGRADE_FAMILY"); }
        }

        public static string UPGRADE_STORAGE
        {
            get { return LangMgr.GetMsgContent("UPGRADE_STORAGE"); }
        }

        public static string WATER
        {
            get { return LangMgr.GetMsgContent("WATER"); }
        }

        public static string CONFIRM_EXTEND_BAG
        {
            get { return LangMgr.GetMsgContent("CONFIRM_EXTEND_BAG"); }
        }

        public static string ITEM_EXPIRED
        {
            get { return LangMgr.GetMsgContent("ITEM_EXPIRED"); }
        }

        public static string CONFIRM_DELETE_ITEM
        {
            get { return LangMgr.GetMsgContent("CONFIRM_DELETE_ITEM"); }
        }

        public static string STATE_HAVE_BE_FULL
        {
            get { return LangMgr.GetMsgContent("STATE_HAVE_BE_FULL"); }
        }

        public static string SPECIAL_PILLS_USE_SUCCESS
        {
            get { return LangMgr.GetMsgContent("SPECIAL_PILLS_USE_SUCCESS"); }
        }

        public static string ENERGY_HAS_RAISED
        {
            get { return LangMgr.GetMsgContent("ENERGY_HAS_RAISED"); }
        }

        public static string ADOPT_CARD_USE_SUCESS
        {
            get { return LangMgr.GetMsgContent("ADOPT_CARD_USE_SUCESS"); }
        }

        public static string POST_CARD_USE_SUCESS
        {
            get { return LangMgr.GetMsgContent("POST_CARD_USE_SUCESS"); }
        }

        public static string DEPOT_CARD_USE_SUCESS
        {
            get { return LangMgr.GetMsgContent("DEPOT_CARD_USE_SUCESS"); }
        }

        public static string SUPER_VIP_USE_SUCCESS
        {
            get { return LangMgr.GetMsgContent("SUPER_VIP_USE_SUCCESS"); }
        }

        public static string BAG_EXT_CARD_USE_SUCESS
        {
            get { return LangMgr.GetMsgContent("BAG_EXT_CARD_USE_SUCESS"); }
        }

        public static string REPARE_TIPS
        {
            get { return LangMgr.GetMsgContent("REPARE_TIPS"); }
        }

        public static string REPARE_FAIL
        {
            get { return LangMgr.GetMsgContent("REPARE_FAIL"); }
        }

        public static string HARVEST_FAIL
        {
            get { return LangMgr.GetMsgContent("HARVEST_FAIL"); }
        }

        public static string HARVEST_BY_OTHER_INTER
        {
            get { return LangMgr.GetMsgContent("HARVEST_BY_OTHER_INTER"); }
        }

        public static string HARVEST_BY_OTHER
        {
            get { return LangMgr.GetMsgContent("HARVEST_BY_OTHER"); }
        }

        public static string FIND_FAIL
        {
            get { return LangMgr.GetMsgContent("FIND_FAIL"); }
        }

        /// <summary>
        /// INTER_LEVEL_NAMES comes back as one string. Any splitting into several level names would
        /// have to happen in the caller, because none happens here.
        /// </summary>
        public static string INTER_LEVEL_NAMES
        {
            get { return LangMgr.GetMsgContent("INTER_LEVEL_NAMES"); }
        }

        public static string CHAT_FACE
        {
            get { return LangMgr.GetMsgContent("CHAT_FACE"); }
        }

        public static string CHAT_VOICE
        {
            get { return LangMgr.GetMsgContent("CHAT_VOICE"); }
        }

        /// <summary>
        /// Groups the bath-step and care-limit texts under LocalLang.BATH. The nesting affects only
        /// the C# path, because each literal key below is used without a BATH prefix.
        /// </summary>
        public class BATH
        {
            /// <summary>
            /// Calling LocalLang.BATH.BATH_STEP1_END looks up "BATH_STEP1_END". The BATH_ at the
            /// start is part of the key itself, not something added by the nested class.
            /// </summary>
            public static string BATH_STEP1_END
            {
                get { return LangMgr.GetMsgContent("BATH_STEP1_END"); }
            }

            public static string BATH_STEP2_END
            {
                get { return LangMgr.GetMsgContent("BATH_STEP2_END"); }
            }

            public static string BATH_STEP3_END
            {
                get { return LangMgr.GetMsgContent("BATH_STEP3_END"); }
            }

            /// <summary>
            /// The STEP1 to STEP3 HINT and END keys are six independent entries. No step number is
            /// passed at runtime, so each step's text is reached through its own property.
            /// </summary>
            public static string BATH_STEP1_HINT
            {
                get { return LangMgr.GetMsgContent("BATH_STEP1_HINT"); }
            }

            public static string BATH_STEP2_HINT
            {
                get { return LangMgr.GetMsgContent("BATH_STEP2_HINT"); }
            }

            public static string BATH_STEP3_HINT
            {
                get { return LangMgr.GetMsgContent("BATH_STEP3_HINT"); }
            }

            /// <summary>
            /// These keys are reachable in code only through LocalLang.BATH. In the language data,
            /// though, they share the flat key space, so an entry with the same key serves only
            /// this one property.
            /// </summary>
            public static string CANNOT_ADD_EMOTION
            {
                get { return LangMgr.GetMsgContent("CANNOT_ADD_EMOTION"); }
            }

            public static string REACH_MAX_EAT
            {
                get { return LangMgr.GetMsgContent("REACH_MAX_EAT"); }
            }

            public static string REACH_MAX_DRINK
            {
                get { return LangMgr.GetMsgContent("REACH_MAX_DRINK"); }
            }

            public static string REACH_MAX_EMOTION
            {
                get { return LangMgr.GetMsgContent("REACH_MAX_EMOTION"); }
            }
        }

        /// <summary>
        /// The strings of the Beauty screens.
        /// </summary>
        public class Beauty
        {
            /// <summary>
            /// BEAUTY_TIPS is the only member of Beauty. Callers reach it as
            /// LocalLang.Beauty.BEAUTY_TIPS, and the lookup key is just "BEAUTY_TIPS".
            /// </summary>
            public static string BEAUTY_TIPS
            {
                get { return LangMgr.GetMsgContent("BEAUTY_TIPS"); }
            }
        }

        /// <summary>
        /// The strings of the ShowTime screens.
        /// </summary>
        public class ShowTime
        {
            /// <summary>
            /// The MLXC_ prefix is part of each literal key, and no ShowTime prefix is added.
            /// LocalLang.ShowTime.MLXC_RANK therefore reads "MLXC_RANK".
            /// </summary>
            public static string MLXC_BTN_OK
            {
                get { return LangMgr.GetMsgContent("MLXC_BTN_OK"); }
            }

            public static string MLXC_RANK
            {
                get { return LangMgr.GetMsgContent("MLXC_RANK"); }
            }

            public static string MLXC_PLATE
            {
                get { return LangMgr.GetMsgContent("MLXC_PLATE"); }
            }
        }

        /// <summary>
        /// The strings of the MiniGames screens.
        /// </summary>
        public class MiniGames
        {
            /// <summary>
            /// BTN_CANCEL is a different key from the top-level CANCEL. The two cancel texts come
            /// from two entries and can differ.
            /// </summary>
            public static string BTN_CANCEL
            {
                get { return LangMgr.GetMsgContent("BTN_CANCEL"); }
            }

            public static string FANFANLE_TIPS_SUCC
            {
                get { return LangMgr.GetMsgContent("FANFANLE_TIPS_SUCC"); }
            }
        }

        /// <summary>
        /// Top-level properties resume after the nested classes. Callers reach them as
        /// LocalLang.CANT_PLACE_HERE, since their position in the file does not affect access or
        /// the key used.
        /// </summary>
        public static string CANT_PLACE_HERE
        {
            get { return LangMgr.GetMsgContent("CANT_PLACE_HERE"); }
        }

        public static string CANT_SWITCH_PAINT
        {
            get { return LangMgr.GetMsgContent("CANT_SWITCH_PAINT"); }
        }

        public static string U_R_NOT_FRD_CANT_PICK_COIN
        {
            get { return LangMgr.GetMsgContent("U_R_NOT_FRD_CANT_PICK_COIN"); }
        }

        public static string TIP_POWER_NOT_ENOUGH
        {
            get { return LangMgr.GetMsgContent("TIP_POWER_NOT_ENOUGH"); }
        }

        public static string NO_MY_PET_CUR_SCENE
        {
            get { return LangMgr.GetMsgContent("NO_MY_PET_CUR_SCENE"); }
        }

        public static string ENTER_MAGICAL_MIRROR
        {
            get { return LangMgr.GetMsgContent("ENTER_MAGICAL_MIRROR"); }
        }

        public static string FORBID_HINT
        {
            get { return LangMgr.GetMsgContent("FORBID_HINT"); }
        }

        public static string FORBIDED_HINT
        {
            get { return LangMgr.GetMsgContent("FORBIDED_HINT"); }
        }

        public static string PARK_BUSY
        {
            get { return LangMgr.GetMsgContent("PARK_BUSY"); }
        }

        /// <summary>
        /// The strings of the street.
        /// </summary>
        public class Street
        {
            /// <summary>
            /// STREET_TIP6 is the only member of Street. The digit belongs to the key, and no
            /// method picks a tip by number.
            /// </summary>
            public static string STREET_TIP6
            {
                get { return LangMgr.GetMsgContent("STREET_TIP6"); }
            }
        }

        /// <summary>
        /// The strings of the StreetUI screens.
        /// </summary>
        public class StreetUI
        {
            /// <summary>
            /// TIP_FAMILY and VISIT have short generic keys. Because nested classes add no prefix,
            /// another top-level or nested property with the literal "VISIT" would read the same
            /// entry.
            /// </summary>
            public static string TIP_FAMILY
            {
                get { return LangMgr.GetMsgContent("TIP_FAMILY"); }
            }

            public static string VISIT
            {
                get { return LangMgr.GetMsgContent("VISIT"); }
            }
        }

        /// <summary>
        /// The strings of the VIP screens.
        /// </summary>
        public class VIP
        {
            /// <summary>
            /// VIP_UPD and VIP_UPD_SUCCESS, like VIP_GET_ENERGY and VIP_GOT_ENERGY, are separate
            /// keys, each returned whole.
            /// </summary>
            public static string VIP_UPD_SUCCESS
            {
                get { return LangMgr.GetMsgContent("VIP_UPD_SUCCESS"); }
            }

            public static string VIP_UPD
            {
                get { return LangMgr.GetMsgContent("VIP_UPD"); }
            }

            public static string VIP_PRIVILEGE
            {
                get { return LangMgr.GetMsgContent("VIP_PRIVILEGE"); }
            }

            public static string MY_VIP_LV
            {
                get { return LangMgr.GetMsgContent("MY_VIP_LV"); }
            }

            public static string VIP_GET_ENERGY
            {
                get { return LangMgr.GetMsgContent("VIP_GET_ENERGY"); }
            }

            public static string VIP_GOT_ENERGY
            {
                get { return LangMgr.GetMsgContent("VIP_GOT_ENERGY"); }
            }

            public static string VIP_PAY
            {
                get { return LangMgr.GetMsgContent("VIP_PAY"); }
            }
        }

        /// <summary>
        /// The strings of the market screens.
        /// </summary>
        public class TRADE
        {
            /// <summary>
            /// Every member of TRADE repeats TRADE_ in its own literal. The qualified path
            /// LocalLang.TRADE.TRADE_TIME_LIMIT still reads just "TRADE_TIME_LIMIT".
            /// </summary>
            public static string TRADE_TIME_LIMIT
            {
                get { return LangMgr.GetMsgContent("TRADE_TIME_LIMIT"); }
            }

            public static string TRADE_TIME
            {
                get { return LangMgr.GetMsgContent("TRADE_TIME"); }
            }

            public static string TRADE_SUCC_OFF_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_SUCC_OFF_ITEM"); }
            }

            public static string TRADE_SUCC_BUY_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_SUCC_BUY_ITEM"); }
            }

            public static string TRADE_SUCC_ADD_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_SUCC_ADD_ITEM"); }
            }

            public static string TRADE_REMOVE_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_REMOVE_ITEM"); }
            }

            public static string TRADE_REFRESH_LATER
            {
                get { return LangMgr.GetMsgContent("TRADE_REFRESH_LATER"); }
            }

            public static string TRADE_REFRESH
            {
                get { return LangMgr.GetMsgContent("TRADE_REFRESH"); }
            }

            public static string TRADE_PWD_ERROR
            {
                get { return LangMgr.GetMsgContent("TRADE_PWD_ERROR"); }
            }

            public static string TRADE_PRICE
            {
                get { return LangMgr.GetMsgContent("TRADE_PRICE"); }
            }

            public static string TRADE_PETS
            {
                get { return LangMgr.GetMsgContent("TRADE_PETS"); }
            }

            public static string TRADE_NO_ENOUGH_PETS_CAPACITY
            {
                get { return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_PETS_CAPACITY"); }
            }

            /// <summary>
            /// Each _BUY form and its shorter form, for gold and for bone, is a separate key. The
            /// caller decides which of the four to show.
            /// </summary>
            public static string TRADE_NO_ENOUGH_GOLD_BUY
            {
                get { return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_GOLD_BUY"); }
            }

            public static string TRADE_NO_ENOUGH_GOLD
            {
                get { return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_GOLD"); }
            }

            public static string TRADE_NO_ENOUGH_BONE_BUY
            {
                get { return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_BONE_BUY"); }
            }

            public static string TRADE_NO_ENOUGH_BONE
            {
                get { return LangMgr.GetMsgContent("TRADE_NO_ENOUGH_BONE"); }
            }

            public static string TRADE_MY_ITEMS
            {
                get { return LangMgr.GetMsgContent("TRADE_MY_ITEMS"); }
            }

            public static string TRADE_JUMP_TO
            {
                get { return LangMgr.GetMsgContent("TRADE_JUMP_TO"); }
            }

            public static string TRADE_ITEMS
            {
                get { return LangMgr.GetMsgContent("TRADE_ITEMS"); }
            }

            public static string TRADE_GOON_ADD_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_GOON_ADD_ITEM"); }
            }

            /// <summary>
            /// TRADE_FEE, TRADE_FEE_COIN and TRADE_FEE_BONE are three entries. No fee amount is
            /// computed or inserted here.
            /// </summary>
            public static string TRADE_FEE_COIN
            {
                get { return LangMgr.GetMsgContent("TRADE_FEE_COIN"); }
            }

            public static string TRADE_FEE_BONE
            {
                get { return LangMgr.GetMsgContent("TRADE_FEE_BONE"); }
            }

            public static string TRADE_FEE
            {
                get { return LangMgr.GetMsgContent("TRADE_FEE"); }
            }

            public static string TRADE_DES
            {
                get { return LangMgr.GetMsgContent("TRADE_DES"); }
            }

            public static string TRADE_ARRIVE_MAX_ITEM_NUM
            {
                get { return LangMgr.GetMsgContent("TRADE_ARRIVE_MAX_ITEM_NUM"); }
            }

            public static string TRADE_ADD_ITEM
            {
                get { return LangMgr.GetMsgContent("TRADE_ADD_ITEM"); }
            }

            /// <summary>
            /// Like every other property, this getter keeps no state. Reading it twice performs two
            /// lookups with the key "TRADE_CONFIRM_BUY".
            /// </summary>
            public static string TRADE_CONFIRM_BUY
            {
                get { return LangMgr.GetMsgContent("TRADE_CONFIRM_BUY"); }
            }
        }
    }
}
