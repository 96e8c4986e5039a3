/*
 * Lets the player pick pets to recycle, or pay to keep them. The list shows the user's pets
 * unchecked. Recycling needs at least one pet checked and at least one left unchecked; after
 * confirmation it removes those pets locally and sends their ids to PetLogic. Respite costs
 * RESPITE_BONE bones: without enough bones it offers the bone shop, otherwise, once confirmed, it
 * deducts the bones and sends the request.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.UI;

public class RecyclePetUI :YxBaseUI 
{
	public UILabel lbTitle;
	public UILabel lbDesc;
	public UILabel lbRecycle;
	public UILabel lbRespite;

	public YxUIWrapContent wrapContent;

	private const int RESPITE_BONE = 100;

	public static void OpenUI()
	{
		UIParent.AddUIToLayer<RecyclePetUI>(UILayerDef.MiddleLayer,false,null,null);
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (new UILabel[]{ lbTitle, lbDesc, lbRecycle, lbRespite });
	}

	void Start ()
	{
		FreshLanguage ();
		lbTitle.text = LocalLang.RECYCLE_PET;
		lbDesc.text = LocalLang.RECYCLE_PET_HINT;
		lbRecycle.text = LocalLang.RECYCLE;
		lbRespite.text = LocalLang.RESPITE;
		FreshUI ();
	}

	private void FreshUI ()
	{
		List<PetData>petDatas = UserMgr.i.MyUserData.GetAllMyPetDatas (false, true);
		List<YxWrapItemData>lis = new List<YxWrapItemData> ();
		for(int i=0;i<petDatas.Count;i++)
		{
			PetData data = petDatas [i];
			RecyclePetData wrapData = new RecyclePetData ();
			wrapData.petData = data;
			wrapData.isChecked = false;
			lis.Add (wrapData);
		}
		wrapContent.ItemList = lis;
	}

	public void OnClose ()
	{
		UIParent.RemoveUI<RecyclePetUI> ();
	}

	public void OnClickRecycle ()
	{
		string petIds = string.Empty;
		// Builds an underscore-joined id list. For example, pets a and b give "a_b_", which
		// becomes "a_b" once the trailing separator is cut.
		int checkedCount = 0;
		for(int i=0;i<wrapContent.ItemList.Count;i++)
		{
			YxWrapItemData wrapData = wrapContent.ItemList [i];
			if (wrapData == null)
				continue;
			RecyclePetData itemData = wrapData as RecyclePetData;
			if (itemData.isChecked) {
				petIds += itemData.petData.m_PetId + "_";
				checkedCount++;
			}
		}
		if(GameTool.isEmpty(petIds))
		{
			TipMgr.i.Alert (LocalLang.RECYCLE_PET_HINT);
			return;
		}
		// Checking every pet is refused, so the player keeps at least one.
		if(checkedCount == wrapContent.ItemList.Count)
		{
			TipMgr.i.Alert (LocalLang.RECYCLE_MUST_HAS_A_PET);
			return;
		}
		petIds = petIds.Substring (0,petIds.Length -1);

		// The id string travels as the confirm parameter into CallBackConfirmRecycle.
		TipMgr.i.Confirm (LocalLang.RECYCLE_PET_CONFIRM,CallBackConfirmRecycle,petIds);
	}

	public void CallBackConfirmRecycle (object param)
	{
		string ids = param as string;
		string[] petKeys = ids.Split('_');
		// Pets are removed from the AI and from user data before the server request. Ids with no
		// cached PetData are logged and skipped.
		foreach(string key in petKeys)
		{
			PetData petData = PetDataMgr.i.GetPetData (key);
			if (petData == null) {
				DebugTool.LogError("===================================狗狗数据没有缓存："+key);
				continue;
			}
			PetAICtrl.i.DelPet (petData.PetKey);
			UserMgr.i.MyUserData.RemovePetData (petData);
		}
		PetDto dto = GameTool.GetDto<PetDto> ();
		dto.petIds = ids;
		dto.uiCallback = RecycleSuccess;
		GetLogic<PetLogic> ().RecyclePet (dto);
	}

	private void RecycleSuccess (BaseDto dto)
	{
		// The panel closes only on success; on failure it stays open.
		if (dto.IsSuccess)
			OnClose ();

	}

	public void OnClickRespite ()
	{
		if (UserMgr.i.MyUserData.moneyData.HasEnoughBone(RESPITE_BONE)==false) {
			TipMgr.i.Confirm (string.Format (LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, RESPITE_BONE), CallBackOPenShop, null);
			return;
		}

		TipMgr.i.Confirm (string.Format(LocalLang.RESPITE_CONFIRM,RESPITE_BONE), CallBackConfirmRespite, null);
	}

	public void CallBackOPenShop (object param)
	{
		ShopMgr.i.OpenShopBone (param);
	}

	public void CallBackConfirmRespite (object param)
	{
		// Bones are deducted locally, and the panel closes without waiting for the server result.
		GameTool.SubMyBone (RESPITE_BONE);
		PetDto dto = GameTool.GetDto<PetDto> ();
		GetLogic<PetLogic> ().RespitePet (dto);
		OnClose ();
	}
}
