using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// Keeps the pets' AIs; Global carries it as a component of its own.
/// </summary>
public class PetAICtrl : MonoBehaviour
{
    private static PetAICtrl _i;

    public static PetAICtrl i
    {
        get { return _i; }
    }

    /// <summary>
    /// The pet the player acts on now; none until a pet is chosen.
    /// </summary>
    [System.NonSerialized]
    public NNPetAI CurrPetAI;

    /// <summary>
    /// The player's own pet in the scene (the one that plays ball); none when the player has none
    /// here.
    /// </summary>
    [System.NonSerialized]
    public NNPetAI MyPetAI;

    /// <summary>
    /// The other player's pet the player deals with (tapped in the park); none till then.
    /// </summary>
    [System.NonSerialized]
    public NNPetAI OtherPetAI;

    /// <summary>
    /// The pet goes back to a place in view, in front of the camera of the place it is in (after
    /// playing on a toy of the yard); isRun: it runs there, else it walks.
    /// </summary>
    public void GoToScreenSome(NNPetAI pet, bool isRun)
    {
        if (pet == null)
        {
            return;
        }
        Vector3 target = pet.transform.localPosition;
        Transform actCamera = Com.Zalsafen.Common.Tool.GlobalParameters.Instance.ActCamera;
        if (actCamera != null)
        {
            target.x = actCamera.position.x + Random.Range(-100f, 100f);
        }
        target.y = 0f;
        if (House.i != null)
        {
            int[] scope = House.i.ActScope;
            target.x = Mathf.Clamp(target.x, scope[0], scope[1]);
            target.z = Mathf.Clamp(target.z, scope[2], scope[3]);
        }
        Com.Zalsafen.Game.Tool.NNPetAIUtils.RunToTargetPosition(pet, target, null, isRun);
    }

    /// <summary>
    /// The keys of the pets in the scene, in the order they came (their AIs: GetBind).
    /// </summary>
    public ArrayList mPetList = new ArrayList();

    /// <summary>
    /// The pets' AIs bound by their pet keys.
    /// </summary>
    private Dictionary<string, NNPetAI> binds = new Dictionary<string, NNPetAI>();

    /// <summary>
    /// The AI bound to a pet key, or null.
    /// </summary>
    public NNPetAI GetBind(string key)
    {
        NNPetAI petAI;
        if (key != null && binds.TryGetValue(key, out petAI))
        {
            return petAI;
        }
        return null;
    }

    /// <summary>
    /// The pet key no longer has an AI (its pet left).
    /// </summary>
    public void ReleaseBind(string key)
    {
        if (key != null)
        {
            binds.Remove(key);
        }
    }

    /// <summary>
    /// Takes the player's pets out of the scene: their objects are destroyed and their AIs
    /// released.
    /// </summary>
    public void DestroyAllMyPets()
    {
        foreach (PetData petData in Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.GetAllMyPetDatas(false, false))
        {
            NNPetAI petAI = GetBind(petData.PetKey);
            ReleaseBind(petData.PetKey);
            if (petAI != null)
            {
                Destroy(petAI.gameObject);
            }
        }
        CurrPetAI = null;
        MyPetAI = null;
    }

    /// <summary>
    /// The pets that follow the item (their AI's command is about it) stop and go back to their
    /// own AI.
    /// </summary>
    public void EndFollowItem(ItemBase item)
    {
        foreach (NNPetAI petAI in binds.Values)
        {
            if (petAI == null)
            {
                continue;
            }
            NAICmdBase cmd = NAICmdMgr.i.FindAICmd(petAI, petAI.curPetAIParam.curPlayBehavior.name);
            if (cmd != null && (cmd.target == (object)item || (item != null && cmd.targetTf == item.transform)))
            {
                NAIUtils.SetState(petAI, "ai", string.Empty);
            }
        }
    }

