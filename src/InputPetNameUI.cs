/*
 * Naming dialog for adopting a baby as a new pet. OpenUI stores the baby and pet in static fields
 * and adds the dialog to the middle layer, and Init reads those fields when Start runs. Confirm
 * sends the typed name to BabyLogic.Adopt, and on success FreshUI adds the adopted pet to the user
 * and spawns it. Closing without confirming goes back to the pet selection for the same baby.
 */
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class InputPetNameUI : YxBaseUI
{
	public static InputPetNameUI _i;
	public static InputPetNameUI i { get { return _i; } }
	private const string SPR_NAME_NV = "38";
	private const string SPR_NAME_NAN = "37";

	public UILabel labDesc;
	public UILabel labMixedDegree;
	public UISprite icon;
	public UISprite sex;
	public UIInput input;
	public GameObject btn;
	public UILabel labSex;
	public UILabel labBlood;
	public UILabel labName;

	private static PetData petData;
	private static BabyData babyData;

	public InputPetNameUI()
	{

	}

	public static void OpenUI(BabyData babyData, PetData petData)
	{
		// Both values are required because Init reads petData and OnClickConfirm reads babyData
		// without checking them.
		if (petData == null || babyData == null)
		{
			return;
		}
		InputPetNameUI.petData = petData;
		InputPetNameUI.babyData = babyData;
		UIParent.AddUIToLayer<InputPetNameUI>(UILayerDef.MiddleLayer);
	}

	private void Start () 
	{
		Init();
	}

	private void Init() 
	{
		FreshLanguage();
		labDesc.text = LocalLang.NAME_DES;
		GameTool.SetPetBlood(petData, labBlood, labMixedDegree);
		icon.spriteName = GameTool.GetPetIconSpriteName(petData);
		sex.spriteName = GetPetSexIconSpriteName(petData);
		input.value = LocalLang.INPUT_NAME;
		labName.text = LocalLang.NEW_NAME + "：";
		labSex.text = LocalLang.GENDER;
		GameTool.SetBtnText(btn, LocalLang.CONFIRM);
	}

	public static string GetPetSexIconSpriteName(PetData data)
	{
		if (data == null)
		{
			return SPR_NAME_NV;
		}
		// Gender "1" maps to SPR_NAME_NAN. Gender "2", any other value and a null pet all map to
		// SPR_NAME_NV.
		if ("1" == data.m_Gender)
		{
			return SPR_NAME_NAN;
		}
		else if ("2" == data.m_Gender)
		{
			return SPR_NAME_NV;
		}
		else
		{
			return SPR_NAME_NV;
		}
	}

	public override void FreshLanguage()
	{
		base.FreshLanguage();
		GameTool.SetUILabelFont(labDesc, labMixedDegree, labBlood, labName, labSex);
		GameTool.SetBtnFont(btn);
		GameTool.SetInputFont(input);
	}
	
	private void Update() 
	{
		
	}

	public void OnClickConfirm() 
	{
		// The placeholder text set in Init counts as empty, so a name has to be typed.
		if (GameTool.isEmpty(input.value) || input.value == LocalLang.INPUT_NAME)
		{
			NoticeUI.INote(LocalLang.INPUT_NAME);
			return;
		}
		BabyDto dto = GameTool.GetDto<BabyDto>();
		dto.uiCallback = this.FreshUI;
		dto.babyId = babyData.babyId;
		dto.petId = petData.m_PetId;
		dto.petName = input.value;
		GetLogic<BabyLogic>().Adopt(dto);
		// The dialog is removed as soon as the request is handed off, without waiting for FreshUI.
		GC();
	}

	public override void FreshUI(BaseDto dto)
	{
		if (dto.IsSuccess)
		{
			BabyDto babyDto = dto as BabyDto;
			// Local state changes only when the reply carries the adopted pet: the pet is added to
			// the user, spawned in the sitting room, and BabyMgr runs its check.
			if (babyDto.adoptPetData != null)
			{
				UserMgr.i.MyUserData.AddPetData(babyDto.adoptPetData);
				PetAICtrl.i.GenPetAtSittingRoom(babyDto.adoptPetData);
				BabyMgr.i.Check();
			}
		}
	}

	private void GC()
	{
		_i = null;
		GameTool.SetActive(gameObject, false);
		UIParent.RemoveUI<InputPetNameUI>();
	}

	public void OnClose()
	{
		SelectPetUI.OpenUI(babyData);
		GC();	
	}
}
