/*
 * Controls a balloon item that rises with growing upward acceleration until it reaches the top of
 * the camera view at its depth, then drifts sideways with a random push at most every 10 seconds.
 * Touching it makes it kinematic so it can be dragged, and releasing it through finger up or drag
 * end calls ReleaseBallon to restart the rise. A balloon with a parent forwards touch, drag, init,
 * cleanup and recovery to that parent and skips its own Update. Gift balloons stay kinematic, and
 * Update, GC and the touch and drag handlers ignore them. InitItem runs once per parent chain and
 * shows and textures the top and bottom parts from the item's data.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using System.Collections.Generic;
using System;
using Com.Zalsafen.Game.Manager;
[RequireComponent(typeof(Rigidbody))]
public class Balloon : ItemBase
{

    /// <summary>
    /// Part transforms that InitItem shows only when the item's emboitement is non-empty. Bottom
    /// parts also need at least two '|'-separated fields.
    /// </summary>
    public Transform[] tops, btms;
    public static float TOP_Y = 140;

    private bool isTouched = false;
    private DateTime preUpdate = DateTime.Now;

    private Vector3[] localTopPosArr, localBtmPosArr;
    private Quaternion[] localTopRotationArr, localBtmRotationArr;
    private bool first = true;
 
    /// <summary>
    /// Rising phase flag. ReleaseBallon sets it, and reaching the top clears it.
    /// </summary>
    private bool startCalTime;
    /// <summary>
    /// Seconds spent rising; the upward acceleration is 20·upTime, so after 0.5 s it is 10
    /// units/s².
    /// </summary>
    private float upTime;
    /// <summary>
    /// Time.time of the last sideways push; 0 makes the next push happen immediately.
    /// </summary>
    private float preAddForceTime;
    /// <summary>
    /// Set on reaching the top and enables the sideways drift; a touch or a release clears it.
    /// </summary>
    private bool updTop;

    public bool isGift = false;
    private static float DIS_Z = 0;
    /// <summary>
    /// When set, this balloon is a sub-part that delegates its behaviour to parent.
    /// </summary>
    public Balloon parent;
    private bool isReachTop;
    public bool inited = false;

    /// <summary>
    /// The balloon faces 90° about y and starts 50 above the floor.
    /// </summary>
    public void Start()
    {
        transform.eulerAngles = new Vector3(0, 90, 0);
        transform.localPosition = new Vector3(transform.localPosition.x, GlobalParameters.CurFloorPositionY + 50, transform.localPosition.z);
    }

    /// <summary>
    /// Sets up the parts for the item id, then starts the balloon rising.
    /// </summary>
    public override void Init()
    {
        base.Init();
        InitItem(mData.sId);
        ReleaseBallon();
    }
    public void Update()
    {

        // Child and gift balloons run no movement of their own here.
        if (parent != null)
        {
            return;
        }
        if (isGift)
        {
            return;
        }
        if (transform == null)
        {
            return;
        }
        Vector3 pos = transform.position;

        if (House.i == null)
        {
            return;
        }
        // x and z are clamped to the act scope of the item's location: indices 0–1 for x, 2–3 for
        // z.
        int[] actScope = House.i.GetActScope(mData.location);
        pos.z = Mathf.Clamp(pos.z, actScope[2], actScope[3]);
        pos.x = Mathf.Clamp(pos.x, actScope[0], actScope[1]);

        float posY = GetValidPosY();

        transform.position = pos;


        // Reaching the top of the view stops the rising; the balloon then stays in its area and
        // drifts sideways.
        if (!isDraged && pos.y > posY)
        {
            // When not being dragged, the balloon is pinned at the top and the rising stops.
            pos.y = posY;
            transform.position = pos;
            startCalTime = false;
            upTime = 0;
            updTop = true;
            isReachTop = true;
        }
        else if (startCalTime == true)
        {
            upTime += Time.deltaTime;
            // Acceleration mode ignores mass, and the rise speeds up the longer it lasts.
            GetComponent<Rigidbody>().AddForce(Vector3.up * 20 * upTime, ForceMode.Acceleration);
        }

        // Drift applies only while the body is non-kinematic, so a held balloon does not drift.
        if (updTop && !GetComponent<Rigidbody>().isKinematic)
        {
          
            // At most once every 10 s the velocity is zeroed and a random x impulse from
            // GetRandom(-3f, 4f) is applied.
            if (preAddForceTime == 0 || Time.time - preAddForceTime > 10)
            {
               
                first = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().AddForce(Vector3.zero);
                preAddForceTime = Time.time;

                float dis = CommonUtils.GetRandom(-3f, 4f);
         
                
                GetComponent<Rigidbody>().AddForce(new Vector3(dis, 0, 0), ForceMode.Impulse);
            }
        }



    }

    /// <summary>
    /// Returns the floor height plus the half-height of the view frustum at the balloon's distance
    /// along z. For example, a distance of 500 with a 60° field of view gives 500·tan 30° ≈ 288.7
    /// above the floor.
    /// </summary>
    private float GetValidPosY()
    {
        Vector3 myPos = transform.position;

        float distance = Mathf.Abs(myPos.z - GlobalParameters.Instance.ActCamera.position.z);

        float halfFov = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().fieldOfView / 2;


        return distance * (Mathf.Tan(halfFov * Mathf.Deg2Rad)) + GlobalParameters.CurFloorPositionY;
    }





    /// <summary>
    /// Hands the balloon back to physics without gravity and gives one sideways-and-up acceleration
    /// of (xRandom·10, 100) with xRandom in GetRandom(-10, 20f). It then resets the rise, drift and
    /// push state so that Update starts a fresh rise, and sets the scale to 3.
    /// </summary>
    private void ReleaseBallon()
    {   
        Debug.Log("Ball ReleaseBallon .");
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
   

        float xRandom = CommonUtils.GetRandom(-10, 20f);
    
      
        GetComponent<Rigidbody>().AddForce(new Vector3(xRandom*10, 100, 0), ForceMode.Acceleration);
        isDraged = false;
        preAddForceTime = 0;
     
        startCalTime = true;
        updTop = false;
        isReachTop = false;

        transform.localScale = Vector3.one * 3;
    }


    IEnumerator PreRiseUp()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Gifts stay kinematic and without gravity.
    /// </summary>
    public void InitGift()
    {
        isGift = true;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// Child balloons forward to the root, and gifts are never destroyed here.
    /// </summary>
    public void GC()
    {
        if (parent != null)
        {
            parent.GC();
            return;
        }
        if (isGift)
        {
            return;
        }
        Destroy(gameObject);

    }
    /// <summary>
    /// 回收气球
    /// </summary>
    /// <param name="param"></param>
    /// <param name="manual">是否手动操作，触发删除操作，扔出可影响。</param>
    /// <returns></returns>
    public bool RecoverItem(object param, bool manual = true)
    {
        // Child balloons forward to the root. Outside the user's own room the item cannot be
        // removed.
        if (parent != null)
        {
            return parent.RecoverItem(param, manual);
        }
        //非自己房间不能移出道具
        if (!UserMgr.i.IsMyRoom)
            return false;
        //手动操作则删除
        if (manual)
        {
            //将装饰从地图上消失
            mData.location = Location.None;
            List<BagItem> dels = new List<BagItem>();
            dels.Add(mData);
            GameBridge.logicMgr.GetLogic<BagLogic>().SubmitPlace(dels);
        }
        return true;
    }
    //=================================================实现接口
    public override void CallGC(bool manual = false)
    {
        base.CallGC(manual);
        RecoverItem(null, manual);
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        base.CallOnFingerDown(e);
        // A touch on a child part is handled by the root balloon.
        if (parent != null)
        {
            parent.TouchBalloon(e);
            return true;
        }
        TouchBalloon(e);
        return true;
    }

    public void TouchBalloon(FingerDownEvent e)
    {
        if (isGift)
        {
            return;
        }

        base.CallOnFingerDown(e);
        // The balloon is held kinematic while touched so drags can position it. Clearing the top
        // and drift flags means it rises anew after release.
        if (GetComponent<Rigidbody>().isKinematic == false)
        {

            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
        }
        updTop = false;
        isReachTop = false;

    }



    /// <summary>
    /// The base drag handler runs on this object before a child forwards the drag to its parent.
    /// </summary>
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {

        base.CallOnDrag(gesture, position);

        transform.localEulerAngles = new Vector3(0, 90, 0);

        if (parent != null)
        {
            return parent.CallOnDrag(gesture, position);
        }
        if (isGift)
        {
            return false;
        }
        base.CallOnDrag(gesture, position);

        transform.localEulerAngles = new Vector3(0, 90, 0);


        Vector3 pos = transform.position;

        float yPos = GetValidPosY();

        // While dragging, the balloon cannot be lifted above the top of the view at its depth.
        if (pos.y >= yPos)
       {
            pos.y = yPos;
            transform.position = pos;
        }

        return true;
    }

    public override bool CallOnFingerUp()
    {


        if (isGift)
        {
            return false;
        }

        ReleaseBallon();
        return true;
    }



    /// <summary>
    /// Only the first call in a parent chain does any work, and it runs on the root. param must be
    /// the item id string.
    /// </summary>
    public void InitItem(object param)
    {
        if (parent != null && parent.inited)
        {
            return;
        }

        if (parent != null && (!parent.inited))
        {
            parent.InitItem(param);
            return;
        }
        inited = true;
        String sItemId = ((String)param);
        StdItem balloonItem = ItemMgr.i.GetStdItem(sItemId);

        if (tops != null)
        {
            // The original local pose of each part is recorded before the part is shown or hidden.
            localTopPosArr = new Vector3[tops.Length];
            localTopRotationArr = new Quaternion[tops.Length];
            for (int i = 0; i < tops.Length; i++)
            {
                Transform trans = tops[i];
                localTopPosArr[i] = trans.localPosition;
                localTopRotationArr[i] = trans.localRotation;
                if (CommonUtils.IsEmpty(balloonItem.emboitement))
                {
                    trans.gameObject.SetActive(false);
                }
                else
                {
                    trans.gameObject.SetActive(true);
                    GameTool.LoadAndSetTextureByItemId(sItemId, trans);
                }
            }
        }

        if (btms != null)
        {
            localBtmPosArr = new Vector3[btms.Length];
            localBtmRotationArr = new Quaternion[btms.Length];
            for (int i = 0; i < btms.Length; i++)
            {
                Transform trans = btms[i];
                localBtmPosArr[i] = trans.localPosition;
                localBtmRotationArr[i] = trans.localRotation;
                if (CommonUtils.IsEmpty(balloonItem.emboitement))
                {
                    trans.gameObject.SetActive(false);
                }
                else
                {
                    String[] tempStrArr = balloonItem.emboitement.Split(new char[] { '|' });
                    if (tempStrArr.Length < 2)
                    {
                        trans.gameObject.SetActive(false);
                    }
                    else
                    {
                        trans.gameObject.SetActive(true);
                        // Bottom parts use the item's texture path with "_1" appended.
                        GameTool.LoadAndSetTextureByPath(GameTool.GetTexturePathByItemId(sItemId) + "_1", trans);
                    }
                }
            }
        }

        transform.localScale = Vector3.one * 3;
    }

    public override bool CallOnDragEnd()
    {

        if (isGift)
        {
            return false;
        }

        ReleaseBallon();





        // Releases the balloon and ends any pet's following of this item.
        PetAICtrl.i.EndFollowItem(this);


        return true;
    }
    public override void OnTriggerEnter(Collider collisionInfo)
    {
    }

    public override void OnTriggerExit(Collider collisionInfo)
    {

    }

    public override void OnTriggerStay(Collider collisionInfo)
    {
    }

}
