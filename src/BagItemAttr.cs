/*
 * Drives one cell of the bag grid, recycled by a wrap container: SetData binds it to a BagItem or
 * clears it for an empty slot. While bound, the cell subscribes to the item's used and percent
 * events and unsubscribes when rebound or destroyed, so it follows only its current item. Cells
 * past the unlocked capacity of the current bag type, and the last add cell, open an extend-bag
 * prompt instead of selecting an item. Otherwise a click goes to BagUI unless a long press is
 * flagged.
 */
using System;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// 背包物品.
/// </summary>
public class BagItemAttr : YxWrapItemAttr {

	[SerializeField] private BagUI bagui;
	[SerializeField] private UISprite selectedbg;

    /// <summary>
    /// 长按时间
    /// </summary>
    [SerializeField]
    private float longPressTime=1.0f;

    [SerializeField] private Transform tfUsed;
    [SerializeField] private UISprite sign;
    [SerializeField] private UIProgressBar progress;
    [SerializeField] private UITexture goodsTexture;
	[SerializeField] private UISprite bagBg;
	[SerializeField] private UISprite partingLine; 
	[SerializeField] private UILabel itemNum;
	[SerializeField] private UISprite overSprite;
	[SerializeField] private UISprite addSprite;

	[HideInInspector]
	public BagItem mData;
	public BagWrapItemData wrapData;
    public static OnSaleChangedDelegate onSaleChanged;
    /// <summary>
    /// Capacity for the current bag type and sub-type, refreshed in InitItemUI; it stays 0 until an
    /// item is bound.
    /// </summary>
    int nCurrentTypeGridCount;
    private int nRealIndex;

    private bool _bSale;
    private bool longPress;
    private float startTime;

    public int RealIdx{
		get{
			return nRealIndex;
		}
	}
	public bool IsSale
    {
        get
        {
            return _bSale;

        }
        set
        {
            // Turning sale mode on is ignored for an empty cell; turning it off always applies.
            if (value && mData == null) {
                return;
            }
            NGUITools.SetActive(sign.gameObject, value);
            _bSale = value;
        }
    }
	
	public bool Selected
	{
		set
		{
			selectedbg.spriteName = value ? "itemselected" : "itemBg";
		}
	}
	
	public bool Used
	{
		set
		{
			NGUITools.SetActive(tfUsed.gameObject, value);
		}
	}

    private void OnItemUsedPropertyChanged(bool val)
    {
        Used = val;
    }

    private void OnPercentChanged(float per)
    {
        progress.value = per;
    }
	
	void OnDestroy()
	{
		if (mData != null)
		{
			mData.UsedPropertyChanged -= OnItemUsedPropertyChanged;
			mData.PercentChanged -= OnPercentChanged;
		}
	}
	
	/// <summary>
	/// wrapData.item may be null, which the per-item SetData handles. Sale mode is then taken from
	/// BagUI, overriding the false that InitItemUI sets, so this order matters.
	/// </summary>
	public override void SetData (YxWrapItemData data, int realIdx, int nIndex = 0) 
	{
		wrapData = data as BagWrapItemData;
        nRealIndex = realIdx;
		SetData (wrapData.item);
		IsSale = UIParent.GetUI<BagUI> ().isSaleState;
	}

    public void SetData(BagItem data)
	{
        if (mData != null && mData.nId != 0)
		{
			mData.UsedPropertyChanged -= OnItemUsedPropertyChanged;
			mData.PercentChanged -= OnPercentChanged;
		}

        // An id of 0 is treated like null, so the cell shows as empty; its add sprite appears only
        // if this wrap entry is the last one.
        if (data != null && data.nId != 0)
		{
			bagBg.transform.gameObject.SetActive(true);
			Selected = false;
			tfUsed.transform.gameObject.SetActive(true);
			sign.transform.gameObject.SetActive(true);
			progress.transform.gameObject.SetActive(true);
			goodsTexture.transform.gameObject.SetActive(true);


			name = data.sId+data.idx;
			
			mData = data;
			mData.UsedPropertyChanged += OnItemUsedPropertyChanged;
			mData.PercentChanged += OnPercentChanged;
			
			
			InitItemUI();
		}
		else
		{
			mData = null;
			bagBg.transform.gameObject.SetActive(false);
			Selected = false;
			tfUsed.transform.gameObject.SetActive(false);
			sign.transform.gameObject.SetActive(false);
			progress.transform.gameObject.SetActive(false);
			goodsTexture.transform.gameObject.SetActive(false);
			itemNum.gameObject.SetActive (false);
			overSprite.gameObject.SetActive (false);
			addSprite.gameObject.SetActive (wrapData.isLast);
		}
	}


	public void OnClickOverFlowItem(){
	}

