using UnityEngine;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The menu screen, opened on the full-screen layer with the main screen when the loading ends
/// (LoadUI): its main button (mainBtnTf) opens and closes the menu's buttons (tfMenu); MenuClose
/// closes it. While it is open MainUI hides what must not show over it (MainUI.OnMenuUI). An item
/// dragged over the main button lights it up (ChangeMainSpriteToMainOn).
/// </summary>
public class MenuUI : YxBaseUI
{
    public Transform mainBtnTf;
    public Transform tfMenu;

    private bool isOpen = false;

    void Start()
    {
        GameTool.SetActive(false, tfMenu);
    }

    public void OnClickMain()
    {
        if (isOpen)
        {
            MenuClose();
        }
        else
        {
            isOpen = true;
            GameTool.SetActive(true, tfMenu);
            if (MainUI.i != null)
            {
                MainUI.i.OnMenuUI(false);
            }
        }
    }

    public void MenuClose()
    {
        isOpen = false;
        GameTool.SetActive(false, tfMenu);
        if (MainUI.i != null)
        {
            MainUI.i.OnMenuUI(true);
        }
    }

    /// <summary>
    /// The menu's ranking button: the ranking screen (PhbUI).
    /// </summary>
    public void OnClickPhb()
    {
        MenuClose();
        PhbUI.OpenUI();
    }

    /// <summary>
    /// The menu's news button: the news and message board (NewsAndBoradUI).
    /// </summary>
    public void OnClickNews()
    {
        MenuClose();
        NewsAndBoradUI.OpenUI();
    }

    /// <summary>
    /// The menu's bag button: the bag (BagUI), the menu staying open under it.
    /// </summary>
    public void OnClickBag()
    {
        BagUI.OpenUI(BagUITypeDef.FEED);
    }

    /// <summary>
    /// The menu's family button: the family's screen (FamilyProfileUI).
    /// </summary>
    public void OnClickFamily()
    {
        MenuClose();
        FamilyProfileUI.OpenUI();
    }

    public void ChangeMainSpriteToMain()
    {
        GameTool.InitBtnSprName(mainBtnTf.gameObject, "main");
    }

    public void ChangeMainSpriteToMainOn()
    {
        GameTool.InitBtnSprName(mainBtnTf.gameObject, "main_on");
    }
}
