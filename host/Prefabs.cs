// Does Unity's part for the prefabs the game loads and expects to carry its components (the Unity
// project's prefab assets are not here, and a missing prefab loads as a blank one): it puts on the blank
// prefab assets what the game reads from them.
//   - a pet's model (Fbx/Dog_new/Prefab/pets/<prefab of cfg_pettype>): NNPetAI, BasePetScript and
//     PetModelCtrl on the root, tagged "dog" with a collider, and its head "HeadCube" so too; the body
//     "skin" with its parts (arm, leg, head... and the type's fur), each with a SkinnedMeshRenderer;
//     the paw bones the footprints start from;
//   - the shadow (Prefab/Shadow): a MeshRenderer; a footprint (Prefab/foot): a MeshRenderer and
//     PetFootPrint;
//   - the yard's trapeze (ItemRes/Fbx/42c01001): its seat "trapeze_swing", which swings with the pet
//     on it (PaintItemSrc);
//   - the bars over a pet's head (Prefab/UI/SickUI, Prefab/UI/Birth): their screen's component;
//   - the main screen's slots of its double-exp and wedding icons, its robots' buttons and the
//     player's anchor "UserAncher" (MainUI), and the notes' bar's tween telling the bar when it ends
//     (NoticeUI);
//   - the rows of the lists of the ranking (and its tabs, the first on at the start), the VIP screen
//     and the news and message board (PhbUI, VipUI, NewsAndBoradUI), the profile's head button's
//     collider (SelfInfoUI) and the puppies' toggles of the choice after a birth (SelectPetUI);
//   - the rows of the gift screen's gifts (GiftUI), and the friends list's tabs and rows (FrdListUI);
//   - the market's tabs and buttons (their colliders and sprites) and the rows of its lists
//     (MarketUI), the family tree's watering effect (FamilyTreeUI) and the rows of the family
//     storage's lists (FamilyProfileUI);
//   - the achievements' tabs and rows (AchievementUI) and the activities' rows (SummerActivityUI).
// The engine drops these with the other blanks on Engine.Reset, so Build runs again after a reset.
using System.Xml;
using UnityEngine;

public static class Prefabs
{
    const string PetPath = "Fbx/Dog_new/Prefab/pets/";
    const string PartPath = "Prefab/PetPart";

    static readonly string[] BodyParts = { "arm", "leg", "foot", "head", "chest", "bottom", "ear", "eye", "eyelid", "eyeball", "tongue", "tail" };
    static readonly string[] PawBones = { "Bip001_L_Finger0Nub", "Bip001_R_Finger0Nub", "Bip001_L_Toe0Nub", "Bip001_R_Toe0Nub" };