	private void InitItemUI()
	{		
		BagItem data = mData;
		// std can be unset on the item, so the static definition is looked up by sId as a
		// fallback.
		StdItem sitem = data.std;
		if (sitem == null)
		{
			sitem = ItemMgr.i.GetStdItem(data.sId);
		}
		
		NGUITools.SetActive(progress.gameObject, sitem.isBar);
		
		Selected = false;
		Used = data.IsUsed;
		IsSale = false;
        if(data.IsAdditive){
            itemNum.text = data.num.ToString();
			itemNum.gameObject.SetActive(data.num > 1);
        }else{
            itemNum.gameObject.SetActive(false);
        }
		UpdItem(data);

		bagBg.transform.gameObject.SetActive(true);
		addSprite.gameObject.SetActive (wrapData.isLast);

		UnityTools.GetRes<Texture> (GameTool.GetIcon (mData.std.iconId), mData.std.iconId, UnityTools.TextureCallBack, goodsTexture,true);
		goodsTexture.transform.localScale = new Vector3(mData.std.scaleAlbumIcon * 1.0f, mData.std.scaleAlbumIcon * 1.0f, 0);
		nCurrentTypeGridCount = BagMgr.i.GetBagGrid((int)BagUI.gNowType, BagUI.gNowSub);

        // A cell whose one-based position exceeds the unlocked grid count is marked as overflow.
        // Example: with 20 slots, realIdx 20 is position 21, so the over sprite shows.
        if (nRealIndex+1 > nCurrentTypeGridCount)
		{		
			overSprite.gameObject.SetActive (true);
		}else{			
			overSprite.gameObject.SetActive (false);
		}
	}

	public void UpdItem(BagItem data)
	{
		StdItem sitem = data.std;
		if (sitem == null)
		{
			sitem = ItemMgr.i.GetStdItem(data.sId);
		}
		
		if (sitem.isBar)
		{
            UpdItemBar(data);
		}
		else
		{
            UpdItemNum(data);
		}
	}

	public void ShowPartingLine(bool state){
		if (state) {
			NGUITools.SetActive(partingLine.gameObject, true);
		} else {
			NGUITools.SetActive(partingLine.gameObject, false);
		}
	}

	void UpdItemNum(BagItem data)
	{
	}
	
	void UpdItemBar(BagItem data)
	{
		progress.value = data.per;
        
	}
	
	void GC()
	{
		mData = null;
        UnityEngine.Object.DestroyImmediate(base.gameObject);
	}
	
	public void OnClickItem()
	{
        // && binds tighter than ||, so the prompt opens for an overflow cell once the capacity is
        // known (nonzero), or for the last cell in any case. If the extension item is in the bag,
        // the prompt offers to use it; otherwise it offers a purchase.
        if (nRealIndex+1 > nCurrentTypeGridCount && nCurrentTypeGridCount !=0 || wrapData.isLast)
        {
		if (HasExtendBagItem()) {
			TipMgr.i.Confirm(LocalLang.CONFIRM_EXTEND_BAG, ExtendBagOK, null);
		}else{
			TipMgr.i.Confirm(GameTool.GetBuySomeMoneyHint("60500001"), CallBackExtendBag, "60500001");
		}
		return;
		}
		
		if (mData == null)
		{
			return;
		}
		// A press flagged as long suppresses the normal click.
		if(!longPress)
            bagui.OnClickGoodsItem(this.gameObject);
	}

	/// <summary>
	/// 回调扩展背包。
	/// </summary>
	/// <param name="param"></param>
	private void CallBackExtendBag(object param){
		GameTool.GetLogic<BagLogic> ().BuyExtendBagCard ();
	}

	//是否有扩展背包的道具
	private bool HasExtendBagItem(){
		 // The found item is kept in a field so that ExtendBagOK, run later by the confirm dialog,
		 // can use it.
		 extensionBagItem = BagMgr.i.GetDataByItemId ("60500001");
		return extensionBagItem != null;
	}
	private void ExtendBagOK(object param){
		GameTool.GetLogic<BagLogic>().UseDisposableBagItem (extensionBagItem,null);
	}

	/// <summary>
	/// 按下时产生的动作
	/// </summary>
	private void OnPressFunc(){
		// Each press restarts the timing and clears the long-press flag.
		startTime = Time.time;
		longPress = false;
		// Paint items move the camera to the item, except while the trade screen is open.
		if (mData != null && mData.Type == (int)ItemType.Paint && TradeUI.i == null) {
			GameHelper.GetPaintMgr().CameraToTarget(mData);			
		}
	}

	/// <summary>
	/// 释放时产生的动作
	/// </summary>
	private void OnReleaseFunc(){
	}

	BagItem extensionBagItem;
}
