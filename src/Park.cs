using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// The park: entered once the socket has joined its room (CallFunctions.SmartEventCall), left when
/// the connection is lost.
/// </summary>
public class Park : MonoBehaviour
{
    private static Park _ins;

    public static Park ins
    {
        get { return _ins; }
    }

    /// <summary>
    /// The socket room the park was entered with.
    /// </summary>
    public string roomId;

    /// <summary>
    /// The park's camera (it carries the ParkCamera) and its far background, which a pinch moves
    /// back and forth (ParkFG).
    /// </summary>
    public Camera parkCamera;
    public GameObject goBackGround;

    /// <summary>
    /// Where the pets may be in the park: x from, x to, z from, z to.
    /// </summary>
    private static readonly int[] PARK_SCOPE = { -800, 800, -200, 200 };

    /// <summary>
    /// The players in the park and their pets, by user id.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, UserData> users = new System.Collections.Generic.Dictionary<string, UserData>();
    private System.Collections.Generic.Dictionary<string, NNPetAI> dogs = new System.Collections.Generic.Dictionary<string, NNPetAI>();

    private Transform petTier;
    private System.Collections.Generic.List<ParkBaseAI> facilities = new System.Collections.Generic.List<ParkBaseAI>();

    void Awake()
    {
        _ins = this;
        BuildScene();
    }

    /// <summary>
    /// What the park's scene holds: its camera looking back over the park to the background, its
    /// gestures, the facilities of facilityCfg (each with the AI its facilityAI names, the moving
    /// ones on their movers), and where the pets stand. The scene is not written, so they are made
    /// here on the objects the engine gives for the park's fields.
    /// </summary>
    private void BuildScene()
    {
        if (parkCamera == null)
        {
            parkCamera = new GameObject("parkCamera").AddComponent<Camera>();
            parkCamera.transform.parent = transform;
        }
        parkCamera.gameObject.tag = "MainCamera";
        parkCamera.fieldOfView = 20f;
        parkCamera.farClipPlane = 5000f;
        parkCamera.transform.localPosition = new Vector3(0f, 150f, 600f);
        parkCamera.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        if (parkCamera.GetComponent<ParkCamera>() == null)
        {
            parkCamera.gameObject.AddComponent<ParkCamera>();
        }

        if (goBackGround == null)
        {
            goBackGround = new GameObject("goBackGround");
            goBackGround.transform.parent = transform;
        }
        goBackGround.transform.localPosition = new Vector3(0f, 0f, -2000f);

        GameObject fgGo = new GameObject("ParkFG");
        fgGo.transform.parent = transform;
        fgGo.AddComponent<ScreenRaycaster>();
        fgGo.AddComponent<ParkFG>();

        petTier = new GameObject("Pets").transform;
        petTier.parent = transform;
        petTier.localPosition = Vector3.zero;

        Transform facilityTier = new GameObject("Facilities").transform;
        facilityTier.parent = transform;
        facilityTier.localPosition = Vector3.zero;
        for (int id = 1; ParkFacilityCfg.i.GetFacilityData(id) != null; id++)
        {
            ParkFacilityData data = ParkFacilityCfg.i.GetFacilityData(id);
            System.Type aiType = ParkFacilityCfg.i.GetType(data);
            if (aiType == null)
            {
                continue;
            }
            GameObject go = new GameObject(data.name);
            go.transform.parent = facilityTier;
            go.transform.localPosition = new Vector3(PARK_SCOPE[0] + 200f * id, 0f, PARK_SCOPE[2]);
            go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 100f);
            facilities.Add((ParkBaseAI)go.AddComponent(aiType));
        }
    }

    /// <summary>
    /// The facilities of the park, in the order of their ids.
    /// </summary>
    public System.Collections.Generic.List<ParkBaseAI> Facilities
    {
        get { return facilities; }
    }

    /// <summary>
    /// The x the camera may go to: within the park, widened by margin (narrowed when negative).
    /// </summary>
    public float ValidScopeX(float x, int margin)
    {
        return Mathf.Clamp(x, PARK_SCOPE[0] - margin, PARK_SCOPE[1] + margin);
    }

    /// <summary>
    /// A player is in the park with the pet: the pet's AI (its object under the park's pets) stands
    /// at a place of its own; the player's own pet is the player's pet AI.
    /// </summary>
    public NNPetAI AddPlayer(UserData userData, NNPetAI petAI)
    {
        string userId = userData.userId.ToString();
        users[userId] = userData;
        dogs[userId] = petAI;
        petAI.transform.parent = petTier;
        petAI.transform.localPosition = new Vector3(PARK_SCOPE[0] + 150f * dogs.Count, 0f, 0f);
        // A pet is tapped in the park (ParkFG finds it by its tag under the finger): its model is
        // tagged and takes rays; a blank model gets a box of a pet's size.
        petAI.gameObject.tag = "dog";
        if (petAI.GetComponent<Collider>() == null)
        {
            BoxCollider box = petAI.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(40f, 40f, 40f);
            box.center = new Vector3(0f, 20f, 0f);
        }
        return petAI;
    }

    /// <summary>
    /// The player of that user id leaves the park: its pet goes.
    /// </summary>
    public void RemovePlayer(string userId)
    {
        NNPetAI petAI = GetUserDogAi(userId);
        users.Remove(userId);
        dogs.Remove(userId);
        if (petAI != null)
        {
            Destroy(petAI.gameObject);
        }
    }

    /// <summary>
    /// The player of that user id in the park, null when not there.
    /// </summary>
    public UserData GetUserData(string userId)
    {
        UserData userData;
        return userId != null && users.TryGetValue(userId, out userData) ? userData : null;
    }

    /// <summary>
    /// The pet AI of that player in the park, null when not there.
    /// </summary>
    public NNPetAI GetUserDogAi(string userId)
    {
        NNPetAI petAI;
        return userId != null && dogs.TryGetValue(userId, out petAI) ? petAI : null;
    }

    void OnDestroy()
    {
        if (_ins == this)
        {
            _ins = null;
        }
    }

    /// <summary>
    /// Enters the park of the joined room: its object is made the first time.
    /// </summary>
    public static void Enter(string roomId)
    {
        if (_ins == null)
        {
            new GameObject("Park").AddComponent<Park>();
        }
        _ins.roomId = roomId;
        ParkMgr.i.OnEnterPark(_ins);
        GlobalParameters.SetCurLocation(Location.Park);
    }

    /// <summary>
    /// Leaves the park: its object goes.
    /// </summary>
    public void OnLeave()
    {
        if (isLeaving)
        {
            return;
        }
        isLeaving = true;
        ParkMgr.i.OnLeavePark();
        Destroy(gameObject);
        // The park left by itself (the connection lost): the player is back on the street.
        if (GlobalParameters.CurLocation == Location.Park)
        {
            House.GoTo(Location.Street);
        }
    }

    private bool isLeaving;
}
