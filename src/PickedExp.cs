/*
 * Spawns an experience pickup that is flung by a random impulse and bounces once on a floor-like
 * surface. It then rests, kinematic and acting as a trigger, until a finger-down, tap, hover or
 * dog contact picks it up. Picking up freezes physics and aims the object at a world point under
 * the screen's top-left corner, and Update flies it there. On arrival it shows a UI effect near
 * the user anchor, credits the value to a pet or a user through PetCareMgr, then destroys itself.
 * The isUpSpring, isOnGround and isMove flags sequence these stages, and Update also clamps local
 * z to a per-location limit every frame.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Components;

public class PickedExp : ItemBase
{
    /// <summary>
    /// These values choose the sound played in PickedUp; any other ExpValue is still credited on
    /// arrival but plays no sound, since the switch has no default.
    /// </summary>
    public const int EXP_VAL_1 = 1;
    public const int EXP_VAL_5 = 5;
    public const int EXP_VAL_10 = 10;
    /// <summary>
    /// Set on the second floor contact, after which the body is kinematic and its collider a
    /// trigger; it decides whether dog contact picks the item up unconditionally.
    /// </summary>
    private bool isOnGround;
    private float y;
    /// <summary>
    /// Chooses on arrival between crediting petId through AddPickedExp and crediting userId through
    /// AddUserExp.
    /// </summary>
    private bool isPetExp;
    private int petId;
    private int userId;
    private int expValue;
    /// <summary>
    /// True once the first floor hit has applied the small upward bounce.
    /// </summary>
    private bool isUpSpring;
    /// <summary>
    /// True while flying to the corner target; it turns repeat PickedUp calls into no-ops, so one
    /// pickup is credited once.
    /// </summary>
    private bool isMove;
    private Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// Full offset from the pickup point to the target; Update scales it by deltaTime times 3, so
    /// the flight covers the offset in roughly a third of a second, stopping once within 25 units.
    /// </summary>
    private Vector3 speed = Vector3.zero;

    public bool IsPetExp
    {
        get { return this.isPetExp; }
        set { this.isPetExp = value; }
    }

    public int PetId
    {
        get { return this.petId; }
        set { this.petId = value; }
    }

    public int UserId
    {
        get { return this.userId; }
        set { this.userId = value; }
    }

    public int ExpValue
    {
        get { return this.expValue; }
        set { this.expValue = value; }
    }

    void Start()
    {
        this.GetComponent<Rigidbody>().freezeRotation = true;
        this.GetComponent<Rigidbody>().useGravity = true;
        this.GetComponent<Rigidbody>().isKinematic = false;
        // Launch impulse is x between -50 and 50, y about -70 to -50 (-10 plus -60 to -40), and z
        // about 85 to 100 (80 plus 5 to 20).
        this.GetComponent<Rigidbody>().AddForce(CommonUtils.GetRandomInt(-50, 50), (-10 + CommonUtils.GetRandomInt(-60, -40)), (80 + CommonUtils.GetRandomInt(5, 20)), ForceMode.Impulse);
    }

    public void OnCollisionEnter(Collision other)
    {
        if (House.i != null)
        {
            Transform floor = House.i.CurrentFloor;
            // Counts as floor: anything tagged rug, House.i.CurrentFloor, or, in the yard, either
            // yard floor object.
            if (other.gameObject.tag == "rug" || (floor != null && other.gameObject == floor.gameObject) || (GlobalParameters.CurLocation == Location.Yard && (other.gameObject == House.i.yardFloor1.gameObject || other.gameObject == House.i.yardFloor2.gameObject)))
            {
                // First floor hit cancels velocity and applies an upward impulse of 15 for a
                // single bounce.
                if (!this.isUpSpring)
                {
                    this.y = this.transform.localPosition.y;
                    this.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    this.GetComponent<Rigidbody>().AddForce(0, 15, 0, ForceMode.Impulse);
                    isUpSpring = true;
                }
                else
                {
                    // Second floor hit freezes the body in place and makes the collider a trigger;
                    // the isOnGround check keeps this from repeating.
                    if (!this.isOnGround)
                    {
                        this.GetComponent<Rigidbody>().useGravity = false;
                        this.GetComponent<Rigidbody>().isKinematic = true;
                        this.isOnGround = true;
                        Vector3 tmpPos = transform.position;
                        this.transform.position = tmpPos;
                        this.GetComponent<BoxCollider>().isTrigger = true;
                    }
                }
            }
        }
        // Dog contact while airborne picks up unconditionally; once grounded it picks up only when
        // RobotMgr auto-pick is on, then returns so the check below does not call PickedUp a
        // second time.
        if (other.gameObject.CompareTag("dog"))
        {
            if (this.isOnGround)
            {
                if (RobotMgr.i.IsAutoPickExpOn)
                {
                    PickedUp();
                }
                return;
            }
            else
            {
                PickedUp();
            }
        }

        // Any other collision while grounded picks up when auto-pick is on.
        if (this.isOnGround == true && RobotMgr.i.IsAutoPickExpOn)
            PickedUp();
    }

    /// <summary>
    /// Finger-down, tap and hover all pick up, and each returns true to report the gesture handled.
    /// </summary>
    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        PickedUp();
        return true;
    }

    public override bool CallOnTap()
    {
        PickedUp();
        return true;
    }

    /// <summary>
    /// Returns false, leaving drag gestures unhandled.
    /// </summary>
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        return false;
    }

    /// <summary>
    ///添加划过捡取
    /// </summary>
    /// <returns></returns>
    public override bool CallOnFingerHover()
    {
        PickedUp();
        return true;
    }

    private void PickedUp()
    {
        DebugTool.Log("picked exp tap.");

        if (this.isMove)
            return;
        DoubleTapFG.preClickItemTime = DateTime.Now;

        // if pet exp value was error then set to cur select mypet ref pet remove pet other pet avater's exp.
        if (this.isPetExp) {
            // If petId does not resolve to a pet whose m_UserId matches the local user id, the exp
            // is redirected to the currently selected own pet.
            bool isMyPet = false;
            PetData petData = PetDataMgr.i.GetPetData(petId);
            if(petData != null && petData.m_UserId ==  Com.Zalsafen.Game.Manager.UserMgr.i.strMyUserId) {
                isMyPet = true;
            }
            if(isMyPet == false) {
                petId = GlobalParameters.CurSelectedMyPetData.m_PetId;
            }
        }

        // Physics is turned off and the collider disabled so gravity and further collisions cannot
        // disturb the scripted flight.
        this.isMove = true;
        this.GetComponent<Rigidbody>().useGravity = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
        this.GetComponent<BoxCollider>().enabled = false;

        // Target is screen point (10, height minus 10), near the top-left corner, at the item's
        // current camera depth, so the flight stays in the same depth plane.
        Vector3 itemScreenPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
        Vector3 objScreen = new Vector3(10, Screen.height - 10, itemScreenPos.z);

        this.targetPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(objScreen);

        this.speed = this.targetPos - this.transform.position;

        switch (expValue) {
        case EXP_VAL_1:
            AudioFactory.i.PlaySound("Audio/Sound/exp_1", false);
            break;

        case EXP_VAL_5:
            AudioFactory.i.PlaySound("Audio/Sound/exp_2", false);
            break;

        case EXP_VAL_10:
            AudioFactory.i.PlaySound("Audio/Sound/exp_3", false);
            break;
        }
    }

    void Update()
    {
        if (this.isMove)
        {
            this.transform.Translate(transform.TransformDirection(this.speed * Time.deltaTime * 3));
            // Arrival is tested as within 25 units rather than exact, because the step scales with
            // deltaTime and can overshoot.
            if (Vector3.Distance(this.targetPos, this.transform.position) <= 25)
            {
                // Effect position is in the user anchor's local space, offset by +120 x and -120 y
                // plus jitter of -30 to 30 and -10 to 10 so repeated pickups scatter.
                Transform expAncher = UIParent.GetUI<MainUI>().objUserUI.transform.FindChild("UserAncher");
                Vector3 expTarget = expAncher.transform.localPosition;
                expTarget.x += 120;
                expTarget.y -= 120f;
                
                expTarget.x += CommonUtils.GetRandomInt(-30, 30);
                expTarget.y += CommonUtils.GetRandomInt(-10, 10);

                expTarget.z = 0;

                ExpEffectUI.i.ShowExpEffect(expTarget);
                if (this.IsPetExp)
                {
                    PetCareMgr.i.AddPickedExp(petId, expValue);
                }
                else
                {
                    PetCareMgr.i.AddUserExp(userId, expValue);
                }
                this.isMove = false;
                Destroy(gameObject);
            }
        }
        // Each frame, local z is capped at ActScope[3], minus 30 in the lobby, bathroom and
        // bedroom; for example, ActScope[3] of 200 in the lobby clamps z to 170.
        if (House.i != null)
        {
            float maxZ = House.i.ActScope[3];
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                maxZ = House.i.ActScope[3] - 30;
            }
            else if (GlobalParameters.CurLocation == Location.Yard)
            {
                maxZ = House.i.ActScope[3];
            }
            else if(GlobalParameters.CurLocation == Location.BathRoom || GlobalParameters.CurLocation == Location.BedRoom) 
            {
                maxZ = House.i.ActScope[3] - 30;
            }
            if (this.transform.localPosition.z >= maxZ)
            {
                Vector3 tmpPos = this.transform.localPosition;
                tmpPos.z = maxZ;
                this.transform.localPosition = tmpPos;
            }
        }
    }

    #region 触发不知道是否还有用

    /// <summary>
    /// Empty overrides: trigger contacts do nothing for this pickup.
    /// </summary>
    public override void OnTriggerEnter(Collider collisionInfo)
    {

    }

    public override void OnTriggerExit(Collider collisionInfo)
    {

    }

    public override void OnTriggerStay(Collider collisionInfo)
    {

    }
    #endregion
}
