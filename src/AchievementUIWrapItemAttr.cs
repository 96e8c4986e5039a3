/*
 * Draws one reused row of the achievement list and handles claiming its reward. SetData fills in
 * the name, description, progress state, reward icon and count from an AchieveUIItemWrapData, and
 * keeps that data for clicks. Clicking a row that has reached its target and is not yet claimed
 * sends a claim request and marks the row claimed locally. It then asks AchievementLogic to
 * rebuild the list for the tab AchievementUI is showing.
 */
using UnityEngine;
using System.Text;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;

public class AchievementUIWrapItemAttr : YxWrapItemAttr
{
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UILabel Lable_AchievementName;
    [SerializeField]
    private UILabel Lable_AchievementDesc;

    [SerializeField]
    private UILabel Lable_AchievementProgress;

    [SerializeField]
    private UILabel Label_reward;

    public UISprite exclamatoryMask;

    public Transform progressBarTrans;
    public UITexture rewardIcon;
    public UISprite progressSprite;
    public UISprite maskSprite;
    public UISlider progressSlider;
    public AchieveUIItemWrapData mData;
    StringBuilder tmpStringBuilder; 
    
    private void Awake()
    {
        tmpStringBuilder = new StringBuilder();
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementName });
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementDesc });
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementProgress });
        GameTool.SetUILabelFont(new UILabel[] { Label_reward });
    }
    
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (null != bg)
        {
            // Resets the background tint, since rows are reused for different entries.
            bg.color = Color.white;
        }

        if (data is AchieveUIItemWrapData)
        {
            mData = data as AchieveUIItemWrapData;
            FreshLanguage();

            if (Lable_AchievementName.text != null)
            {
                Lable_AchievementName.text = mData.item.strName;
            }
            if (Lable_AchievementDesc.text != null)
            {
                Lable_AchievementDesc.text = mData.item.strDesc;
            }

            // An achievement with no progress data yet shows as begun at 0, so a reused row keeps
            // nothing of the one it showed before.
            if (mData.data == null)
            {
                mData.data = new Com.Zalsafen.Game.Data.AchievementData();
                mData.data.id = mData.nID;
            }
            if (mData.data != null)
            {
                // Slider fraction: progress 3 of target 10 gives 0.3. The float cast keeps the
                // division from truncating to 0.
                float progress_val = (float)mData.data.nProgress / mData.item.nTargetNum; //成就成就条的进度值

                if (Lable_AchievementProgress.text != null)
                {
                    // Three states. Claimed hides the bar and shows the claimed text. Target
                    // reached shows the bar and the exclamation mark. Otherwise the bar shows
                    // plain counts such as 3/10.
                    if (mData.data.nStatus == 1)//已经领奖
                    {
                        progressBarTrans.gameObject.SetActive(false);
                        Lable_AchievementProgress.text = LocalLang.ACHIEVEMENT_HAVE_REWARD;
                        maskSprite.gameObject.SetActive(true);
                        exclamatoryMask.gameObject.SetActive(false);
                    }
                    else if (mData.data.nProgress >= mData.item.nTargetNum)//已达目标
                    {
                        maskSprite.gameObject.SetActive(false);
                        progressBarTrans.gameObject.SetActive(true);
                        exclamatoryMask.gameObject.SetActive(true);
                        progressSlider.value = progress_val;
                        Lable_AchievementProgress.text = LocalLang.ACHIEVEMENT_HAVE_DONE; //已经完成
                    }
                    else//未达目标
                    {
                        exclamatoryMask.gameObject.SetActive(false);
                        maskSprite.gameObject.SetActive(true);
                        progressBarTrans.gameObject.SetActive(true); //否则设置为TRUE
                        Lable_AchievementProgress.text = mData.data.nProgress.ToString() + "/" + mData.item.nTargetNum;
                        progressSlider.value = progress_val;
                    }
                }

                // Loads the reward icon from icon/ plus the reward id into rewardIcon through the
                // texture callback.
                string strResFileName = "icon/" + mData.item.strRewardId;
                string strResUrl = mData.item.strRewardId;
                UnityTools.GetRes<Texture>(strResFileName, strResUrl, UnityTools.TextureCallBack, rewardIcon, true);//图集资源处理
                // A count that parses to zero or less leaves the label empty; otherwise it reads,
                // for example, x5.
                if(0 >= CommonUtils.ParseInt(mData.item.strRewardNum))
                {
                    Label_reward.text = string.Empty;
                }
                else
                {
                    Label_reward.text = CommonUtils.BuildString("x" + mData.item.strRewardNum);
                }                                
            }
        }
    }

    private void OnClickItem()
    {
        // Claims only when progress has reached the target and the status is not already the
        // take-reward state.
        if (mData.data != null && mData.data.nProgress >= mData.item.nTargetNum && mData.data.nStatus != (int)Com.Zalsafen.Game.Data.ENUM_MissionStatus.E_TAKE_REWARD)
        {
            RewardAchieve(mData.nID);
        }
    }

    private void RewardAchieve(int nID)
    {
        // Claiming works only on the player's own achievements, not while viewing another user.
        if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId)
        {
            return;
        }
        AchievementDto dto = GameTool.GetDto<AchievementDto>();
        dto.id = nID;
        AchievementLogic logic = GameBridge.logicMgr.GetLogic<AchievementLogic>();
        logic.RewardAchieve(dto);
        // Set locally right after sending, so the rebuilt list below shows the row as claimed
        // without waiting for the reply.
        mData.data.nStatus = (int)Com.Zalsafen.Game.Data.ENUM_MissionStatus.E_TAKE_REWARD;

        // Needs an open AchievementUI, since its current tab decides which list is rebuilt.
        GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList(AchievementUI.i.curTypeIndex);
    }




}
