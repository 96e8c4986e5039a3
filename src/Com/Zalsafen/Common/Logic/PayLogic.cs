/*
 * Sets the inherited cmd on a pay dto and sends it over HTTP, so PayDto.GetSendJSONObject builds
 * the body that matches that cmd. It also keeps a per-user list of iOS payment contents in a file
 * registered as pay_ios, stored as a Hashtable whose pay_data entry is an ArrayList.
 * AddContentIPhone and RemoveContentIPhone read, change and rewrite that list.
 * CheckPayContentIPhone loads it once and resends its first entry.
 */
namespace Com.Zalsafen.Common.Logic
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Dto.Impl;
    using Com.Zalsafen.Common.Logic;
    using Com.Zalsafen.Common.Manager;
    using Com.Zalsafen.Common.Tool;
    using Com.Zalsafen.Common.Data;
    using Com.Zalsafen.Common.Plat;
    using Com.Zalsafen.Game.Manager;
    using System;
    using System.Collections;

    public class PayLogic : ABaseLogic
    {
        /// <summary>
        /// List loaded from the file on the first InitContentIPhone call; null when the file has no
        /// pay_data entry.
        /// </summary>
        private ArrayList iphonePayContentList;
        private bool initedIPhone;

        public void AddContentIPhone(string content)
        {
            // Registers the path first, so the pay_ios key can be read even if nothing else has
            // registered it.
            this.AddFileIOSPay();
            ArrayList list = null;
            Hashtable val = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
            if (val == null)
            {
                val = new Hashtable();
            }
            if (val.ContainsKey("pay_data"))
            {
                list = val["pay_data"] as ArrayList;
            }
            if (list == null)
            {
                list = new ArrayList();
            }
            // Duplicates are kept: adding the same content twice stores it twice.
            list.Add(content);
            val["pay_data"] = list;
            FileMgr.i.AddVal("pay_ios", "pay_data", val);
        }

        private void AddFileIOSPay()
        {
            // With rwPath R/, user id 42 and native version 3, the key points to R/42/ios_pay_3,
            // and FileMgr appends _1 for fileVer 1.
            FileMgr.i.AddFile("pay_ios", YxPlat.rwPath + UserMgr.i.strMyUserId + "/ios_pay_" + BaseData.clientNativeVer);
        }

        public void CheckPayContentIPhone()
        {
            DebugTool.LogError(new object[] { "[PayLogic.CheckPayContentIPhone] CheckPayContentIPhone start..." });
            this.InitContentIPhone();
            // Only the first entry is taken per call. RemoveAt changes the loaded list but does
            // not rewrite the file, which only RemoveContentIPhone or AddContentIPhone do.
            if ((this.iphonePayContentList != null) && (this.iphonePayContentList.Count > 0))
            {
                string content = this.iphonePayContentList[0] as string;
                this.iphonePayContentList.RemoveAt(0);
                if (!CommonUtils.IsEmpty(content))
                {
                    PayDto dto = YxPlat.yxClient.dtoMgr.GetDto<PayDto>();
                    dto.content = content;
                    // Sent through the PayLogic that the client's LogicMgr returns, with cmd 2, so
                    // the content goes out Base64-encoded.
                    YxPlat.yxClient.logicMgr.GetLogic<PayLogic>().PayIPhone(dto);
                }
            }
        }

        public void GenUnicomOrder(PayDto dto)
        {
            dto.cmd = "10";
            base.SendHTTPRequest(dto);
        }

        public void GenVivoOrder(PayDto dto)
        {
            dto.cmd = "12";
            base.SendHTTPRequest(dto);
        }

        public void InitContentIPhone()
        {
            // The flag is set before loading, so the file is read at most once per PayLogic, even
            // when it holds no list.
            if (!this.initedIPhone)
            {
                this.initedIPhone = true;
                this.AddFileIOSPay();
                Hashtable val = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
                if (val == null)
                {
                    val = new Hashtable();
                }
                if (val.ContainsKey("pay_data"))
                {
                    this.iphonePayContentList = val["pay_data"] as ArrayList;
                }
            }
        }

        public void PayGG(PayDto dto)
        {
            dto.cmd = "4";
            base.SendHTTPRequest(dto);
        }

        public void PayIPhone(BaseDto dto)
        {
            dto.cmd = "2";
            base.SendHTTPRequest(dto);
        }

        public void PayFacebook(PayDto dto)
        {
            dto.cmd = "6";
            base.SendHTTPRequest(dto);
        }

        /// <summary>
        /// A fresh PayDto with cmd 1 is built and sent. cmd 1 has no case in PayDto, so only the
        /// common fields go out.
        /// </summary>
        public void PayOK(object param)
        {
            PayDto dto = base.dtoMgr.GetDto<PayDto>();
            dto.cmd = "1";
            base.SendHTTPRequest(dto);
        }

        public void PayPingan(BaseDto dto)
        {
            dto.cmd = "7";
            base.SendHTTPRequest(dto);
        }

        /// <summary>
        /// Same cmd as PayPingan; the two differ only in the reqType the caller has set.
        /// </summary>
        public void PayPinganCheckOrder(BaseDto dto)
        {
            dto.cmd = "7";
            base.SendHTTPRequest(dto);
        }

        public void PayYL(BaseDto dto)
        {
            dto.cmd = "5";
            base.SendHTTPRequest(dto);
        }

        public void PayWebQQ(BaseDto dto)
        {
            dto.cmd = "8";
            base.SendHTTPRequest(dto);
        }

        public void PayWebQQAddBone(PayDto dto)
        {
            dto.cmd = "8";
            // reqType 6 makes PayDto add item_id; the other cmd 8 senders leave reqType as the
            // caller set it.
            dto.reqType = "6";
            base.SendHTTPRequest(dto);
        }

        public void PayWebQQPayOk(BaseDto dto)
        {
            dto.cmd = "8";
            base.SendHTTPRequest(dto);
        }

        public void RemoveContentIPhone(string content)
        {
            this.AddFileIOSPay();
            ArrayList list = null;
            Hashtable val = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
            if (val == null)
            {
                val = new Hashtable();
            }
            if (val.ContainsKey("pay_data"))
            {
                list = val["pay_data"] as ArrayList;
            }
            if (list == null)
            {
                list = new ArrayList();
            }
            // ArrayList.Remove drops only the first matching entry, so a content added twice needs
            // two calls.
            if (list.Contains(content))
            {
                list.Remove(content);
            }
            val["pay_data"] = list;
            FileMgr.i.AddVal("pay_ios", "pay_data", val);
        }

        //微信支付
        public void PayWeiXin(BaseDto dto)
        {
            dto.cmd = "11";
            base.SendHTTPRequest(dto);
        }

        //发送订单
        public void PayMyCardGenOrder(BaseDto dto)
        {
            dto.cmd = "13";
            base.SendHTTPRequest(dto);
        }

        public void PayMyCardPayOK(BaseDto dto)
        {
            dto.cmd = "14";
            base.SendHTTPRequest(dto);
        }

        public PayLogic()
        {
        }
    }
}
