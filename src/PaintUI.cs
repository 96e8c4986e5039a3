/*
 * Toolbar shown while the player places the currently selected paint item. Awake and OnEnable set
 * the paint manager's isInPaintState, and OnDisable and OnDestroy clear it. When the selected
 * item's PaintIsInFind is false, Start calls RemoveCurTfFindCoin and OnDestroy calls
 * AddCurTfFindCoin. Commit, back and reset each ask the paint manager first. On success they hide
 * the rotate UI, reveal the middle, bottom and full-screen layers, and remove this UI; a failed
 * commit re-enables the button and shows an alert.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

public class PaintUI : YxBaseUI 
{
    [SerializeField]
    private UIButton commit;

    [SerializeField]
    private RotateUI rotateui;

    void Awake()
    {
        rotateui.Act = true;
        // Awake uses the manager without a null check, while OnEnable and OnDisable check it
        // first.
        GameHelper.GetPaintMgr().isInPaintState = true;
    }

    void Start()
    {
    	// With no item selected there is nothing to take the find coin from, as in OnEnable and
    	// OnDestroy.
    	BagItem item=GameHelper.GetPaintMgr().GetCurSelectItem();
    	if(item != null && !item.PaintIsInFind)
    	{
    		GameHelper.GetPaintMgr().RemoveCurTfFindCoin();
    	}
    }

    void OnDestroy()
    {
        BagItem item = GameHelper.GetPaintMgr().GetCurSelectItem();
        if (item != null)
        {
            if(!item.PaintIsInFind)
            {
                GameHelper.GetPaintMgr().AddCurTfFindCoin();
            }
        }
        // This runs even with no selected item, so paint state is always cleared when this UI is
        // destroyed.
        GameHelper.GetPaintMgr().isInPaintState = false;
    }

    void OnEnable()
    {
        BagItem item = null;
        if (GameHelper.GetPaintMgr() != null)
        {
            GameHelper.GetPaintMgr().isInPaintState = true;
            item = GameHelper.GetPaintMgr().GetCurSelectItem();
        }
        // With no selected item, the commit component's enabled flag is turned off. This is a
        // different flag from the isEnabled used by the click handlers.
        if(item == null)
        {
            commit.enabled = false;
            return;
        }
         
        if (item.IsMutexPaintItem)
        {
            commit.enabled = true;
            return;
        }
        commit.enabled = true;
    }

    void OnDisable()
    {
        if (GameHelper.GetPaintMgr() != null)
        {
            GameHelper.GetPaintMgr().isInPaintState = false;
        }
    }

    void OnClickMove()
    {
        // Both move and rotate re-enable commit; they differ only in whether the rotate UI is
        // shown.
        commit.isEnabled = true;
        rotateui.Act = false;
    }

    void OnClickRotate()
    {
        commit.isEnabled = true;
        rotateui.Act = true;
    }

    void OnClickCommit()
    {
        // Commit is disabled during the attempt. It is turned back on only on failure, because
        // success removes this UI.
        this.commit.isEnabled = false;
        bool success = GameHelper.GetPaintMgr().CommitPlace();
        if (success)
        {
            rotateui.Act = false;
            UIParent.RevealLayer(UILayerDef.MiddleLayer);
            UIParent.RevealLayer(UILayerDef.BottomLayer);
            UIParent.RevealLayer(UILayerDef.FullScreenLayer);
            UIParent.RemoveUI<PaintUI>();
        }
        else
        {
            this.commit.isEnabled = true;
            TipMgr.i.Alert(LocalLang.CANT_PLACE_HERE);
        }
    }

    void OnClickBack()
    {
        bool success = GameHelper.GetPaintMgr().BackCurPaintItem();
        if (success)
        {
            // If another paint item is in collision after backing out, it is selected from its
            // PaintItemSrc data and the camera moves to it. The hidden layers stay hidden and this
            // UI stays open.
            if (GameHelper.GetPaintMgr().hasPaintInCollision)
            {
                Transform tf = GameHelper.GetPaintMgr().GetPaintFromCollision();
                GameHelper.GetPaintMgr().Select(tf.GetComponent<PaintItemSrc>().data, tf.gameObject, false);
                GameHelper.GetPaintMgr().CameraToTarget();
                return;
            }
            rotateui.Act = false;
            UIParent.RevealLayer(UILayerDef.MiddleLayer);
            UIParent.RevealLayer(UILayerDef.BottomLayer);
            UIParent.RevealLayer(UILayerDef.FullScreenLayer);
            UIParent.RemoveUI<PaintUI>();
        }
    }

    void OnClickReset()
    {
        // A failed reset leaves everything as it is, with no alert.
        bool success = GameHelper.GetPaintMgr().ResetCurPaintItem();
        if (success)
        {
            rotateui.Act = false;
            UIParent.RevealLayer(UILayerDef.MiddleLayer);
            UIParent.RevealLayer(UILayerDef.BottomLayer);
            UIParent.RevealLayer(UILayerDef.FullScreenLayer);
            UIParent.RemoveUI<PaintUI>();
        }
    }
}
