/*
 * Static callbacks that the client and platform layer call for handshake, resource download,
 * version update, server stop, login, payment and upload events. Many of them either move work to
 * the main thread through GameBridge.yxClient.DispatchToMainThread or report a LoadProgress step
 * back to the loader through the BaseDto's UI callback. Play time is tracked per user in
 * PlayerPrefs. CmCheck adds the server time that has passed to the online minutes, and
 * CalcOfflineTime adds a break to the offline minutes and moves the last-seen mark forward. TipFCM
 * and OffRate read the shared onlineTime field. PingPongData reuses one request object, and its
 * counter decides when the friend id list is attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Action.Impl;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Sfs2X.Util;
using UnityEngine;
using Object = System.Object;

namespace Com.Zalsafen.Game.Tool
{
    /// <summary>
    /// 回调调用方法.
    /// </summary>
    public class CallFunctions
    {
        /// <summary>
        /// Key prefixes for PlayerPrefs; the cm keys are stored with UserMgr.i.MyUserId appended,
        /// which gives one start, last, online and offline record per user on the device.
        /// </summary>
        public const String cmStartTime = "cmStartTime";
        public const String cmLastTime = "cmLastTime";
        public const String lastLoginTime = "lastLoginTime";
        public const String cmOnlineMin = "cmOnlineMin";
        public const String cmOfflineMin = "cmOfflineMin";

        /// <summary>
        /// Thresholds in minutes: onlineTime above 60, 180 or 300 raises a tip, and a stored
        /// offline total of 300 or more makes CmCheck reset the online count.
        /// </summary>
        public const int TIP_60_MIN = 60;
        public const int TIP_180_MIN = 180;
        public const int TIP_300_MIN = 300;
        public const int OFF_LINE_MIN = 300;
        static Dictionary<String, int> adt;
        /// <summary>
        /// Online minutes as loaded and updated by CmCheck; TipFCM and OffRate read this cached
        /// value, not PlayerPrefs.
        /// </summary>
        private static float onlineTime = 0;
        /// <summary>
        /// Set when the matching tip level is reached. With once=true TipFCM skips a 180 or 300 tip
        /// whose flag is already set, and the 60 tip is skipped whenever its flag is set.
        /// </summary>
        private static bool alert60 = false;
        private static bool alert180 = false;
        private static bool alert300 = false;
        /// <summary>
        /// One request object reused for every ping; pingPongCnt grows by one per send and decides
        /// how often friend ids are attached.
        /// </summary>
        private static PingPongDto pingPongDto = new PingPongDto("ping_pong", "2");

        /// <summary>
        /// Stays true until a ping carries a non-empty friend id list, so friend ids are gathered
        /// on every ping until one list is actually found.
        /// </summary>
        private static bool freshOnline = true;

        /// <summary>
        /// 初始化文件.
        /// </summary>
        /// <param name="userId">UserId.</param>
        public static void InitFiles(int userId)
        {
            // Per-user files sit under rwPath plus the user id, with the client native version as
            // a suffix, so each version gets its own files; e.g. user 42 gets rwPath + "42/login_"
            // + version.
            FileMgr.i.AddFile("login", YxPlat.rwPath + userId + "/login_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("user", YxPlat.rwPath + userId + "/user_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("pay_ios", YxPlat.rwPath + userId + "/ios_pay" + "_" + BaseData.clientNativeVer); //苹果充值汉字必需必需是ios_pay，否则将无法读到预存的充值信息
            FileMgr.i.AddFile("frd", YxPlat.rwPath + userId + "/frd_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("achievement", YxPlat.rwPath + userId + "/achieve_" + BaseData.clientNativeVer);
            FileMgr.i.AddFile("bag_idx", YxPlat.rwPath + "/bag_idx_" + BaseData.clientNativeVer); //目前为全局.
            PublicNoticeMgr.i.InitFiles();
        }

        /// <summary>
        /// Defers to the main thread, where AlertTimeWrong pauses the game and shows an alert whose
        /// only button exits.
        /// </summary>
        public static void TimeWrong(Object param)
        {
            GameBridge.yxClient.DispatchToMainThread(AlertTimeWrong, null);
        }

        private static void AlertTimeWrong(Object param)
        {
            GameTool.Pause();
            TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIME_WRONG, LocalLang.CONFIRM, OnClickOK, null, TipLevel.TIP);
        }

        private static void OnClickOK(Object param)
        {
            GameTool.Exit();
        }

        public static void PaySuccess(Object param)
        {
            // Anything that is not a BaseDto is ignored; the user is refreshed only when the
            // response carries a user_data record.
            var result = param as BaseDto;

            if (result == null)
                return;

            var UserData = result.resposeJSON.GetRecd<Hashtable>("user_data");
            if (UserData != null)
            {
                UserMgr.i.ParseUserData(UserData, true);
            }
        }

        public static void HandShake(Object param)
        {
            DebugTool.LogError("[CallFunctions.HandShake]");
            BaseDto dto = param as BaseDto;
            // Only tags the dto with the HAND_SHAKE step; ShowContent shows a notice on the main
            // thread but does not run the dto's UI callback.
            dto.uiCallbackParam = new Object[] { LoadProgress.HAND_SHAKE };
            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
        }

        private static void ShowContent(BaseDto dto)
        {
            // Expects handshake_data in the response; show_content is Base64-decoded, and the
            // notice UI opens only when the decoded text is non-empty.
            var handShake = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            var content = handShake.GetVal<String>("show_content");
            content = content.Base64Decode();
            DebugTool.LogError("[CallFunctions.HandShake] content : " + content);
            if (!content.IsEmpty())
            {
                NoticeUI.GenerateUI();
                NoticeUI.INote(content);
            }
        }

        /// <summary>
        /// 握手失败,网络有问题,是否重新连接.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public static void HandShakeNative(Object param)
        {
            // The failed dto is passed as the confirm parameter so TryAgain can resend the same
            // handshake; the cancel button exits the game.
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.NET_UNABLE, LocalLang.OKBTN, TryAgain, param , LocalLang.CANCEL, ExitGame);
        }

        /// <summary>
        /// 重新连接.
        /// </summary>
        /// <param name="param">Parameter.</param>
        private static void TryAgain(Object param)
        {
            var dto = param as BaseDto;
            GameBridge.yxClient.HandShake(dto);
        }

        private static void ExitGame(Object param)
        {
            GameTool.Exit();
        }

        /// <summary>
        /// 下载root文件完成.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public static void LoadedRoot(Object param)
        {
            // The root XML is parsed before the UI callback reports LOADED_ROOT; the BaseDto that
            // started the load travels in DownLoadData.param.
            Global.i.ParseXML();
            var data = param as DownLoadData;
            var dto = data.param as BaseDto;
            dto.uiCallbackParam = new Object[] { LoadProgress.LOADED_ROOT };
            dto.ExecuteUICallback();
        }

        public static void LoadedRootOneRes(Object param)
        {
            var data = param as DownLoadData;
            // Either load level registers the object the same way, under its native relative URL
            // through UnityTools.SetResouces.
            if (data.loadLvl == (int)BundleLoadLvl.BUNDLE)
            {
                UnityTools.SetResouces(data.nativeRelativeURL, data.obj);
            }
            else
            {
                UnityTools.SetResouces(data.nativeRelativeURL, data.obj);
            }
        }

        /// <summary>
        /// 文件下载百分比.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public static void LoadUpdRes(Object param)
        {
            // param is an array of the DownLoadData, the current count and the total. For example,
            // 3 of 10 reports UPD_RES_ING with 3 and 10, while 10 of 10 or more reports
            // LOADED_UPD_RES with no counts.
            Object[] oParam = param as Object[];
            DownLoadData data = oParam[0] as DownLoadData;
            int nowProgress = (int) oParam[1];
            int allProgress = (int) oParam[2];
            DebugTool.Log("[CallFunctions.LoadUpdRes] nowProgress : " + nowProgress + " / allProgress : " + allProgress);
            if (nowProgress >= allProgress)
            {
                BaseDto dto = data.param as BaseDto;
                dto.uiCallbackParam = new Object[] { LoadProgress.LOADED_UPD_RES };
                dto.ExecuteUICallback();
            }
            else
            {
                BaseDto dto = data.param as BaseDto;
                dto.uiCallbackParam = new Object[] { LoadProgress.UPD_RES_ING, nowProgress, allProgress };
                dto.ExecuteUICallback();
            }
        }

        public static void UpdateVer(Object param)
        {
            // Optional update: shows the decoded hand_content and then pauses. Confirm opens
            // down_url and exits. Cancel resumes and raises HANDSHAKE_SUCC with this dto, so
            // HandShakeSucc carries the start on.
            var dto = param as BaseDto;
            var handShake = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            var content = handShake.GetVal<String>("hand_content");
            content = content.Base64Decode();
            var downURL = handShake.GetVal<String>("down_url");
            downURL = downURL.URLDecode();
            // The show_content notice is queued for the main thread, while the update dialog below
            // is opened directly from this call.
            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
            TipMgr.i.ConfirmWithCancel(content, ClickUpdateVer, downURL, ClickCancelUpdateVer, param);
            GameTool.Pause();
        }

        private static void ClickCancelUpdateVer(Object param)
        {
            GameTool.Resume();
            GameBridge.yxClient.DispatchEvent(YxEventType.HANDSHAKE_SUCC, param);
        }

        /// <summary>
        /// The optional update declined: the start carries on as after a handshake of the same
        /// version.
        /// </summary>
        public static void HandShakeSucc(Object param)
        {
            BaseDto dto = param as BaseDto;
            // Unlike HandShake, this reports HAND_SHAKE and runs the UI callback at once.
            dto.uiCallbackParam = new Object[] { LoadProgress.HAND_SHAKE };
            dto.ExecuteUICallback();
        }

        private static void ClickUpdateVer(Object param)
        {
            // param is the URL-decoded down_url; the game exits right after Application.OpenURL
            // hands it to the system.
            String url = param as String;
            Application.OpenURL(url);
            Global.i.Exit(null);
        }

        public static void UpdateVerMust(Object param)
        {
            // Forced update: reads the same data as UpdateVer, but the dialog is built on the main
            // thread and both of its buttons end the game, the confirm button after opening
            // down_url.
            var dto = param as BaseDto;
            var handShake = dto.resposeJSON.GetRecd<Hashtable>("handshake_data");
            var content = handShake.GetVal<String>("hand_content");
            content = content.Base64Decode();
            var downURL = handShake.GetVal<String>("down_url");
            downURL = downURL.URLDecode();
            GameBridge.yxClient.DispatchToMainThread(ShowContent, dto);
            // The anonymous delegate captures content and downURL; its BaseDto argument is not
            // used.
            GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto a)
            {
                TipMgr.i.Confirm(LocalLang.HINT, content, LocalLang.OKBTN, ClickUpdateVer, downURL, LocalLang.CANCEL, ClickUpdateCancel);
            }, dto);
            GameTool.Pause();
        }

        private static void ClickUpdateCancel(Object param)
        {
            Global.i.Exit(null);
        }

        public static void StopServer(Object param)
        {
            DebugTool.Log("[CallFunctions.StopServer] StopServer. ");
            // param here is the raw JSONObject, not a BaseDto; the stop message is Base64-decoded
            // only when present, and the alert's button exits the game.
            JSONObject json = param as JSONObject;
            String msg = json.GetRecd<String>("stop_server_msg");
            if (!msg.IsEmpty())
            {
                msg = msg.Base64Decode();
            }
            DebugTool.LogWarning("[CallFunctions.StopServer] StopServer. " + msg);
            TipMgr.i.Alert(LocalLang.HINT, msg, LocalLang.OKBTN, ExitGame);
        }

        public static void LoginAnother(Object param)
        {
            // Ignored before the game is entered; the confirm button runs LoginAgain, and the
            // cancel button has no callback.
            if (!GameBridge.yxClient.IsEnterGame)
                return;
            TipMgr.i.Confirm(LocalLang.HINT, LocalLang.LOGIN_ANOTHER, LocalLang.OKBTN,
                LoginAgain, param, LocalLang.CANCEL, null);
        }

        private static void LoginAgain(Object param)
        {
            // Global.i.GC is skipped when no Global instance exists; PlatSwitchAccountCallBack
            // makes the same call after a logout.
            if (Global.i == null)
                return;
            Global.i.GC();
        }

        public static void HttpResponse(Object param)
        {
        }

        public static void CmCheck()
        {
            // Runs only after the game is entered and only with cmFlag on; it ends by calling
            // TipFCM(true).
            if (!YxPlat.yxClient.IsEnterGame)
                return;
            if (!GlobalParameters.cmFlag)
                return;
            String start = UnityTools.GetPlayerPrefsString(cmStartTime + UserMgr.i.MyUserId);
            String last = String.Empty;
            if (UnityTools.HasPlayerPrefs(cmLastTime + UserMgr.i.MyUserId))
            {
                last = UnityTools.GetPlayerPrefsString(cmLastTime + UserMgr.i.MyUserId);
            }
            onlineTime = UnityTools.GetPlayerPrefsFloat(cmOnlineMin + UserMgr.i.MyUserId);
            float offlineTime = UnityTools.GetPlayerPrefsFloat(cmOfflineMin + UserMgr.i.MyUserId);
            // With no stored start, both marks default to now, so the first check adds zero
            // minutes unless the offline reset applies.
            DateTime startTime = BaseData.nowServerDateTime;
            DateTime lastTime = BaseData.nowServerDateTime;
            if (!start.IsEmpty())
            {
                startTime = CommonUtils.DateParse(start);
                lastTime = CommonUtils.DateParse(last);
            }
            // Reset case: for example, a start on day 3 checked on day 4, or 300 stored offline
            // minutes, sets both counters to 0 and both marks to now.
            if (startTime.Day != BaseData.nowServerDateTime.Day 
                || offlineTime >= OFF_LINE_MIN)          // 第二天了或离线时间超过5小时.
            {
                onlineTime = 0;
                offlineTime = 0;
                startTime = BaseData.nowServerDateTime;
                lastTime = BaseData.nowServerDateTime;
            }
            else
            {
                // Otherwise the minutes since the last mark count as online time; e.g. a last mark
                // of 10:00 and a time of 10:45 add 45 minutes.
                onlineTime += (float)BaseData.nowServerDateTime.Subtract(lastTime).TotalMinutes;
                lastTime = BaseData.nowServerDateTime;
            }
            start = CommonUtils.GetFormatDate(startTime, "yyyy-MM-dd HH:mm:ss");
            last = CommonUtils.GetFormatDate(lastTime, "yyyy-MM-dd HH:mm:ss");
            UnityTools.SetPlayerPrefsStr(cmStartTime + UserMgr.i.MyUserId, start);
            UnityTools.SetPlayerPrefsStr(cmLastTime + UserMgr.i.MyUserId, last);
            UnityTools.SetPlayerPrefsFloat(cmOnlineMin + UserMgr.i.MyUserId, onlineTime);
            UnityTools.SetPlayerPrefsFloat(cmOfflineMin + UserMgr.i.MyUserId, offlineTime);
            // With once=true, a 3- or 5-hour tip already shown is not repeated on each check.
            TipFCM(true);
        }

        /// <summary>
        /// 计算离线时间.
        /// </summary>
        public static void CalcOfflineTime()
        {
            if (!GlobalParameters.cmFlag)
                return;
            // Adds the minutes since the last mark to the stored offline total and does nothing
            // when there is no mark. For example, last 12:00 and now 14:30 add 150; two such
            // breaks reach OFF_LINE_MIN, so the next CmCheck resets.
            float calcfflineTime = UnityTools.GetPlayerPrefsFloat(cmOfflineMin + UserMgr.i.MyUserId);
            String last = UnityTools.GetPlayerPrefsString(cmLastTime + UserMgr.i.MyUserId);
            if (!last.IsEmpty())
            {
                DateTime lastTime = CommonUtils.DateParse(last);
                calcfflineTime += (float)BaseData.nowServerDateTime.Subtract(lastTime).TotalMinutes;
                UnityTools.SetPlayerPrefsFloat(cmOfflineMin + UserMgr.i.MyUserId, calcfflineTime);
                // The break is counted offline up to now, so CmCheck adds no part of it online.
                UnityTools.SetPlayerPrefsStr(cmLastTime + UserMgr.i.MyUserId, CommonUtils.GetFormatDate(BaseData.nowServerDateTime, "yyyy-MM-dd HH:mm:ss"));
            }
        }

        public static float GetOnlineTime()
        {
            return onlineTime;
        }

        public static float OffRate()
        {
            // Maps onlineTime to a factor: above 300 minutes gives 0, above 180 gives 0.5, and
            // anything else gives 1, as does cmFlag being off; e.g. 200 minutes gives 0.5.
            if (!GlobalParameters.cmFlag)
                return 1;
            float onlineTime = GetOnlineTime();
            if (onlineTime > TIP_300_MIN)             // 5小时
            {
                return 0;
            }
            if (onlineTime > TIP_180_MIN)             // 3小时
            {
                return 0.5f;
            }
            if (onlineTime > TIP_60_MIN && !alert60) // 1小时
            {
                return 1f;
            }
            return 1;
        }

        /// <summary>
        /// 显示fcm提示.
        /// </summary>
        public static void TipFCM(bool once = false)
        {
            // Does nothing without cmFlag or while Global.i.focus is false. Only the highest level
            // passed is checked: e.g. 200 minutes shows the 3-hour tip and sets only alert180.
            // With the default once=false the 3- and 5-hour tips show on every call, but the
            // 1-hour tip shows at most once.
            if (!GlobalParameters.cmFlag || !Global.i.focus)
                return;
            if (onlineTime > TIP_300_MIN)             // 5小时
            {
                if (!alert300 || !once)
                {
                    TipMgr.i.Alert(LocalLang.ONLINE_MORE_5_HOUR, OnClickCMOK);
                }
                alert300 = true;
            }
            else if (onlineTime > TIP_180_MIN)        // 3小时
            {
                if (!alert180 || !once)
                {
                    TipMgr.i.Alert(LocalLang.ONLINE_MORE_3_HOUR, OnClickCMOK);
                }
                alert180 = true;
            }
            else if (onlineTime > TIP_60_MIN)       // 1小时
            {
                if (!alert60)
                {
                    TipMgr.i.Alert(LocalLang.ONLINE_MORE_1_HOUR, OnClickCMOK);
                }
                alert60 = true;
            }
        }

        private static void OnClickCMOK(Object param)
        {
            // Every play-time tip button calls the native openFcm command with no data.
            YxPlat.CallNativeJSON("openFcm", null);
        }

        public static void PingPongData()
        {
            // Friend ids are gathered while freshOnline holds and again whenever pingPongCnt is a
            // multiple of 10; e.g. ids 5 and 8 are joined as "5,8". Other pings go out with an
            // empty frdUserId.
            if (freshOnline || pingPongDto.pingPongCnt % 10 == 0)
            {
                pingPongDto.frdUserId = string.Empty;
                List<int> frdUserIds = FrdMgr.i.GetFrdUserIdList();
                if (frdUserIds.Count > 0)
                {
                    pingPongDto.frdUserId = frdUserIds[0].ToString();
                }
                for (int i = 1; i < frdUserIds.Count; ++i)
                {
                    pingPongDto.frdUserId = CommonUtils.BuildString(pingPongDto.frdUserId, ",", frdUserIds[i].ToString());
                }
                if (!CommonUtils.IsEmpty(pingPongDto.frdUserId))
                {
                    freshOnline = false;
                }
            }
            pingPongDto.uiCallback = PingPongUICallBack;
            GameBridge.yxClient.SendHTTP(pingPongDto);
            // Cleared after sending so the reused dto starts the next call with no ids.
            pingPongDto.frdUserId = string.Empty;
            ++pingPongDto.pingPongCnt;
        }

        public static void PingPongUICallBack(BaseDto dto)
        {
            // Each ping response refreshes the summer activity panel when that UI instance exists.
            if (SummerActivityUI.i != null)
            {
                SummerActivityUI.i.RefreshCurrentPanel();
            }
        }

        private static void ExitPark(Object param)
        {
            // Used as the button of the lost-connection alert; it leaves the park only when a Park
            // instance exists.
            if(Park.ins != null)
            {
               Park.ins.OnLeave();
            }
        }

        public static void SmartEventCall(Object param)
        {
            // p[0] is the event as an int; for the failure events p[1] holds the dto or the error
            // string. Success events chain: connect, login with user_id, login_rand and miei, join
            // room, then Park.Enter with the room id. An exit-room event disconnects.
            Object[] p = param as Object[];
            SmartEvent evt = (SmartEvent)(int)p[0];
            SmartLogic smartLogic = GameBridge.logicMgr.GetLogic<SmartLogic>();
            switch (evt)
            {
                case SmartEvent.EVENT_CONNECT_FAIL:
                    BaseDto dto = (BaseDto)p[1];
                    String reason = dto.resposeJSON.GetRecd<String>("reason");
                    // Only an idle disconnect shows the alert; other reasons pass silently.
                    if (reason == ClientDisconnectionReason.IDLE)
                    {
                        TipMgr.i.Alert(LocalLang.HINT, LocalLang.LOST_CONNECT, LocalLang.OKBTN, ExitPark);
                    }
                    break;
                case SmartEvent.EVENT_CONNECT_SUCCESS:
                    smartLogic.Login(String.Empty, String.Empty, smartLogic.smartDto.zone,
                        "user_id", UserMgr.i.strMyUserId, "login_rand", UserMgr.i.loginRand, "miei", YxPlat.GetMIEI());
                    break;
                case SmartEvent.EVENT_LOGIN_SUCCESS:
                    smartLogic.JoinRoom();
                    break;
                case SmartEvent.EVENT_JOIN_ROOM:
                    Park.Enter(smartLogic.smartDto.roomId);
                    break;
                case SmartEvent.EVENT_EXIT_ROOM:
                    smartLogic.Disconnect();
                    break;
                case SmartEvent.EVENT_LOGIN_FAIL:
                    var error = p[1] as String;
                    switch (error)
                    {
                        // Only error code "3" shows an alert; every other login failure shows
                        // nothing.
                        case "3":
                            TipMgr.i.Alert("bad password.");
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }

        public static void DoProcessEnd(BaseDto dto)
        {
            // Skipped before the game is entered; money is refreshed only when the response has
            // money_data.
            if (!GameBridge.yxClient.IsEnterGame)
                return;
            var moneyData = dto.resposeJSON.GetRecd<Hashtable>("money_data");
            if (moneyData != null)
            {
                UserMgr.i.MyUserData.FreshMoney(moneyData);
            }
        }
        /// <summary>
        /// 平台登陆回调.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public static void PlatLoginCallBack(Object param)
        {
            DebugTool.LogError("===========================================平台登陆回调：" + param.GetType().ToString() + ", loadui:");

            BaseDto dto = param as BaseDto;
            LoadUI loadUi = UIParent.GetUI<LoadUI>();
            if (loadUi == null)
            {
                loadUi = UIParent.GetUI<LoadUI>();
                DebugTool.LogError("===========================================平台登陆回调：loadUi 为空：" );
            }
            // Any exception from CallBackPlatLogin is caught and logged, including the one thrown
            // when no LoadUI exists, so it does not escape this callback.
            try
            {

                loadUi.CallBackPlatLogin(dto);
            }
            catch (Exception e)
            {
                DebugTool.LogError("===========================================平台登陆回调：loadUi 为空：" + e.Message);
            }
           
        }
        /// <summary>
        /// 切登陆账户，并写Token回缓存.
        /// </summary>
        /// <param name="param"></param>
        public static void PlatSwitchAccountCallBack(Object param)
        {
            var dto = param as BaseDto;
            // Stores the new token when a dto arrives; then, if the current platform's PlatLogin
            // returns true, it logs out, runs Global.i.GC and sets LoadUI.isSwitchAccount.
            if (dto != null)
            { 
                GlobalParameters.platToken = dto.GetRecd<String>("token");
            }
            if (YxPlat.GetCurrentPlatform().PlatLogin())
            {
                YxPlat.GetCurrentPlatform().Logout();
                Global.i.GC();
                LoadUI.isSwitchAccount = true;
            } 
        }

        /// <summary>
        /// 网页端登录.
        /// </summary>
        /// <param name="param"></param>
        public static void WebMultClient(Object param)
        {
            String webUserId = GameBridge.yxClient.httpManager.GetCookieVal("cookie_user_id");
            // Alerts only when the cookie user id and the current user id are both set and differ,
            // e.g. cookie 12 against current 34; an empty id on either side never alerts.
            if (!webUserId.IsEmpty() && !UserMgr.i.strMyUserId.IsEmpty() && webUserId != UserMgr.i.strMyUserId)
            {
                TipMgr.i.Alert(LocalLang.WEB_MULT_CLIENT);
                return;
            }
        }

        public static void UploadFile(Object param)
        {
            // param is the upload URL, the local file path and the delete flag; the whole array
            // rides in dto.paramObj so UploadFileCallback can read the same values back.
            Object[] p = param as Object[];
            String uploadFileURL = p[0] as String;
            String file = p[1] as String;
            bool delete = (bool)p[2];
            FileDto dto = YxPlat.yxClient.dtoMgr.GetDto<FileDto>();
            dto.msg = "file";
            dto.cmd = "1";
            dto.userId = UserMgr.i.MyUserId;
            dto.file = file;
            dto.netResponseCallback = UploadFileCallback;
            dto.paramObj = param;
            GameTool.UploadFile("file_key", uploadFileURL, dto);
        }

        private static void UploadFileCallback(BaseDto dto)
        {
            // Network response callback for the upload; it deletes the local file only when the
            // delete flag is true and a path was given.
            Object[] p = dto.ParseDto<FileDto>().paramObj as Object[];
            String uploadFileURL = p[0] as String;
            String file = p[1] as String;
            bool delete = (bool)p[2];
            if (delete && !String.IsNullOrEmpty(file))
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
