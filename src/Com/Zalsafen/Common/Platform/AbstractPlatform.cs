/*
 * Base class for per-channel platform adapters: every hook except DoPay has a default that does
 * nothing or returns false or an empty array, so a channel overrides only what it needs. Native
 * replies enter through DoNativeCallback(JSONObject). It matches each reply to the request dto
 * that YxPlat stored under the same method name, merges that request's sent fields into the reply,
 * clears the pending entry and passes the dto to DoNativeCallback(BaseDto). That overload routes
 * pay replies by pay_type to an immediate alert, a delayed PayOK, or the pay logic, after which
 * the dto's UI and network callbacks run.
 */
using System.Collections;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Common.Platform
{
    /// <summary>
    /// 动态链接库中的API以及提供给动态链接库的API都将定义到类中: APIUtils
    /// 
    /// 对应流程6：原生项目只实现一次, 其支付和登录都是快捷支付和快捷登录
    /// </summary>
    public abstract class AbstractPlatform : IPlatform
    {
        public const string FEED_ID_GETDOG = "get_dog"; // 获得宠物
        public const string FEED_ID_ACHIEVEMENT = "get_achievement"; // 获取成就
        public const string FEED_ID_GROWUP = "dog_growup"; // 宠物成长
        public const string FEED_ID_GETGIFT = "get_gift"; // 收到礼物
        public const string FEED_ID_SICK = "dog_sick"; // 宠物生病
        public const string FEED_ID_REHAB = "dog_rehabilitation"; // 宠物康复
        public const string FEED_ID_EARN1000 = "earn_1000coins"; // 赚1000金币
        public const string FEED_ID_GUIDEEND = "guide_end"; // 分享关于游戏操作手法, 流程说明的展示 
        public const string FEED_ID_BREAKRECORD = "break_record"; // 打破竞技记录
        public const string FEED_ID_ACTIVEUNLOCK = "active_unlock"; // 通过活动解锁新宠物
        public const string FEED_ID_INTER_DR = "10064"; //DR
        public const string FEED_ID_INTER_LM = "10065"; //LM
        public const string FEED_ID_INTER_PY = "10066"; //PY
        public const string FEED_ID_INTER_HY = "10067"; //HY
        public const string FEED_ID_INTER_QM = "10068"; //QM
        public const string FEED_ID_INTER_SD = "10069"; //SD
        public const string FEED_ID_INTER_LA = "10070"; //LA
        public const string FEED_ID_INTER_HJY = "10071"; //HJY
        public const string FEED_ID_INTER_AR = "10072"; //AR

        /// <summary>
        /// Both lists hold seven ids; they share the first five and differ in the last two (SD and
        /// HJY versus LA and AR).
        /// </summary>
        public static string[] FEED_ID_INTER_SAME_SEX = new string[] {FEED_ID_INTER_DR, FEED_ID_INTER_LM, FEED_ID_INTER_PY, FEED_ID_INTER_HY, FEED_ID_INTER_QM, FEED_ID_INTER_SD, FEED_ID_INTER_HJY};
        public static string[] FEED_ID_INTER_DIFF_SEX = new string[] {FEED_ID_INTER_DR, FEED_ID_INTER_LM, FEED_ID_INTER_PY, FEED_ID_INTER_HY, FEED_ID_INTER_QM, FEED_ID_INTER_LA, FEED_ID_INTER_AR};

        /// <summary>
        /// Receives the product ids; the default ignores them.
        /// </summary>
        public virtual void Init(string[] productIds) { }

        #region 各平台发起自己的支付

        /// <summary>
        /// 各平台发起自己的支付
        /// </summary>
        /// <param name="param"></param>
        public abstract void DoPay(NativePayParam param);

        #endregion

        #region 各平台发起自己的登录

        public virtual bool PlatLogin()
        {
            return false;
        }

        #endregion
        
        #region 各平台发起自己的退出游戏

        public virtual bool PlatExit()
        {
            return false;
        }

        #endregion

        #region 调用各个适配接口

        public virtual void PublishFeed(string feedId, string[] argus) { }

        /// <summary>
        /// The default returns an empty array, never null.
        /// </summary>
        public virtual string[] GetLoginParams(BaseDto dto)
        {
            return new string[0];
        }

        public virtual void Login() { }

        public virtual void Logout() { }

        public virtual void Exit() { }

        public virtual void SwitchAccount() { }

        #endregion

        public virtual void DoNativeCallback(JSONObject json)
        {
            // Reads the reply's "method" field to find the pending request dto; when none is
            // stored, the manager's NativeDto is used instead and no request fields are merged.
            DebugTool.LogError("=================================从Java返回的值：", json.RecdDataJosn);
            string method = json.GetRecd<string>("method");
            BaseDto dto = YxPlat.GetPlatDto(method);
            if (dto == null)
            {
                dto = YxPlat.yxClient.dtoMgr.GetDto<NativeDto>();
                DebugTool.LogError("=================================不存在该方法的Dto method：" + method);
            }
            else if (dto.resposeJSON != null)
            {
                // Copies every sent field of the original request into the reply, so the handlers
                // see the request's values together with the answer.
                foreach (var key in dto.resposeJSON.SendData.Keys)
                {
                    json.JustAdd(key, dto.resposeJSON.SendData[key]);
                }
            }
            dto.msg = method;
            dto.resposeJSON = json;
            // The pending entry is removed before the handlers run, so a handler that sends the
            // same method again registers its new dto instead of having it removed.
            YxPlat.RemovePlatDto(method);
            // Virtual call, so a subclass override of the BaseDto overload runs here; the UI and
            // network callbacks below still run afterwards.
            DoNativeCallback(dto);
            // 回调UI相应方法
            if (dto != null)
            {
                DebugTool.LogError("[AbstractPlatform.DoNativeCallback] ExecuteUICallback rec" + dto.resposeJSON.RecdDataJosn + ", send:" + dto.resposeJSON.SendDataJosn);
                dto.ExecuteUICallback();
                dto.ExecuteNetResponseCallback();
            }
        }

        /// <summary>
        /// Shows hindWord, or PAY_SUCCESS when it is empty, waits the given seconds, then calls
        /// PayLogic.PayOK with null; dto is not read.
        /// </summary>
        private IEnumerator WaitToCheckPayOk(BaseDto dto, float second, string hindWord)
        {
            if (CommonUtils.IsEmpty(hindWord))
            {
                hindWord = LocalLang.PAY_SUCCESS;
            }
            TipMgr.i.Alert(hindWord);
            yield return new WaitForSeconds(second);
            YxPlat.yxClient.logicMgr.GetLogic<Logic.PayLogic>().PayOK(null);
        }

        public virtual void DoNativeCallback(BaseDto dto)
        {
            if (dto == null)
            {
                DebugTool.LogError("[AbstractPlatform.DoNativeCallback] dto 为空 : ");
                return;
            }

            DebugTool.LogError("[AbstractPlatform.DoNativeCallback] dto.msg : " + dto.msg);
            switch (dto.msg)
            {
                case "pay":
                    string payType = dto.resposeJSON.GetSend<string>("pay_type");
                    DebugTool.LogError("[AbstractPlatform.DoNativeCallback] dto.payType : " + payType);
                    // Routing by pay_type: "1" alerts success at once; "10" waits 5 s, "11" and
                    // "12" wait 7 s, and unlisted values wait 5 s before PayOK; "2" and "7" do
                    // nothing; "3" and "6" hand off to the pay logic.
                    switch (payType)
                    {
                        case "1":
                            PlatTools.AlertPaySuccess(dto, null);
                            break;
                        case "10":
                            YxPlat.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 5, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
                            break;
                        case "11":
                            YxPlat.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 7, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
                            break;
                        case "12":
                            YxPlat.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 7, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
                            break;
                        case "2":

                            break;
                        case "3":
                            //{"ret_code":0,"ret_msg":"","pay_type":"3","content":"xxxxxxxx","plat":"711"}
                            string content = dto.resposeJSON.GetRecd<string>("content");

                            PayDto payDto = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
                            payDto.content = content;

                            // content is read from the received side of the reply (GetRecd),
                            // unlike pay_type and order_id, which are read with GetSend.
                            YxPlat.yxClient.logicMgr.GetLogic<Logic.PayLogic>().AddContentIPhone(content);
                            YxPlat.yxClient.logicMgr.GetLogic<Logic.PayLogic>().PayIPhone(payDto);
                            break;

                        case "6":
                            string orderId = dto.resposeJSON.GetSend<string>("order_id");
                            PayDto dto1 = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
                            // The order id sent with the original request goes to PayPingan on a
                            // PayDto with reqType "4".
                            dto1.reqType = "4";
                            dto1.orderId = orderId;
                            YxPlat.yxClient.logicMgr.GetLogic<Logic.PayLogic>().PayPingan(dto1);
                            break;
                        case "7":
                            break;
                        default:
                            YxPlat.yxClient.StartCoroutine(WaitToCheckPayOk(dto, 5, LocalLang.PAY_SUCCESS_DELAY_NOTICE));
                            break;
                    }
                    break;
                case "getToken":
                    // Token replies are only inspected; no branch acts on plat or ret_val.
                    string plat = dto.resposeJSON.GetSend<string>("plat");
                    switch (plat)
                    {
                        case "1000":
                            break;
                        case "1001":
                            string retVal = dto.resposeJSON.GetSend<string>("ret_val");
                            switch (retVal)
                            {
                                case "1":
                                    break;
                                case "0":
                                    break;
                            }
                            break;
                        case "2000":
                            break;
                    }
                    
                    break;
                case "login":
                    break;
            }
        }

        // 各平台的后台通知
        public virtual void DoProcessServer(BaseDto dto) { }

        /// <summary>
        /// Hook for adding channel fields to pay JSON; the default adds nothing.
        /// </summary>
        public virtual void AddPayParam(JSONObject json)
        {
        }

        public virtual void AddServerPayParam(JSONObject json)
        {
        }

        public virtual bool WebPlat()
        {
            return false;
        }

        public virtual void AddPlatParam(JSONObject json)
        {
        }

        public virtual bool PlatAutoLogin()
        {
            return false;
        }
    }
}
