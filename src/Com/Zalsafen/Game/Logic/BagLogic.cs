/*
 * Builds "bag" requests for inventory and furniture actions and applies their replies to local
 * state. Most public methods fill a BagDto with a cmd and, where a result matters, a uiCallback
 * plus uiCallbackParam before calling SendHTTPRequest. The matching private callback reads that
 * param back and updates managers, pets, furniture objects and UI. Item use, repair, harvest and
 * find each follow this request-then-callback pairing. FreshExtendBagCard serves both the bag-cell
 * item reply and the extend-bag purchase reply. A repair first goes through a price confirmation
 * and a balance check before RepareItem sends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Logic
{
    public class BagLogic : ABaseLogic
    {
        public void GetUserBagData(BaseDto dto)
        {
            BagDto newDto = dto.ParseDto<BagDto>();
            newDto.msg = "bag";
            newDto.cmd = "1";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Sends the clothing change as cmd "4" with the caller's clothMsg. The callback redraws
        /// the bag UI for GlobalParameters.CurLocation when the UI is open, whatever the reply
        /// says.
        /// </summary>
        public void ChangeCloth(string msg)
        {
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.msg = "bag";
            dto.cmd = "4";
            dto.clothMsg = msg;
            dto.uiCallback = ChangeClothCallBack;
            SendHTTPRequest(dto);
        }

        private void ChangeClothCallBack(BaseDto baseDto)
        {
            if (BagUI.IsOpen)
            {
                BagUI.FreshUI(GlobalParameters.CurLocation);
            }
        }

        /// <summary>
        /// 商店的2级使用
        /// </summary>
        /// <param name="item"></param>
        public void UseDisposableBagItem(BagItem item, PetData pet)
        {
            // Sends the item use as cmd "5" with the item's id and idx. The pet may be null, and
            // then no petsId is set.
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.msg = "bag";
            dto.cmd = "5";
            dto.itemId = item.sId;
            dto.idx = item.idx;
            if (pet != null)
            {
                dto.petsId = pet.m_PetId;
            }

            // A bag-cell item carries the bag type and sub currently shown in BagUI, so that
            // FreshExtendBagCard can report the grid count for that same tab.
            if (item.Sub == (int)OtherSubs.BagCell)
            {
                dto.bagType = (int)BagUI.gNowType;
                dto.bagSub = BagUI.gNowSub;
            }

            // For Sub 13 items that list required items, each required item found in the bag is
            // named in the request. Its count is decremented locally while the request is built,
            // before any reply arrives. Required items that are not found are left out.
            if (item.Sub == 13 && item.std.requiredItem != null && item.std.requiredItem.Length > 0)
            {
                string requiredItemId = string.Empty;
                string requiredIndex = string.Empty;
                for (int i = 0; i < item.std.requiredItem.Length; i++)
                {
                    BagItem requiredItem = BagMgr.i.GetDataByItemId(item.std.requiredItem[i]);
                    if (requiredItem != null)
                    {
                        // The first found item starts the lists; the later ones follow a "_".
                        if (requiredItemId == string.Empty)
                        {
                            requiredItemId += requiredItem.sId;
                            requiredIndex += requiredItem.idx;
                        }
                        else
                        {
                            // With found ids 101 and 205 at idx 3 and 7, the fields become
                            // "101_205" and "3_7". If none is found, both are sent empty.
                            requiredItemId = requiredItemId + "_" + requiredItem.sId;
                            requiredIndex = requiredIndex + "_" + requiredItem.idx;
                        }
                        BagMgr.i.DecreaseItemNum(requiredItem);
                    }
                }
                dto.requiredItem = requiredItemId;
                dto.requiredItemIdx = requiredIndex;
            }
            // The item and pet go along in this order, and the callback reads them back by index 0
            // and 1.
            dto.uiCallback = UseDisposableBagItemCallBack;
            dto.uiCallbackParam = new object[] { item, pet };
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Runs on the cmd "5" reply. On success it shows a notice for any item_id the reply
        /// grants, applies the effect chosen by the item's Type and then its Sub, and finally
        /// redraws the bag UI if it is open.
        /// </summary>
        private void UseDisposableBagItemCallBack(BaseDto baseDto)
        {
            // A failed reply used nothing: the pet stays as it was.
            if (!baseDto.IsSuccess)
            {
                return;
            }
            BagDto bagDto = baseDto.ParseDto<BagDto>();
            object[] param = bagDto.uiCallbackParam as object[];
            BagItem item = param[0] as BagItem;
            PetData pet = param[1] as PetData;
            JSONObject json = baseDto.resposeJSON;
            ///如果重生，转蛋之类的道具使用之后添加提示
            if (json.RecdHasKey("item_id"))
            {
                string itemId = json.GetRecd<string>("item_id");
                ItemDescription itemCreation = ItemMgr.i.GetItemDes(itemId);
                // An item_id that ItemMgr does not know shows no notice and skips PingPongData.
                if (itemCreation != null)
                {
                    NoticeUI.INote(LocalLang.MiniGames.FANFANLE_TIPS_SUCC + itemCreation.name);
                    CallFunctions.PingPongData();
                }
            }
            // A Type or Sub that matches no case below changes nothing here beyond the final bag
            // UI refresh.
            if (item.Type == (int)ItemTypes.CONSUMABLES)
            {
                switch (item.Sub)
                {
                    // Cures sickness and fills eating, drinking, cleaning and emotion to the
                    // maxima PetGrowMgr gives for the pet's level, and sets health to 100.
                    case (int)ConsumablesSubs.xiaoyaopan:
                        pet.m_IsSick = false;
                        PetGrowData growData = PetGrowMgr.i.GetDataByLv(pet.level);
                        pet.m_eat.mValue = growData.m_nEatMax;
                        pet.m_drink.mValue = growData.m_nDrinkMax;
                        pet.m_clean.mValue = growData.m_nCleanMax;
                        pet.m_emotion.mValue = growData.m_nEmotionMax;
                        pet.m_health.mValue = 100;

                        NoticeUI.INote(LocalLang.STATE_HAVE_BE_FULL);
                        // A pet with no bound AI is only updated in data.
                        NNPetAI petAi = PetAICtrl.i.GetBind(pet.PetKey);
                        if (petAi == null)
                        {
                            break;
                        }
                        // The bound AI's state check is rerun against the refilled values, and its
                        // sick marker is refreshed if one follows the pet.
                        petAi.ResetChkStateTime();
                        petAi.CheckState();

                        GameObject sickUi = petAi.GetFollowItem(SickUI.GetName(petAi.mPetData));
                        if (sickUi != null && sickUi.gameObject.GetComponent<SickUI>() != null)
                            sickUi.gameObject.GetComponent<SickUI>().Fresh();

                        Transform tfCare = petAi.transform;

                        // The care effect is spawned only when the user is visiting another user's
                        // room and the pet belongs to someone else.
                        if (!UserMgr.i.IsMyRoom && pet.m_UserId != UserMgr.i.strMyUserId)
                        {
                            GameHelper.GetPropManager().CreatPickedCare(2, tfCare);
                        }

                        break;
                    // Fills the same stats as the case above but leaves m_IsSick as it is. It
                    // stamps sickSleepTime with the local time in yyyy-MM-dd HH:mm:ss, opens
                    // SickUI for the current pet AI, and reports the sick sleep to PetLogic with
                    // this pet's id.
                    case (int)ConsumablesSubs.mingranji:

                        PetGrowData nowGrowData = PetGrowMgr.i.GetDataByLv(pet.level);
                        pet.m_eat.mValue = nowGrowData.m_nEatMax;
                        pet.m_drink.mValue = nowGrowData.m_nDrinkMax;
                        pet.m_clean.mValue = nowGrowData.m_nCleanMax;
                        pet.m_emotion.mValue = nowGrowData.m_nEmotionMax;
                        pet.m_health.mValue = 100;

                        NoticeUI.INote(LocalLang.STATE_HAVE_BE_FULL);

                        PetDto dtoOpt = GameTool.GetDto<PetDto>();
                        dtoOpt.petId = pet.m_PetId;

                        pet.sickSleepTime = CommonUtils.GetFormatDate(System.DateTime.Now, "yyyy-MM-dd HH:mm:ss");

                        SickUI.Open(PetAICtrl.i.CurrPetAI);

                        GameBridge.logicMgr.GetLogic<PetLogic>().SendSickSleep(dtoOpt);

                        // A reply that carries pets_data also closes the menu and the bag, then
                        // spawns game_money coins and user_exp experience at the pet's bound AI.
                        // With no bound AI, nothing further happens after the UI closes.
                        if (json.RecdHasKey("pets_data"))
                        {
                            UIParent.GetUI<MenuUI>().MenuClose();
                            UIParent.GetUI<BagUI>().OnClickClose(null);

                            int petId = pet.m_PetId;
                            // The key is looked up again through PetDataMgr by the pet id.
                            string petKey = PetDataMgr.i.GetPetData(petId).PetKey;
                            NNPetAI petAI = PetAICtrl.i.GetBind(petKey);
                            if (petAI == null)
                            {
                                break;
                            }
                            Transform tfCoin = petAI.transform;

                            petAI.ResetChkStateTime();
                            petAI.CheckState();

                            int coinCount = json.GetRecd<int>("game_money");
                            int expCount = json.GetRecd<int>("user_exp");
                            Debug.LogError("moneyCount : " + coinCount);
                            Debug.LogError("expCount : " + expCount);
                            GameHelper.GetPropManager().CreatPickedExp(expCount, tfCoin, petId);
                            GameHelper.GetPropManager().CreatPickedCoin(coinCount, tfCoin, CoinSource.TouchPet);

                            if (!UserMgr.i.IsMyRoom && pet.m_UserId != UserMgr.i.strMyUserId)
                            {
                                GameHelper.GetPropManager().CreatPickedCare(1, tfCoin);
                            }
                        }
                        break;
                    // Sets the model scale stage to 1 and rescales the model when the pet has a
                    // bound AI.
                    case (int)ConsumablesSubs.BabyGrowUp:
                        pet.mFbxScaleStage = 1;
                        NNPetAI PetAI = PetAICtrl.i.GetBind(pet.PetKey);
                        if (PetAI != null)
                        {
                            PetFactory.UpdatePetFbxScale(PetAI);
                        }
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    // Only the m_bGrow flag changes here; unlike BabyToNormal, no rescale follows.
                    case (int)ConsumablesSubs.NormalToBaby:
                        pet.m_bGrow = false;
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    case (int)ConsumablesSubs.BabyToNormal:
                        pet.m_bGrow = true;
                        NNPetAI babyToNormalPetAI = PetAICtrl.i.GetBind(pet.PetKey);
                        if (babyToNormalPetAI != null)
                        {
                            PetFactory.UpdatePetFbxScale(babyToNormalPetAI);
                        }
                        NoticeUI.INote(string.Format(LocalLang.SPECIAL_PILLS_USE_SUCCESS, item.std.name));
                        break;
                    // Feedback is given only when the item was used through the shop's auto-use
                    // path. In that case the flag is cleared and the shop closes if it is open.
                    case (int)ConsumablesSubs.energyItem:
                        if (ShopMgr.i.isAutoUse)
                        {
                            NoticeUI.INote(LocalLang.ENERGY_HAS_RAISED);
                            ShopMgr.i.isAutoUse = false;
                            if (null != ShopUI.i)
                            {
                                ShopUI.i.OnClickClose();
                            }
                        }
                        break;
                    // For a pet that IsBomed, boonExpire is set to DateTime.MinValue and the bound
                    // model and all its dress items are restored. Any other pet is left as it is.
                    case (int)ConsumablesSubs.bombCleaningItem:
                        if (pet.IsBomed)
                        {
                            pet.boonExpire = System.DateTime.MinValue;
                            NNPetAI RecoverAi = PetAICtrl.i.GetBind(pet.PetKey);
                            if (RecoverAi != null)
                            {
                                RecoverAi.basePetScript.RecoverBome();
                                PetDressMgr.i.RecoverPetAllDress(RecoverAi.gameObject);
                            }
                        }
                        break;

                }
            }
            else if (item.Type == (int)ItemTypes.ITEM)
            {
                switch (item.Sub)
                {
                    // Spawns each pet from the reply's pets_data that is not yet among the user's
                    // visible pets, by pet type, under PetAICtrl's transform.
                    case (int)OtherSubs.jidingka:
                        UserData userData = UserMgr.i.MyUserData;
                        List<PetData> allPets = ParsePetsData(json, userData);
                        for (int i = 0; i < allPets.Count; i++)
                        {
                            PetData petData = allPets[i];
                            PetFactory.GeneratePetByType(petData.m_PetType, PetAICtrl.i.mTfThis, true);
                        }
                        break;
                    case (int)OtherSubs.zhaogengka:
                        // The alert reads maxAdoptNumber from the user data as it stands when the
                        // reply is handled.
                        TipMgr.i.Alert(string.Format(LocalLang.ADOPT_CARD_USE_SUCESS, UserMgr.i.MyUserData.maxAdoptNumber));
                        break;
                    case (int)OtherSubs.chuangkouka:
                        TipMgr.i.Alert(LocalLang.POST_CARD_USE_SUCESS);
                        break;
                    // Bag-cell expansion reuses FreshExtendBagCard with this same reply dto.
                    case (int)OtherSubs.BagCell:
                        FreshExtendBagCard(bagDto);
                        break;
                    case (int)OtherSubs.cangkuka:
                        TipMgr.i.Alert(LocalLang.DEPOT_CARD_USE_SUCESS);
                        break;
                    case (int)OtherSubs.DoubleExp:
                        if (null != MainUI.i)
                        {
                            MainUI.i.DoubleExp(true);
                        }
                        break;
                    // These cases do nothing of their own and go on to the bag UI refresh.
                    case (int)OtherSubs.KidCard:
                        break;
                    case (int)OtherSubs.SuperVip:
                        TipMgr.i.Alert(string.Format(LocalLang.SUPER_VIP_USE_SUCCESS, UserMgr.i.MyUserData.VipExtremeCardExpire));
                        break;
                    default:
                        break;
                }
            }
            if (BagUI.IsOpen)
            {
                BagUI.FreshUI(GlobalParameters.CurLocation);
            }
        }

        /// <summary>
        /// Handles both the bag-cell item reply and the cmd "10" purchase reply. On success it
        /// loads cell_cnt into BagMgr when present, sends BagGridNumberChanged listeners the grid
        /// count for the dto's bagType and bagSub on the main thread, and shows an alert. A failed
        /// reply does nothing.
        /// </summary>
        private void FreshExtendBagCard(BaseDto dto)
        {
            if (dto.IsSuccess)
            {
                BagDto bagDto = dto as BagDto;
                if (dto.resposeJSON.RecdHasKey("cell_cnt"))
                {
                    BagMgr.i.ParseBagGrid(bagDto.resposeJSON.GetRecd<Hashtable>("cell_cnt"));
                }

                if (BagMgr.BagGridNumberChanged != null)
                {
                    GameBridge.yxClient.DispatchToMainThread(BagMgr.BagGridNumberChanged,BagMgr.i.GetBagGrid(bagDto.bagType, bagDto.bagSub));
                }
                TipMgr.i.Alert(LocalLang.BAG_EXT_CARD_USE_SUCESS);
            }
        }

        /// <summary>
        /// Scans the user's visible pets in order and stops at the first one whose PetKey matches.
        /// </summary>
        private bool IsDogAlreadyExits(PetData data)
        {
            bool result = false;
            List<PetData> allPets = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
            for (int i = 0; i < allPets.Count; i++)
            {
                PetData pet = allPets[i];
                if (pet.PetKey == data.PetKey)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns the reply's pets_data table into new PetData objects. It skips entries that fail
        /// to parse and pets already visible, and returns an empty list when pets_data is absent.
        /// </summary>
        private List<PetData> ParsePetsData(JSONObject json, UserData userData)
        {
            List<PetData> allPets = new List<PetData>();
            Hashtable tbs = json.GetRecd<Hashtable>("pets_data");

            if (tbs != null)
            {
                IDictionaryEnumerator dicEnumerator = tbs.GetEnumerator();
                while (dicEnumerator.MoveNext())
                {
                    string petKey = dicEnumerator.Key as string;

                    PetData petData = PetDataMgr.i.ParsePetData(CommonUtils.GetVal<Hashtable>(tbs, petKey), true);
                    if (petData != null)
                    {
                        if (IsDogAlreadyExits(petData))
                        {
                            continue;
                        }
                        allPets.Add(petData);
                    }
                }
            }
            return allPets;
        }

        /// <summary>
        /// Sends the changed furniture items as cmd "6"; the reply is only logged.
        /// </summary>
        public void SubmitPlace(List<BagItem> ls)
        {
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.changedPaints = ls;
            dto.msg = "bag";
            dto.cmd = "6";
            dto.uiCallback = OnSubmitCall;
            SendHTTPRequest(dto);
        }

        private void OnSubmitCall(BaseDto baseDto)
        {
            Debug.Log("SubmitPlace sucess");
        }

        /// <summary>
        /// Sends cmd "3" with the same list as changedPaints, delData and the callback param. The
        /// reply is only logged.
        /// </summary>
        public void DeleteItem(List<BagItem> ls)
        {
            BagDto dto = new BagDto();
            dto.changedPaints = ls;
            dto.msg = "bag";
            dto.cmd = "3";
            dto.delData = ls;
            dto.uiCallback = OnDelCall;
            dto.uiCallbackParam = ls;
            SendHTTPRequest(dto);
        }

        private void OnDelCall(BaseDto baseDto)
        {
            Debug.Log("SubmitPlace sucess");
        }

        //寻宝
        public void ReqFindPaintItem(BagItem item, int level)
        {
            // The find request, cmd "7", carries the furniture key, the chosen level and the
            // owner's uId. OnFindCall later uses the key and owner to locate the item again.
            BagDto dto = new BagDto();
            dto.paintKey = item.key;
            dto.findLevel = level;
            dto.msg = "bag";
            dto.cmd = "7";
            dto.tUserId = item.uId;
            dto.uiCallback = OnFindCall;
            dto.uiCallbackParam = item;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// 修复家具物品
        /// </summary>
        /// <param name="item"></param>
        public void ItemExpire(BagItem item, object param)
        {
            // The price is 80% of the shop price times the getRepairOff factor for the user's
            // ExtremeVIP level, floored and kept at least 1. For example, a price of 50 with
            // factor 1 costs 40, while a price of 1 with factor 0.5 floors to 0 and becomes 1.
            ShopItem shopItem = ShopMgr.i.GetData(item.sId);
            int extremeVipLv = UserMgr.i.MyUserData.ExtremeVIP;
            int price = Mathf.FloorToInt(shopItem.price * 0.8f * ShopItem.getRepairOff(extremeVipLv));
            if (price < 1)
            {
                price = 1;
            }
            // The confirm dialog passes item, param and price on to OkToRepareItem in that order.
            // There, param is read as a BagItemAttr, so a value of another type arrives as null.
            TipMgr.i.Confirm(string.Format(LocalLang.REPARE_TIPS, item.std.name, price, shopItem.currencyType == CurrencyType.Gold ? LocalLang.GOLD : LocalLang.BONE), OkToRepareItem, new object[] { item, param, price });
        }

        /// <summary>
        /// Checks the balance before RepareItem sends. A bone price counts Bone plus BindBone, and
        /// a shortfall offers the bone shop. A gold price counts Gold only, and a shortfall only
        /// shows a note. Any other currency type goes straight to repair.
        /// </summary>
        private void OkToRepareItem(object param)
        {
            object[] paramArr = param as object[];
            BagItem bagItem = paramArr[0] as BagItem;
            BagItemAttr itemAttr = paramArr[1] as BagItemAttr;
            int price = (int)paramArr[2];

            ShopItem shopItem = ShopMgr.i.GetData(bagItem.sId);
            if (shopItem.currencyType == CurrencyType.Bone)
            {
                if (UserMgr.i.MyUserData.moneyData.Bone + UserMgr.i.MyUserData.moneyData.BindBone < price)
                {
                    TipMgr.i.Confirm(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, price), ShopMgr.i.OpenShopBone, null);
                    return;
                }
            }
            else if (shopItem.currencyType == CurrencyType.Gold)
            {
                if (UserMgr.i.MyUserData.moneyData.Gold < price)
                {
                    NoticeUI.INote(LocalLang.POOR_GOLD);
                    return;
                }
            }
            RepareItem(bagItem, itemAttr);
        }

        /// <summary>
        /// Sends the repair as cmd "9" with the item's id and idx.
        /// </summary>
        public void RepareItem(BagItem item, BagItemAttr itemAttr)
        {
            BagDto dto = new BagDto();
            dto.itemId = item.sId;
            dto.idx = item.idx;
            dto.msg = "bag";
            dto.cmd = "9";
            dto.uiCallback = OnRepare;
            dto.uiCallbackParam = new object[] { item, itemAttr };
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// On success, closes FindPaintUI and rewrites the item from bag_data. It then refreshes
        /// the attr panel if one was given and updates the furniture object's expiry display. A
        /// reply without bag_data stops right after FindPaintUI closes.
        /// </summary>
        private void OnRepare(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.REPARE_FAIL);
                return;
            }
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable bagData = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (bagData == null)
            {
                return;
            }
            BagDto dto = baseDto.ParseDto<BagDto>();

            object[] paramArr = baseDto.uiCallbackParam as object[];
            BagItem item = paramArr[0] as BagItem;
            BagMgr.i.ParseBagItem(item, bagData, UserMgr.i.strMyUserId, true);
            BagItemAttr itemAttr = paramArr[1] as BagItemAttr;
            if (itemAttr != null)
            {
                // If the item no longer matches the reply's id and idx, it is looked up again;
                // the attr panel then shows the repaired item, when the bag still holds it.
                if (item.sId != dto.itemId || item.idx != dto.idx)
                {
                    item = BagMgr.i.GetItemByItemIdIdx(dto.itemId, dto.idx);
                }
                if (item == null)
                {
                    return;
                }
                itemAttr.SetData(item);
            }
            // Expiry is shown from the item as just parsed. For a Sub 42 item that is not expired,
            // the object's PaintItemSrc also receives the new data.
            Transform paintItemTransform = PaintMgr.i.GetPaintItemTransform(item);
            PaintMgr.i.SetExpire(paintItemTransform, item.isExpire);

            if (item != null && item.Sub == 42 && !item.isExpire)
            {
                PaintItemSrc paintItemscript = paintItemTransform.GetComponent<PaintItemSrc>();
                if (paintItemscript != null)
                {
                    paintItemscript.SetData(item);
                }
            }

        }

        /// <summary>
        /// Handles the harvest reply. It replaces the item from bag_data, then at its furniture
        /// object shakes it, spawns the received coins and adds the find-coin display. Expiry is
        /// redrawn only for the user's own items. A missing object or a missing PaintItemSrc stops
        /// before any effect.
        /// </summary>
        private void OnHarvest(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.HARVEST_FAIL);
                return;
            }
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable bagData = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (bagData == null)
            {
                return;
            }
            BagItem item = BagMgr.i.ParseBagItem(bagData, UserMgr.i.strMyUserId);
            BagMgr.i.UpdateItem(item, UserMgr.i.strMyUserId);

            int recievedCoin = baseDto.resposeJSON.GetRecd<int>("game_money");
            //获得金币的结果

            int coinInterLevel = baseDto.resposeJSON.GetRecd<int>("inter_level", -1);
            // Both inter_level and extend_money default to -1 when absent. When both are present
            // the detailed message is used; otherwise the plain one is shown.
            int extend_money = baseDto.resposeJSON.GetRecd<int>("extend_money", -1);
            Debug.Log("弹出" + recievedCoin + "个金币");

            Transform itemPos = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
            if (itemPos == null)
            {
                return;
            }
            PaintItemSrc paintItem = itemPos.GetComponent<PaintItemSrc>();
            if (paintItem == null)
            {
                return;
            }

            paintItem.ShakeItem();
            // The alert appears only when someone else harvested: findUserId is set, is not "0"
            // and is not the current user.
            if (!string.IsNullOrEmpty(item.findUserId) && item.findUserId != "0" && item.findUserId != UserMgr.i.strMyUserId)
            {
                Debug.Log(item.find_nick_name + " 帮你收获了家具上的金币！");
                if (coinInterLevel != -1 && extend_money != -1)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.HARVEST_BY_OTHER_INTER, item.find_nick_name, InterMgr.DifferentInterLevelName[coinInterLevel], BagConst.EXTEND_MONEY[coinInterLevel - 3], extend_money));
                }
                else    //当coinInterLevel等于-1,说明此时是访问模式下的非筑巢帮好友收获，此时并不需要告知，应该显示全部金额，去掉了亲密度系数，和倍率
                {
                    TipMgr.i.Alert(string.Format(LocalLang.HARVEST_BY_OTHER, item.find_nick_name));
                }
            }
            GameHelper.GetPropManager().CreatPickedCoin(recievedCoin, itemPos.transform, CoinSource.FindPaint);
            GameHelper.GetPaintMgr().AddFindCoin(itemPos, item);
            if (item.isMy)
            {
                PaintMgr.i.SetExpire(itemPos, item.isExpire);
            }
        }

        /// <summary>
        /// Sends the harvest as cmd "8". For another user's item, the highest inter level of the
        /// visit goes along as interLevel.
        /// </summary>
        public void HarvestPaint(BagItem item)
        {
            BagDto dto = new BagDto();
            dto.paintKey = item.key;
            DebugTool.LogError("=================================收获" + item.isMy + ",name " + item.std.name);
            dto.msg = "bag";
            dto.cmd = "8";
            if (!item.isMy)
            {
                dto.interLevel = InterMgr.i.GetMaxInterLevelBetweenVisit();
                DebugTool.LogError("===================================发送收获的级别" + dto.interLevel);
            }
            dto.uiCallback = OnHarvest;
            dto.uiCallbackParam = item;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Handles the find reply. It locates the item again by owner and key from the parsed dto,
        /// rewrites it from bag_data, shakes and updates its object, and counts one
        /// E_FIND_FURNITURE task step. It then swaps the find-coin display for the time-left
        /// display. Any missing item or object stops it silently.
        /// </summary>
        private void OnFindCall(BaseDto baseDto)
        {
            if (baseDto.IsFail)
            {
                NoticeUI.INote(LocalLang.FIND_FAIL);
                return;
            }
            UIParent.RemoveUI<FindPaintUI>();
            Hashtable bagData = baseDto.resposeJSON.GetRecd<Hashtable>("bag_data");
            if (bagData == null)
            {
                return;
            }
            BagDto dto = baseDto.ParseDto<BagDto>();
            string key = dto.paintKey;
            BagItem item = BagMgr.i.GetItemByKey(dto.tUserId, key);

            if (item == null)
            {
                return;
            }
            BagMgr.i.ParseBagItem(item, bagData, dto.tUserId, false);

            Transform itemPos = GameHelper.GetPaintMgr().GetPaintItemTransform(item);

            if (itemPos == null)
            {
                return;
            }
            PaintItemSrc paintItem = itemPos.GetComponent<PaintItemSrc>();
            if (paintItem == null)
            {
                return;
            }
            paintItem.ShakeItem();

            paintItem.SetData(item);
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_FIND_FURNITURE, 1, true, string.Empty, false);
            GameHelper.GetPaintMgr().RemoveFindCoin(itemPos, item);

            GameHelper.GetPaintMgr().AddFindTimeLeftCtrlToTf(itemPos, item);
        }

        /// <summary>
        /// Buys a bag extension as cmd "10" for the tab BagUI shows now; FreshExtendBagCard handles
        /// the reply.
        /// </summary>
        public void BuyExtendBagCard()
        {
            BagDto dto = GameTool.GetDto<BagDto>();
            dto.bagType = (int)BagUI.gNowType;
            dto.bagSub = BagUI.gNowSub;
            dto.msg = "bag";
            dto.cmd = "10";
            dto.uiCallback = FreshExtendBagCard;
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Sends the caller's filled dto as cmd "11".
        /// </summary>
        public void CompoundBlessing(BagDto dto)
        {
            Debug.LogError("dto.itemId :" + dto.itemId);
            Debug.LogError("dto.idx :" + dto.idx);
            dto.msg = "bag";
            dto.cmd = "11";
            SendHTTPRequest(dto);
        }
    }
}
