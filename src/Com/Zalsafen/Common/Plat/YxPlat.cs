/*
 * Bridges the game to native platform code and holds platform-wide static state. Init must run
 * after yxClient is assigned. It sends an "init" request carrying config values through the native
 * bridge, then derives the read/write, log and album folders and an asset prefix from
 * Application.platform. Outgoing requests go through CallNativeJSON, which keeps each request dto
 * in platDtoDict under its method name so the asynchronous native answer can be matched to it
 * later; CallNativeJSONRet instead reads a synchronous string reply. Language and channel code are
 * resolved once, lazily, from the native system language when no channel code is configured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Common.Plat
{
    /// <summary>
    /// YxPlat.平台原生Game调用类
    /// </summary>
    public class YxPlat
    {
        /// <summary>
        /// Read/write root; after Init or ResetFileFolder it ends in
        /// "&lt;language&gt;/&lt;gameId&gt;/", and rwLogPath is set to the same value at the same
        /// moments.
        /// </summary>
        public static string rwPath;

        public static string rwLogPath;

        public static string assetPrefix;

        /// <summary>
        /// Tick count of the most recent CallFlyTeckNative request, overwritten by each call.
        /// </summary>
        public static string curFlyRequestStamp;

        /// <summary>
        /// Must be set before Init, GetPlat, CallNativeJSON and most other members, which read
        /// config and dtos from it without null checks; only the CallNativeJSONRet path creates a
        /// bare NativeDto when it is null.
        /// </summary>
        public static YxClient yxClient;

        /// <summary>
        /// Private and never reassigned in this class, so it stays false and the native calls
        /// behind it are made; when true they are skipped and CallNativeJSONRet replies with an
        /// empty string.
        /// </summary>
        private static bool isTest = false;

        /// <summary>
        /// Only key presence matters; InitLangAndPlatCode falls back to the ZH_CN codes for a
        /// matched language whose key is absent.
        /// </summary>
        private static Dictionary<string, bool> supportLangDict
            = new Dictionary<string, bool>();

        /// <summary>
        /// 回调方法名, value : BaseDto
        /// </summary>
        private static Dictionary<string, BaseDto> platDtoDict = new Dictionary<string, BaseDto>();

        /// <summary>
        /// NULL means not yet resolved; InitLangAndPlatCode uses it as its run-once guard.
        /// </summary>
        private static Lang lang = Lang.NULL;

        /// <summary>
        /// Channel code used by GetPlat when no code is configured; InitLangAndPlatCode overwrites
        /// it whenever IsAndroid or IsIPhone holds, so this starting value survives only when
        /// neither does.
        /// </summary>
        private static string platCode = "400";

        /// <summary>
        /// Cached native answer for HasSDCard; it stays null or empty until a non-empty reply
        /// arrives, so the native query repeats until then.
        /// </summary>
        private static string hasSDCardStr = null;

        public static string ablumSavePath;

        public static string ablumPath;

        /// <summary>
        /// param is handed back unchanged so the caller can tell which request a callback belongs
        /// to.
        /// </summary>
        public delegate void LastLocationCallbackDelegate(LocationInfo locationInfo, object param);

        /// <summary>
        /// Adds six language keys, each with the value true.
        /// </summary>
        private static void InitSupportLanguage()
        {
            supportLangDict["zh"] = true;
            supportLangDict["zh_CN"] = true;
            supportLangDict["zh_TW"] = true;
            supportLangDict["zh_SG"] = true;
            supportLangDict["ja"] = true;
            supportLangDict["ja_JP"] = true;
        }

        /// <summary>
        /// 初始化游戏
        /// </summary>
        public static void Init()
        {
            // The language table must be filled before anything calls InitLangAndPlatCode, and the
            // toolkit must be ready before the "init" request below is sent.
            InitSupportLanguage();
            NativeToolkit.Init();
            // 8.1 gameObject.name : 所有接收回调方法的gameObject名
            //     gameObject.method : 所有模块统一回调接口, 例如：Global.DoGlobalNativeCallback()
            //     filePath：图片下载保存路径。Android / iOS 图片下载之后的默认路径：Android：/sdcard/ , iOS：Document
            NativeDto dto = yxClient.dtoMgr.GetDto<NativeDto>();
            // Fills the dto handed out by the dto manager with config values for native; the debug
            // field is "1" in debug builds and empty otherwise.
            dto.globalGameObjectName = yxClient.yxCfgData.globalGameObjectName;
            dto.globalNativeCallbackName = yxClient.yxCfgData.globalNativeCallbackName;
            dto.filePath = yxClient.yxCfgData.nativeSaveFolder;
            dto.payServer = yxClient.yxCfgData.payServer;
            dto.httpServer = yxClient.yxCfgData.httpServer;
            dto.debug = DebugTool.isDebugBuild ? "1" : string.Empty;
            // IsIPhone is fixed to false, so the non-iPhone product id is the one sent.
            if (IsIPhone) {
                dto.productId = yxClient.yxCfgData.productIdIPhone;
            } else {
                dto.productId = yxClient.yxCfgData.productId;
            }

            // Also stores the dto in platDtoDict under "init" until the native answer arrives.
            CallNativeJSON("init", dto);


            DebugTool.Log("[YxPlat.Init] Init. Application.platform : ", Application.platform);

            // Platforms without a case leave rwPath at its previous value (null on the first run,
            // which concatenates as empty) and leave the album fields untouched.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    DebugTool.Log("[YxPlat.Init] editor. ");
                    // Example: dataPath "/proj/Assets" and folder "save" give
                    // "/proj/Assets/../save/".
                    rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
                    ablumSavePath = rwPath + "album/";
                    ablumPath = Application.dataPath;
                    // Replace with null deletes every "/Assets", so "/proj/Assets" becomes
                    // "/proj", then "/proj/".
                    ablumPath = ablumPath.Replace("/Assets", null) + "/";
                    assetPrefix = "editor";
                    break;

                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.WindowsPlayer:
                    DebugTool.Log("[YxPlat.Init] WindowsPlayer. ");
                    rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
                    ablumSavePath = rwPath + "album/";
                    ablumPath = Application.dataPath;
                    ablumPath = ablumPath.Replace("/Assets", null) + "/";
                    assetPrefix = "win";
                    break;

                case RuntimePlatform.OSXPlayer:
                    DebugTool.Log("[YxPlat.Init] OSXPlayer. ");
                    // No album paths are set on this platform.
                    rwPath = Application.dataPath + "/../" + yxClient.yxCfgData.nativeSaveFolder + "/";
                    assetPrefix = "apple";
                    break;

                case RuntimePlatform.Android:
                    DebugTool.Log("[YxPlat.Init] Android. ");
                    rwPath = "/mnt/sdcard/" + yxClient.yxCfgData.nativeSaveFolder + "/";
                    

                    // Queries native on the first call and caches a non-empty answer.
                    bool hasSDCard = HasSDCard();
                    ablumPath = Application.persistentDataPath + "/";
                    // Without an SD card both the read/write folder and the album target move
                    // under persistentDataPath; with one, rwPath keeps its sdcard value and the
                    // album target is the fixed sdcard camera folder.
                    if (!hasSDCard)
                    {
                        rwPath = Application.persistentDataPath + "/" + yxClient.yxCfgData.nativeSaveFolder + "/";
                        ablumSavePath = ablumPath + "DCIM/Camera/";
                        DebugTool.Log("[YxPlat.Init] rwPath = ", rwPath);
                    }
                    else
                    {
                        ablumSavePath = "/mnt/sdcard/DCIM/Camera/";
                    }

                    assetPrefix = "android";
                    break;

                case RuntimePlatform.IPhonePlayer:
                    DebugTool.Log("[YxPlat.Init] IPhonePlayer. ");
                    rwPath = Application.persistentDataPath + "/";
                    // persistentDataPath normally ends in "/Documents", so the appended "/" lets
                    // the search find "/Documents/"; cutting there leaves the app container, e.g.
                    // ".../ABC/Documents/" becomes ".../ABC". If the marker is missing,
                    // LastIndexOf returns -1 and Substring throws.
                    int lastIndex = rwPath.LastIndexOf("/Documents/");
                    rwPath = rwPath.Substring(0, lastIndex);
                    ablumPath = Application.persistentDataPath + "/";
                    ablumSavePath = "/var/mobile/Media/Photos/Thumbs/";
                    // The final iPhone root is "<container>/Library/Caches/<folder>/".
                    rwPath = rwPath + "/Library/Caches/" + yxClient.yxCfgData.nativeSaveFolder + "/";
                    assetPrefix = "iPhone";
                    break;
            }

            // Adds a per-language, per-game subfolder, e.g. ".../save/" with language "zh" and
            // game 3 becomes ".../save/zh/3/"; the log path shares it.
            rwPath = rwPath + yxClient.yxCfgData.language + "/" + yxClient.yxCfgData.gameId + "/";
            rwLogPath = rwPath;
        }

        /// <summary>
        /// Rebuilds rwPath and rwLogPath under a caller-chosen subpath of the iPhone app container
        /// and does nothing on any other platform. path is inserted right after the container and
        /// directly before the language, so it needs leading and trailing slashes, e.g.
        /// "/Library/x/" gives "&lt;container&gt;/Library/x/&lt;language&gt;/&lt;gameId&gt;/".
        /// </summary>
        public static void ResetFileFolder(string path)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    rwPath = Application.persistentDataPath + "/";
                    int lastIndex = rwPath.LastIndexOf("/Documents/");
                    rwPath = rwPath.Substring(0, lastIndex);
                    rwPath += path;
                    rwPath = rwPath + yxClient.yxCfgData.language + "/" + yxClient.yxCfgData.gameId + "/";
                    rwLogPath = rwPath;
                    break;
            }
        }

        /// <summary>
        /// 游戏id (注意：此id为小游戏ID, 非平台游戏ID)
        /// eg: 应用的gameid是13, 在有米平台有米的gameid是3, 那么这里设置的应该是3, 而不是13
        /// </summary>
        public static int GameId
        {
            get { return yxClient.yxCfgData.gameId; }
        }

        public static void GetLastLocation(LastLocationCallbackDelegate lastLocationCallback, object param = null)
        {
            // Runs the lookup as a coroutine on the unity client, so the callback fires later, or
            // not at all in the cases noted in the coroutine.
            yxClient.unityClient.StartCoroutine(GetLastLocationIEnumerator(lastLocationCallback, param));
        }

        private static IEnumerator GetLastLocationIEnumerator(LastLocationCallbackDelegate lastLocationCallback, object param = null)
        {
            DebugTool.LogError("[YxPlat.GetLastLocation] SystemInfo.supportsLocationService : " + SystemInfo.supportsLocationService + ", localtion:" + Input.location.isEnabledByUser);
            // Without location support the callback gets Input.location.lastData at once and the
            // service is never started.
            if (!SystemInfo.supportsLocationService)
            {
                lastLocationCallback(Input.location.lastData, param);
            }
            else
            {
                DebugTool.LogError("[YxPlat.GetLastLocation] Input.location.status : " + Input.location.status);
                // A service that is already starting or running makes this lookup exit without
                // calling back and without stopping the service.
                if (Input.location.status == LocationServiceStatus.Running || Input.location.status == LocationServiceStatus.Initializing)
                {
                    yield break;
                }

                Input.location.Start();
                //等待初始化
                yield return new WaitForSeconds(2);

                // Wait until service initializes
                int maxWait = 60;
                // Polls once per second up to 60 times after the initial 2 seconds, so the wait is
                // at most about 62 seconds.
                while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
                {
                    yield return new WaitForSeconds(1);
                    maxWait--;
                }

                // Service failed to initialize
                if (Input.location.status == LocationServiceStatus.Failed)
                {
                    // Returns before Stop, and no callback is made.
                    DebugTool.LogError("Unable to determine device location");
                    yield break;
                }
                // Still initializing when the wait ran out: no location to give.
                else if (Input.location.status != LocationServiceStatus.Initializing)
                {
                    // Reached when the status is Running or Stopped; if polling ran out while
                    // still Initializing, neither branch runs and only Stop follows.
                    DebugTool.Log("[YxPlat.GetLastLocation] SystemInfo.supportsLocationService :maxWait: ", maxWait, ", state:", Input.location.status);
                    lastLocationCallback(Input.location.lastData, param);
                }

                // Stops the service after each lookup that gets this far, so the next call starts
                // it again.
                Input.location.Stop();
            }
        }

        public static string GetSystemInfo()
        {
            // One-line device summary for logs, built from the five getters below.
            return "deviceModel : " + GetDeviceModel()
                + ", deviceName : " + GetDeviceName()
                + ", deviceType : " + GetDeviceType()
                + ", operatingSystem : " + GetOperatingSystem()
                + ", systemMemorySize : " + GetSystemMemorySize()
                ;
        }

        public static int GetSystemMemorySize() {
            return SystemInfo.systemMemorySize;
        }
        public static string GetDeviceModel() {
            return SystemInfo.deviceModel;
        }
        public static string GetDeviceName() {
            return SystemInfo.deviceName;
        }
        public static DeviceType GetDeviceType() {
            return SystemInfo.deviceType;
        }
        public static string GetOperatingSystem() {
            return SystemInfo.operatingSystem;
        }

        /// <summary>
        /// 支付渠道标记
        /// </summary>
        public static string cashTag
        {
            // IsIPhone is false, so the non-iPhone tag is returned.
            get { if (IsIPhone) {return yxClient.yxCfgData.cashTagIPhone;} else return yxClient.yxCfgData.cashTag; }
        }

        /// <summary>
        /// 获取手机标识符 IMEI (International Mobile Equipment Identity) 国际移动装备辨识码，是由15位数字组成的"电子串号"，它与每台手机一一对应
        /// 获取失败, 返回得值得判断 当返回""时, 获取不到imei; 或返回 未知
        /// 有米的请使用UNIQUE_DEVICE_ID_TYPE类型获取设备的唯一id
        /// </summary>
        /// <returns>The m ie.</returns>
        public static string GetMIEI()
        {
            // Returns the native id joined to Unity's device id; see GetNativeMIEI.
            return GetNativeMIEI();
        }

        /// <summary>
        /// 获取系统当前语言 为null时为未知 zh_cn,zh ja ko en esp de 
        /// </summary>
        /// <returns>The sys language.</returns>
        public static string GetSysLanguage()
        {
            // This default survives only if the native call throws; if the reply yields no JSON
            // object, the keyed lookup returns null instead.
            string str = "zh_CN";
            try
            {
                str = CallNativeJSONRet<string>("getSysLanguage", null, "sysLanguage");
            }
            catch (System.Exception e)
            {
                DebugTool.LogError("[YxPlat.GetSysLanguage] exception : ", e.Message);
            }
            return str;
        }

        private static string GetNativeMIEI()
        {
            // Unity's device id is both the fallback value and the suffix of the final id.
            string str = SystemInfo.deviceUniqueIdentifier;
            if (!isTest)
            {
                try
                {
                    str = CallNativeJSONRet<string>("getMiei", null, "miei");
                    DebugTool.Log("[YxPlat.GetMIEI] ret : " + str);
                }
                catch (System.Exception e)
                {
                    DebugTool.Log("[YxPlat.GetMIEI] exception : ", e.Message);
                }
            }

            // Example: a native answer "123" with device id "abc" gives "123_abc"; an empty native
            // answer gives "abc" alone.
            if (CommonUtils.IsEmpty(str))
            {
                str = SystemInfo.deviceUniqueIdentifier;
            } else {
                str = str + "_" + SystemInfo.deviceUniqueIdentifier;
            }

            return str;
        }

        /// <summary>
        /// IsEditor, IsIPhone and IsWebPlayer are fixed to false and IsAndroid to true, so branches
        /// on these properties take the Android path; Init and ResetFileFolder test
        /// Application.platform instead.
        /// </summary>
        public static bool IsEditor
        {
            get { return false; }
        }

        public static bool IsAndroid
        {
            get { return true; }
        }
        public static bool IsIPhone
        {
            get { return false; }
        }
        public static bool IsWebFacebook
        {
            // Calls GetPlat up to four times; only the first call can trigger language resolution.
            get { return GetPlat() == "602" || GetPlat() == "603" || GetPlat() == "604" || GetPlat() == "605";}
        }
        public static bool IsWebPlayer
        {
            get { return false; }
        }

        /**
         * 打开市场下载地址
         * @note 直接打开市场, 不会弹出市场, 也不会下载任何文件
         * @param url 市场下载地址
         */
        public static void OpenMarket(string url)
        {
            // An empty or null url is ignored.
            if (CommonUtils.IsEmpty(url))
            {
                return;
            }
            Application.OpenURL(url);
        }

        /// <summary>
        /// Sends realMethod through CallNativeJSON with a fresh tick stamp and an optional save
        /// path on the dto from the dto manager; empty method names are ignored.
        /// </summary>
        public static void CallFlyTeckNative(String realMethod, string savePath = null)
        {
            if (CommonUtils.IsEmpty(realMethod))
            {
                return;
            }

            curFlyRequestStamp = DateTime.Now.Ticks.ToString();
            NativeDto dto = yxClient.dtoMgr.GetDto<NativeDto>();
            dto.reqTime = curFlyRequestStamp;
            dto.savePath = savePath;
            CallNativeJSON(realMethod, dto);
        }

        /// <summary>
        /// Returns the dto stored by CallNativeJSON for method, or null when none is pending.
        /// </summary>
        public static BaseDto GetPlatDto(string method)
        {
            if (!platDtoDict.ContainsKey(method))
            {
                return null;
            }
            return platDtoDict[method];
        }

        /// <summary>
        /// Removing an absent method is a no-op.
        /// </summary>
        public static void RemovePlatDto(string method)
        {
            if (!platDtoDict.ContainsKey(method))
            {
                return;
            }
            platDtoDict.Remove(method);
        }

        /// <summary>
        /// Stamps realMethod onto dto, using the manager's NativeDto when dto is null, builds its
        /// send JSON, and stores dto in platDtoDict under realMethod. This replaces any earlier
        /// pending dto for the same method. AbstractPlatform.DoNativeCallback later matches the
        /// asynchronous reply to the dto by that name.
        /// </summary>
        public static void CallNativeJSON(string realMethod, BaseDto dto = null)
        {
            if (dto == null)
            {
                dto = yxClient.dtoMgr.GetDto<NativeDto>();
            }
            dto.ParseDto<NativeDto>().realMethod = realMethod;
            if (dto != null)
            {
                dto.resposeJSON = dto.GetSendJSONObject();
                platDtoDict[realMethod] = dto;
            }
            // Every request goes through the single native entry "callNativeJSON", with the real
            // method name carried inside the JSON.
            CallNativeJSON("callNativeJSON", dto.resposeJSON.SendDataJosn);
        }

        /// <summary>
        /// No reply is read; any answer comes back later through the native callback.
        /// </summary>
        private static void CallNativeJSON(string method, string param)
        {
            DebugTool.Log("[YxPlat.CallNativeJSON] realMethod = ", param);
            if (!isTest)
            {
                NativeToolkit.CallNativeJSON(method, param);
            }
        }

        /// <summary>
        /// Takes the method name from the dto's realMethod; a null dto is logged and default(T) is
        /// returned.
        /// </summary>
        public static T CallNativeJSONRet<T>(BaseDto dto)
        {
            if (dto == null)
            {
                DebugTool.LogError("[YxPlat.CallNativeJSONRet] dto is null.");
                return default(T);
            }

            return CallNativeJSONRet<T>(((NativeDto)dto).realMethod, dto);
        }

        /// <summary>
        /// Example: for "hasSDCard" with key "hasSDCard", the reply is parsed to JSON and the value
        /// under that key is returned; a null parse gives default(T).
        /// </summary>
        public static T CallNativeJSONRet<T>(string realMethod, BaseDto dto, string key)
        {
            JSONObject json = CallNativeJSONRet<JSONObject>(realMethod, dto);
            if (json == null)
            {
                return default(T);
            }
            return json.GetRecd<T>(key);
        }

        /**
        * 调用Java封装的方法
        * @param method Java的方法名, 可自定义, 在下面的param中设置
        * @param param 调用Java方法的参数, 客户端<---->Java的数据透传
        * @return param中指定的json数据对象
        */
        public static T CallNativeJSONRet<T>(string realMethod, BaseDto dto = null)
        {
            // With no client yet a bare NativeDto is used, so this path works before yxClient is
            // assigned.
            if (dto == null)
            {
                if (yxClient == null)
                {
                    dto = new NativeDto();
                }
                else
                {
                    dto = yxClient.dtoMgr.GetDto<NativeDto>();
                }
            }
            dto.ParseDto<NativeDto>().realMethod = realMethod;

            System.Object val = default(T);
            // Synchronous: the native reply string is the return value of this call.
            string retString = CallNativeJSONRet("callNativeJSONRet", dto.GetSendJSONObject().SendDataJosn);

            DebugTool.LogError("[YxPlat.CallNativeJSONRet] retString : " + retString);

            // Only JSONObject and string are supported; any other T logs an error and returns
            // default(T).
            if (typeof(T) == typeof(JSONObject))
            {
                val = JSONObject.ParseSendAndRec(retString);
            }
            else if (typeof(T) == typeof(string))
            {
                val = retString;
            }
            else
            {
                DebugTool.LogError("[YxPlat.CallNativeJSONRet] return val type error, T is string or JSONObject.");
            }
            return (T)val;
        }

        /// <summary>
        /// Returns an empty string when native calls are turned off through isTest.
        /// </summary>
        private static string CallNativeJSONRet(string method, string param)
        {
            if (!isTest)
            {
                return NativeToolkit.CallNativeJSONRet(method, param);
            }
            return string.Empty;
        }

        public static Lang GetLang()
        {
            return lang;
        }

        /// <summary>
        /// 初始化当前语言, 和计费点
        /// </summary>
        public static void InitLangAndPlatCode()
        {
            // Runs once: after the first call lang is no longer NULL, so later calls return here.
            if (GetLang() != Lang.NULL)
            {
                return;
            }

            
            // Each case picks a language plus a channel code, 1xx for Android and 2xx for iPhone,
            // and falls back to the ZH_CN pair when the string is not in supportLangDict. Because
            // IsAndroid is true, "ja_JP" gives "103" and "zh_TW" gives "102", while "ko", "en",
            // "es_ES" and "de" are not listed and end at "101".
            string sysLanguage = GetSysLanguage();
            DebugTool.Log("[Global.LangFolder] sysLanguage : " + sysLanguage);
            switch (sysLanguage)
            {
                // 简中
                case "zh":
                case "zh_CN":
                    lang = Lang.ZH_CN;
                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                    }

                    if (IsAndroid)
                    {
                        platCode = "101";
                    }
                    else if(IsIPhone)
                    {
                        platCode = "201";
                    }
                    break;
                // 繁中
                case "zh_TW":
                case "zh_SG":
                    lang = Lang.ZH_TW;
                    if (IsAndroid)
                    {
                        platCode = "102";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "202";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;

                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;

                // 日语
                case "ja":
                case "ja_JP":
                    lang = Lang.JA_JP;
                    if (IsAndroid)
                    {
                        platCode = "103";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "203";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;

                // 韩文
                case "ko":
                case "ko_KR":
                    lang = Lang.KO_KR;
                    if (IsAndroid)
                    {
                        platCode = "104";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "204";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;

                // 英文
                case "en":
                case "en_US":
                    lang = Lang.EN_US;
                    if (IsAndroid)
                    {
                        platCode = "105";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "205";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;
                // 西班牙文
                case "es_ES":
                    lang = Lang.ES_ES;
                    if (IsAndroid)
                    {
                        platCode = "105";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "205";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;

                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;

                // 德文
                case "de":
                case "de_DE":
                    lang = Lang.DE_DE;
                    if (IsAndroid)
                    {
                        platCode = "106";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "206";
                    }

                    if (!supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                        if (IsAndroid)
                        {
                            platCode = "101";
                        }
                        else if (IsIPhone)
                        {
                            platCode = "201";
                        }
                    }
                    break;

                default:
                    lang = Lang.ZH_CN;
                    // Unknown or empty language strings get the ZH_CN codes.
                    if (CommonUtils.IsEmpty(sysLanguage) || !supportLangDict.ContainsKey(sysLanguage))
                    {
                        lang = Lang.ZH_CN;
                    }
                    if (IsAndroid)
                    {
                        platCode = "101";
                    }
                    else if (IsIPhone)
                    {
                        platCode = "201";
                    }
                    break;
            }
            
            
            // Whatever case ran, lang ends as ZH_CN; only platCode keeps the per-language result.
            lang = Lang.ZH_CN;
        }


        /// <summary>
        /// 是否是谷歌市场
        /// </summary>
        public static bool isGGMarket {
            get {
                string platCode = GetPlat();
                // True only for the seven codes "500" through "506".
                return platCode == "500" || platCode == "501" || platCode == "502" || platCode == "503" || platCode == "504" || platCode == "505" || platCode == "506";
            }
        }

        /// <summary>
        /// 获取当前渠道号，可配置
        /// </summary>
        /// <returns></returns>
        public static string GetPlat()
        {
            // Resolution order is the iPhone code when IsIPhone holds, then a non-empty configured
            // code, then the language-derived platCode, whose first use triggers the native
            // language query.
            if (IsIPhone)
            {
                return yxClient.yxCfgData.strPlatCodeIPhone;
            }

            if (!CommonUtils.IsEmpty(yxClient.yxCfgData.strPlatCode))
            {
                return yxClient.yxCfgData.strPlatCode;
            }

            InitLangAndPlatCode();
            return platCode;
        }

        /**
         * 是否不加载Bone资源, 适用于做最新资源包时, Bones每次都更新, 用户首次安装时则直接使用包体内的Bones
         */
        public static bool IsNotLoadBones(int bone)
        {
            // True for every bone value except intBoneSub.
            return bone != yxClient.yxCfgData.intBoneSub;
        }

        /**
         * 是否不加载Mgr资源, 适用于做最新资源包时, Mgr对应的适配渠道不需要更新
         */
        public static bool IsNotLoadMgr(String val)
        {
            // True unless val equals the current channel code.
            return val != GetPlat();
        }

        public static IPlatform GetCurrentPlatform()
        {
            // Looks up the platform implementation registered under the current channel code.
            return PlatformMgr.GetInstance().GetPlatform(GetPlat());
        }

        /// <summary>
        /// 是否含有SD卡
        /// </summary>
        /// <returns></returns>
        public static bool HasSDCard()
        {
            // Only a non-empty answer is cached; exactly "true" counts as a card, so any other
            // text, null or a failed reply reads as no card.
            if (CommonUtils.IsEmpty(hasSDCardStr))
            {
                hasSDCardStr = CallNativeJSONRet<string>("hasSDCard", null, "hasSDCard");
            }
            DebugTool.LogError("===========================================HasSDCard:" + hasSDCardStr);
            return hasSDCardStr == "true";
        }
    }
}
