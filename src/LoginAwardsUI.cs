/// <summary>
/// The awards screen (login awards and the others of LoginAwardsMgr); mState says which it shows.
/// </summary>
public class LoginAwardsUI : YxBaseUI
{
    public enum State
    {
        //登录奖励
        LoginAwards,
    }

    private static LoginAwardsUI ins;

    public static LoginAwardsUI i
    {
        get
        {
            return ins;
        }
    }

    public State mState = State.LoginAwards;

    /// <summary>
    /// The player's state of the awards (LoginAwardsMgr.data): the invited friends and the gifts
    /// taken.
    /// </summary>
    public Com.Zalsafen.Game.Manager.LoginAwardsData mAwardData;

    /// <summary>
    /// The tiles of the first-charge packages and of the super-invite gifts; each shows one entry
    /// of LoginAwardsMgr, in order, and the tiles left over are hidden.
    /// </summary>
    public firstChargePackageItem[] chargePackageItems;
    public SuperInviteGiftSrc[] superInviteGifts;

    void Awake()
    {
        ins = this;
        mAwardData = Com.Zalsafen.Game.Manager.LoginAwardsMgr.i.data;
    }

    /// <summary>
    /// Shows the awards as they are known, and asks for the player's state of them (login_reward,
    /// cmd "1"); the reply shows them again.
    /// </summary>
    void Start()
    {
        FreshUI(null);
        Com.Zalsafen.Game.Dto.LoginAwardsDto dto = Com.Zalsafen.Game.Tool.GameTool.GetDto<Com.Zalsafen.Game.Dto.LoginAwardsDto>();
        dto.uiCallback = FreshUI;
        GetLogic<Com.Zalsafen.Game.Logic.LoginAwardsLogic>().ReqGetAwardsData(dto);
    }

    public override void FreshUI(Com.Zalsafen.Common.Dto.BaseDto dto)
    {
        System.Collections.Generic.List<Com.Zalsafen.Game.Manager.ChargeAwardsProp> charges = Com.Zalsafen.Game.Manager.LoginAwardsMgr.i.chargeAwardsList;
        for (int i = 0; i < chargePackageItems.Length; i++)
        {
            if (chargePackageItems[i] == null)
            {
                continue;
            }
            chargePackageItems[i].gameObject.SetActive(i < charges.Count);
            if (i < charges.Count)
            {
                chargePackageItems[i].SetData(charges[i]);
            }
        }
        System.Collections.Generic.List<Com.Zalsafen.Game.Manager.SuperInviteAwardsProp> gifts = Com.Zalsafen.Game.Manager.LoginAwardsMgr.i.superInviteAwardsList;
        for (int i = 0; i < superInviteGifts.Length; i++)
        {
            if (superInviteGifts[i] == null)
            {
                continue;
            }
            superInviteGifts[i].gameObject.SetActive(i < gifts.Count);
            if (i < gifts.Count)
            {
                superInviteGifts[i].Init(gifts[i]);
            }
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<LoginAwardsUI>();
    }
}