    /// <summary>
    /// The point of the floor at the centre of the screen, within the place's scope.
    /// </summary>
    public Vector3 GetSceenCenterPos()
    {
        Vector3 pos = Vector3.zero;
        pos.y = GlobalParameters.CurFloorPositionY;
        Transform actCamera = GlobalParameters.Instance.ActCamera;
        Camera cam = actCamera != null ? actCamera.GetComponent<Camera>() : null;
        if (cam != null)
        {
            Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
            Plane floor = new Plane(Vector3.up, pos);
            float distance;
            if (floor.Raycast(ray, out distance))
            {
                pos = ray.GetPoint(distance);
            }
            else
            {
                pos.x = actCamera.position.x;
            }
        }
        if (House.i != null)
        {
            int[] scope = House.i.ActScope;
            pos.x = Mathf.Clamp(pos.x, scope[0], scope[1]);
            pos.z = Mathf.Clamp(pos.z, scope[2], scope[3]);
        }
        return pos;
    }

    /// <summary>
    /// Its own transform, under which the pets are built.
    /// </summary>
    public Transform mTfThis;

    void Awake()
    {
        _i = this;
        mTfThis = transform;
    }

    /// <summary>
    /// A pet is being bathed: the others do not relieve themselves meanwhile.
    /// </summary>
    public bool mIsInBath;

    /// <summary>
    /// Builds the player's pets that are not in the storage and not in the room yet.
    /// </summary>
    public void GenPetAtMySittingRoom(UserData userData)
    {
        if (userData == null)
        {
            return;
        }
        foreach (PetData petData in userData.GetAllMyPetDatas(false, true))
        {
            GenPetAtSittingRoom(petData);
        }
        MyPetAI = CurrPetAI;
    }

    /// <summary>
    /// Builds one of the player's pets in the room, as the player's other pets are.
    /// </summary>
    public void GenPetAtMySittingRoom(PetData petData)
    {
        GenPetAtSittingRoom(petData);
    }

    /// <summary>
    /// Builds the pet in the room from its data (PetFactory), lists its key and binds its AI to it;
    /// a pet whose key is bound already is not built again. The first pet built is the current one.
    /// </summary>
    public NNPetAI GenPetAtSittingRoom(PetData petData)
    {
        if (petData == null)
        {
            return null;
        }
        NNPetAI petAI = GetBind(petData.PetKey);
        if (petAI != null)
        {
            return petAI;
        }
        GameObject go = PetFactory.GeneratePetByData(petData, mTfThis);
        if (go == null)
        {
            return null;
        }
        petAI = go.GetComponent<NNPetAI>();
        petAI.idx = mPetList.Count;
        mPetList.Add(petData.PetKey);
        binds[petData.PetKey] = petAI;
        Com.Zalsafen.Game.Manager.UserMgr.i.inPetsDict[petData.m_PetId] = petData.m_emotion.GetStage();
        if (CurrPetAI == null)
        {
            CurrPetAI = petAI;
        }
        return petAI;
    }

    /// <summary>
    /// Takes the pet of the key out of the room; the other pets keep their order, their idx
    /// renumbered.
    /// </summary>
    public void DelPet(string key)
    {
        NNPetAI petAI = GetBind(key);
        ReleaseBind(key);
        mPetList.Remove(key);
        int petId;
        if (int.TryParse(key, out petId))
        {
            Com.Zalsafen.Game.Manager.UserMgr.i.inPetsDict.Remove(petId);
        }
        for (int n = 0; n < mPetList.Count; n++)
        {
            NNPetAI other = GetBind(mPetList[n] as string);
            if (other != null)
            {
                other.idx = n;
            }
        }
        if (petAI == null)
        {
            return;
        }
        if (CurrPetAI == petAI)
        {
            CurrPetAI = mPetList.Count > 0 ? GetBind(mPetList[0] as string) : null;
        }
        Destroy(petAI.gameObject);
    }
}
