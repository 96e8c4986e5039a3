/*
 * A button that can switch itself off. Disabling swaps in the disabled text and sprite and turns
 * off the BoxCollider, so no more clicks reach it. Actived restores the normal text, sprite and
 * collider. Init supplies both texts and should be called before either state change.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Common.Tool;

public class YxDisabledButton : UIButton
{
    public string normalSprName;
    public string disabledSprName;
    public bool InitNoClickable = false;
    public bool runOnce = true;
    public EventDelegate callBackClick;
    private string normalWord;
    private string disabledWord;

    void Awake()
    {
        if (InitNoClickable)
        {
            OnNoClickable();
        }
    }

    public void Init(string normalWord, string disabledWord)
    {
        this.normalWord = normalWord;
        this.disabledWord = disabledWord;
    }

    public void OnClick()
    {
        // With runOnce set, the button is disabled before the callback runs, so it takes no
        // further clicks until Actived is called.
        if (runOnce)
        {
            OnNoClickable();
        }

        if (callBackClick != null && !CommonUtils.IsEmpty(callBackClick.methodName)
            && callBackClick.target != null)
        {
            callBackClick.target.SendMessage(callBackClick.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnNoClickable()
    {
        GameTool.SetBtnText(gameObject, disabledWord);
        GameTool.InitBtnSprName(gameObject, disabledSprName);

        BoxCollider col = GetComponent<BoxCollider>();
        if(col != null)
        {
            col.enabled = false;
        }
    }

    /// <summary>
    /// Changes only the sprite; the text and collider stay as they are.
    /// </summary>
    public void UseNormalSpr()
    {
        GameTool.InitBtnSprName(gameObject, normalSprName);
    }

    public void Actived()
    {
        GameTool.SetBtnText(gameObject, normalWord);
        GameTool.InitBtnSprName(gameObject, normalSprName);

        BoxCollider col = GetComponent<BoxCollider>();
        if (col != null)
        {
            col.enabled = true;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
