/*
 * Scrolling notice banner kept as a single top-layer instance. GenerateUI creates it the first
 * time a static INote or INoteForever call needs it. Notices are queued by level, highest first,
 * and a copy of the playing or queued notice is dropped. Update starts the head of the queue only
 * when isFinish is true: it shows the text and plays the tween forward, and a ONCE notice also
 * schedules OnClose after 4 seconds. Closing plays the tween in reverse, and OnFinish during that
 * reverse clears the current notice so the next one can start.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;

public class NoticeUI : YxBaseUI 
{
    const string m_PrefabPath = "Prefab/UI/NoticeUI";

    public UILabel labText;
	public TweenPosition playTween;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. GenerateUI uses it to avoid creating a second banner.
    /// </summary>
    private static NoticeUI i;
    //队列
    private List<NoticeParam> noticeQue = new List<NoticeParam>();
    //是否已经结束播放
    private bool isFinish = true;
    //当前播放的文字
    private NoticeParam curParam;
    //是否反向播放
    private bool isReverse;

    private void Awake()
    {
        i = this;
    }

    public static void GenerateUI()
	{
        if (i != null)
            return;
        GameObject newGo = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("NoticeUI"));
        // The loaded object is positioned and renamed before its transform goes to AddUIToLayer.
        newGo.transform.localPosition = Vector3.zero;
        newGo.name = "NoticeUI";
        UIParent.AddUIToLayer<NoticeUI>(UILayerDef.TopLayer, newGo.transform);
	}

    private void OnDestroy()
    {
        i = null;
        noticeQue.Clear();
        noticeQue = null;
        labText = null;
        playTween = null;
        curParam = null;
    }

    //插入普通消息
    public static void INote(string txt)
    {
        INote(txt, NoticeLevel.LOWER);
    }

    //插入普通消息，可设置权限等级
    public static void INote(string txt, NoticeLevel noticeLevel)
    {
        // Empty text only logs a message; no banner is created.
        if (CommonUtils.IsEmpty(txt))
        {
            DebugTool.Log("INote txt is Empty");
            return;
        }
        GenerateUI();
        i.AddNoticeParam(new NoticeParam(NoticeType.ONCE, noticeLevel, txt));
    }

    //插入常驻消息
    public static void INoteForever(string txt)
    {
        INoteForever(txt, NoticeLevel.MID);
    }

    //插入常驻消息
    public static void INoteForever(string txt, NoticeLevel noticeLevel)
    {
        if (CommonUtils.IsEmpty(txt))
        {
            DebugTool.Log("INoteForever txt is Empty");
            return;
        }
        GenerateUI();
        i.AddNoticeParam(new NoticeParam(NoticeType.FOREVER, noticeLevel, txt));
    }
    //添加广播
    private void AddNoticeParam(NoticeParam noticeParam)
    {
        if (noticeParam == null)
        {
            DebugTool.Log("AddNoticeParam");
            return;
        }
        //相同正在播放则不重复添加
        if (curParam != null)
        {
            // Equality compares level, type and text. The same text at another level or type is
            // therefore queued again.
            if (noticeParam.Equals(curParam))
            {
                return;
            }
        }
        //队列中已存在相同消息
        for (int i = 0; i < noticeQue.Count; i ++ )
        {
            if (noticeQue[i].Equals(noticeParam))
            {
                return;
            }
        }
        //排序
        int j = noticeQue.Count - 1;
        // Walks back from the tail to the last entry whose level is at least the new one, then
        // inserts after it. Higher levels stay first, and equal levels keep arrival order.
        // Example: levels [3,2,1] plus a new 2. At j=2 level 1 fails, at j=1 level 2 passes, so it
        // is inserted at 2, giving [3,2,2,1]. If no entry passes, j reaches -1 and the notice goes
        // to the front.
        while (true)
        {
            if (j < 0)
            {
                noticeQue.Insert(0, noticeParam);
                break;
            }
            if ((int)noticeParam.noticeLevel <= (int)noticeQue[j].noticeLevel)
            {
                // An insert at Count would equal Add; this branch only picks Add when j is the
                // last index.
                if (j + 1 < noticeQue.Count)
                {
                    noticeQue.Insert(j + 1, noticeParam);
                }
                else
                {
                    noticeQue.Add(noticeParam);
                }
                break;
            }
            j--;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labText);
    }

    private void Update()
    {
        // isFinish stays false from here until OnFinish runs during a reverse, so only one notice
        // plays at a time.
        if (isFinish && noticeQue.Count > 0)
        {
            isFinish = false;
            curParam = noticeQue[0];
            noticeQue.RemoveAt(0);
            labText.text = curParam.desc;
            playTween.PlayForward();
            isReverse = false;

            // A FOREVER notice gets no timer. It leaves only when OnClose is reached, for example
            // through FinishCur.
            if (curParam.noticeType != NoticeType.FOREVER)
            {
                StartCoroutine(WaitToDisplay());
            }

            AudioFactory.i.PlaySound("Audio/Sound/notice");
        }
    }

    //过一会移除自身
    IEnumerator WaitToDisplay()
    {
        // The 4 seconds start when the forward tween starts, not when it ends.
        yield return new WaitForSeconds(4);
        OnClose();
    }
    //移除自身
    void OnClose()
    {
        //播放是否完毕
        if (playTween.enabled)
            return;
        // This line is reached only when the tween is not running, so a timer that fires
        // mid-animation closes nothing. The isReverse check keeps the reverse from starting twice.
        if (!isFinish && !isReverse)
        {
            //播放移除动画
            PlayReverse();
        }
    }

    //显示一段时间后开始关闭播放
    public void FinishCur()
    {
        StartCoroutine(WaitToCloseCur());
    }
    /// <summary>
    /// While the tween plays forward, this waits frame by frame, then closes; a notice already
    /// reversing is left to close.
    /// </summary>
    IEnumerator WaitToCloseCur()
    {
        // Checks at the end of each frame until the tween stops or a reverse begins. If no reverse
        // has begun, it waits 0.5 s and then calls OnClose.
        while (playTween.enabled && !isReverse)
        {
            yield return new WaitForEndOfFrame();
        }
        if (!isReverse)
        {
            yield return new WaitForSeconds(0.5f);
            OnClose();
        }
    }

    //动画播放结束
    public void OnFinish()
    {
        // Only a finish during reverse frees the slot; the end of the forward play changes
        // nothing.
        if (isReverse)
        {
            curParam = null;
            isFinish = true;
        }
    }

    //开始播放反向动画
    void PlayReverse()
    {
        isReverse = true;
        playTween.PlayReverse();
    }

    private void Start()
    {
        FreshLanguage();
    }

    public class NoticeParam
    {
        public NoticeType noticeType;
        public NoticeLevel noticeLevel;
        public string desc;

        public NoticeParam(NoticeType noticeType, NoticeLevel noticeLevel, string desc)
        {
            this.noticeType = noticeType;
            this.noticeLevel = noticeLevel;
            this.desc = desc;
        }

        public override bool Equals(object param)
        {
            // The exact type check means an object of a subclass never compares equal.
            if (param == null || param.GetType() != typeof(NoticeParam))
            {
                return false;
            }
            NoticeParam other = param as NoticeParam;
            return this.noticeLevel == other.noticeLevel && 
                this.noticeType == other.noticeType && 
                this.desc == other.desc;
        }
    }

    //播放类型定义
    public enum NoticeType
    {
        ONCE = 0,
        FOREVER = 1
    }

    //消息级别
    public enum NoticeLevel
    {
        /// <summary>
        /// A higher number ranks earlier in the queue, so TOP_HEIGHT (4) goes ahead of LOWER (1).
        /// </summary>
        TOP_HEIGHT = 4,
        HEIGHT = 3,
        MID = 2,
        LOWER = 1
    }
}
