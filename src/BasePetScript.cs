/*
 * Runs one pet's care loop on the client. It lowers food, water and cleanliness on a fixed timer,
 * may start bowel states, and shows need bubbles. It drives eating, drinking, touching and bathing
 * as chains of one-second coroutine ticks, which pay out exp, coins and task progress. It also
 * swaps body and fur textures, and spawns paw prints. Each Start method resets the shared tick
 * counter m_timer and the temp snapshots before starting a tick chain. A chain keeps going only
 * while carePet is non-null. SetReducedClean must run before bathing, because DoBathe reads the
 * cleanMat, reducedClean, startDirty and dirtySetp values it sets.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Dto;
using System.Collections.Generic;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Game.Data;

public class BasePetScript : MonoBehaviour
{
    /// <summary>
    /// The same value is the wait inside each UpdateProp tick, so food, water and cleanliness each
    /// drop by one point per 120 seconds unless AutoReduceProp returns early.
    /// </summary>
    private const int interval = 120;								// 负属性自然减少时间策略（单位秒）
    /// <summary>
    /// The cleanliness deficit captured by SetReducedClean; DoBathe ends bath steps 1 and 2 when
    /// the remaining deficit falls to a fraction of this value.
    /// </summary>
    private int reducedClean = 0;
    /// <summary>
    /// Realtime of the last bowel roll; UpdateProp allows a new roll only after 60 real seconds
    /// have passed since it.
    /// </summary>
    private float preChkShitTime;
    /// <summary>
    /// Shared by every instance; CheckAndShowState lets a pet show its bubble only when its AI idx
    /// equals showIdx modulo the pet count.
    /// </summary>
    public static int showIdx = 0;

    public PetData mPetData
    {
        get { return this.petData; }
        set { this.petData = value; }
    }
	
    private PetData petData;
	
    public Material[] mPetMaterials
    {
        get { return this.petMaterials; }
        set { this.petMaterials = value; }
    }
	
    private Material[] petMaterials;
	
    /// <summary>
    /// For each entry, SetToBomed and RecoverBome change the texture of element 0 only.
    /// </summary>
    public List<Material[]> mPetFurMaterials { get { return this.petFurMaterials; } set { this.petFurMaterials = value; } }
	
    private List<Material[]> petFurMaterials;
	
    /// <summary>
    /// Counts care or bath ticks since the last Start call. Exp is paid when it is a multiple of 3,
    /// and the care UI is refreshed when it is a multiple of 2.
    /// </summary>
    private int m_timer = 0;
	[HideInInspector]
	/// <summary>
	/// Transform of Pet, we use it to improve performance. 
	/// </summary>
	public Transform petTf;
	/// <summary>
	/// Applies one tick of an attribute change. DoCare and DoBathe also read it as their
	/// keep-running flag, so a null value stops both the change and the restart.
	/// </summary>
	public CarePet carePet;
	/// <summary>
	/// Set true inside DoCare once enough emotion is gained; StartTouch and EndTouch clear it, so
	/// each touch session must earn it again.
	/// </summary>
	public bool isCanSendTouchMsg = false;							// 是否可以发消息给服务器更新情绪(1金币产生之前，只有完整的一组(1金币)的触摸才会发送消息)

    /// <summary>
    /// Dirt alpha removed per cleanliness point: startDirty divided by reducedClean, as set in
    /// SetReducedClean.
    /// </summary>
    private float dirtySetp;
    private Material cleanMat;
    public Material CleanMat
    {
        get { return this.cleanMat; }
        set { this.cleanMat = value; }
    }

    /// <summary>
    /// Current dirt alpha of cleanMat; DoBathe lowers it in place on each tick.
    /// </summary>
    private float startDirty;

    #region 狗生病变灰相关

    private NNPetAI m_ai;
    /// <summary>
    /// Raised by one for each bath segment, and used as that segment's DoBathe id.
    /// </summary>
    private int currentStartIdx = 0;
    /// <summary>
    /// Holds the ids of DoBathe chains that may keep running; a chain whose id is gone stops after
    /// its next wait.
    /// </summary>
    private List<int> startIdxList = new List<int>();                   // 已开始的洗澡状态列表

    /// <summary>
    /// Caches the NNPetAI component that Start, the care methods and the AI state calls all rely
    /// on, and starts the bowel-check clock.
    /// </summary>
    void Awake()
    {
        string path = "ItemRes/Other/";
        GameObject eatEffect = Resources.Load(path + "50200001") as GameObject;
        GameObject drinkEffect = Resources.Load(path + "50200002") as GameObject;
        GameObject washEffect = Resources.Load(path + "50200003") as GameObject;

        m_ai = this.GetComponent<NNPetAI>();
        preChkShitTime = Time.realtimeSinceStartup;
    }

    #endregion

    /// <summary>
    /// Starts the decay loop. petTf is assigned after the coroutine starts, which works because
    /// UpdateProp waits before reading anything. Paw prints start only for a parsed color from 1 to
    /// 9 in the listed locations; for example, footPrintColor "3" gives color 3 and starts the
    /// print loop.
    /// </summary>
    public void Start()
    {
        StartCoroutine(UpdateProp());
        petTf = transform;

		if (m_ai.mPetData != null && !CommonUtils.IsEmpty(m_ai.mPetData.footPrintColor))
		{
			if (GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom || GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.Yard || GlobalParameters.CurLocation == Location.Street)
			{
				int color = CommonUtils.ParseInt(m_ai.mPetData.footPrintColor);
				if (color >= 1 && color <= 9)
				{
					// The order here fixes the paw index i used by foots[i] in CreatPetFootPrint,
					// which always loops over exactly four entries.
					footParents = new Transform[4];
					footParents[0] = GameTool.FindTransformInChildren(petTf, "Bip001_L_Finger0Nub");
					footParents[1] = GameTool.FindTransformInChildren(petTf, "Bip001_R_Finger0Nub");
					footParents[2] = GameTool.FindTransformInChildren(petTf, "Bip001_L_Toe0Nub");
					footParents[3] = GameTool.FindTransformInChildren(petTf, "Bip001_R_Toe0Nub");
					StartCoroutine(CreatFootPrint(color));
				}
			}
		}
    }

    /// <summary>
    /// One decay tick: wait, reduce, maybe show a need bubble, heal a long-sleeping sick pet, then
    /// start a fresh copy of itself. The bowel check runs after that restart, in the same frame.
    /// </summary>
    IEnumerator UpdateProp()
    {
        yield return new WaitForSeconds(interval);

        if (mPetData != null)
        {
            AutoReduceProp();
            CheckAndShowState();

            // 自动恢复睡觉状态
            if (mPetData.m_IsSick && mPetData.sickSleepMinute >= 60)
            {
                mPetData.m_health.mValue = 100;
                // Sets health to 100 and passes the pet data to PetLogic.Fresh.
                GameBridge.logicMgr.GetLogic<PetLogic>().Fresh(mPetData);
            }
        }

        // Restarts even when mPetData is null, so the timer chain keeps going until data arrives.
        StartCoroutine(UpdateProp());

        //定时排便
        if (mPetData != null && !mPetData.IsShitToday)
        {
            // The yard always qualifies; the indoor rooms count only when the current room is not
            // the player's own.
            if (GlobalParameters.CurLocation == Location.Yard ||
                (!UserMgr.i.IsMyRoom && (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom)))
            {
                // preChkShitTime is reset only inside this branch, so the 60-second gap is
                // measured between actual rolls.
                if (Time.realtimeSinceStartup - preChkShitTime > 60f)
                {
                    // About one roll in five starts the bowel state, unless the pet is in the
                    // bath. Of the rest, about one in five starts peeing, with the left or right
                    // variant picked by a second roll.
                    int random = CommonUtils.GetRandomInt(0, 100);
					if (random < 20)
					{
						if (!PetAICtrl.i.mIsInBath)
                        	NAIUtils.SetState(m_ai, "humer", "zl_ladabian");

                    }
                    else if (CommonUtils.GetRandomInt(0, 100) < 20)
                    {
                        int ptype = CommonUtils.GetRandomInt(0, 2);
                        if (ptype == 0) NAIUtils.SetState(m_ai, "humer", "zl_pee_l", EndPee);
                        else NAIUtils.SetState(m_ai, "humer", "zl_pee_r", EndPee);
                    }


                    preChkShitTime = Time.realtimeSinceStartup;
                }
            }
        }
    }

    /// <summary>
    /// Runs when the pee state calls back. The behaviour name is checked first, so a state that has
    /// since replaced pee is not overridden by goto_screen.
    /// </summary>
    private void EndPee(NAICallbackDelegateParam param)
    {
        if (m_ai.curPetAIParam.curPlayBehavior.name == "zl_pee_l" || m_ai.curPetAIParam.curPlayBehavior.name == "zl_pee_r")
        {
            NAIUtils.SetState(m_ai, "ai", "goto_screen");
        }
    }

    /// <summary>
    /// Switches the AI to zl_ai and then plays the zl_paokeng action.
    /// </summary>
    private void EndLadabian(NAICallbackDelegateParam param)
    {
        NAIUtils.SetState(m_ai, "ai", "zl_ai");
        NAIUtils.PlayAction(m_ai, "zl_paokeng");
    }

    /// <summary>
    /// Skipped entirely for either auto-feed care robot type. Emotion is not reduced here.
    /// </summary>
    private void AutoReduceProp()
    {
        //重置宠物属性(减少)
        if (UserMgr.i.MyUserData.careRobotType == CareRobotType.Auto_Feed || UserMgr.i.MyUserData.careRobotType == CareRobotType.Auto_Feed_Pick)
        {
            return;
        }
        if (petData == null)
        {
            return;
        }
        petData.m_eat.AddValue(-1);
        petData.m_drink.AddValue(-1);
        petData.m_clean.AddValue(-1);
    }

    /// <summary>
    /// 结束过程收尾处理
    /// </summary>
    private void EndDo()
    {
        //提示
        if (mPetData.IsAllStateGood() && !mPetData.IsSleepTime)
        {
            PetDto petDto = GameTool.GetDto<PetDto>();
            petDto.petId = mPetData.m_PetId;
            mPetData.sickSleepTime = CommonUtils.GetFormatDate(System.DateTime.Now, "yyyy-MM-dd HH:mm:ss");
            SickUI.Open(m_ai);
            GameBridge.logicMgr.GetLogic<PetLogic>().SendSickSleep(petDto);

            m_ai.ResetChkStateTime();
        }
    }

    /// <summary>
    /// 刷新按钮上的显示
    /// </summary>
    public void UpdateStates()
    {
        // Only refreshes when the main UI's pet panel shows this same pet id; the panel's data
        // reference is replaced before its values are redrawn.
        if (UIParent.GetUI<MainUI>().petsUI.dogData != null && mPetData.m_PetId == UIParent.GetUI<MainUI>().petsUI.dogData.m_PetId)
        {
            UIParent.GetUI<MainUI>().petsUI.dogData = mPetData;
            UIParent.GetUI<MainUI>().petsUI.FreshValues(mPetData);
        }
    }

    /// <summary>
    /// 生成宠物活动气泡
    /// </summary>
    /// <param name="pet"></param>
    public void CreateActPoint(PetData pet)
    {
        // 移除逻辑移到EnterRoom中(进入房间确定是否首个)(兼容双击进入一个房间失败的情况)
        if (BaseData.isActTime && UserMgr.i.inPetsDict.ContainsKey(pet.m_PetId))
        {
            PetSpriteState state = (PetSpriteState)UserMgr.i.inPetsDict[pet.m_PetId];
            int rate = 0;                                                                       // 能出现随机数的几率
            // Chance out of 100 by sprite state. For example, Dispirited gives 30, so the bubble
            // is requested when GetRandomInt(100) returns a value under 30. Happy, or any state
            // not listed, leaves 0 and sends nothing.
            switch (state)
            {
                case PetSpriteState.Dispirited:
                    rate = 30;
                    break;
                case PetSpriteState.Unhappy:
                    rate = 10;
                    break;
                case PetSpriteState.Normal:
                    rate = 5;
                    break;
                case PetSpriteState.Happy:
                    rate = 0;
                    break;
            }
            if (rate > 0 && (CommonUtils.GetRandomInt(100) < rate))
            {
                ActivityDto dto = GameTool.GetDto<ActivityDto>();          // 请求产生活动气泡状态
                dto.uiCallback = PopActItem;
                // The key comes from this script's petData and is handed back to PopActItem when
                // the server call completes.
                dto.uiCallbackParam = petData.PetKey;
                GameBridge.logicMgr.GetLogic<ActivityLogic>().SendAddActPoint(dto);
            }
        }
    }

    /// <summary>
    /// Emotion gained during the current touch session; StartTouch resets it, and DoCare adds to it
    /// until coins are unlocked.
    /// </summary>
    private int addedTouchValue = 0;
    /// <summary>
    /// The temp values are the attribute levels at the last exp payout; DoCare and DoBathe measure
    /// the gain from them.
    /// </summary>
    private int tempEat = 0;
    private int tempDrink = 0;
    private int tempClean = 0;
    private int tempEmotion = 0;
    /// <summary>
    /// Ticks since StartTouch, the only place that resets it. The five-tick guards in DoCare read
    /// it for every behaviour.
    /// </summary>
    private int yieldCount = 0;

    /// <summary>
    /// 协程照料宠物
    /// </summary>
    /// <param name="pet"></param>
    /// <param name="behaviour"></param>
    /// <param name="addedVal"></param>
    /// <returns></returns>
    IEnumerator DoCare(PetData pet, AttributeType behaviour, int addedVal)
    {
        // Read before the wait, so the delta below includes this tick's carePet change.
        int startEmotion = pet.m_emotion.mValue;
        yield return new WaitForSeconds(1.0f);
        yieldCount++;

        if (carePet != null)
        {
            carePet(pet, behaviour, addedVal);
        }

        //摸摸狗
        if (behaviour == AttributeType.Mood && !isCanSendTouchMsg)
        {
            int emotionTemp = pet.m_emotion.mValue;
            addedTouchValue += emotionTemp - startEmotion;
            // Once the session's total emotion gain reaches one EMOTION_ADD_SPEED, coin drops are
            // unlocked for the rest of the session.
            if (addedTouchValue >= 1 * PetConst.EMOTION_ADD_SPEED)
            {
                isCanSendTouchMsg = true;
            }
        }

        //如果情绪满了，通知service
        if (pet.m_emotion.mValue >= pet.m_emotion.mMax && pet.userId != UserMgr.i.MyUserId && PetCareMgr.i.petEmotionFlag.ContainsKey(pet.m_PetId) && PetCareMgr.i.petEmotionFlag[pet.m_PetId])
        {
            GameHelper.GetPropManager().CreatPickedCare(1, petTf);
            PetCareMgr.i.petEmotionFlag.Remove(pet.m_PetId);

            // 生成宠物活动气泡
            CreateActPoint(pet);
        }

        // The && order means CheckEmotionState runs, and may lower emotion, on every tick after
        // the fifth, whatever the behaviour; only a Mood tick is stopped by it.
        if (yieldCount >= 5 && CheckEmotionState(pet) && behaviour == AttributeType.Mood)
        {
            NoticeUI.INote(LocalLang.BATH.CANNOT_ADD_EMOTION);
            yield break;
        }

        // Counted before the full checks, so a tick that ends the chain still advances m_timer.
        m_timer++;
        UpdateStates();                                         // 刷新按钮上的显示

        if (behaviour == AttributeType.Hanger)
        {
            // Each full branch ends with yield break and no restart, which ends the tick chain;
            // EndEat or EndDrink on the AI then closes the action.
            if (pet.m_eat.mValue >= pet.m_eat.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
            AudioFactory.i.PlaySound("Audio/Sound/eating");
        }
        else if (behaviour == AttributeType.Thirsty)
        {
            if (pet.m_drink.mValue >= pet.m_drink.mMax)
            {
                DebugTool.Log("小狗喝足了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_DRINK);
                m_ai.EndDrink();
                yield break;
            }
            AudioFactory.i.PlaySound("Audio/Sound/drinking");
        }
        else if (behaviour == AttributeType.Mood)
        {
            // Touch is stopped by full emotion only after five ticks, so the first ticks always
            // run.
            if (yieldCount >= 5 && pet.m_emotion.mValue >= pet.m_emotion.mMax)
            {
                DebugTool.Log("小狗已经很开心了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EMOTION);
                yield break;
            }

        }
        else if (behaviour == AttributeType.Hanger_Thirsty)
        {
            if (pet.m_eat.mValue >= pet.m_eat.mMax && pet.m_drink.mValue >= pet.m_drink.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
        }
        else if (behaviour == AttributeType.Hanger_Cleanliness)
        {
            if (pet.m_eat.mValue >= pet.m_eat.mMax && pet.m_clean.mValue >= pet.m_clean.mMax)
            {
                DebugTool.Log("小狗吃饱了!");
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
        }
        else if (behaviour == AttributeType.Hanger_Thirsty_Cleanliness_Mood)
        {
            // This combined item stops only when all four attributes are full.
            if (pet.m_eat.mValue >= pet.m_eat.mMax && pet.m_clean.mValue >= pet.m_clean.mMax && pet.m_drink.mValue >= pet.m_drink.mMax && pet.m_emotion.mValue >= pet.m_emotion.mMax)
            {
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.REACH_MAX_EAT);
                m_ai.EndEat();
                yield break;
            }
        }

        if (behaviour == AttributeType.Mood)
            StartCoroutine(WaitForTaskTouch());

        // Coins on every third touch tick once unlocked. For example, random 3 falls in the range
        // 2 to 4, giving 3 coins; 0 or 1 gives 10, and anything from 5 up gives 1.
        if (behaviour == AttributeType.Mood && (m_timer % 3) == 0 && isCanSendTouchMsg)
        {
            int createdCoinValue = 1;
            int random = CommonUtils.GetRandomInt(0, 10);               // 20%为10倍, 30%概率为3倍，50%概率为1倍

            if (random < 2)
                createdCoinValue = 10;
            else if (random >= 2 && random < 5)
                createdCoinValue = 3;

            GameHelper.GetPropManager().CreatPickedCoin(createdCoinValue, petTf, CoinSource.TouchPet);
        }
        else if (behaviour == AttributeType.Hanger || behaviour == AttributeType.Thirsty || behaviour == AttributeType.Hanger_Thirsty
            || behaviour == AttributeType.Hanger_Cleanliness || behaviour == AttributeType.Hanger_Thirsty_Cleanliness_Mood)
        {
            //每3次产生一次经验
            if ((m_timer % 3) == 0)
            {
                int eat2 = pet.m_eat.mValue;
                int drink2 = pet.m_drink.mValue;
                int clean2 = pet.m_clean.mValue;
                int factors = 0;

                // factors counts how many of food, water and cleanliness rose since the snapshot,
                // and exp is their total rise divided by that count. Example: food +6, water +3,
                // cleanliness +0 gives factors 2, and 9/2 = 4.5, which Mathf.RoundToInt rounds to
                // the even 4.
                factors = ((eat2 - tempEat) > 0 ? 1 : 0) + ((drink2 - tempDrink) > 0 ? 1 : 0) + ((clean2 - tempClean) > 0 ? 1 : 0);

                int expNum = Mathf.RoundToInt(((eat2 + drink2 + clean2) - (tempEat + tempDrink + tempClean)) / (factors * 1f));
                if (expNum > 0)
                {
                    GameHelper.GetPropManager().CreatPickedExp(expNum, this.transform, petData.m_PetId);
                }

                // Snapshots move only on payout ticks, so each payout covers the last three ticks.
                tempEat = pet.m_eat.mValue;
                tempDrink = pet.m_drink.mValue;
                tempClean = pet.m_clean.mValue;
                tempEmotion = pet.m_emotion.mValue;
            }
        }

        //每2次刷数据
        if ((m_timer % 2) == 0)
        {
            PetCareUIMgr.i.SetCareItem(behaviour, m_ai);
        }

        // Restarted last so the whole tick finishes first; the running coroutine then ends and the
        // new one takes over.
        if (carePet != null)
        {
            // 放在最后调用

            StartCoroutine(DoCare(pet, behaviour, addedVal));
        }
    }

    /// <summary>
    /// 弹出活动气泡回调
    /// </summary>
    /// <param name="dto"></param>
    private void PopActItem(BaseDto dto)
    {
        // The key stored as uiCallbackParam in CreateActPoint.
        string key = (string)dto.uiCallbackParam;

        CommonActivityMgr.i.PopActItem(key);
    }

    /// <summary>
    /// Lowers emotion to the lowest stage among food, water and cleanliness when it is above any of
    /// them: each clamp lowers the stage the next checks compare with. Returns true if any clamp
    /// was applied.
    /// </summary>
    private bool CheckEmotionState(PetData pet)
    {
        bool isStateChange = false;
        int tempEatStage = pet.m_eat.GetStage();
        int tempDrinkStage = pet.m_drink.GetStage();
        int tempCleanStage = pet.m_clean.GetStage();
        int tempEmotionStage = pet.m_emotion.GetStage();
        if (tempEmotionStage > tempEatStage)
        {
            isStateChange = true;
            pet.m_emotion.SetValueByStage(tempEatStage);
            tempEmotionStage = tempEatStage;
        }
        if (tempEmotionStage > tempDrinkStage)
        {
            isStateChange = true;
            pet.m_emotion.SetValueByStage(tempDrinkStage);
            tempEmotionStage = tempDrinkStage;
        }
        // The last clamp does not update tempEmotionStage because nothing after it reads the
        // value.
        if (tempEmotionStage > tempCleanStage)
        {
            isStateChange = true;
            pet.m_emotion.SetValueByStage(tempCleanStage);
        }
        return isStateChange;
    }

    IEnumerator WaitForTaskTouch()
    {
        //wait for todolist ui show.

        yield return new WaitForSeconds(0.5f);
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_TOUCH_PET, 1);
    }

    #region 宠物基础交互

    /// <summary>
    /// 宠物吃
    /// </summary>
    public void StartEating(Transform pot)
    {
        // The food item's std supplies both the attribute type and the amount passed to DoCare.
        BagItem eatingFoodData = pot.GetComponent<FoodPot>().mData;

        PetCareMgr.i.StartAction(this, eatingFoodData);

        if (carePet != null)
        {
            // The counter and snapshots reset before the first tick, so the first exp payout
            // measures from this moment.
            m_timer = 0;
            tempEat = petData.m_eat.mValue;
            tempDrink = petData.m_drink.mValue;
            tempClean = petData.m_clean.mValue;
            tempEmotion = petData.m_emotion.mValue;
            AttributeType type = eatingFoodData.std.attributeType;
            StartCoroutine(DoCare(petData, type, eatingFoodData.std.addAttributeValue));
        }
    }

    public void EndEat()
    {
        Debug.LogError("[BasePetScript.EndEat] start .");
        // Ends the manager's action, queues one meal of feed task progress, then runs EndDo.
        PetCareMgr.i.EndAction(this);
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_MEAL, 1);
        EndDo();
    }

    /// <summary>
    /// 宠物喝
    /// </summary>
    public void StartDrinking(Transform pot)
    {
        // Same flow as StartEating, with the item read from a WaterPot.
        BagItem drinkingFoodData = pot.GetComponent<WaterPot>().mData;

        PetCareMgr.i.StartAction(this, drinkingFoodData);

        if (carePet != null)
        {
            m_timer = 0;
            tempEat = petData.m_eat.mValue;
            tempDrink = petData.m_drink.mValue;
            tempClean = petData.m_clean.mValue;
            tempEmotion = petData.m_emotion.mValue;
            AttributeType type = drinkingFoodData.std.attributeType;
            StartCoroutine(DoCare(petData, type, drinkingFoodData.std.addAttributeValue));
        }
    }

    public void EndDrink()
    {
        PetCareMgr.i.EndAction(this);
        // Queues one water task step before EndDo.
        TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_FEED_WATER, 1);
        EndDo();
    }

    /// <summary>
    /// 摸(抚摸)
    /// </summary>
    public void StartTouch()
    {
        DebugTool.Log("StartTouch !");
        // The session accumulators are reset here and nowhere else, which also restarts the
        // five-tick guards in DoCare.
        PetCareMgr.i.StartTouchAction(this);

        isCanSendTouchMsg = false;
        addedTouchValue = 0;
        yieldCount = 0;

        if (carePet != null)
        {
            m_timer = 0;
            StartCoroutine(DoCare(petData, AttributeType.Mood, PetConst.EMOTION_ADD_SPEED));
        }
    }

    public void EndTouch()
    {
        DebugTool.Log("EndTouch !");
        PetCareMgr.i.EndTouchAction(this);

        isCanSendTouchMsg = false;
        EndDo();
    }
    #endregion

    #region 宠物专属交互

    /// <summary>
    /// 洗澡(边跑边洗)
    /// </summary>
    public int SetReducedClean()
    {
        PetDressMgr.i.HidePetAllDress(gameObject);

        reducedClean = petData.m_clean.mMax - petData.m_clean.mValue;
        DebugTool.Log("m_clean.mMax : ", petData.m_clean.mMax);
        DebugTool.Log("m_clean.mValue : ", petData.m_clean.mValue);
        DebugTool.Log("reducedClean : ", reducedClean);

        // cleanMat is the same object as petMaterials[0]; DoBathe and RecoverClean change it
        // through this reference.
        cleanMat = petMaterials[0];
        cleanMat.SetTexture("_DirtyTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_dirt"));

        startDirty = 1 - (petData.m_clean.mValue * 1.0f / petData.m_clean.mMax);
        cleanMat.SetFloat("_DirtyAlpha", startDirty);

        this.dirtySetp = startDirty / (reducedClean * 1.0f);

        return reducedClean;
    }

    /// <summary>
    /// Shader values saved by SetToBomed and written back by RecoverBome; until SetToBomed runs
    /// they stay 0.
    /// </summary>
    private float blend;
    private float mask;

    /// <summary>
    /// Only applies while the pet is bombed. It saves blend and mask, zeroes them, and swaps the
    /// body and fur textures before the meshes are combined.
    /// </summary>
    public void SetToBomed()
    {
        if (!petData.IsBomed)
            return;

        this.blend = mPetMaterials[0].GetFloat("_BlendPercent");
        this.mask = mPetMaterials[0].GetFloat("_MaskAlpha");

        mPetMaterials[0].SetTexture("_MainTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_bomb"));
        mPetMaterials[0].SetFloat("_BlendPercent", 0.0f);
        mPetMaterials[0].SetFloat("_MaskAlpha", 0.0f);

        if (this.mPetFurMaterials != null)
        {
            for (int i = 0, imax = this.mPetFurMaterials.Count; i < imax; i++)
            {
                mPetFurMaterials[i][0].SetTexture("_MainTex", UnityTools.GetResources<Texture>("Texture/dogbody/dog_bomb_fur"));
            }
        }

        PetDressMgr.i.CombineMeshes(gameObject);
    }

    /// <summary>
    /// Restores the body texture from skinBase when set, then the saved shader values. Fur textures
    /// come from the pet type's furName and are applied only when that texture loads.
    /// </summary>
    public void RecoverBome()
    {
        string bodyId = mPetData.skinBase;
        if (!CommonUtils.IsEmpty(bodyId))
        {
            string path = GameTool.GetTexturePathByItemId(bodyId);

            Texture2D tex = UnityTools.GetResources<Texture2D>(path);
            this.mPetMaterials[0].SetTexture("_MainTex", tex);
        }
        mPetMaterials[0].SetFloat("_BlendPercent", this.blend);
        mPetMaterials[0].SetFloat("_MaskAlpha", this.mask);

        if (this.mPetFurMaterials != null)
        {
            for (int i = 0, imax = this.mPetFurMaterials.Count; i < imax; i++)
            {
                string furName = PetTypeCfgMgr.i.GetDataById(this.mPetData.m_PetType).furName;

                Texture tex = UnityTools.GetResources<Texture>("Texture/dogfur/" + furName);
                if (tex != null)
                {
                    mPetFurMaterials[i][0].SetTexture("_MainTex", tex);
                }
            }
        }
    }

    /// <summary>
    /// Puts the dress back and removes the dirt overlay that SetReducedClean added.
    /// </summary>
    public void RecoverClean()
    {
        PetDressMgr.i.RecoverPetAllDress(gameObject);

        cleanMat.SetTexture("_DirtyTex", null);
        cleanMat.SetFloat("_DirtyAlpha", 0);
    }

    /// <summary>
    /// 开启洗澡状态(每一段流程都要调一次)
    /// </summary>
    /// <param name="step"></param>
    public void StartBathing(int step, BagItem currentItem)
    {
        // Each segment gets a new id; clearing the list makes any earlier DoBathe chain stop after
        // its next wait.
        currentStartIdx++;
        // A new segment ends the loops of the earlier ones.
        startIdxList.Clear();
        startIdxList.Add(currentStartIdx);

        PetCareMgr.i.StartBathAction(this, currentItem);

        if (carePet != null)
        {
            m_ai.StartTouch();
            m_timer = 0;
            int tempAddValue = 0;
            if (currentItem != null)
            {
                tempAddValue = currentItem.std.addAttributeValue;
            }
            else
            {
                // Without an item, each bath tick adds 10 cleanliness.
                tempAddValue = 10;
            }
            tempClean = petData.m_clean.mValue;
            StartCoroutine(DoBathe(currentStartIdx, step, tempAddValue));
        }
    }

    /// <summary>
    /// 结束洗澡(step结束)
    /// </summary>
    /// <param name="step"></param>
    /// <param name="isSendMsg"></param>
	public void EndBathing(int step, bool isSendMsg)
	{
        // The list holds only the newest id; StartBathing clears the older ones.
        if (startIdxList.Contains(currentStartIdx))
        {
            // Removing the id makes the running DoBathe stop after its next wait, even though this
            // method may be called from inside it.
            startIdxList.Remove(currentStartIdx);
        }

        PetCareMgr.i.EndBathAction(this, isSendMsg);

		m_ai.EndTouch();
		NAIUtils.PlayAction(m_ai, "zl_wash");
		//洗到100
		if (petData.m_clean.mMax <= petData.m_clean.mValue)
		{
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CLEAN_TO_MAX, 1);
		}

		EndDo();
	}

    /// <summary>
    /// 洗澡过程
    /// </summary>
    private IEnumerator DoBathe(int idx, int step, int addedVal)
    {
        //自动结束
        if (step == 1)
        {
            if (petData.m_clean.mMax - petData.m_clean.mValue <= 1.0f / 2.0f * reducedClean)
            {
                EndBathing(1, false);
                BatheUI.i.IsWashDone = true;
                BatheUI.i.UpdateWaterState(this.mPetData);
                NoticeUI.INote(LocalLang.BATH.BATH_STEP1_END);
                BatheUI.i.ChangeLabel();
                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_WIPE_SOAP, 1);
                yield break;
            }
        }
        else if (step == 2)
        {
            if (petData.m_clean.mMax - petData.m_clean.mValue <= 3.0f / 10.0f * reducedClean)
            {
                EndBathing(2, false);
                BatheUI.i.IsWaterDone = true;
                BatheUI.i.UpdateBrushState(this.mPetData);
                NoticeUI.INote(LocalLang.BATH.BATH_STEP2_END);
                BatheUI.i.ChangeLabel();
                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_WASH, 1);
                yield break;
            }
        }
        else if (step == 3)
        {
            if (petData.m_clean.mMax - petData.m_clean.mValue <= float.Epsilon)
            {
                EndBathing(3, false);
                AudioFactory.i.PlaySound("Audio/Sound/state_full");
                NoticeUI.INote(LocalLang.BATH.BATH_STEP3_END);
                TaskMgr.i.WaitUpdateTaskProgress(ETaskActionType.E_BATH_BRUSHING, 1);
                yield break;
            }
        }
        yield return new WaitForSeconds(1.0f);
        // A newer segment or EndBathing removed this id during the wait, so the chain stops here.
        if (!startIdxList.Contains(idx))
            yield break;

        if (carePet != null)
        {
            carePet(petData, AttributeType.Cleanliness, addedVal);
            // startDirty is lowered without a floor; only the value sent to the shader is clamped
            // to 0 to 1.
            cleanMat.SetFloat("_DirtyAlpha", Mathf.Clamp01(startDirty -= dirtySetp * addedVal)); // 设置洗澡变灰
        }

        m_timer++;

        //每3次产生一次经验
        if ((m_timer % 3) == 0)
        {
            int clean2 = petData.m_clean.mValue;
            // Exp equals the cleanliness gained since the last payout, which covers three ticks.
            int expNum = Mathf.RoundToInt(clean2 - tempClean);
            if (expNum > 0)
            {
                GameHelper.GetPropManager().CreatPickedExp(expNum, this.transform, petData.m_PetId);
            }
            tempClean = petData.m_clean.mValue;
        }

        //每2次刷数据
        if ((m_timer % 2) == 0)
        {
            PetCareUIMgr.i.SetCareItem(AttributeType.Cleanliness, m_ai);
        }

        // Started last so this tick's exp and UI updates run first.
        if (carePet != null)
        {
            // 放在最后
            StartCoroutine(DoBathe(idx, step, addedVal));
        }

    }

    #endregion

    /// <summary>
    /// Street is not in the list here, unlike in Start. A sick pet always shows the sick bubble for
    /// 5 seconds. Otherwise one need at stage 1 or below is picked at random; for example, food at
    /// stage 1 and emotion at stage 0 give Food or Joy.
    /// </summary>
    private void CheckAndShowState()
    {
        if (GlobalParameters.CurLocation != Location.BathRoom && GlobalParameters.CurLocation != Location.BedRoom && GlobalParameters.CurLocation != Location.Lobby && GlobalParameters.CurLocation != Location.Lobby2 && GlobalParameters.CurLocation != Location.Yard)
            return;

        if (petData == null)
            return;

        if (m_ai.idx != showIdx % PetAICtrl.i.mPetList.Count)
            return;

        if (petData.m_IsSick)
        {
            ThinkUI.Open(ThinkType.Sick, m_ai, 5f);
            return;
        }

        List<ThinkType> list = new List<ThinkType>();
        if (petData.m_eat != null && petData.m_eat.GetStage() <= 1)
            list.Add(ThinkType.Food);
        if (petData.m_drink != null && petData.m_drink.GetStage() <= 1)
            list.Add(ThinkType.Water);
        if (petData.m_clean != null && petData.m_clean.GetStage() <= 1)
            list.Add(ThinkType.Bath);
        if (petData.m_emotion != null && petData.m_emotion.GetStage() <= 1)
            list.Add(ThinkType.Joy);

        if (list.Count > 0)
        {
            ThinkType tType = list[CommonUtils.GetRandomInt(0, list.Count)];

            ThinkUI.Open(tType, m_ai, 5f);
        }
    }

    #region 宠物脚印
	/// <summary>
	/// lastPrintPos is the pet's local position at the end of the last print pass; foots keeps the
	/// last print made for each paw.
	/// </summary>
	private Vector3 lastPrintPos = Vector3.zero;
	private GameObject[] foots = new GameObject[4];
	/// <summary>
	/// Waits a random 0.5 to 0.8 seconds, prints, and restarts itself for as long as the object
	/// runs coroutines.
	/// </summary>
	private IEnumerator CreatFootPrint(int color)
	{
		float delay = UnityEngine.Random.Range(.5f, .8f);
		yield return new WaitForSeconds(delay);
		CreatPetFootPrint(color);
		StartCoroutine(CreatFootPrint(color));
	}
	
	private Transform[] footParents;
	
	private void CreatPetFootPrint(int color)
	{
		GameObject prefLoad = Resources.Load("Prefab/foot") as GameObject;
		// A temporary probe placed at each paw bone gives that bone's world position; Unity's
		// parent setter keeps the world position when it is moved under itemTier.
		GameObject pawProbe = new GameObject();
		for (int i = 0; i < 4; i++)
		{
			Vector3 pawPos = Vector3.zero;
			pawProbe.transform.parent = footParents[i];
			pawProbe.transform.localPosition = Vector3.zero;
			pawProbe.transform.parent = GlobalParameters.Instance.itemTier;
			pawPos = pawProbe.transform.position;
			// Paws 2 or more units above the floor are skipped.
			if (pawPos.y >= GlobalParameters.CurFloorPositionY + 2f)
				continue;
			// The print is skipped if this paw's last print is within 0.5 units and the pet has
			// moved less than 20 since the last pass.
			if (foots[i] != null && Vector3.Distance(foots[i].transform.position, pawPos) <= .5f && Vector3.Distance(transform.localPosition, lastPrintPos) < 20f)
				continue;

			GameObject pref = UnityTools.Inst(prefLoad);
			pref.name = "foot_print";
			// Parented to the pet first so the print takes the pet's rotation, then moved under
			// itemTier, which keeps the world transform, before it is placed 0.2 above the floor
			// with a random yaw of up to 30 degrees either way.
			pref.transform.parent = transform;
			pref.transform.localEulerAngles = Vector3.zero;
			pref.transform.localScale = Vector3.one;
			pref.transform.parent = GlobalParameters.Instance.itemTier;
			pawPos.y = GlobalParameters.CurFloorPositionY + 0.2f;
			pref.transform.position = pawPos;
			Vector3 angle = pref.transform.localEulerAngles;
			angle.y += UnityEngine.Random.Range(-30f, 30f); 
			pref.transform.localEulerAngles = angle;
			PetFootPrint pfp = pref.GetComponent<PetFootPrint>();
			if (pfp != null)
			{
				float removeTime = UnityEngine.Random.Range(1f, 2f);
				// The print gets a random removal time of 1 to 2 seconds and the paw color.
				pfp.SetTimeInfo(removeTime, color);
			}
			foots[i] = pref;
		}
		lastPrintPos = transform.localPosition;
		UnityTools.Destroy(pawProbe);
	}
    #endregion
 }
