/*
 * One tab of the activity panel. Awake hides its highlight and content, a click is passed to
 * SummerActivityUI.i.OnTabClick with this tab, and OnOpen and OnClose always switch tabOn and
 * tabContent together.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

public class CommonActivityUITab : YxBaseUI
{
    public UILabel text;
    public GameObject tabNormal;
    public GameObject tabOn;
    public GameObject tabContent;

    void Awake()
    {
        OnClose();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(text);
    }

    public void SetTabText(string text)
    {
        // The font is refreshed before the caption is written.
        FreshLanguage();
        GameTool.SetUILabelText(this.text, text);
    }

    public void OnTabClick()
    {
        SummerActivityUI.i.OnTabClick(this);
    }

    public void OnOpen()
    {
        tabOn.SetActive(true);
        tabContent.SetActive(true);
    }

    public void OnClose()
    {
        tabOn.SetActive(false);
        tabContent.SetActive(false);
    }
}
