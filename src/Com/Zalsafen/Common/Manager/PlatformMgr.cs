namespace Com.Zalsafen.Common.Manager
{
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Common.Platform;
    using Com.Zalsafen.Common.Platform.Impl;
    using Com.Zalsafen.Common.Platform.Impl.Client.Pingan;
    using Com.Zalsafen.Common.Platform.Impl.IOS;
    using Com.Zalsafen.Common.Tool;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The platform class of each plat code, made once. The codes are the ones the code names:
    /// 101-106 the plain Android build (its own login, native pay), 201-206 iOS, 500-506 Google
    /// Play, 602-605 Facebook web, 800 Xiaomi, 900 Huawei, 1000/1001 Pingan, 2500 MyCard. Any other
    /// code gets the plain Android platform.
    /// </summary>
    public class PlatformMgr
    {
        private static PlatformMgr _i;

        private Dictionary<string, Type> platTypeDict = new Dictionary<string, Type>();
        private Dictionary<string, IPlatform> platDict = new Dictionary<string, IPlatform>();

        private PlatformMgr()
        {
            AddPlatform(typeof(AndroidNormalPlatform), "101", "102", "103", "104", "105", "106");
            AddPlatform(typeof(IOSPlatform), "201", "202", "203", "204", "205", "206");
            AddPlatform(typeof(AndroidGGPlatform), "500", "501", "502", "503", "504", "505", "506");
            AddPlatform(typeof(FacebookPlatform), "602", "603", "604", "605");
            AddPlatform(typeof(AndroidMiuiPlatform), "800");
            AddPlatform(typeof(AndroidHuaweiPlatform), "900");
            AddPlatform(typeof(PinganPlatform), "1000", "1001");
            AddPlatform(typeof(AndriodMyCardPlatform), "2500");
        }

        public static PlatformMgr GetInstance()
        {
            if (_i == null)
            {
                _i = new PlatformMgr();
            }
            return _i;
        }

        private void AddPlatform(Type type, params string[] platCodes)
        {
            foreach (string platCode in platCodes)
            {
                platTypeDict[platCode] = type;
            }
        }

        public IPlatform GetPlatform(string platCode)
        {
            if (platCode == null)
            {
                platCode = string.Empty;
            }
            lock (platDict)
            {
                IPlatform platform;
                if (!platDict.TryGetValue(platCode, out platform))
                {
                    Type type;
                    if (!platTypeDict.TryGetValue(platCode, out type))
                    {
                        DebugTool.LogWarning("[PlatformMgr.GetPlatform] no platform for plat code : ", platCode);
                        type = typeof(AndroidNormalPlatform);
                    }
                    platform = (IPlatform)Activator.CreateInstance(type);
                    platDict[platCode] = platform;
                }
                return platform;
            }
        }

        /// <summary>
        /// Sets up the current platform with the shop's product ids.
        /// </summary>
        public void Init(string appId, string[] productIds)
        {
            YxPlat.GetCurrentPlatform().Init(productIds);
        }

        /// <summary>
        /// A message from the native layer goes to the current platform.
        /// </summary>
        public void DoNativeCallback(JSONObject json)
        {
            YxPlat.GetCurrentPlatform().DoNativeCallback(json);
        }
    }
}
