using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 留言板留言: one message of a message board (msg "msg_board"), with its author.
    /// </summary>
    public class MsgBoradData : YxWrapItemData
    {
        public int id;
        /// <summary>
        /// 发布时间
        /// </summary>
        private string publishTime;
        /// <summary>
        /// 留言内容, decoded
        /// </summary>
        public string word;
        public UserData userData;

        /// <summary>
        /// The message's text.
        /// </summary>
        public string Content
        {
            get
            {
                return word;
            }
        }

        /// <summary>
        /// The time it was left: the clock time when it is from today, the date too otherwise.
        /// </summary>
        public string DisplayPublishTime
        {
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

        /// <summary>
        /// A message of the server's list: "id", "gmt_create", "content" (Base64) and its author's
        /// fields (UserMgr.ParseUserData).
        /// </summary>
        public void Parse(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            id = CommonUtils.GetVal<int>(table, "id");
            publishTime = CommonUtils.GetVal<string>(table, "gmt_create");
            word = CommonUtils.GetVal<string>(table, "content");
            if (!CommonUtils.IsEmpty(word))
            {
                word = CommonUtils.Base64Decode(word);
            }
            userData = UserMgr.i.ParseUserData(table, false);
        }
    }
}
