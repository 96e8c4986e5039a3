/*
 * Handles taps on a scene object tied to one bag item, whose key must be set with SetData before
 * any tap. Finger down and finger up swap the renderer's texture between clickTex and normalTex. A
 * tap on an expired item passes it to BagLogic.ItemExpire. Otherwise, items whose std.Sub is not
 * 12 open FindPaintUI once UserGuideMgr.i.isEnd is true, and Sub 12 asks for confirmation before
 * opening MagicalMirrorUI.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class FindCoinCtrl : ItemBaseFG
{
    [SerializeField]
    private Texture normalTex;

    [SerializeField]
    private Texture clickTex;
    private string itemKey;

    public void SetData(string key)
    {
        itemKey = key;
    }

    public override bool CallOnTap()
    {
        // The key must match an item, because the result is used without a null check.
        BagItem bagItem = BagMgr.i.GetItemByKey(itemKey);
        if (bagItem.isExpire)
        {
            GameBridge.logicMgr.GetLogic<BagLogic>().ItemExpire(bagItem, null);
            return true;
        }
        DebugTool.Log("click find coin");
        if (bagItem.std.Sub != 12)
        {
            // While the guide has not ended, the tap is used up (true is returned) but nothing
            // opens.
            if (UserGuideMgr.i.isEnd)
                UIParent.AddUIToLayer<FindPaintUI>(UILayerDef.MiddleLayer, bagItem);
        }
        else
        {
            // This branch acts only when painting is not active and UserMgr.i.IsMyRoom is true. If
            // GlobalParameters.NoMyPetInCurLoc is set, it shows an alert and stops before the
            // confirm.
            if (!GameHelper.GetPaintMgr().isInPaintState && UserMgr.i.IsMyRoom)
            {
                if (GlobalParameters.NoMyPetInCurLoc)
                {
                    TipMgr.i.Alert(LocalLang.NO_MY_PET_CUR_SCENE);
                    return true;
                }

                TipMgr.i.Confirm(LocalLang.ENTER_MAGICAL_MIRROR, BtnOkCallBack);
            }
        }
        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        this.GetComponent<Renderer>().material.mainTexture = clickTex;
        DebugTool.Log("click find  coin down!");
        return true;
    }

    public override bool CallOnFingerUp()
    {
        this.GetComponent<Renderer>().material.mainTexture = normalTex;
        DebugTool.Log("click find  coin up!");
        return true;
    }

    /// <summary>
    /// Confirm callback. The param argument is ignored.
    /// </summary>
    public void BtnOkCallBack(object param)
    {
        MagicalMirrorUI.OpenUI();
    }
}
