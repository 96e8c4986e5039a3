/*
 * Models one system notice received from the server: Parse fills it from a Hashtable, decoding the
 * Base64 content and URL-encoded head image, and ToLocalTable writes the same keys back for local
 * storage. The display properties derive a short or full time string, a marquee flag valid for 24
 * hours, and text prefixed by the sender's nickname, which needs Parse to have set userData first.
 */
using UnityEngine;
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 系统公告
    /// </summary>
    public class PublicNoticeData : YxWrapItemData
    {
        /// <summary>
        /// id
        /// </summary>
        public int id;
        /// <summary>
        /// 发布时间
        /// </summary>
        private string publishTime;
        /// <summary>
        /// 公告内容
        /// </summary>
        public string word;
        /// <summary>
        /// 接收到的不变的内容
        /// </summary>
        public string sourceWord;
        /// <summary>
        /// 1-4电台,5-大地,6爱心
        /// </summary>
        public int type;
        /// <summary>
        /// 是否跑马灯
        /// </summary>
        private int lantern;
        public UserData userData;

        /// <summary>
        /// 显示发布时间
        /// </summary>
        public string DisplayPublishTime
        {
            // An empty or missing time is returned unchanged. A time from today shows only as
            // HH:mm:ss, and any other day puts the yy/MM/dd date before it.
            get
            {
                if (CommonUtils.IsEmpty(publishTime))
                {
                    return publishTime;
                }

                DateTime pubTime = CommonUtils.DateParse(publishTime);
                if (CommonUtils.IsSameDay(DateTime.Now, pubTime))
                {
                    return CommonUtils.GetFormatDate(pubTime, "HH:mm:ss");
                }
                return CommonUtils.GetFormatDate(pubTime, "yy/MM/dd HH:mm:ss");
            }
        }

        public bool IsLantern
        {
            get
            {
                // The && short-circuits, so the time is parsed only when lantern is 1. A notice
                // published 23.5 hours ago still counts, one from 25 hours ago no longer does.
                return lantern == 1 && DateTime.Now.Subtract(CommonUtils.DateParse(publishTime)).TotalHours < 24;
            }
        }
        /// <summary>
        /// 系统公告原始内容
        /// </summary>
        public string Content
        {
            get
            {
                // Throws NullReferenceException while userData is null, as it is until Parse has
                // run.
                return "【" + userData.m_NickName + "】" + word;
            }
        }
       
        /// <summary>
        /// Parse from Server
        /// </summary>
        /// <param name="table"></param>
        public void Parse(Hashtable table)
        {
            if (table == null)
            {
                return;
            }

            id = CommonUtils.GetVal<int>(table, "id");
            publishTime = CommonUtils.GetVal<string>(table, "gmt_create");
            word = CommonUtils.GetVal<string>(table, "content");
            // sourceWord keeps the raw, still Base64-encoded value, while word is decoded in place
            // only when it is not empty.
            sourceWord = word;
            if (!GameTool.isEmpty(word))
            {
                word = CommonUtils.Base64Decode(word);
            }
            type = CommonUtils.GetVal<int>(table, "type");
            lantern = CommonUtils.GetVal<int>(table, "lantern");
            // ParseUserData builds userData from the same table. The head image, its version and
            // the gender are then overwritten from notice keys, with the image URL decoded after
            // reading.
            userData = UserMgr.i.ParseUserData(table, false);
            userData.m_strHeadImg = CommonUtils.GetVal<string>(table, "head_img");
            userData.m_strHeadImg = CommonUtils.URLDecode(userData.m_strHeadImg);
            userData.m_nHeadImgVer = CommonUtils.GetVal<int>(table, "head_img_ver");
            userData.m_nGender = CommonUtils.GetVal <int>(table, "user_gender");
        }

        /// <summary>
        /// Save Locally
        /// </summary>
        /// <returns></returns>
        public Hashtable ToLocalTable()
        {
            Hashtable table = new Hashtable();
            table["id"] = id;
            table["gmt_create"] = publishTime;
            // word was decoded by Parse, so it is encoded again to match the form Parse expects
            // under content.
            table["content"] = CommonUtils.Base64Encode(word);
            table["type"] = type;
            table["lantern"] = lantern;
            table["nick_name"] = CommonUtils.Base64Encode(userData.m_NickName);
            table["user_id"] = userData.userId;
            table["head_img"] = CommonUtils.URLEncode(userData.m_strHeadImg);
            table["head_img_ver"] = userData.m_nHeadImgVer;
            table["user_gender"] = userData.m_nGender;
            return table;
        }
    }
}
