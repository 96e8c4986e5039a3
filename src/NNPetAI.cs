using Com.Zalsafen.Common.Tool;
using UnityEngine;

/// <summary>
/// The AI of one pet, a component of the pet's object (PetAICtrl.CurrPetAI). It takes the gestures
/// of the place on the pet (ItemBaseFG, NNPetAI.Pet.cs).
/// </summary>
public partial class NNPetAI : ItemBaseFG
{

    /// <summary>
    /// What the AI does now: the state and behaviour NAIUtils sets, the action it shows.
    /// </summary>
    public PetAIParam curPetAIParam = new PetAIParam();

    /// <summary>
    /// The pet's key (PetData.PetKey), by which PetAICtrl binds its AI.
    /// </summary>
    public string PetKey
    {
        get { return mPetData != null ? mPetData.PetKey : string.Empty; }
    }

    /// <summary>
    /// The AI the pet runs: its own ("normal") or one the game shows it with ("beauty" on a stand).
    /// </summary>
    public string aiName = "normal";

    public void SetAI(string name)
    {
        aiName = name;
    }

    private PetModelCtrl modelCtrl;

    /// <summary>
    /// The parts of the pet's model (a component of the same object).
    /// </summary>
    public PetModelCtrl petModeCtrl
    {
        get
        {
            if (modelCtrl == null)
            {
                modelCtrl = GetComponent<PetModelCtrl>();
            }
            return modelCtrl;
        }
    }

    private bool isPlayInYard;

    /// <summary>
    /// The pet is playing on a toy of the yard (its AI is the toy's until it stops).
    /// </summary>
    public bool IsPlayInYard
    {
        get { return isPlayInYard; }
    }

    /// <summary>
    /// The yard toy the pet plays on, none when it plays on none.
    /// </summary>
    public ItemBaseFG playInYardToy;

    /// <summary>
    /// The pet starts playing on the yard toy (YardToyBaseAI): the toy's AI moves it till it stops.
    /// </summary>
    public void StartPlayInYard(ItemBaseFG toy)
    {
        isPlayInYard = true;
        playInYardToy = toy;
    }

    /// <summary>
    /// The pet stops playing on its yard toy.
    /// </summary>
    public void StopPlayInYard()
    {
        isPlayInYard = false;
        playInYardToy = null;
    }

    /// <summary>
    /// How fast the pet runs (PetMoveType.Run), in units a second.
    /// </summary>
    private const float RUN_SPEED = 200f;

    /// <summary>
    /// How near the target the pet has arrived.
    /// </summary>
    private const float ARRIVE_DISTANCE = 1f;

    private Vector3 moveTarget;
    private bool isMoving;
    private float moveSpeed;
    private CallFunc moveCallback;

    /// <summary>
    /// The pet's run to a place (NNPetAIUtils.RunToTargetPosition): a new run stops it.
    /// </summary>
    internal Coroutine runToTarget;

    /// <summary>
    /// Where the pet is to move to (DoMove).
    /// </summary>
    public void SetTarget(Vector3 pos)
    {
        moveTarget = pos;
    }

    /// <summary>
    /// The pet moves to its target (SetTarget) the given way, facing where it goes; callback is
    /// called with the pet when it gets there.
    /// </summary>
    public void DoMove(PetMoveType moveType, CallFunc callback)
    {
        moveSpeed = RUN_SPEED;
        moveCallback = callback;
        isMoving = true;
    }

    /// <summary>
    /// How often, in seconds, the AI checks the pet's state by itself (CheckState).
    /// </summary>
    private const float CHK_STATE_INTERVAL = 60f;

    private float preChkStateTime;

    /// <summary>
    /// The next check of the pet's state comes a whole interval from now.
    /// </summary>
    public void ResetChkStateTime()
    {
        preChkStateTime = Time.time;
    }

    /// <summary>
    /// Checks the pet's state now (OnCheckState, NNPetAI.Pet.cs).
    /// </summary>
    public void CheckState()
    {
        preChkStateTime = Time.time;
        OnCheckState();
    }

    partial void OnCheckState();

    /// <summary>
    /// The objects that follow the pet (its sick bar, a birth), found by their names.
    /// </summary>
    private System.Collections.Generic.List<GameObject> followItems = new System.Collections.Generic.List<GameObject>();

    public void AddFollowItem(GameObject item)
    {
        if (item != null && !followItems.Contains(item))
        {
            followItems.Add(item);
        }
    }

    public void RemoveFollowItem(GameObject item)
    {
        followItems.Remove(item);
    }

    /// <summary>
    /// The following object of that name, or null.
    /// </summary>
    public GameObject GetFollowItem(string name)
    {
        followItems.RemoveAll(item => item == null);
        foreach (GameObject item in followItems)
        {
            if (item.name == name)
            {
                return item;
            }
        }
        return null;
    }

    void Update()
    {
        if (Time.time - preChkStateTime >= CHK_STATE_INTERVAL)
        {
            CheckState();
        }
        if (!isMoving)
        {
            return;
        }
        Vector3 pos = transform.position;
        Vector3 dir = moveTarget - pos;
        dir.y = 0;
        if (dir.sqrMagnitude > 0.01f)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
        transform.position = Vector3.MoveTowards(pos, new Vector3(moveTarget.x, pos.y, moveTarget.z), moveSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, new Vector3(moveTarget.x, pos.y, moveTarget.z)) <= ARRIVE_DISTANCE)
        {
            isMoving = false;
            CallFunc callback = moveCallback;
            moveCallback = null;
            if (callback != null)
            {
                callback(this);
            }
        }
    }
}
