using UnityEngine;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// The player's part of MainUI: name, level, VIP level and money, kept up to date as
/// the money changes.
/// </summary>
public class UserUI : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblLv;
    public UILabel lblVip;
    public UILabel lblGold;
    public UILabel lblBone;
    public UILabel lblBindBone;
    public UITexture texHead;

    void Awake()
    {
        MoneyData.GoldChanged += OnGoldChanged;
        MoneyData.BoneChanged += OnBoneChanged;
        MoneyData.BindBoneChanged += OnBindBoneChanged;
    }

    void Start()
    {
        if (UserMgr.i.MyUserData != null)
        {
            FreshUserUI(UserMgr.i.MyUserData);
        }
    }

    void OnDestroy()
    {
        MoneyData.GoldChanged -= OnGoldChanged;
        MoneyData.BoneChanged -= OnBoneChanged;
        MoneyData.BindBoneChanged -= OnBindBoneChanged;
    }

    public void FreshUserUI(UserData userData)
    {
        lblName.text = userData.m_NickName;
        lblLv.text = userData.m_nLv.ToString();
        lblVip.text = userData.VipLevel.ToString();
        OnGoldChanged(userData.moneyData.Gold);
        OnBoneChanged(userData.moneyData.Bone);
        OnBindBoneChanged(userData.moneyData.BindBone);
    }

    /// <summary>
    /// The player's head: the player's own profile (SelfInfoUI).
    /// </summary>
    public void OnClickHead()
    {
        SelfInfoUI.Open(UserMgr.i.MyUserData);
    }

    /// <summary>
    /// The player's head image, once a new one is chosen (SelfInfoUI).
    /// </summary>
    public void FreshHeadImg(Texture texture)
    {
        texHead.mainTexture = texture;
    }

    private void OnGoldChanged(int val)
    {
        lblGold.text = val.ToString();
    }

    private void OnBoneChanged(int val)
    {
        lblBone.text = val.ToString();
    }

    private void OnBindBoneChanged(int val)
    {
        lblBindBone.text = val.ToString();
    }
}
