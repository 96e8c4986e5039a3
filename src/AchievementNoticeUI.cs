/*
 * Pops a notice for each finished achievement, one at a time, from a static queue of ids.
 * PopDoneNotice drops a zero id, does nothing while a LoadUI is open and skips ids already
 * waiting. It creates the panel only when no instance exists; an open panel just gets the id
 * queued. Start and CloseUI both go through InitUI, which moves the next id into the static nID.
 * CloseUI then shows the next id, or resets nID and removes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


public class AchievementNoticeUI : YxBaseUI
{
    [HideInInspector]
    public static int nID = 0;
    public UILabel label_Title;
    public UILabel label_Content;
    public Transform[] arrRewardTrans;
    public UITexture[] arrRewardIcon;
    public UILabel[] arrRewardNum;
    static AchievementNoticeUI ins;

    public static AchievementNoticeUI i { get { return ins; } }

    AchievementItem achieveItem;

    /// <summary>
    /// Static so ids can wait before the panel exists; the panel's OnDestroy empties it.
    /// </summary>
    private static Queue<int> noticeIdQueue = new Queue<int>();
    

    public static void PopDoneNotice(int nId)
    {
        if (nId == 0) return;

        LoadUI loadUI = UIParent.GetUI<LoadUI>();
        if (null != loadUI)
        {
            return;
        }

        if (null != ins)
        {
            if (noticeIdQueue.Contains(nId))
            {
                return;
            }
            noticeIdQueue.Enqueue(nId);
        }
        else
        {
            if (noticeIdQueue.Contains(nId))
            {
                return;
            }
            noticeIdQueue.Enqueue(nId);
            GenerateUI();
        }

    }

    void OnDestroy()
    {
        // Anything still queued is dropped with the panel, so a later notice starts from an empty
        // queue.
        noticeIdQueue.Clear();
    }

    public static void GenerateUI()
    {
        UIParent.AddUIToLayer<AchievementNoticeUI>(UILayerDef.TopLayer);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] { label_Content });
        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] { label_Title });
    }

    void Awake()
    {
        ins = this;
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        InitUI();
    }

    public void InitUI()
    {
        if (noticeIdQueue.Count > 0)//如果有未完成的成就通知，取出下一个开始处理
        {
            // With an empty queue nID keeps its previous value, and that achievement is shown.
            nID = noticeIdQueue.Dequeue();
        }

        achieveItem = AchievementMgr.i.GetAchieveItem(nID);//通过ID来获得某一成就的信息，包含Item  
        if (achieveItem == null)
        {
            return;
        }

        // Every reward slot is hidden; none are filled here.
        for (int i = 0; i < arrRewardTrans.Length; i++)
        {
            if (null == arrRewardTrans[i]) continue;
            arrRewardTrans[i].gameObject.SetActive(false);
        }
        label_Title.text = achieveItem.strName;//设置成就通知内容
        label_Content.text = string.Format(LocalLang.ACHIEVE_DONE_NOTICE, achieveItem.strName);
    }

    public void CloseUI()
    {
        if (noticeIdQueue.Count > 0)//如果没取完，执行下一个
        {
            InitUI();
            AudioFactory.i.PlaySound("Audio/Sound/btn_xx",false);
        }
        else
        {
            nID = 0;
            UIParent.RemoveUI<AchievementNoticeUI>();
            AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
        }
    }
}
