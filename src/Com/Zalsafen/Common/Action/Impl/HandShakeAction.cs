/*
 * Processes the server's handshake reply after a successful request. Cookies are set from plat,
 * game_id and miei, then handshake_data fields are copied into client and the static BaseData.
 * Last, the client and server version strings pick the event. DoSuccess runs the base handling
 * before ParseHandShake, which calls HandShakeCallback last, so listeners of the dispatched event
 * already see every stored setting and the extended rwPath. DoNative instead raises HANDSHAKE_NET,
 * and DoFail adds nothing to the base handling.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using UnityEngine;

namespace Com.Zalsafen.Common.Action.Impl
{
    /// <summary>
    /// Handles the handshake reply. It stores cookies, copies server settings into BaseData and
    /// client, then dispatches exactly one of HANDSHAKE, UPDATEVER or UPDATEVERMUST.
    /// </summary>
    public class HandShakeAction : AbstractBaseAction
    {
        public HandShakeAction() { }

        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            ParseHandShake(dto);
        }

        private void ParseHandShake(BaseDto dto)
        {

            JSONObject json = dto.resposeJSON;
            string plat = json.GetSend<String>("plat");            
            int game_id = json.GetSend<int>("game_id");
            string miei = json.GetSend<String>("miei");

            //记录miei
            client.httpManager.SetCookieVal("cookie_plat", plat);
            // SetCookieVal takes strings, so game_id is read as an int and turned back with
            // ToString, e.g. 7 becomes "7".
            client.httpManager.SetCookieVal("cookie_game_id", game_id.ToString());
            client.httpManager.SetCookieVal("cookie_miei", miei);

          

            //握手
            HandShakeCallback(dto);
        }


        #region callback
        //握手
        private void HandShakeCallback(BaseDto dto)
        {


            DebugTool.Log("[HandShakeService.HandShakeCallback] start .");

            string localVer = actionMgr.client.yxCfgData.strVer;

            JSONObject dtoJSON = dto.resposeJSON;
            Hashtable handShakeData = dtoJSON.GetRecd<Hashtable>("handshake_data");

            string serverVer = CommonUtils.GetVal<String>(handShakeData, "ver");
           
            // Only the part before the first dot is compared as a number: "2.10" gives 2, and "12"
            // with no dot gives 12. A part that is not an integer makes int.Parse throw, so
            // nothing below is stored and no event is dispatched.
            int serverMajor = int.Parse(serverVer.Split('.')[0]);
            int localMajor = int.Parse(localVer.Split('.')[0]);

            // These settings are read without a ContainsKey check, unlike the optional keys
            // further down.
            client.rootMgr.serverUpdResVer = CommonUtils.GetVal<int>(handShakeData, "res_upd_ver");
            client.imgFolder = CommonUtils.GetVal<String>(handShakeData, "img_folder");
            client.fileFolder = CommonUtils.GetVal<String>(handShakeData, "file_folder");
            // isFirstPayDouble is true only when the server sends 0, while the flags below are
            // true when they equal their HandShakeConst YES value.
            BaseData.isFirstPayDouble = CommonUtils.GetVal<int>(handShakeData, "first_pay_double") == 0;
            BaseData.isBoneNDay = CommonUtils.GetVal<int>(handShakeData, "bone_n_day") == HandShakeConst.BONE_N_DAY_YES;

            BaseData.isStar5 = CommonUtils.GetVal<int>(handShakeData, "star_5") == HandShakeConst.STAR_5_YES;


            BaseData.isGiftPackage = CommonUtils.GetVal<int>(handShakeData, "gift_package_view") == HandShakeConst.GIFT_PACKAGE_VIEW_YES;         
            // ignore_online is read and compared as a string, with value equality, not as an int
            // like the flags above.
            BaseData.isIgnoreOnline = CommonUtils.GetVal<String>(handShakeData, "ignore_online") == HandShakeConst.IGNORE_ONLINE_YES;      

            //热更地址            
            if (!CommonUtils.IsEmpty(client.fileFolder))
            {                
                client.fileFolder = CommonUtils.URLDecode(client.fileFolder);
                // The value is checked again after URLDecode so that ResetFileFolder only receives
                // a non-empty decoded folder. An empty fileFolder skips both steps and leaves
                // YxPlat's folder as it was.
                if (!CommonUtils.IsEmpty(client.fileFolder))
                {
                    YxPlat.ResetFileFolder(client.fileFolder);
                }
            }
            BaseData.curRootVer = CommonUtils.GetVal<String>(handShakeData,"cur_root_ver");
            // Each optional key below is assigned only when present. When a key is absent, the
            // BaseData field keeps whatever value it held before this reply, so a later handshake
            // without the key does not clear it.
            if (handShakeData.ContainsKey("act_spring_start_time"))
            {
                BaseData.actSpringStartTime = CommonUtils.GetVal<String>(handShakeData, "act_spring_start_time");

            }
            if (handShakeData.ContainsKey("act_spring_end_time"))
            {
                 BaseData.actSpringEndTime = CommonUtils.GetVal<String>(handShakeData, "act_spring_end_time"); 
                  
            }

            //绑定
            if (handShakeData.ContainsKey("act_bn_start_time"))
            {
                BaseData.actBnStartTime = CommonUtils.GetVal<String>(handShakeData, "act_bn_start_time");

            }
            if (handShakeData.ContainsKey("act_bn_end_time"))
            {
                BaseData.actBnEndTime = CommonUtils.GetVal<String>(handShakeData, "act_bn_end_time");

            }

            if (handShakeData.ContainsKey("act_start_time"))
            {
                BaseData.actStartTime = CommonUtils.GetVal<String>(handShakeData, "act_start_time");

            }
            if (handShakeData.ContainsKey("act_end_time"))
            {
                BaseData.actEndTime = CommonUtils.GetVal<String>(handShakeData, "act_end_time");

            }
            if (handShakeData.ContainsKey("client_rw_path_ver"))
            {
                BaseData.clientRwPathVer = CommonUtils.GetVal<String>(handShakeData, "client_rw_path_ver");

            }

            if (handShakeData.ContainsKey("act_weather_start_time"))
            {
                BaseData.actSnowStartTime = CommonUtils.GetVal<String>(handShakeData, "act_weather_start_time");

            }
            if (handShakeData.ContainsKey("act_weather_end_time"))
            {
                BaseData.actSnowEndTime = CommonUtils.GetVal<String>(handShakeData, "act_weather_end_time");

            }

            if (handShakeData.ContainsKey("client_native_ver"))
            {
                BaseData.clientNativeVer = CommonUtils.GetVal<String>(handShakeData, "client_native_ver");                
            }

            if (handShakeData.ContainsKey("client_native_ver_gg"))
            {
                BaseData.clientNativeGGVer = CommonUtils.GetVal<String>(handShakeData, "client_native_ver_gg");
            }




            if (handShakeData.ContainsKey("weather"))
            {
                BaseData.weather = CommonUtils.GetVal<int>(handShakeData, "weather");
            }

            if (handShakeData.ContainsKey("unicom_open"))
            {
                BaseData.unicomOpen = CommonUtils.GetVal<int>(handShakeData, "unicom_open");
            }
            if (handShakeData.ContainsKey("telecom_open"))
            {
                BaseData.telecomOpen = CommonUtils.GetVal<int>(handShakeData, "telecom_open");
            }
            if (handShakeData.ContainsKey("mobile_open"))
            {
                BaseData.mobileOpen = CommonUtils.GetVal<int>(handShakeData, "mobile_open");
            }

            #region 处理广告
            if (handShakeData.ContainsKey("show_ad"))
            {
                // ad_img and ad_url are read and URL-decoded whenever show_ad is present, whatever
                // its value. For example, show_ad 0 still overwrites both URLs.
                BaseData.showAD = CommonUtils.GetVal<int>(handShakeData, "show_ad");
                BaseData.adIMGURL = CommonUtils.URLDecode(CommonUtils.GetVal<String>(handShakeData, "ad_img"));
                BaseData.adDwonURL = CommonUtils.URLDecode(CommonUtils.GetVal<String>(handShakeData, "ad_url"));
            }
            #endregion 

            // rwPath is extended, not replaced: with rwPath "data/" and clientRwPathVer "v2" it
            // becomes "data/v2/", and each further successful handshake appends again on top of
            // that. The stored clientRwPathVer is used even when this reply lacks the key.
            YxPlat.rwPath =  YxPlat.rwPath+BaseData.clientRwPathVer+"/";
          

            #region 握手&升级
            // Same major with any other difference in the full string gives UPDATEVER, e.g. "2.3"
            // vs "2.4", and also "2.3" vs "2.30". A different major, e.g. "2.3" vs "3.0", gives
            // UPDATEVERMUST.
            if (serverMajor == localMajor)
            {
                if (localVer != serverVer)
                {
                    DebugTool.Log("[HandShakeService.HandShakeCallback] YxEventType.UPDATEVER .");
                    client.DispatchEvent(YxEventType.UPDATEVER, dto);
                }
                else
                {
                    DebugTool.Log("[HandShakeService.HandShakeCallback] YxEventType.HANDSHAKE .");
                    client.DispatchEvent(YxEventType.HANDSHAKE, dto);
                }
            }
            else
            {
                DebugTool.Log("[HandShakeService.HandShakeCallback] YxEventType.UPDATEVERMUST .");
                client.DispatchEvent(YxEventType.UPDATEVERMUST, dto);
            }
            #endregion

        }



        #endregion

        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);
        }

        public override void DoNative(BaseDto dto)
        {
            base.DoNative(dto);
            // Only this path raises HANDSHAKE_NET. ParseHandShake is not run here, so no cookie or
            // BaseData setting changes.
            client.DispatchEvent(YxEventType.HANDSHAKE_NET, dto);

        }



    }



}
