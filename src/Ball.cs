/*
 * Drives a ball item that the selected pet can keep heading back. A double tap (OnDoubleTapImpl)
 * lines up all pets, drops the ball above the selected pet and opens the play UI. During play,
 * each finger-down (CallOnFingerDown) launches the ball on a computed arc toward the pet's head
 * and counts one play. A head collision knocks the ball back, and a floor collision ends play
 * through EndPlay, which rewards the pet and reports progress. Outside play, drags move the ball
 * and a tap nudges it along z, while a shadow object follows it at floor height. The steps share
 * isPlayingBall, petAI, petTf and playCount, and several of them also advance guide step 5.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// 球
/// 碰到地板结束玩球
/// 碰到宠物辫成宠物状态玩球
/// </summary>
[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Ball : ItemBase
{
    /// <summary>
    /// Set by OnDoubleTapImpl and cleared by EndPlay. While it is true, drags are swallowed,
    /// finger-downs launch the ball and collisions are scored.
    /// </summary>
    bool isPlayingBall; //正在玩球

    /// <summary>
    /// Head collider of the playing pet. It is set by the first head hit or by the lookup in
    /// CallOnFingerDown, and EndPlay clears it so each session finds it again.
    /// </summary>
    Transform petTf; //宠物的位置
    NNPetAI petAI;
    /// <summary>
    /// Vertical launch velocity last computed in CallOnFingerDown.
    /// </summary>
    private float forceY = 0; //落地冲力的y

    //名字特有属性
    int minPosY = 13; //球停的位置
    /// <summary>
    /// Horizontal speed. A head hit resets it to 120, and a launch sets it to 100 plus a random
    /// offset.
    /// </summary>
    float forceX = 120; //落地冲力的x
    /// <summary>
    /// Shadow created in Start beside the ball rather than under it, so OnDestroy has to remove it
    /// separately.
    /// </summary>
    Transform shadowTrans;
    /// <summary>
    /// Height of the shadow above the floor; Start raises it to 0.3 in the yard.
    /// </summary>
    float shadowY = 0.1f;
    /// <summary>
    /// Set once the guide-step-5 distance check in Update fires, so that step advance and finger
    /// placement happen only once. Nothing in this class resets it.
    /// </summary>
    bool IsPause;
    void Start()
    {
        // Rotation is unfrozen so the ball can roll; a drag freezes it and the drag end unfreezes
        // it again.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        // Only the first Start builds the shadow. It also lifts the ball to 170 above the floor,
        // keeping the ball's current local x and z.
        if (shadowTrans == null)
        {
            shadowTrans = UnityTools.GetResources<GameObject>("ItemRes/Other/shadow").transform;
            // Reparenting to the ball's parent lets the shadow share the ball's local coordinates,
            // so the local x and z can be copied across directly.
            shadowTrans.parent = transform.parent;
            Vector3 pos = transform.localPosition;
            if (GlobalParameters.CurLocation == Location.Yard)
              shadowY = 0.3f;
            pos.y = GlobalParameters.CurFloorPositionY + shadowY;
            shadowTrans.localPosition = pos;


            pos.y = GlobalParameters.CurFloorPositionY + 170;
            transform.localPosition = pos;
            // During guide step 5 the pets are moved into their play positions, the guide finger
            // points up at the ball, and the bag UI is closed.
            if (UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == 5)
            {
                

                LetPetsAwayFromBall();
                //指引用手指
                Vector3 screenPoint = GameUtils.WorldToScreenPoint(transform.position);
                UIParent.GetUI<UserGuideUI>().SetFingerPosition(UICamera.currentCamera.ScreenToWorldPoint(screenPoint), E_FINGER_DIRECTION.E_UP);

                BagUI bagUI = UIParent.GetUI<BagUI>();
                if(null != bagUI)
                {
                    BagUI.i.OnClickClose(null);
                }
            }
        }


    }




    void Update()
    {
        // Each frame the shadow copies the ball's x and z, with y pinned at floor plus shadowY.
        if (shadowTrans != null)
        {
            Vector3 pos = transform.localPosition;
            pos.y = GlobalParameters.CurFloorPositionY + shadowY;
            shadowTrans.localPosition = pos;
        }
        // Runs only in guide step 5 before the first launch, when playCount is 0. Once the ball is
        // more than 80 units from the head (6400 is 80 squared), the ball is frozen in place, the
        // guide advances and the finger points at a spot 30 units right of and above it.
        if (!IsPause && isPlayingBall && UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == 5)
        {
            if (transform == null || petTf == null) return;
            if (playCount == 0)
            {

                if ((transform.position - petTf.position).sqrMagnitude > 6400)
                {
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    transform.eulerAngles = Vector3.zero;
                    Vector3 screenPoint = GameUtils.WorldToScreenPoint(transform.position + new Vector3(30, 30, 0));
                    UserGuideMgr.i.DoNextStep();
                    UIParent.GetUI<UserGuideUI>().SetFingerPosition(UICamera.currentCamera.ScreenToWorldPoint(screenPoint), E_FINGER_DIRECTION.E_LEFT);
                    IsPause = true;
                }
            }
        }
        // In the house, the ball is never allowed deeper than ActScope[3].
        if (null != House.i && transform.localPosition.z > House.i.ActScope[3])
        {
            Vector3 tempLocal = transform.localPosition;
            tempLocal.z = House.i.ActScope[3];
            transform.localPosition = tempLocal;
        }
    }
    /// <summary>
    /// The shadow is not a child of the ball, so it would outlive the ball without this.
    /// </summary>
    void OnDestroy()
    {
        if (null != shadowTrans)
        {
            Destroy(shadowTrans.gameObject);
        }
    }

    //拖动开始
    public override bool CallOnDragStart(DragGesture gesture)
    {
        // Returning true during play swallows the drag, so the ball cannot be moved mid-session.
        if (isPlayingBall) return true;
        base.CallOnDragStart(gesture);

        // Rotation is frozen while the ball is held; CallOnDragEnd sets it back to None.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        if (UIParent.GetUI<MenuUI>() != null)
            UIParent.GetUI<MenuUI>().MenuClose();
        //更新位置
        UpdatePosition(gesture);

        return true;
    }
    //拖动结束
    public override bool CallOnDragEnd()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        if (null != House.i)
        {
        }
        else if (GlobalParameters.CurLocation == Location.Park)
        {
        }
        //让玩过宠物的状态变回AI状态
        NAICmdBase cmd = NAICmdMgr.i.GetAICmd(tarPet, "follow_ball");
        cmd.targetTf = transform;
        cmd.target = this;
        cmd.pet = tarPet;

        NAIUtils.SetState(tarPet, "humer", "follow_ball", null, null);

        return base.CallOnDragEnd();
    }
    /// <summary>
    /// Projects the ball to the screen to get its depth, then unprojects the gesture point at that
    /// depth so x and y follow the finger.
    /// </summary>
    public override void UpdatePosition(DragGesture gesture)
    {
        Vector3 wPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(transform.localPosition);
        Vector3 tarPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(gesture.Position.x, gesture.Position.y, wPos.z));
        transform.position = tarPos;
        Vector3 local = transform.localPosition;
        // z comes from the mouse's screen height rather than the drag: z = ActScope[3] +
        // percent·480·sign(ActScope[2]−ActScope[3]). For example, with ActScope[3]=100 and
        // ActScope[2]=−300, half height gives z = −140 and full height gives −380, which is
        // clamped to −300.
        float percent = Input.mousePosition.y / Screen.height;

        if (null != House.i)
        {
            local.z = House.i.ActScope[3] + percent * (House.i.ActScope[2] - House.i.ActScope[3]) * 480f / Mathf.Abs(House.i.ActScope[2] - House.i.ActScope[3]);

            if (local.z < House.i.ActScope[2])
            {
                local.z = House.i.ActScope[2];
            }
            // Keeps the ball at least 15 above the floor, using yardFloor1 as the floor in the
            // yard.
            if (GlobalParameters.CurLocation != Location.Yard)
            {
                if (local.y < (GlobalParameters.CurFloorPositionY + 15))
                {
                    local.y = (GlobalParameters.CurFloorPositionY + 15);
                }
            }
            else
            {
                if (local.y < (House.i.yardFloor1.localPosition.y + 15))
                {
                    local.y = (House.i.yardFloor1.localPosition.y + 15);
                }
            }
        }
        transform.localPosition = local;
        // Reuses the same vector so the shadow sits directly under the new ball position.
        local.y = GlobalParameters.CurFloorPositionY + shadowY;
        shadowTrans.localPosition = local;
    }

    //双击开始
    public override bool CallOnDoubleTap(Vector3 pos)
    {
        DebugTool.Log(new object[] { "double click ball !" });
        OnDoubleTapImpl();
        return true;
    }
    private void OnDoubleTapImpl()
    {
        // A double tap during play ends the session instead of starting a new one.
        if (isPlayingBall)
        {
            EndPlay();
            return;
        }
        if (UIParent.GetUI<MenuUI>() != null)
            UIParent.GetUI<MenuUI>().MenuClose();
        // Nothing happens if the user has no pet or the pet IsPlayInYard.
        if (null == PetAICtrl.i.MyPetAI) return; //该用户没宠物
        if (PetAICtrl.i.MyPetAI.IsPlayInYard) return; //正在公园玩（宠物状态斯坦）
        GlobalParameters.IsPlayingBall = true;

        NNPetAI pAI = PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey);
        NAIUtils.SetState(pAI, "stand", "play_ball", null, null);

        petAI = pAI;
        Vector3 pTurePos = pAI.transform.localPosition;
        //玩球时宠物只可以在中线上面
        pTurePos = new Vector3(pTurePos.x, GlobalParameters.CurFloorPositionY, (House.i.ActScope[2] + House.i.ActScope[3]) / 2);

        Vector3 camPos = GlobalParameters.Instance.ActCamera.localPosition;
        bool bInitCamp = false;
        // The camera x is held within [-10, 440]. bInitCamp records that it was clamped, so the
        // camera is tweened there later.
        if (camPos.x > 440)
        {
            camPos.x = 440;
            bInitCamp = true;
        }
        if (camPos.x < -10)
        {
            camPos.x = -10;
            bInitCamp = true;
        }

        // The pet stands 90 right of the camera and is clamped to [ActScope[0], ActScope[1]−50];
        // the camera is then re-derived to keep that 90 offset. For example, camera 500 is clamped
        // to 440, giving pet 530; with ActScope[1]=500 the pet clamps to 450, so the camera moves
        // to 360.
        pTurePos.x = camPos.x + 90; //屏幕中心点
        pTurePos.x = Mathf.Clamp(pTurePos.x, House.i.ActScope[0], House.i.ActScope[1] - 50);
        camPos.x = pTurePos.x - 90;

        if (GlobalParameters.CurLocation == Location.Yard)
        {
            pTurePos.z += 500;
        }

        pAI.transform.localPosition = pTurePos;
        pAI.transform.localEulerAngles = new Vector3(0, -90, 0);

        //其他宠物
        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++)
        {
            string id = (string)PetAICtrl.i.mPetList[i];

            if (GlobalParameters.CurSelectedMyPetData.PetKey == id)
                continue;
            NNPetAI pw = PetAICtrl.i.GetBind(id);

            NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pw, "view_play_ball");
            cmd.targetTf = transform;
            NAIUtils.SetState(pw, "stand", "view_play_ball", null, null);

            Vector3 tp = pw.transform.localPosition;
            tp.x = pTurePos.x - 50 - 20 * i;
            tp.z = pTurePos.z - 30;
            pw.transform.localPosition = tp;
            pw.transform.localEulerAngles = Vector3.zero;
        }
        // The ball is placed 200·scale/7 + 1.4285715 to the pet's left and 150 above it. For
        // example, pet scale 3.5 gives an offset of about 101.43.
        float x = 200 * pAI.transform.localScale.x / 7 + 1.4285715f;
        pTurePos.x = pTurePos.x - x;
        pTurePos.y += 150;
        //转移球
        transform.localPosition = pTurePos;
        transform.localEulerAngles = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        // Gravity is on and the body is non-kinematic, so the ball falls toward the waiting pet.
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        if (bInitCamp)
        {
            Vector3 initCamp = GlobalParameters.Instance.ActCamera.localPosition;
            YXTweenTool.SetTweenPosition(GlobalParameters.Instance.ActCamera.gameObject, 0.5f, initCamp, camPos, null);
        }
        HouseCamera camera = GlobalParameters.Instance.ActCamera.GetComponent<HouseCamera>();
        // moveX is zeroed during play; EndPlay sets it back to the camera's current x.
        if (camera != null)
            camera.moveX = 0;
        if (!isPlayingBall && UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == 5)
        {
            UserGuideMgr.i.DoNextStep();
        }
        isPlayingBall = true;
        // The count restarts at 0 for each session; it drives the knock-back force, the emotion
        // gain and the progress reports.
        playCount = 0;
        PlayBallUI.OpenUI();
        if (null != petAI)
        {
            petAI.EndEat();
            petAI.EndDrink();
        }
        // After one second the pet plays zl_playball.
        StartCoroutine(WaitPlayBall(1f));
    }

    /// <summary>
    /// Places the selected pet and the watching pets the same way as OnDoubleTapImpl, but with the
    /// pet 110 right of the camera and without the ActScope clamp, the yard offset, the camera
    /// tween or moving the ball. Start calls it during guide step 5.
    /// </summary>
    void LetPetsAwayFromBall()
    {
        NNPetAI pAI = PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey);
        NAIUtils.SetState(pAI, "stand", "play_ball", null, null);

        petAI = pAI;
        Vector3 pTurePos = pAI.transform.localPosition;
        //玩球时宠物只可以在中线上面
        pTurePos = new Vector3(pTurePos.x, GlobalParameters.CurFloorPositionY, (House.i.ActScope[2] + House.i.ActScope[3]) / 2);

        Vector3 camPos = GlobalParameters.Instance.ActCamera.localPosition;

        if (camPos.x > 440)
        {
            camPos.x = 440;
        }
        if (camPos.x < -10)
        {
            camPos.x = -10;
        }

        pTurePos.x = camPos.x + 110; //屏幕中心点
        pAI.transform.localPosition = pTurePos;
        pAI.transform.localEulerAngles = new Vector3(0, -90, 0);

        //其他宠物
        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++)
        {
            string id = (string)PetAICtrl.i.mPetList[i];

            if (GlobalParameters.CurSelectedMyPetData.PetKey == id)
                continue;
            NNPetAI pw = PetAICtrl.i.GetBind(id);

            NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pw, "view_play_ball");
            cmd.targetTf = transform;
            NAIUtils.SetState(pw, "stand", "view_play_ball", null, null);

            Vector3 tp = pw.transform.localPosition;
            tp.x = pTurePos.x - 50 - 20 * i;
            tp.z = pTurePos.z - 30;
            pw.transform.localPosition = tp;
            pw.transform.localEulerAngles = Vector3.zero;
        }
    }

    //碰撞类方法
    public void OnCollisionEnter(Collision collision)
    {

        // Collisions count only during play.
        if (isPlayingBall)
        {
            if (collision.gameObject.CompareTag("dog"))
            {
                if (collision.gameObject.name == "HeadCube")
                {
                    // The first head contact caches the head, which CallOnFingerDown then aims at.
                    if (petTf == null) petTf = collision.transform;

                    // addForce is playCount up to 10, then (playCount−10)·2.5 up to 20, then
                    // (playCount−20)·4. For example, 15 plays gives 12.5, so the x velocity change
                    // is −(120+125) = −245.
                    float addForce = playCount; //球被打了次数越多产生的冲力越大
                    if (addForce > 20)
                        addForce = (playCount - 20) * 4;
                    else if (addForce > 10)
                        addForce = (playCount - 10) * 2.5f;
                    // Zeroing the velocity first makes the kick replace the incoming motion rather
                    // than add to it.
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().useGravity = true;
                    forceX = 120; //落地冲力的x
                    Vector3 angle = Vector3.one;
                    angle.x = CommonUtils.GetRandomInt(-5, 5);
                    angle.y = CommonUtils.GetRandomInt(-5, 5);
                    angle.z = CommonUtils.GetRandomInt(-5, 5);
                    GetComponent<Rigidbody>().angularVelocity = angle;
                    GetComponent<Rigidbody>().AddForce(new Vector3(-(forceX + addForce * 10), 70, 0), ForceMode.VelocityChange);
                    AudioFactory.i.PlaySound("Audio/Sound/ball");
                }

            }
            else if (collision.gameObject.CompareTag("floor"))
            {
                // A floor hit ends the session and reports playCount to the task and achievement
                // managers.
                EndPlay();

                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PLAY_BALL, playCount);
                //记录成就进度
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_CATCH_BALLS, playCount);
            }
        }
    }
    /// <summary>
    /// Reached from a floor hit or from a double tap during play, and relies on petAI having been
    /// set by OnDoubleTapImpl.
    /// </summary>
    private void EndPlay()
    {
        GlobalParameters.IsPlayingBall = false;
        // Drops random pick-up experience, from GetRandomInt(2, 4), at the playing pet.
        GameHelper.GetPropManager().CreatPickedExp(CommonUtils.GetRandomInt(2, 4), petAI.transform, petAI.mPetData.m_PetId);
        isPlayingBall = false;
        NAIUtils.SetState(petAI, "ai", string.Empty, null, null);
        for (int i = 0; i < PetAICtrl.i.mPetList.Count; i++)
        {
            string id = (string)PetAICtrl.i.mPetList[i];

            if (GlobalParameters.CurSelectedMyPetData.PetKey == id)
                continue;
            NNPetAI pw = PetAICtrl.i.GetBind(id);
            NAIUtils.SetState(pw, "ai", string.Empty, null, null);
        }
        petTf = null;

        // Each play is worth 2 emotion, which is taken from the item's num, floored at 0. For
        // example, 7 plays add 14 emotion, and num 10 becomes 0.
        int emotion = playCount * 2;
        petAI.mPetData.m_emotion.mValue = petAI.mPetData.m_emotion.mValue + emotion;
        mData.num -= emotion;
        if (mData.num < 0) mData.num = 0;
        HouseCamera camera = GlobalParameters.Instance.ActCamera.GetComponent<HouseCamera>();
        if (camera != null)
            camera.moveX = GlobalParameters.Instance.ActCamera.localPosition.x;
        if (PlayBallUI.i != null)
        {
            PlayBallUI.i.CloseUI();
        }
        //发送管理命令服务器&将宠物新的情绪值和经验值发送给服务器
        PetCareMgr.i.SendPetPlayMsg(petAI.mPetData, mData, playCount);

    }
    /// <summary>
    /// 射击方法接口
    /// </summary>
    /// <param name="e"></param>
    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        // During play, a tap relaunches the ball toward the pet's head; outside play it only
        // nudges the ball.
        if (isPlayingBall)
        {
            if (UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == 5)
            {
                UserGuideMgr.i.DoNextStep();
            }
            // Zeroing the velocity makes the velocity change below the ball's exact launch
            // velocity.
            GetComponent<Rigidbody>().velocity = Vector3.zero;

            // petTf is set when the head first hits the ball; a tap during play before that first
            // contact aims at the playing pet's head.
            if (petTf == null) petTf = GameTool.FindTransformInChildren(petAI.transform, "HeadCube");
            // The launch aims 5 units above the head collider.
            Vector3 head = petTf.position; //头顶
            head.y = head.y + 5;
            // Horizontal speed is 100 plus a random offset, the flight time is t =
            // xDistance/forceX, and the vertical speed is (½·g·t² − yDistance)/t. For example,
            // xDistance 150 with an offset of 50 gives t = 1; with g = 9.81 and yDistance 20 this
            // gives forceY ≈ −15.1.
            float xDistance = Mathf.Abs(head.x - transform.position.x); //两者的水平距离
            int dis = CommonUtils.GetRandomInt(-20, 51);
            forceX = 100;
            forceX = forceX + dis; //离的越远给个一的冲量
            float t = xDistance / forceX; //玩/游戏中用来计算投掷时间，单位是秒
            Vector3 gravity = Physics.gravity; //重力加速度. Vx表示x轴上的重力加速度，Vy表示y轴上的重力加速度
            float yDistance = Mathf.Abs(head.y - transform.position.y); //两者的上下距离
            forceY = (0.5f * -gravity.y * t * t - yDistance) / t; //计算出来垂直方向的冲力
            Vector3 force = new Vector3(forceX, forceY, 0);
            GetComponent<Rigidbody>().useGravity = true;
            Vector3 angle = Vector3.one;
            angle.x = CommonUtils.GetRandomInt(-5, 5);
            angle.y = CommonUtils.GetRandomInt(-5, 5);
            angle.z = CommonUtils.GetRandomInt(-5, 5);
            GetComponent<Rigidbody>().angularVelocity = angle;
            GetComponent<Rigidbody>().AddForce(force, ForceMode.VelocityChange);
            Vector3 tTemp = transform.position;
            // Snapping to the head's z keeps the flight in the head's plane.
            tTemp.z = petTf.position.z;
            transform.position = tTemp;
            if (UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == 5)
            {
                UserGuideMgr.i.DoNextStep();
            }

            playCount++;
            if (PlayBallUI.i != null)
            {
                // The UI shows the current count against the user's MaxBallPlayCount.
                PlayBallUI.i.UpdateBallCount(playCount, UserMgr.i.MyUserData.MaxBallPlayCount);
            }
            // The pet plays its heading action after 70% of the flight time.
            StartCoroutine(WaitPlayBall(t * 0.7f));
        }
        else
        {
            // Outside play, a tap pushes the ball toward −z with a random velocity change from
            // GetRandomInt(-50, -20).
            Vector3 v = new Vector3(0, 0, CommonUtils.GetRandomInt(-50, -20));
            GetComponent<Rigidbody>().AddForce(v, ForceMode.VelocityChange);
        }
        return true;
    }
    /// <summary>
    /// Uses petAI as it is when the delay ends.
    /// </summary>
    IEnumerator WaitPlayBall(float delay)
    {
        yield return new WaitForSeconds(delay);
        NAIUtils.PlayAction(petAI, "zl_playball", null, null);
    }

    /// <summary>
    /// Number of launches in the current session.
    /// </summary>
    int playCount; //玩的次数



    //拖动响应
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        // Drags during play are swallowed. Otherwise the ball follows the finger, and the menu's
        // main button is highlighted while the finger is over it.
        if (isPlayingBall) return true;
        isDraged = true;
        UpdatePosition(gesture);

        if (UIParent.GetUI<MenuUI>() == null) return true;
        GameObject tempObj = GetCurrentHitUIObj();

        if (tempObj != null && tempObj == UIParent.GetUI<MenuUI>().mainBtnTf.gameObject)
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMainOn();
        }
        else
        {
            UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain();
        }
        return true;
    }

    public override void OnTriggerExit(Collider collisionInfo)
    {

    }
    public override void OnTriggerEnter(Collider collisionInfo)
    {

    }

    public override void OnTriggerStay(Collider collisionInfo)
    {
    }
}
