/*
 * Shows one invite reward: a condition text, the reward item's icon, and a tint that marks whether
 * it can be claimed now. Eligibility counts the invited friends in LoginAwardsUI's award data
 * whose level reaches the reward's level. The claimed state is the reward id's bits inside
 * getSuperInviteAwardsIndex, a mask held on that award data. A tap that passes both checks sets
 * the bits and sends the claim through LoginAwardsLogic. OnGetAwardBack then either adds the
 * returned bag items or clears the bits.
 */
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class SuperInviteGiftSrc : YxBaseUI
{
    public UILabel condition;
    public UITexture icon;

    private SuperInviteAwardsProp mData;
    private LoginAwardsUI awardUI;

    /************************************************************
    * method 																					   *
    *************************************************************/

    void Start()
    {
        // Init may run before Start, so both look up awardUI whenever it is still null.
        if(awardUI == null)
            awardUI = UIParent.GetUI<LoginAwardsUI>();

        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] { condition });
    }

    /// <summary>
    /// Friends with null userData are skipped. Example: friends at levels 30, 20 and 25 against a
    /// required level of 25 give a count of 2.
    /// </summary>
    int GetLevelMatchedInvitedFriend(SuperInviteAwardsProp data)
    {
        int count = 0;
        foreach (var friend in awardUI.mAwardData.invitedFriendsData.Values)
            if (friend.userData != null && friend.userData.m_nLv >= data.level)
                count++;

        return count;
    }

    public void Init(SuperInviteAwardsProp data)
    {
        if (awardUI == null)
            awardUI = UIParent.GetUI<LoginAwardsUI>();

        mData = data;

        condition.text = string.Format(LocalLang.SUPER_AWARD_CONDITION, data.minMatchNum, data.level);

        StdItem item = ItemMgr.i.GetStdItem(data.item_id);
        UnityTools.GetRes<Texture>("icon/" + item.iconId, item.iconId, new ResCallback(GameHelper.TextureCallBack), icon, true);

        bool enableIcon = GetLevelMatchedInvitedFriend(data) >= data.minMatchNum;
        // Counts as claimed only when every bit of data.id is set. Example: with a mask of 5
        // (binary 101), id 4 gives 5 & 4 = 4 and is claimed; id 2 gives 0 and is not.
        bool gotGift = (awardUI.mAwardData.getSuperInviteAwardsIndex & data.id) == data.id;

        // The icon is white only when enough friends qualify and the reward is still unclaimed;
        // otherwise it is grey.
        EnableAwardIcon(enableIcon && !gotGift);
    }

    void EnableAwardIcon(bool enable)
    {
        if (!enable)
            icon.color = Color.grey;
        else
            icon.color = Color.white;
    }

    /// <summary>
    /// A tap on a claimed reward is ignored with no message, while unmet friend conditions show an
    /// alert.
    /// </summary>
    public void OnClickSuperAward()
    {
        bool gotGift = (awardUI.mAwardData.getSuperInviteAwardsIndex & mData.id) == mData.id;

        if (gotGift)
            return;

        bool enableIcon = GetLevelMatchedInvitedFriend(mData) >= mData.minMatchNum;

        if (enableIcon)
        {
            // The claim bit is set and the icon greyed before the request returns, so repeated
            // taps stop here even if the reply is slow; a failed reply clears the bit again.
            awardUI.mAwardData.getSuperInviteAwardsIndex |= mData.id;
            EnableAwardIcon(false);

            var dto = GameTool.GetDto<LoginAwardsDto>();
            dto.superAwardIndex = mData.id;
            dto.uiCallback = OnGetAwardBack;
            dto.uiCallbackParam = mData;
            GetLogic<LoginAwardsLogic>().ReqGetSuperInviteGift(dto);
        }
        else
            TipMgr.i.Alert(LocalLang.YOUR_FRD_LV_MORE_THAN_25_NOT_ENOUTH);
    }

    void OnGetAwardBack(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            var data = dto.ParseDto<LoginAwardsDto>();
            var special = data.uiCallbackParam as SuperInviteAwardsProp;
            if (special != null)
            {
                StdItem item = ItemMgr.i.GetStdItem(special.item_id);
                if (item != null)
                    NoticeUI.INote(string.Format(LocalLang.TIP_GET_LOGIN_AWARDS, item.name, special.num));
            }

            // The reply's bag_data table is added to the current user's bag.
            BagMgr.i.ParseDataAndAddItem(dto.resposeJSON.GetRecd<Hashtable>("bag_data"), UserMgr.i.strMyUserId, false, false, false);
        }
        else
        {
            // Not granted: the reward can be claimed again.
            awardUI.mAwardData.getSuperInviteAwardsIndex &= ~mData.id;
            EnableAwardIcon(true);
        }
    }
}
