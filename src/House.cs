using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The player's house, the root object of the house scene; Global.GC keeps it across a level load.
/// </summary>
public class House : MonoBehaviour
{
    private static House _i;

    public static House i
    {
        get { return _i; }
    }

    /// <summary>
    /// The house's camera (it carries the HouseCamera).
    /// </summary>
    public Transform ActCamera;

    /// <summary>
    /// The floor of the house's rooms and the two of the yard.
    /// </summary>
    public Transform lobbyFloor;
    public Transform yardFloor1;
    public Transform yardFloor2;

    /// <summary>
    /// Whether a drag on the house may move its camera.
    /// </summary>
    public bool mAbleDragCamera = true;

    /// <summary>
    /// Where the pets and items may be in the rooms and in the yard: x from, x to, z from, z to.
    /// </summary>
    private static readonly int[] ROOM_SCOPE = { -500, 500, -150, 250 };
    private static readonly int[] YARD_SCOPE = { 1100, 2100, -150, 250 };

    private const float CAMERA_Y = 100f;
    private const float CAMERA_Z = -600f;

    private Transform itemTier;
    private WallLampSrc wallLamp;
    private bool isWallLampOn;

    /// <summary>
    /// The player whose placed items the house shows.
    /// </summary>
    private int paintsOfUserId;

    void Awake()
    {
        _i = this;
        BuildScene();
    }

    /// <summary>
    /// What the house's scene holds: its camera, its floors, the gestures of its rooms, the yard
    /// door and the wall lamp, and the items placed in it. The scene is not written, so they are
    /// made here on the objects the engine gives for the house's fields.
    /// </summary>
    private void BuildScene()
    {
        if (ActCamera == null)
        {
            ActCamera = new GameObject("ActCamera").transform;
            ActCamera.parent = transform;
        }
        GameObject cameraGo = ActCamera.gameObject;
        cameraGo.tag = "MainCamera";
        if (cameraGo.GetComponent<Camera>() == null)
        {
            cameraGo.AddComponent<Camera>();
        }
        ActCamera.position = new Vector3((ROOM_SCOPE[0] + ROOM_SCOPE[1]) / 2f, CAMERA_Y, CAMERA_Z);
        if (cameraGo.GetComponent<HouseCamera>() == null)
        {
            cameraGo.AddComponent<HouseCamera>();
        }

        // The yard's floor is in two: the near half and the far half.
        int yardMiddleZ = (YARD_SCOPE[2] + YARD_SCOPE[3]) / 2;
        lobbyFloor = SetFloor(lobbyFloor, "lobbyFloor", ROOM_SCOPE, ROOM_SCOPE[2], ROOM_SCOPE[3]);
        yardFloor1 = SetFloor(yardFloor1, "yardFloor1", YARD_SCOPE, YARD_SCOPE[2], yardMiddleZ);
        yardFloor2 = SetFloor(yardFloor2, "yardFloor2", YARD_SCOPE, yardMiddleZ, YARD_SCOPE[3]);

        itemTier = new GameObject("Items").transform;
        itemTier.parent = transform;
        itemTier.localPosition = Vector3.zero;
        GlobalParameters.Instance.itemTier = itemTier;

        GameObject fgGo = new GameObject("RoomFG");
        fgGo.transform.parent = transform;
        fgGo.AddComponent<ScreenRaycaster>();
        fgGo.AddComponent<RoomFG>();

        // The yard door stands at the end of the lobby, on the way to the yard.
        GameObject doorGo = new GameObject("YardDoor");
        doorGo.transform.parent = transform;
        doorGo.transform.localPosition = new Vector3(ROOM_SCOPE[1], 80f, ROOM_SCOPE[3]);
        doorGo.AddComponent<BoxCollider>().size = new Vector3(80f, 160f, 10f);
        doorGo.AddComponent<YardDoorSrc>();

        // The wall lamp is a button: a tap on it sends its OnTapLamp.
        GameObject lampGo = new GameObject("WallLamp");
        lampGo.transform.parent = transform;
        lampGo.transform.localPosition = new Vector3(ROOM_SCOPE[0] + 100f, 150f, ROOM_SCOPE[3]);
        lampGo.AddComponent<BoxCollider>().size = new Vector3(30f, 30f, 10f);
        lampGo.AddComponent<MeshRenderer>();
        wallLamp = lampGo.AddComponent<WallLampSrc>();
        UIButton lampButton = lampGo.AddComponent<UIButton>();
        EventDelegate.Add(lampButton.onClick, wallLamp.OnTapLamp);
        SetWallPotTexture(GameTool.IsDay(), false);

        paintsOfUserId = UserMgr.i.curVisitUserId;
        PaintMgr.i.BuildPaintItems();
    }

