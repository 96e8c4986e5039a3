/*
 * Shows an update-notes panel in the middle UI layer and lets the player hide it until the
 * configured version string changes. OpenUI is the entry point. It does nothing when the stored
 * prefs value equals YxCfgMgr.i.yxCfgData.strVer or when UserGuideMgr.i.IsGuideGoing is true.
 * After the panel is created, Start applies fonts and the first LateUpdate fills the labels and
 * text list. OnClickOk saves the current version only when the check mark is showing, then removes
 * the panel.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 更新版本公告栏
/// 可设置下一次是否显示
/// </summary>
public class CommonTextAreaUI : YxBaseUI
{
	/// <summary>
	/// PlayerPrefs key holding the version string the player chose to hide. The match is exact
	/// string equality, so any change to the configured version shows the panel again.
	/// </summary>
	private const string PREFS_TEXTAREA_VER = "textarea_version";
	public UITextList textList;
	public UILabel label_Title; //title
	public UILabel label_content; //公告内容
	public UILabel label_checkBoxDes; //不再显示说明
    public UILabel label_btnName;
	public UIScrollBar scrollBar;
	
	/// <summary>
	/// The active state of this sprite is the checkbox value. Awake turns it off, so by default the
	/// panel appears again next time.
	/// </summary>
	public UISprite m_markSp;
	
	private static CommonTextAreaUI _ins;

    public static CommonTextAreaUI i {
        get {
            return _ins;
        }
    }
	
	/// <summary>
	/// Makes InitUI run once, on the first LateUpdate, after Start has applied the label fonts.
	/// </summary>
	private bool isFirst = true;

	public static void OpenUI()
	{
	    string strVersion = YxCfgMgr.i.yxCfgData.strVer;
	    if (UnityTools.HasPlayerPrefs(PREFS_TEXTAREA_VER))
	    {
	        string sVersion = UnityTools.GetPlayerPrefsString(PREFS_TEXTAREA_VER);
            if (sVersion == strVersion)
	        {
	            return;
	        }
	    }
        if (UserGuideMgr.i.IsGuideGoing)
        {
            return;
        }
        UIParent.AddUIToLayer<CommonTextAreaUI>(UILayerDef.MiddleLayer);
    }

	private void Awake ()
	{
        _ins = this;
        m_markSp.gameObject.SetActive(false);
	}
	
	private void Start ()
	{
		isFirst = true;
		FreshLanguage();
	}
	
	private void LateUpdate ()
	{
		if (isFirst)
		{
			InitUI();
			isFirst = false;
		}
	}
    //确认按钮
	public void OnClickOk()
	{
        if (m_markSp.gameObject.activeSelf)
        {
            UnityTools.SetPlayerPrefsStr(PREFS_TEXTAREA_VER, YxCfgMgr.i.yxCfgData.strVer);
        }
	    CloseUI();
	}

    //选中
    public void OnClickCheckBox()
    {
        m_markSp.gameObject.SetActive(!m_markSp.gameObject.activeSelf);
    }
	
	public override void FreshLanguage ()
	{
        GameTool.SetUILabelFont(label_Title);
        GameTool.SetUILabelFont(label_content);
        GameTool.SetUILabelFont(label_checkBoxDes);
        GameTool.SetUILabelFont(label_btnName);
    }

	private void CloseUI ()
	{
		UIParent.RemoveUI <CommonTextAreaUI>();
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
	}

	private void InitUI ()
	{
        if (null != label_Title)
        {
                    label_Title.text = LocalLang.UPDATE_CONTENT_TITLE;
		}
        label_checkBoxDes.text = LocalLang.NEVER_NOTICE;
        label_btnName.text = LocalLang.KNOWN;

	   string strContent = LocalLang.UPDATE_CONTENT;
       // Each line of the localized text becomes one entry in textList. For example, "a\nb" adds
       // two entries.
       string[] content = CommonUtils.Split(strContent, '\n');

       for (int i = 0; i < content.Length; i++)
       {
           textList.Add(content[i]);
       }

	   // Sets the scroll bar value to 0 after every entry has been added.
	   scrollBar.value = 0f;
	}
}