    public static void Build()
    {
        TextAsset types = Resources.Load<TextAsset>("xml/cfg_pettype");
        if (types != null)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(types.text);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes == null || node.Attributes["prefab"] == null)
                    continue;
                string prefab = node.Attributes["prefab"].Value;
                BuildPet(prefab, node.Attributes["fur"] != null ? node.Attributes["fur"].Value : prefab + "_fur");
            }
        }

        // The trapeze's seat, swinging with the pet on it.
        GameObject trapeze = Resources.Load<GameObject>("ItemRes/Fbx/42c01001");
        if (trapeze.transform.Find("trapeze_swing") == null)
            Give<MeshRenderer>(Part(trapeze.transform, "trapeze_swing", Vector3.zero));

        Give<MeshRenderer>(Resources.Load<GameObject>("Prefab/Shadow"));
        GameObject foot = Resources.Load<GameObject>("Prefab/foot");
        Give<MeshRenderer>(foot);
        Give<PetFootPrint>(foot);
        Give<SickUI>(Resources.Load<GameObject>(UIConst.GetUIPath("SickUI")));
        Give<Birth>(Resources.Load<GameObject>(UIConst.GetUIPath("Birth")));

        // The lists' rows: the ranking's (PhbUI, rows of four labels: rank, plate, name, score)
        // and the VIP levels' (VipUI).
        PhbUI phb = Screen<PhbUI>();
        if (phb != null && phb.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 5; n++)
                System.Array.Resize(ref Row<PhbItem>(phb.wrapContent, n).labs, 4);
        VipUI vip = Screen<VipUI>();
        if (vip != null && vip.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 3; n++)
                Row<VipNormalUIItemAttr>(vip.wrapContent, n);
        // The profile's head button (SelfInfoUI), which it switches by its collider.
        SelfInfoUI self = Screen<SelfInfoUI>();
        if (self != null)
            Give<BoxCollider>(self.objModifyHead);
        // The ranking's tabs: a toggle each, whose tab (1 level ... 5 beauty cup) goes to FreshTab.
        if (phb != null && phb.btnTabs[0].GetComponent<Com.Zalsafen.Game.UI.YxTabButton>() == null)
            for (int n = 0; n < 5; n++)
                Tab(phb.btnTabs[n], 7, (n + 1).ToString(), phb, "FreshTab");
        // The ranking opens on its first tab (PhbUI); the puppies' toggles of the choice after a
        // birth are one group, each telling the screen of its puppy (SelectPetUI).
        if (phb != null)
            phb.btnTabs[0].GetComponent<UIToggle>().startsActive = true;
        SelectPetUI select = Screen<SelectPetUI>();
        if (select != null && select.togg1.onChange.Count == 0)
        {
            select.togg1.group = select.togg2.group = 20;
            select.togg1.onChange.Add(new EventDelegate(select, "OnValueChange1"));
            select.togg2.onChange.Add(new EventDelegate(select, "OnValueChange2"));
        }
        // The news and message board's lists (NewsAndBoradUI).
        NewsAndBoradUI news = Screen<NewsAndBoradUI>();
        if (news != null && news.boradWrap.transform.childCount == 0)
            for (int n = 0; n < 3; n++)
            {
                Row<PublicNoticeItem>(news.noticeWrap, n);
                Row<PublicNoticeItem>(news.newsWrap, n);
                Row<MsgBoradItem>(news.boradWrap, n);
            }

        // The gift screen's list (GiftUI): rows of the gifts of cfg_gift.
        GiftUI gift = Screen<GiftUI>();
        if (gift != null && gift.giftWrap.transform.childCount == 0)
            for (int n = 0; n < 4; n++)
                Row<GiftItem>(gift.giftWrap, n);
        // The friends list (FrdListUI): its tabs (the friends, cmd 1; the players nearby, cmd 6),
        // a toggle each going to FreshTab; rows of its list.
        FrdListUI frd = Screen<FrdListUI>();
        if (frd != null && frd.frdWrap.transform.childCount == 0)
        {
            string[] cmds = { "1", "6" };
            for (int n = 0; n < cmds.Length; n++)
                Tab(frd.mBtnTab[n], 19, cmds[n], frd, "FreshTab");
            for (int n = 0; n < 3; n++)
                Row<FrdItem>(frd.frdWrap, n);
        }

        // The market (MarketUI's trade panel): the tabs and buttons whose collider or sprite it
        // switches, and the rows of its lists (a page of listings, the player's listings and pets),
        // each list in the panel that shows it.
        MarketUI market = Screen<MarketUI>();
        if (market != null && market.tradeUI.wrapContent.transform.childCount == 0)
        {
            TradeUI trade = market.tradeUI;
            foreach (GameObject go in new[] { trade.tabItems, trade.tabPets, trade.tabMyItems, trade.btnLeftPage, trade.btnRightPage, trade.btnConfirmAddItem })
                Give<BoxCollider>(go);
            foreach (GameObject go in new[] { trade.tabItems, trade.tabPets, trade.tabMyItems, trade.btnAddFood, trade.btnAddDress, trade.btnAddPaint, trade.btnAddStreetPaint, trade.btnAddPets })
                Give<UISprite>(go);
            trade.wrapContent.transform.parent = trade.tradeItemList.transform;
            trade.myWrapContent.transform.parent = trade.myTradeItemList.transform;
            trade.myPetsWrapContent.transform.parent = trade.myPetsList.transform;
            for (int n = 0; n < TradeLogic.PAGE_SIZE; n++)
                Row<TradeWrapItem>(trade.wrapContent, n);
            for (int n = 0; n < TradeLogic.MAX_MY_ITEM_NUM; n++)
                Row<TradeWrapItem>(trade.myWrapContent, n);
            for (int n = 0; n < 3; n++)
                Row<TradeWrapItem>(trade.myPetsWrapContent, n);
        }

        // The main screen (MainUI): the double-exp and wedding icons sit in slots of their own, which
        // MainUI shows and hides with the icons; the robots' icons are buttons.
        MainUI main = Screen<MainUI>();
        if (main != null && main.mBtnDoubleExp.transform.parent == main.transform)
        {
            foreach (GameObject icon in new[] { main.mBtnDoubleExp, main.mBtnHunli })
                icon.transform.parent = Part(main.transform, icon.name + "Slot", Vector3.zero).transform;
            Give<UIButton>(main.mBtnWeiyang);
            Give<UIButton>(main.mBtnShouhu);
            // The player's anchor that picked experience flies to (PickedExp).
            Part(main.objUserUI.transform, "UserAncher", Vector3.zero);
        }

        // The notes' bar (NoticeUI): the end of its tween tells the bar (OnFinish).
        NoticeUI notice = Screen<NoticeUI>();
        if (notice != null && string.IsNullOrEmpty(notice.playTween.callWhenFinished))
        {
            notice.playTween.eventReceiver = notice.gameObject;
            notice.playTween.callWhenFinished = "OnFinish";
        }

        // The family tree's watering effect (FamilyTreeUI): a sprite drawn at the tree's depth.
        FamilyTreeUI tree = Screen<FamilyTreeUI>();
        if (tree != null)
            Give<UISprite>(tree.transform.Find("objWaterAnim").gameObject);

        // The family's storage panel (FamilyProfileUI): rows of the stored and the carried pets.
        FamilyProfileUI family = Screen<FamilyProfileUI>();
        if (family != null && family.storageUI.storageWrapContent.transform.childCount == 0)
            for (int n = 0; n < 3; n++)
            {
                Row<FamilyPetItem>(family.storageUI.storageWrapContent, n);
                Row<FamilyPetItem>(family.storageUI.carryWrapContent, n);
            }

        // The achievements (AchievementUI): its tabs carry their type (1, 2...), a toggle's change
        // going to FreshItemList; rows of its list.
        AchievementUI achieve = Screen<AchievementUI>();
        if (achieve != null && achieve.tabs[0].GetComponent<Com.Zalsafen.Game.UI.YxTabButton>() == null)
        {
            for (int n = 0; n < achieve.tabs.Length; n++)
                Tab(achieve.tabs[n], 8, (n + 1).ToString(), achieve, "FreshItemList");
            for (int n = 0; n < 3; n++)
                Row<AchievementUIWrapItemAttr>((Com.Zalsafen.Common.UI.YxUIWrapContent)typeof(AchievementUI).GetField("itemWrap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(achieve), n);
        }

        // The activities (SummerActivityUI): its sign-in, buy, recharge and exchange pages in the
        // contents of their tabs, the buy list in a clipping panel; rows of its lists, their buttons
        // with colliders.
        SummerActivityUI summer = Screen<SummerActivityUI>();
        if (summer != null && summer.registerContent.transform.childCount == 0)
        {
            summer.registerContent.transform.parent = summer.tabArray[1].tabContent.transform;
            summer.buyContent.transform.parent = Part(summer.tabArray[2].tabContent.transform, "buyPanel", Vector3.zero).transform;
            summer.rechargeContent.transform.parent = summer.tabArray[3].tabContent.transform;
            foreach (CommonActivityExchangeItem item in summer.exchangeArray)
                item.transform.parent = summer.tabArray[4].tabContent.transform;
            Give<UIPanel>(summer.buyContent.transform.parent.gameObject);
            for (int n = 0; n < 3; n++)
            {
                Give<BoxCollider>(Row<CommonActivityRegisterItem>(summer.registerContent, n).btnReceive.gameObject);
                Give<BoxCollider>(Row<CommonActivityRechargeItem>(summer.rechargeContent, n).btnReceive.gameObject);
                Give<BoxCollider>(Row<CommonActivityBuyItem>(summer.buyContent, n).btn.gameObject);
            }
        }

        // The rows of the tasks' and the pet storage's lists (TaskUI, StorageUI).
        TaskUI task = Screen<TaskUI>();
        if (task != null && task.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 5; n++)
                Row<TaskWrapItem>(task.wrapContent, n);
        StorageUI storage = Screen<StorageUI>();
        if (storage != null && storage.wrapContent.transform.childCount == 0)
            for (int n = 0; n < 5; n++)
                Row<StorageWrapItem>(storage.wrapContent, n);
    }

    /// <summary>The screen's component on its prefab asset.</summary>
    static T Screen<T>() where T : Component
    {
        GameObject prefab = Resources.Load<GameObject>(UIConst.GetUIPath(typeof(T).Name));
        Give<T>(prefab);
        return prefab == null ? null : prefab.GetComponent<T>();
    }

    /// <summary>A tab of a screen: a toggle of the group, whose tab (YxTabButton) of that value goes to
    /// the screen's method when it is on.</summary>
    static void Tab(GameObject button, int group, string value, MonoBehaviour screen, string method)
    {
        button.AddComponent<UIToggle>().group = group;
        Com.Zalsafen.Game.UI.YxTabButton tab = button.AddComponent<Com.Zalsafen.Game.UI.YxTabButton>();
        tab.tabValue = value;
        tab.onChange = new EventDelegate(screen, method);
    }

    /// <summary>A row of a screen's list: a part under the list carrying the row's component.</summary>
    static T Row<T>(Com.Zalsafen.Common.UI.YxUIWrapContent list, int n) where T : Component
    {
        return Part(list.transform, "row" + n, Vector3.zero).AddComponent<T>();
    }

    static void BuildPet(string prefab, string fur)
    {
        GameObject pet = Resources.Load<GameObject>(PetPath + prefab);
        if (pet.GetComponent<NNPetAI>() != null)
            return;
        pet.AddComponent<NNPetAI>();
        pet.AddComponent<BasePetScript>();
        pet.AddComponent<PetModelCtrl>();
        // The model takes rays and hits as a pet ("dog": ParkFG, PickedExp, Cooky), and so does its
        // head (HeadCube: what a ball is headed with, Ball).
        pet.tag = "dog";
        BoxCollider body = pet.AddComponent<BoxCollider>();
        body.size = new Vector3(40f, 40f, 40f);
        body.center = new Vector3(0f, 20f, 0f);
        GameObject head = Part(pet.transform, "HeadCube", new Vector3(0f, 20f, 0f));
        head.tag = "dog";
        head.AddComponent<BoxCollider>();
        Transform skin = Part(pet.transform, "skin", Vector3.zero).transform;
        foreach (string name in BodyParts)
            Give<SkinnedMeshRenderer>(Part(skin, name, Vector3.zero));
        Give<SkinnedMeshRenderer>(Part(skin, fur, Vector3.zero));
        Transform bip = Part(pet.transform, "Bip001", new Vector3(0, 0.5f, 0)).transform;
        for (int n = 0; n < PawBones.Length; n++)
            Part(bip, PawBones[n], new Vector3(n % 2 == 0 ? -0.3f : 0.3f, -0.5f, n < 2 ? 0.4f : -0.4f));
    }

    /// <summary>A part of a prefab asset: a copy of a blank asset under it (a copy made under an asset is an
    /// asset too).</summary>
    static GameObject Part(Transform parent, string name, Vector3 localPosition)
    {
        GameObject part = Object.Instantiate(Resources.Load<GameObject>(PartPath), parent);
        part.name = name;
        part.transform.localPosition = localPosition;
        return part;
    }

    static void Give<T>(GameObject go) where T : Component
    {
        if (go != null && go.GetComponent<T>() == null)
            go.AddComponent<T>();
    }
}
