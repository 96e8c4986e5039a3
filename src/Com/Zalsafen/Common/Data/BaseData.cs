namespace Com.Zalsafen.Common.Data
{
    using Com.Zalsafen.Common.Const;
    using System;

    /// <summary>
    /// What the server announces at the handshake (flags, activity times, versions) and the
    /// server clock, which Global advances every second.
    /// </summary>
    public class BaseData
    {
        public static DateTime nowServerDateTime = DateTime.Now;
        public static DateTime preChkDayServerDateTime = nowServerDateTime;

        /// <summary>
        /// The server's time now as text ("yyyy-MM-dd HH:mm:ss", as the server writes its times).
        /// </summary>
        public static string nowServerTime
        {
            get
            {
                return nowServerDateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public static bool isFirstPayDouble;
        public static bool isBoneNDay;
        public static bool isStar5;
        public static bool isGiftPackage;
        public static bool isIgnoreOnline;

        public static string curRootVer;
        public static string clientRwPathVer = HandShakeConst.CLIENT_RW_PATH_VER_VAL;
        public static string clientNativeVer;
        public static string clientNativeGGVer;

        public static string actStartTime;
        public static string actEndTime;

        /// <summary>
        /// The server's time is within the activity's (actStartTime to actEndTime).
        /// </summary>
        public static bool isActTime
        {
            get
            {
                if (string.IsNullOrEmpty(actStartTime) || string.IsNullOrEmpty(actEndTime))
                {
                    return false;
                }
                return nowServerDateTime >= Tool.CommonUtils.DateParse(actStartTime)
                    && nowServerDateTime <= Tool.CommonUtils.DateParse(actEndTime);
            }
        }
        public static string actSpringStartTime;
        public static string actSpringEndTime;
        public static string actBnStartTime;
        public static string actBnEndTime;
        public static string actSnowStartTime;
        public static string actSnowEndTime;

        public static int weather;
        public static int unicomOpen;
        public static int telecomOpen;
        public static int mobileOpen;

        public static int showAD;
        public static string adIMGURL;
        public static string adDwonURL;

        /// <summary>
        /// The handshake's "show_ad" turns the ad screen (ADUI) on.
        /// </summary>
        public static bool IsShowAD
        {
            get { return showAD == 1; }
        }

        public static bool IsUnicomOpen
        {
            get { return unicomOpen == 1; }
        }

        public static bool IsTelecomOpen
        {
            get { return telecomOpen == 1; }
        }
    }
}
