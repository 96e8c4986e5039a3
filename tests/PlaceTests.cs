using System;
using System.Collections;
using System.IO;
using System.Linq;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 14: the places (the house and its decorating, the yard, the park, the street and travel) and
/// the tables they read, after entering the game against the stand-in server. The level scenes are
/// not written: the house is made when the levels load (House.OpenScene), the park when its room is
/// joined and travel when the player sets off, each on the blank objects the engine gives.
/// </summary>
[Collection("Engine")]
public class PlaceTests : IDisposable
{
    private readonly GameServer.Server server = GameServer.Server.Start(0);

    public PlaceTests()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "place-tests-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        // The tips still waiting (the coins picked up...) go with this game.
        do
        {
            TipMgr.i.curTip = null;
            TipMgr.i.Update();
        }
        while (TipMgr.i.curTip != null);
        Engine.Reset();
        server.Stop();
    }

    /// <summary>
    /// An item of the player's bag placed in the lobby (as the bag reply holds it), with its object
    /// in the house.
    /// </summary>
    private static PaintItemSrc PlaceInLobby(string itemId, ulong idx, Vector3 position)
    {
        Hashtable entry = new Hashtable { { "item_id", itemId }, { "idx", idx }, { "location", (int)Location.Lobby } };
        BagMgr.i.ParseDataAndAddItem(new Hashtable { { "1", entry } }, UserMgr.i.strMyUserId, false, false, false);
        BagItem item = BagMgr.i.GetItemByKey(itemId + "_" + idx);
        item.paintItemLocalPosition = position;
        return PaintMgr.i.AddPaintItem(item).GetComponent<PaintItemSrc>();
    }

    [Fact]
    public void DecoratingMovesTurnsCommitsAndPutsBackAndAGrownItemIsHarvested()
    {
        TestHelpers.EnterGame(server);
        // The item the bag reply has placed in the lobby stands in the house.
        PaintItemSrc paint = GameObject.Find("House/Items/40d00001_6").GetComponent<PaintItemSrc>();

        // Decorating: the bag on its paint tab, then a tap on the placed item opens the editor.
        BagUI.OpenUI(BagUITypeDef.PAINT);
        FingerGestures.Tap(paint.gameObject);
        PaintUI paintUI = UIParent.GetUI<PaintUI>();
        MoveUI moveUI = UIParent.GetUI<MoveUI>();
        Assert.NotNull(paintUI);
        Assert.NotNull(moveUI);
        Assert.True(PaintMgr.i.isInPaintState);
        Assert.Same(paint.data, PaintMgr.i.GetCurSelectItem());

        // The right arrow moves it 10; the turning controls turn it 45 degrees; it is committed.
        moveUI.SendMessage("OnClickFunc", moveUI.transform.Find("right").gameObject);
        // Held, the up arrow moves it to the room's far edge, where a step fails; the click that
        // ends the hold and the next tap are passed over, then the arrows move it again.
        GameObject up = moveUI.transform.Find("up").gameObject;
        moveUI.SendMessage("OnPressFunc", up);
        Engine.Run(15f);
        moveUI.SendMessage("OnReleaseFunc", up);
        moveUI.SendMessage("OnClickFunc", up);
        Assert.Equal(250f, paint.transform.localPosition.z, 3);
        moveUI.SendMessage("OnClickFunc", moveUI.transform.Find("down").gameObject);
        moveUI.SendMessage("OnClickFunc", moveUI.transform.Find("down").gameObject);
        Assert.Equal(240f, paint.transform.localPosition.z, 3);
        paintUI.SendMessage("OnClickRotate");
        RotateUI rotateUI = paintUI.GetComponentInChildren<RotateUI>(true);
        rotateUI.SendMessage("OnClickFunc", rotateUI.transform.Find("right").gameObject);
        paintUI.SendMessage("OnClickCommit");
        Assert.Equal(10f, paint.data.paintItemLocalPosition.x, 3);
        Assert.Equal(45f, paint.data.paintItemLocalEulerAngles.y, 3);
        Assert.Equal(Location.Lobby, paint.data.location);
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<PaintUI>());
        Assert.False(PaintMgr.i.isInPaintState);

        // The item grows coins: its find coin starts a search, whose reply has it finished at once;
        // a tap on the item then harvests it for one power and the coin is back.
        BagUI.OpenUI(BagUITypeDef.FEED);
        UserGuideMgr.i.IsGuideGoing = false;
        Transform coin = paint.transform.Find("find_coin");
        Assert.NotNull(coin);
        FingerGestures.Tap(coin.gameObject);
        FindPaintUI findUI = UIParent.GetUI<FindPaintUI>();
        Assert.Same(paint.data, findUI.Item);
        findUI.OnClickFind(1);
        Assert.True(TestHelpers.RunUntil(() => paint.transform.Find("find_finish") != null, 5));
        Assert.True(paint.data.PaintIsFindFinished);
        int power = UserMgr.i.MyUserData.Power;
        FingerGestures.Tap(paint.gameObject);
        Assert.Equal(power - 1, UserMgr.i.MyUserData.Power);
        Assert.True(TestHelpers.RunUntil(() => paint.transform.Find("find_coin") != null, 5));
        Assert.Null(paint.transform.Find("find_finish"));

        // Decorating again, the item goes back to the bag: its object goes, it is no longer placed.
        BagUI.OpenUI(BagUITypeDef.PAINT);
        FingerGestures.Tap(paint.gameObject);
        BagItem item = paint.data;
        UIParent.GetUI<PaintUI>().SendMessage("OnClickBack");
        Assert.Equal(EPaintLocation.InBag, item.location);
        Engine.Step(0.05f);
        Assert.True(paint == null);
        Assert.Null(PaintMgr.i.GetPaintItemTransform(item));
    }

    [Fact]
    public void TheHouseTakesDragsAndTapsTheYardDoorOpensAndTheLampAndToysWork()
    {
        TestHelpers.EnterGame(server);
        House house = House.i;
        Assert.Equal(Location.Lobby, GlobalParameters.CurLocation);
        Transform houseCamera = house.ActCamera;

        // A drag on the floor moves the camera (a third of the finger's move) within the rooms.
        float startX = houseCamera.position.x;
        FingerGestures.Drag(house.lobbyFloor.gameObject, new Vector2(-300f, 0f));
        TestHelpers.RunUntil(() => !houseCamera.GetComponent<HouseCamera>().isMoveX, 3);
        Assert.InRange(houseCamera.position.x, startX - 101f, startX - 99f);

        // The wall lamp is a button: a tap switches it.
        bool lampOn = house.IsWallLampOn;
        FingerGestures.Tap(house.transform.Find("WallLamp").gameObject);
        Assert.NotEqual(lampOn, house.IsWallLampOn);

        // A drag to the left opens the yard door; once open the player is in the yard, and it shuts.
        Transform door = house.transform.Find("YardDoor");
        FingerGestures.Drag(door.gameObject, new Vector2(-200f, 0f));
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.CurLocation == Location.Yard, 5));
        Assert.InRange(houseCamera.position.x, 1599f, 1601f);
        TweenRotation doorTween = door.GetComponent<YardDoorSrc>().yardRoomDoorTweenRot;
        Assert.True(TestHelpers.RunUntil(() => !doorTween.enabled, 5));
        Assert.Equal(0f, doorTween.transform.localEulerAngles.y, 1);

        // The swing of the yard: a tap sends the player's pet to it; it jumps on at its height.
        if (PetAICtrl.i.CurrPetAI == null)
        {
            PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
        }
        Assert.True(TestHelpers.RunUntil(() => PetAICtrl.i.CurrPetAI != null, 5));
        NNPetAI pet = PetAICtrl.i.CurrPetAI;
        BagUI.OpenUI(BagUITypeDef.FEED);
        PaintItemSrc swing = PlaceInLobby("42c01001", 7, new Vector3(1500f, 0f, 50f));
        FingerGestures.Tap(swing.gameObject);
        Assert.True(pet.IsPlayInYard);
        Assert.True(swing.IsUsed);
        Assert.True(TestHelpers.RunUntil(() => Mathf.Abs(pet.transform.position.y - 40f) < 0.5f, 10));

        // The canoe: the pet jumps in, swims round the pool and comes out; then it plays no more.
        swing.PlayToyAIReset();
        pet.StopPlayInYard();
        PaintItemSrc canoe = PlaceInLobby("42c02001", 8, new Vector3(1800f, 0f, 50f));
        FingerGestures.Tap(canoe.gameObject);
        Assert.True(pet.IsPlayInYard);
        Assert.True(TestHelpers.RunUntil(() => !pet.IsPlayInYard, 30));

        // The swing taken away while the pet goes to it: the pet plays no more.
        FingerGestures.Tap(swing.gameObject);
        Assert.True(pet.IsPlayInYard);
        UnityEngine.Object.Destroy(swing.gameObject);
        Engine.Step(0.05f);
        Assert.False(pet.IsPlayInYard);
    }

    [Fact]
    public void TheParkIsEnteredFromTheMainScreenItsCameraKeepsItsBoundsAndAPetOpensItsInteraction()
    {
        TestHelpers.EnterGame(server);

        // The main screen's goto menu (its buttons' OnClick): the street, and from there the park.
        MainUI.i.OnClickGoTo();
        GotoElementAttr toStreet = MainUI.i.GetComponentsInChildren<GotoElementAttr>(true).First(a => a.Data != null && a.Data.location == Location.Street);
        toStreet.OnClick();
        Assert.Equal(Location.Street, GlobalParameters.CurLocation);
        MainUI.i.OnClickGoTo();
        GotoElementAttr toPark = MainUI.i.GetComponentsInChildren<GotoElementAttr>(true).First(a => a.Data != null && a.Data.location == Location.Park);
        toPark.OnClick();
        Assert.True(TestHelpers.RunUntil(() => Park.ins != null && GlobalParameters.CurLocation == Location.Park, 10));
        Park park = Park.ins;

        // Its room is the first open one of parkLobbyHouseCfg; its facilities those of facilityCfg,
        // the moving one on its mover.
        Assert.Equal("1", park.roomId);
        Assert.Equal("公园一号", ParkMgr.i.curHouse.name);
        Assert.Equal(5, park.Facilities.Count);
        ParkFacilityMoveAI train = Assert.IsType<ParkFacilityMoveAI>(park.Facilities[0]);
        Assert.NotNull(train.Mover);
        Assert.Equal("hoop", park.Facilities[4].name);

        // Another player's pet: a tap shows the player and opens the interaction with it.
        UserData other = new UserData { userId = 10002, m_NickName = "Tom" };
        PetData otherData = new PetData();
        otherData.Parse(new Hashtable { { "pets_id", 20101 }, { "user_id", 10002 }, { "pets_type", 1 }, { "pets_name", "VG9t" } });
        NNPetAI otherPet = park.AddPlayer(other, PetFactory.GeneratePetByData(otherData).GetComponent<NNPetAI>());
        Engine.Step(0.05f);
        FingerGestures.Tap(otherPet.gameObject);
        Assert.Equal("Tom", UIParent.GetUI<ParkUserPropUI>().UserData.m_NickName);
        InterUI inter = UIParent.GetUI<InterUI>();
        Assert.NotNull(inter);
        Assert.Same(otherPet, inter.otherPetAI);

        // A long drag moves the camera to the park's edge, and it comes back inside its bounds.
        Transform parkCamera = park.parkCamera.transform;
        FingerGestures.Drag(park.goBackGround, new Vector2(3000f, 300f));
        TestHelpers.RunUntil(() => !parkCamera.GetComponent<ParkCamera>().isMoveX, 5);
        Assert.InRange(parkCamera.localPosition.x, 789f, 791f);

        // A pinch apart zooms in within the camera's limits, moving the background.
        GameObject fg = park.GetComponentInChildren<ParkFG>().gameObject;
        fg.SendMessage("OnPinch", new PinchGesture { Phase = ContinuousGesturePhase.Updated, Delta = 600f });
        Assert.InRange(park.parkCamera.fieldOfView, 9f, 19.9f);
        Assert.InRange(parkCamera.GetComponent<ParkCamera>().maxZ, 855f, 1300f);
        Assert.InRange(park.goBackGround.transform.localPosition.z, -2474f, -2000f);
    }

    [Fact]
    public void TheStreetListsItsHomesWithTheirPlatesAndOneIsVisited()
    {
        TestHelpers.EnterGame(server);
        House.GoTo(Location.Street);
        StreetUI street = UIParent.GetUI<StreetUI>();
        Assert.NotNull(street);
        Assert.False(House.i.gameObject.activeSelf);

        // The homes come from the server, a row for each plate.
        Assert.True(TestHelpers.RunUntil(() => street.mStreetMainUI.Rows.Count == 2, 5));
        Assert.Equal("100002 Tom", street.mStreetMainUI.Rows[0].GetComponent<UILabel>().text);
        Assert.Equal("100003 Amy", street.mStreetMainUI.Rows[1].GetComponent<UILabel>().text);

        // Choosing a row shows its home's panel with its plate and owner.
        street.mStreetMainUI.OnClickHome(street.mStreetMainUI.Rows[0]);
        HomeInfoAttr home = street.m_gHomeInfo.GetComponent<HomeInfoAttr>();
        Assert.True(home.m_isShow);
        Assert.Equal(100002, home.GetCurrPlate());
        Assert.Equal("Tom", home.lblName.text);

        // Visiting it: its owner's bag comes and the house is shown as theirs.
        home.OnClickVisit();
        Assert.True(TestHelpers.RunUntil(() => GlobalParameters.CurLocation == Location.Lobby, 5));
        Assert.Equal(10002, UserMgr.i.curVisitUserId);
        Assert.False(UserMgr.i.IsMyRoom);
        Assert.True(House.i.gameObject.activeSelf);
        Engine.Step(0.05f);
        Assert.Null(UIParent.GetUI<StreetUI>());
    }

    [Fact]
    public void TravelShowsTheMapAndGoodsOfItsXmlAndAnEventPointTellsItsEvent()
    {
        TestHelpers.EnterGame(server);
        House.GoTo(Location.Travel);
        Assert.Equal(Location.Travel, GlobalParameters.CurLocation);
        Engine.Step(0.05f);

        // The map's event points and the goods of the travel xml.
        GameObject travel = GameObject.Find("Travel");
        Assert.NotNull(travel);
        Assert.NotNull(travel.transform.Find("mark_1"));
        Assert.NotNull(travel.transform.Find("mark_3"));
        TravelMainUI main = UIParent.GetUI<TravelMainUI>();
        Assert.Equal(new[] { "20100001 20", "60500001 5" }, main.GoodsRows.Select(l => l.text).ToArray());
        Assert.Equal(0.8f, TravelMgr.i.Goods[1].nDiscount, 3);
        Assert.NotNull(TravelMgr.i.Goods[0].item);
        Assert.Equal("日本", TravelMgr.i.GetCountryName(2));
        Assert.NotNull(UIParent.GetUI<TravelBlackBackgroundUI>());

        // A tap on an event point tells its event.
        FingerGestures.Tap(travel.transform.Find("mark_2").gameObject);
        Assert.Equal(2, TravelMgr.i.curMapId);
        Assert.Equal("在富士山下泡温泉", UIParent.GetUI<TravelNoticeUI>().lblNotice.text);

        // Back to the street: the travel scene and screens go.
        main.OnClickBack();
        Engine.Step(0.05f);
        Assert.Null(GameObject.Find("Travel"));
        Assert.Null(UIParent.GetUI<TravelMainUI>());
    }

    [Fact]
    public void TheAddressFaceParkAndTravelTablesReadTheirXml()
    {
        TestHelpers.StartGlobal(server);
        Assert.True(TestHelpers.RunUntil(() => AdressCfg.Instance.GetSmartFoxHostInfo() != null, 10));

        HostInfo host = AdressCfg.Instance.GetSmartFoxHostInfo();
        Assert.Equal("127.0.0.1", host.ip);
        Assert.Equal(9933, host.port);
        Assert.Equal("face_02", FacePrototypeTable.i.GetPrototype(2).iconName);
        Assert.Null(FacePrototypeTable.i.GetPrototype(99));
        Assert.Equal(new[] { 1, 2 }, ParkLobbyHousePrototypeTable.i.GetDefTenPrototype().Select(h => h.id).ToArray());
        Assert.Equal(20, ParkLobbyHousePrototypeTable.i.GetPrototype(3).maxNumberNoneVip);
        Assert.Equal(typeof(ParkFacilityJumpAI), ParkFacilityCfg.i.GetType(ParkFacilityCfg.i.GetFacilityData("trampoline")));
        Assert.Equal(3, ParkFacilityCfg.i.GetFacilityDataByKeyword("seesa").emotion);
        Assert.Same(ParkFacilityCfg.i.GetFacilityData("trampoline"), ParkFacilityCfg.i.GetFacilityDataByKeyword("trampoline"));
        Assert.Equal(3, TravelMgr.i.MapPositions.Count);
        Assert.Equal(2, TravelMgr.i.GetCombineItems("60500001")[0].nNeedCount);
        Assert.Equal(5, TravelMgr.i.GetMarkEvent(2).payNum);
        Assert.Equal(new Vector3(1024f, 768f, 1f), TravelMgr.i.ScenePaints[0].vScale);
    }
}