    /// <summary>
    /// A floor over the x of the scope, from zFrom to zTo, at height 0.
    /// </summary>
    private Transform SetFloor(Transform floor, string name, int[] scope, int zFrom, int zTo)
    {
        if (floor == null)
        {
            floor = new GameObject(name).transform;
            floor.parent = transform;
        }
        floor.gameObject.tag = "floor";
        floor.localPosition = new Vector3((scope[0] + scope[1]) / 2f, 0f, (zFrom + zTo) / 2f);
        BoxCollider box = floor.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = floor.gameObject.AddComponent<BoxCollider>();
        }
        box.size = new Vector3(scope[1] - scope[0], 1f, zTo - zFrom);
        return floor;
    }

    /// <summary>
    /// Where the pets and items may be in the place the player is in: x from, x to, z from, z to.
    /// </summary>
    public int[] ActScope
    {
        get { return GetActScope(GlobalParameters.CurLocation); }
    }

    /// <summary>
    /// Where the pets and items may be in that place: the yard's, or the rooms'.
    /// </summary>
    public int[] GetActScope(Location location)
    {
        return location == Location.Yard ? YARD_SCOPE : ROOM_SCOPE;
    }

    /// <summary>
    /// The floor of the place the player is in.
    /// </summary>
    public Transform CurrentFloor
    {
        get { return GlobalParameters.CurLocation == Location.Yard ? yardFloor1 : lobbyFloor; }
    }

    /// <summary>
    /// The x a camera may go to in the place the player is in: within its scope, widened by margin
    /// (narrowed when margin is negative).
    /// </summary>
    public float ValidScopeX(float x, int margin)
    {
        int[] scope = ActScope;
        return Mathf.Clamp(x, scope[0] - margin, scope[1] + margin);
    }

    /// <summary>
    /// Whether the wall lamp is lit.
    /// </summary>
    public bool IsWallLampOn
    {
        get { return isWallLampOn; }
    }

    /// <summary>
    /// The wall lamp's texture, lit or not: switchLamp turns it the other way (a tap on it),
    /// otherwise it is lit when it is not day.
    /// </summary>
    public void SetWallPotTexture(bool isDay, bool switchLamp)
    {
        isWallLampOn = switchLamp ? !isWallLampOn : !isDay;
        if (wallLamp != null)
        {
            wallLamp.GetComponent<Renderer>().material.mainTexture = UnityTools.GetResources<Texture>(isWallLampOn ? "Texture/wall_lamp_on" : "Texture/wall_lamp_off");
        }
    }

    /// <summary>
    /// The yard door has opened (by the player's drag when isManual): the player goes to the yard.
    /// </summary>
    public void CallBackOpenYardDoor(bool isManual)
    {
        ShowRoom(Location.Yard);
        GlobalParameters.SetCurLocation(Location.Yard);
    }

    /// <summary>
    /// The camera goes to the room (or the yard) and the floor of the place is the current one.
    /// </summary>
    private void ShowRoom(Location location)
    {
        int[] scope = GetActScope(location);
        float x = (scope[0] + scope[1]) / 2f;
        ActCamera.position = new Vector3(x, CAMERA_Y, CAMERA_Z);
        HouseCamera houseCamera = ActCamera.GetComponent<HouseCamera>();
        houseCamera.initX = x;
        houseCamera.initY = CAMERA_Y;
        houseCamera.isMoveX = false;
        houseCamera.isMoveY = false;
        houseCamera.InitPosi();
        Transform floor = location == Location.Yard ? yardFloor1 : lobbyFloor;
        GlobalParameters.CurFloorPositionY = floor.localPosition.y;
    }

    /// <summary>
    /// Back home: the house opens in its lobby.
    /// </summary>
    public static void OpenScene()
    {
        UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
        UserMgr.i.VisitData = UserMgr.i.MyUserData;
        GoTo(Location.Lobby);
    }

    /// <summary>
    /// The player goes to that place: the place left is closed (the street's screen, the park, the
    /// travel scene), the house is shown in its rooms and yard and hidden elsewhere, and the place
    /// becomes the current one (GlobalParameters.SetCurLocation). The park is entered once its room
    /// is joined (ParkMgr.EnterPark, Park.Enter).
    /// </summary>
    public static void GoTo(Location location)
    {
        Location from = GlobalParameters.CurLocation;
        if (from == Location.Street && location != Location.Street && UIParent.GetUI<StreetUI>() != null)
        {
            UIParent.GetUI<StreetUI>().GC();
        }
        if (from == Location.Park && location != Location.Park && Park.ins != null)
        {
            Park.ins.OnLeave();
        }
        if (from == Location.Travel && location != Location.Travel)
        {
            TravelMgr.i.ExitTravel();
        }
        switch (location)
        {
            case Location.Street:
                HideHouse();
                GlobalParameters.SetCurLocation(Location.Street);
                StreetMgr.i.OpenStreetUI();
                break;
            case Location.Park:
                HideHouse();
                ParkMgr.i.EnterPark();
                break;
            case Location.Travel:
                HideHouse();
                TravelMgr.i.EnterTravel();
                GlobalParameters.SetCurLocation(Location.Travel);
                break;
            default:
                if (_i == null)
                {
                    new GameObject("House").AddComponent<House>();
                }
                _i.gameObject.SetActive(true);
                if (_i.paintsOfUserId != UserMgr.i.curVisitUserId)
                {
                    // Another home is visited (or the player is back home): its placed items.
                    _i.paintsOfUserId = UserMgr.i.curVisitUserId;
                    PaintMgr.i.ClearPaintItems();
                    PaintMgr.i.BuildPaintItems();
                }
                GlobalParameters.Instance.ActCamera = _i.ActCamera;
                GlobalParameters.Instance.itemTier = _i.itemTier;
                _i.ShowRoom(location);
                GlobalParameters.SetCurLocation(location);
                if (UserMgr.i.IsMyRoom && PetAICtrl.i != null)
                {
                    // At home the player's pets are in the house (built once, PetAICtrl).
                    PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
                }
                break;
        }
    }

    private static void HideHouse()
    {
        if (_i != null)
        {
            _i.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The items placed in the house, by their keys, each taking its space.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, BagItem> spaceDic = new System.Collections.Generic.Dictionary<string, BagItem>();

    /// <summary>
    /// An item put back in the bag frees its space.
    /// </summary>
    public void RemovePaintFromSpaceDic(BagItem item)
    {
        if (item != null)
        {
            spaceDic.Remove(item.key);
        }
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }
}
