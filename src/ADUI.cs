/*
 * Shows a pop-up image ad and remembers when the player asked not to see it again. OpenUI runs the
 * checks and starts the image download. The load callback stores the texture in a static field and
 * only then adds the panel, whose Start puts that texture on screen. Both buttons save or erase
 * the stored client version before removing the panel, and OpenUI compares against that value on
 * later calls.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Plat;

public class ADUI : YxBaseUI
{
    /// <summary>
    /// PlayerPrefs key holding the client version for which the no-remind box was ticked; any other
    /// version shows the ad again.
    /// </summary>
    private const string PREFS_AD_VER = "prefs_ad_ver";

    public UILabel lblBtnOk;
    public UILabel lblBtnClose;
    public UILabel lblToggle;
    public UITexture picAD;
    public UIToggle toggle;

    /// <summary>
    /// Shared between the static load callback and the instance; it is set before Start because the
    /// panel is only added after a successful load.
    /// </summary>
    private static Texture texture;

    /// <summary>
    /// 打开界面
    /// </summary>
    public static void OpenUI(bool mustOpen=false)
    {
        // 是否启用广告
        if (!BaseData.IsShowAD)
        {
            return;
        }

        // 三日免广告
        if (UserMgr.i.continueLoginDays < 3)
        {
            return;
        }

        // 检查记录
        if (!mustOpen && UnityTools.HasPlayerPrefs(PREFS_AD_VER))
        {
            string strVer = UnityTools.GetPlayerPrefsString(PREFS_AD_VER);
            if (strVer == YxPlat.yxClient.yxCfgData.strVer)
            {
                return;
            }
        }

        UnityTools.GetRes<Texture>(BaseData.adIMGURL, LoadADIMGCallback, null, true);
    }

    public static void LoadADIMGCallback(DownLoadData data)
    {
        texture = data.obj as Texture;

        if (texture != null)
        {
            UIParent.AddUIToLayer<ADUI>(UILayerDef.TopLayer);
        }
    }

    void Awake()
    {
        GameTool.SetUILabelFont(new UILabel[] { lblBtnOk, lblBtnClose, lblToggle });

        toggle.value = false;
    }

    // Use this for initialization
    void Start()
    {
        lblBtnOk.text = LocalLang.AD_DETAIL;
        lblBtnClose.text = LocalLang.CLOSE;
        lblToggle.text = LocalLang.NO_REMIND;

        picAD.mainTexture = texture;
    }

    public void OnClickToggle()
    {
    }

    public void OnClickBtnOk()
    {
        // 广告版本号记录
        if (toggle.value)
        {
            // Ticked hides the ad until the client version changes; unticked erases any earlier
            // choice so the ad shows again.
            UnityTools.SetPlayerPrefsStr(PREFS_AD_VER, YxPlat.yxClient.yxCfgData.strVer);
        }
        else if (UnityTools.HasPlayerPrefs(PREFS_AD_VER))
        {
            UnityTools.DelPlayerPrefs(PREFS_AD_VER);
        }

        // 下载
        if (!CommonUtils.IsEmpty(BaseData.adDwonURL)) {
            UnityEngine.Application.OpenURL(BaseData.adDwonURL);
        }

        OnClickBtnClose();
    }

    public void OnClickBtnClose()
    {
        // 广告版本号记录
        if (toggle.value)
        {
            UnityTools.SetPlayerPrefsStr(PREFS_AD_VER, YxPlat.yxClient.yxCfgData.strVer);
        }
        else if (UnityTools.HasPlayerPrefs(PREFS_AD_VER))
        {
            UnityTools.DelPlayerPrefs(PREFS_AD_VER);
        }

        UIParent.RemoveUI<ADUI>();
    }
}
