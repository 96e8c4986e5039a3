/*
 * Queues level-up and reward notices and shows them one at a time in a single popup. OpenUI and
 * OpenUIStdItem drop calls made during the new-player guide or before the game is entered, and
 * drop any notice equal to one already queued. Otherwise they enqueue it; when no popup exists
 * they also make it the shown notice and create the popup on the top layer. Awake records the
 * instance, and Start fills the panels from the static m_updItem. Confirm removes the head of the
 * queue and shows the next notice or removes the popup, and destroying the popup clears the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// One queued notice: which layout to show, an optional reward item with its count, and the text to
/// display.
/// </summary>
public class UpgradeItem {
    //升级显示什么
    public E_UPGRADE_UI_TYPE eType;
    //奖励物品
    public StdItem item;
    public int num;
    //任意附加字符串
    public string strTxt = String.Empty;

    /// <summary>
    /// The same type, reward, count and text are the same notice (the queue's Contains).
    /// </summary>
    public override bool Equals(object obj) {
        // A null or non-UpgradeItem argument fails the as cast and gives false.
        UpgradeItem other = obj as UpgradeItem;
        return other != null && eType == other.eType && item == other.item && num == other.num && strTxt == other.strTxt;
    }

    public override int GetHashCode() {
        // Only the type and count are hashed, so notices that Equals treats as equal always hash
        // alike, and notices differing only in item or text merely collide; for example, an
        // underlying type value of 1 with num 3 hashes to 1 ^ 3 = 2.
        return (int)eType ^ num;
    }
}

public class UserUpgradeUI : YxBaseUI {
    public UILabel normal_Title;
    public UILabel normal_CongratulateContent;

    public UILabel prize_Title;
    public UILabel prize_CongratulateContent;

    public UIButton normal_confirmBtn;
    public UIButton normal_shareBtn;

    public UIButton prize_confirmBtn;
    public UIButton prize_shareBtn;

    public UITexture prizeIcon;

    public GameObject normalPanel;
    public GameObject prizePanel;

    //本次显示的升级信息
    private static UpgradeItem m_updItem;
    private static UserUpgradeUI ins;
    public static UserUpgradeUI i { get { return ins; } }
    // 已弹出的窗口全局只有一个
    private static E_UPGRADE_UI_TYPE eType = E_UPGRADE_UI_TYPE.E_NONE;
    //升级队列 用户升级前先放入队列。UI显示时依次从队列中获取数据
    private static Queue<UpgradeItem> upgradeItemQueue = new Queue<UpgradeItem>();
    #region 初始化

    /// <summary>
    /// Unwraps the BaseItem to its std data, and passes null when there is no item, so text-only
    /// notices still go through.
    /// </summary>
    public static void OpenUI(E_UPGRADE_UI_TYPE eUType, BaseItem item, string strTxt = "", int num = 0) {
        if (item != null) {
            OpenUIStdItem(eUType, item.std, strTxt, num);
        } else {
            OpenUIStdItem(eUType, null, strTxt, num);
        }
    }

    public static void OpenUIStdItem(E_UPGRADE_UI_TYPE eUType, StdItem item, string strTxt = "", int num = 0) {
        // Both guards return before anything is queued, so notices raised in these states are
        // discarded, not deferred.
        if (UserGuideMgr.i.IsGuideGoing) return;//新手引导过程，禁用升级
        if (!GameBridge.yxClient.IsEnterGame) {
            return; //未进入游戏，禁用升级
        }

        // With no live popup the notice becomes m_updItem before the popup is created, because
        // Start reads it from there; with a popup open, the notice only waits in the queue until
        // CloseUI reaches it.
        if (null == ins) {
            UpgradeItem m_item = new UpgradeItem();
            m_item.eType = eUType;
            m_item.item = item;
            m_item.num = num;
            m_item.strTxt = strTxt;

            //升级相同不显示
            if (upgradeItemQueue.Contains(m_item)) {
                return;
            }

            upgradeItemQueue.Enqueue(m_item);

            m_updItem = m_item;
            UIParent.AddUIToLayer<UserUpgradeUI>(UILayerDef.TopLayer, false, null);
        } else {
            UpgradeItem m_item = new UpgradeItem();
            m_item.eType = eUType;
            m_item.item = item;
            m_item.num = num;
            m_item.strTxt = strTxt;

            //升级相同不显示
            if (upgradeItemQueue.Contains(m_item)) {
                return;
            }

            upgradeItemQueue.Enqueue(m_item);
        }
    }

    /// <summary>
    /// Reapplies fonts to the four buttons and four labels; Start calls it before InitUI sets their
    /// texts.
    /// </summary>
    public override void FreshLanguage() {
        GameTool.SetBtnFont(normal_confirmBtn.gameObject, normal_confirmBtn.gameObject);
        GameTool.SetBtnFont(normal_shareBtn.gameObject, normal_shareBtn.gameObject);
        GameTool.SetBtnFont(prize_confirmBtn.gameObject, prize_confirmBtn.gameObject);
        GameTool.SetBtnFont(prize_shareBtn.gameObject, prize_shareBtn.gameObject);

        GameTool.SetUILabelFont(normal_CongratulateContent);
        GameTool.SetUILabelFont(normal_Title);
        GameTool.SetUILabelFont(prize_CongratulateContent);
        GameTool.SetUILabelFont(prize_Title);
    }
    #endregion

    /// <summary>
    /// The head of the queue is the notice being closed; Peek leaves the next one at the head so
    /// the following close removes it. For example, the queue [A, B] becomes [B] with B shown, and
    /// the next close empties it and removes the popup.
    /// </summary>
    public void CloseUI() {
        if (upgradeItemQueue.Count > 0) {
            //移除当前的升级数据，再检查队列
            upgradeItemQueue.Dequeue();
            if (upgradeItemQueue.Count > 0) {
                //取出下一个升级数据显示
                UpgradeItem next = upgradeItemQueue.Peek();
                if (next != null) {
                    m_updItem = next;
                }
                InitUI();
            } else {
                m_updItem = null;
                UIParent.RemoveUI<UserUpgradeUI>();
            }
        } else {
            // Only this empty-queue path also resets the static eType.
            m_updItem = null;
            eType = E_UPGRADE_UI_TYPE.E_NONE;
            UIParent.RemoveUI<UserUpgradeUI>();
        }
    }

    #region 点击
    public void OnConfirmBtnClick() {
        CloseUI();
    }

    /// <summary>
    /// Every case is empty, so sharing currently has no effect for any type.
    /// </summary>
    public void OnShareBtnClick() {
        switch (m_updItem.eType) {
            case E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE:  //升级无物品奖励
                break;
            case E_UPGRADE_UI_TYPE.E_UPGRADE_WITH_PRIZE: //升级有物品奖励
                break;
            case E_UPGRADE_UI_TYPE.E_GOT_PRIZE:    //获得物品奖励
                break;
            case E_UPGRADE_UI_TYPE.E_NONE:
                break;
        }
    }
    #endregion

    #region unity 函数
    /// <summary>
    /// Setting ins here, before Start, makes later OpenUIStdItem calls only enqueue; the sound
    /// plays once per popup created.
    /// </summary>
    void Awake() {
        ins = this;
        AudioFactory.i.PlaySound("Audio/Sound/up_level", false);
    }
    void Start() {
        FreshLanguage();
        InitUI();
    }
    /// <summary>
    /// Waiting notices are discarded with the popup, and clearing ins lets the next notice create a
    /// fresh popup.
    /// </summary>
    void OnDestroy() {
        m_updItem = null;
        upgradeItemQueue.Clear();
        UserUpgradeUI.ins = null;
    }
    #endregion
    /// <summary>
    /// No-prize notices use the normal panel, both prize types share the prize panel and E_NONE
    /// hides both; any other value leaves the panels as they were.
    /// </summary>
    private void InitUI(){
        switch ( m_updItem.eType ) {
            case E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE:  //升级无物品奖励
                normalPanel.SetActive( true );
                prizePanel.SetActive( false );
                InitNormalUI();
                break;          
            case E_UPGRADE_UI_TYPE.E_UPGRADE_WITH_PRIZE: //升级有物品奖励
                normalPanel.SetActive( false );
                prizePanel.SetActive( true );
                InitUpdPrizeUI();                
                break;
            case E_UPGRADE_UI_TYPE.E_GOT_PRIZE:    //获得物品奖励               
                normalPanel.SetActive(false);
                prizePanel.SetActive(true);
                InitGotPrizeUI();
                break;
            case E_UPGRADE_UI_TYPE.E_NONE:            
                normalPanel.SetActive( false );
                prizePanel.SetActive( false );
                break;
        }
    }

    private void InitNormalUI() {
        normal_Title.text = LocalLang.UPGRADE;
        normal_CongratulateContent.text = m_updItem.strTxt;

        GameTool.SetBtnText(normal_confirmBtn.gameObject, LocalLang.CONFIRM);
        GameTool.SetBtnText(normal_shareBtn.gameObject, LocalLang.SHARE);
    }

    private void InitGotPrizeUI() {
        // With empty text and an item, the message is built from the success format, the item
        // name, "x" and the count; otherwise strTxt is shown as is, even when empty.
        if (CommonUtils.IsEmpty(m_updItem.strTxt) && m_updItem.item != null)
        {
            prize_CongratulateContent.text = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, m_updItem.item.name, "x", m_updItem.num);
        }
        else {
            prize_CongratulateContent.text = m_updItem.strTxt;
        }
        prize_Title.text = LocalLang.CONGRATULATION; 

        GameTool.SetBtnText(prize_confirmBtn.gameObject, LocalLang.CONFIRM);
        GameTool.SetBtnText(prize_shareBtn.gameObject, LocalLang.SHARE);

        // The icon loads from "icon/" plus the iconId and is only requested when the notice
        // carries an item; without one the last notice's icon is cleared.
        if (m_updItem != null && m_updItem.item != null) {
            UnityTools.GetRes<Texture>("icon/" + m_updItem.item.iconId, m_updItem.item.iconId, UnityTools.TextureCallBack, this.prizeIcon, true);
        } else {
            this.prizeIcon.mainTexture = null;
        }
    }

    /// <summary>
    /// Same layout as a received prize, but titled as an upgrade and always showing strTxt.
    /// </summary>
    private void InitUpdPrizeUI() {
        prize_Title.text =  LocalLang.UPGRADE;
        prize_CongratulateContent.text = m_updItem.strTxt;
        
        GameTool.SetBtnText(prize_confirmBtn.gameObject, LocalLang.CONFIRM);
        GameTool.SetBtnText(prize_shareBtn.gameObject, LocalLang.SHARE);

        if (m_updItem != null && m_updItem.item != null)
        {
            UnityTools.GetRes<Texture>("icon/" + m_updItem.item.iconId, m_updItem.item.iconId, UnityTools.TextureCallBack, this.prizeIcon, true);
        }
        else
        {
            this.prizeIcon.mainTexture = null;
        }
    }
}
