/*
 * Drives one placed home or yard decoration. SetData receives the BagItem and, based on its Sub
 * type, sId and day or night, disables colliders, attaches or re-enables particle and texture
 * add-ons loaded by resource path, and may start a repeating camera particle loop. In placement
 * mode, drag gestures are clamped and turned into MovePaintItem calls on the paint manager, and
 * trigger callbacks report wall or floor contacts to it. Taps either open the editor or run the
 * treasure-find, photo-album and yard-toy flows. The photo flow chains GetPhoto,
 * SelectPhotoCallBack, WaittoLoad and UploadOk through callbacks that share imgPath and data, and
 * the swing toy shares petAI, yardToyAI and swingCount across a chain of tween callbacks that the
 * reset methods clear.
 */
using System;
using System.Collections;
using System.IO;

using UnityEngine;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Dto;

//新版家园设计背景墙
public class PaintItemSrc : ItemBaseFG
{
    public NNPetAI tarPet;

    private const int SHAKE_AIXS_X = 1;

    private const int SHAKE_AIXS_Z = 2;

    /// <summary>
    /// Measured in seconds by WaitForSeconds in DoCameraCherryFalling, so each cycle waits 600 s
    /// (ten minutes) before spawning the camera particles.
    /// </summary>
    private const int CameraCheeryFallingInterval = 600;
    
    /// <summary>
    /// Resource folder prefix with the item's sId appended. The loaded effect is named after sId,
    /// so later FindChild(sId) lookups find and reuse it instead of loading it again.
    /// </summary>
    private const string PaintAddedEffectPath = "Prefab/PaintParticle/";
    
    /// <summary>
    /// Prefix for the night texture, which ChangePaintTexture loads as this folder plus the item's
    /// sId.
    /// </summary>
    private const string PaintAddedTexturePath = "Prefab/PaintTexture/";
    
    /// <summary>
    /// Starts true; only the setter below reacts to changes.
    /// </summary>
    private bool _isCommited = true;

    public BagItem data;

    /// <summary>
    /// Holds the latest camera particle instance so the next cycle of DoCameraCherryFalling can
    /// destroy it before spawning another.
    /// </summary>
    private GameObject currCherryFalling;
    
    public bool IsCommited
    {
        get { return this._isCommited; }
        set { 
            this._isCommited = value;
            // Setting true at night on an item whose Sub is 43 re-adds the glow child. Setting
            // false, or setting true by day, only stores the flag.
            if (value && !GameTool.IsDay() && data.Sub==43) {
                AddYardLightGlow();
            }
        }
    }

    /// <summary>
    /// Vector3.zero serves as the "no drag in progress" value: CallOnDrag stores the first pointer
    /// position here and CallOnDragEnd resets it.
    /// </summary>
    private Vector3 lastPos = Vector3.zero;

    //判断玩家一次拖动的最大值，防止Debug可以在一次距离里加很大数值
    private float maxSpeed = 10f;

    /// <summary>
    /// Local path of the picked photo, written by SelectPhotoCallBack and read half a second later
    /// by WaittoLoad as the upload source.
    /// </summary>
    private string imgPath = string.Empty;
    
    private bool bIsShaking;

    private UnityTimer shakeTimer;

    private ItemShaker itemShaker;

    /// <summary>
    /// Time of the last OnTriggerStay check that actually ran, used to limit those checks to one
    /// per second.
    /// </summary>
    private float preChkStayTime = Time.time;
    
    //------------------------
    YardToyBaseAI yardToyAI = null;
    /// <summary>
    /// Set only while the swing is in use. IsUsed is true whenever this is non-null, and the reset
    /// methods clear it.
    /// </summary>
    NNPetAI petAI = null;
    
    
    Vector3 dftAngle = Vector3.zero;    // 缺省的角度
    int swingCount = 0;                 //秋千摆动计数器
    /// <summary>
    /// Number of tween legs SwingComplelte counts before stopping the swing; with 0.5 s legs, 8
    /// gives roughly 4 s of swinging.
    /// </summary>
    int maxSwingCount = 8;             //最大摆动计数器
    
    public PaintItemSrc()
    {
        
    }

    /// <summary>
    /// Call this before taps, drags or trigger exits reach the object, because those handlers read
    /// data directly. Each add-on is a child named after the item's sId, so an existing one is
    /// re-enabled rather than loaded twice.
    /// </summary>
    public void SetData(BagItem item)
    {
        this.data = item;
        // Bath and Ceiling items lose their BoxCollider, so that collider no longer takes part in
        // trigger contacts or raycasts.
        if (item.Sub == (int) PaintSubs.Bath || item.Sub == (int)PaintSubs.Ceiling)
        {
            BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = false;
            }
        }
        
        // 播放背景墙粒子特效
        if (item.Sub == (int) PaintSubs.Wallpaper && !item.isExpire && item.std.hasAddedEffect) {
            
            //12月活动挂灯笼
            if (item.sId == "42a01003") {// 绿色夜光挂灯笼
                // This one sId shows its effect only at night; by day nothing is created or
                // enabled for it here.
                if (!GameTool.IsDay()) {
                    Transform effect = this.transform.FindChild(item.sId);
                    if (effect != null) {
                        effect.gameObject.SetActive(true);
                    } else {
                        CreatPaintAddedEffect(item);
                    }
                }
            } else {
                Transform effect = this.transform.FindChild(item.sId);
                if (effect != null) {
                    effect.gameObject.SetActive(true);
                } else {
                    CreatPaintAddedEffect(item);
                }
            }
            
            //为了节省性能，使用stayer组件，只在祖母树庭院种粒子
            if (item.sId == "42a01001") {
                // Only this sId starts the repeating camera particle coroutine, and each further
                // SetData call on it starts another coroutine chain.
                StartCoroutine(DoCameraCherryFalling());
            }
        }
        
        // 变更背景墙的贴图
        if (!GameTool.IsDay() && item.std.hasAddedTexture) {
            // At night the night texture replaces the main texture for any item whose template has
            // one, whatever its Sub.
            ChangePaintTexture();
        }
    }
    
    /// <summary>
    /// 创建背景墙挂件效果
    /// </summary>
    /// <param name="item"></param>
    void CreatPaintAddedEffect(BagItem item) {
        // Loads the prefab named after the item's sId and passes this transform as the callback
        // parameter, which becomes the parent.
        UnityTools.GetRes<GameObject>(PaintAddedEffectPath + item.sId, item.sId, delegate(string Path, string name, object obj, object param) {
            Transform par = param as Transform;
            GameObject effect = obj as GameObject;
            if (par != null && effect != null) {
                // The prefab's local pose is read before reparenting and written back afterwards.
                // Assigning transform.parent keeps the world pose, so restoring the local values
                // places the effect at its authored offset relative to this item.
                Vector3 position = effect.transform.localPosition;
                Vector3 angle = effect.transform.localEulerAngles;
                Vector3 scale = effect.transform.localScale;
                effect.name = name;
                effect.transform.parent = par;
                effect.transform.localPosition = position;
                effect.transform.localEulerAngles = angle;
                effect.transform.localScale = scale;
            }
        }, this.transform);
    }
    
    
    /// <summary>
    ///  12月活动-更换背景墙贴图
    /// </summary>
    public void ChangePaintTexture()
    {
        // Does nothing until SetData has stored data, or when the template has no added texture.
        if (data != null && data.std.hasAddedTexture) {
            UnityTools.GetRes<Texture>(PaintAddedTexturePath + data.sId, data.sId, delegate(string Path, string name, object obj, object param) {
                    Transform tf = param as Transform;
                    Texture texture = obj as Texture;
                    if (tf != null && texture != null)
                    {
                        tf.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
                        
                        //秋千——特殊需求(切换贴图也需要改变秋千面板的贴图)
                        if (data.sId=="42c01001") {
                            // The swing item has a child panel that uses the same texture, so the
                            // panel is updated too.
                            Transform trapeze = tf.FindChild("trapeze_swing");
                            if (trapeze != null) {
                                trapeze.gameObject.GetComponent<Renderer>().material.mainTexture = texture;
                            }
                        }
                    }
                }, this.transform);
        }
    }
    
    
    /// <summary>
    /// 庭院独创需求-添加灯光氛围
    /// </summary>
    public void AddYardLightGlow()
    {
        // Reuses an existing glow child named sId if there is one. Otherwise it loads the glow and
        // resets its local pose to identity, unlike CreatPaintAddedEffect, which keeps the
        // prefab's offsets.
        if (data != null && data.std.hasAddedEffect) {
            if (this.transform.FindChild(data.sId) != null) {
                this.transform.FindChild(data.sId).gameObject.SetActive(true);
            } else {
                UnityTools.GetRes<GameObject>(PaintAddedEffectPath + data.sId, data.sId, delegate(string Path, string name, object obj, object param) {
                    Transform par = param as Transform;
                    GameObject effect = obj as GameObject;
                    if (par != null && effect != null) {
                        effect.name = name;
                        effect.transform.parent = par;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localEulerAngles = Vector3.zero;
                        effect.transform.localScale = Vector3.one;
                    }
                }, this.transform);
            }
        }
    }
    
    /// <summary>
    /// 等待10分钟，在庭院为摄像机层，播放祖母树庭院的背景粒子效果 
    /// </summary>
    /// <returns></returns>
    IEnumerator DoCameraCherryFalling() {
        yield return new WaitForSeconds(CameraCheeryFallingInterval);      //10分钟
        // If the player is not in the yard when the wait ends, the coroutine finishes without
        // restarting, so the loop stops until SetData starts it again.
        if(GlobalParameters.CurLocation == Location.Yard && data!=null) {
            //前一次为DoCameraCherryFalling效果创建的父节点存在
            if (currCherryFalling != null) {
                UnityTools.Destroy(currCherryFalling);
            }
            // The effect is parented under House.i.ActCamera rather than this item, so the
            // particles follow the active camera.
            UnityTools.GetRes<GameObject>(PaintAddedEffectPath + data.sId, data.sId, delegate(string Path, string name, object obj, object param) {
                    Transform parent = param as Transform;
                    GameObject effect = obj as GameObject;
                    if (parent != null && effect != null) {
                        currCherryFalling = effect;
                        currCherryFalling.name = name;
                        currCherryFalling.transform.parent = parent;
                        currCherryFalling.transform.localPosition = new Vector3(0,40, 40);      //背景粒子的效果一部分是从天而降，另一部分是从地上冒起来，+40的缘故是背景是从地上冒起来的，+40修正一下
                        currCherryFalling.transform.localEulerAngles = Vector3.zero;
                        currCherryFalling.transform.localScale = Vector3.one;
                    }
                 }, House.i.ActCamera); 
            // After 8 s the emitter stops creating new particles. The object itself is kept until
            // the next cycle destroys it.
            yield return new WaitForSeconds(8);       //存留8秒后，停止播放带ParticleEmitter组件的粒子效果运动
            if (currCherryFalling != null) { 
                var emitter = currCherryFalling.GetComponent<ParticleEmitter>();
                if (emitter != null) {
                    emitter.emit = false;
                }
            }
            // Starts a fresh coroutine instance rather than looping in place, so each cycle is a
            // 600 s wait plus 8 s of display.
            StartCoroutine(DoCameraCherryFalling());  //递归分支，无线的过去10分钟，存留8秒
        }
    }

    public override string GetKey()
    {
        return "furniture";
    }

    /// <summary>
    /// hook drag-down事件
    /// </summary>
    /// <param name="gesture"></param>
    /// <param name="position"></param>
    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        // The item moves only when the paint manager is in placement mode, its Sub is none of the
        // listed fixed types, it is neither a mutex nor a house item, and it is already the
        // manager's selected transform. Otherwise the drag just makes it the selection and returns
        // false, so moving it needs a further drag.
        if (GameHelper.GetPaintMgr().isInPaintState && data.Sub != (int) PaintSubs.VideoSurveillance &&
            data.Sub != (int) PaintSubs.MagicPortraitBike && data.Sub != (int) PaintSubs.MagicPortraitCar &&
            data.Sub != (int) PaintSubs.SwimRing && data.Sub != (int) PaintSubs.StarLight &&
            data.Sub != (int) PaintSubs.ImageDisplay && data.Sub != (int)PaintSubs.GroundPillow2 && 
            data.Sub!=(int)PaintSubs.Petcustomhouse && data.Sub!=(int)PaintSubs.Springbedcustomhouse &&
            data.Sub != (int)PaintSubs.Interphone && !data.IsMutexPaintItem &&
            !data.IsHousePaintItem && GameHelper.GetPaintMgr().curSelectedItem == this.transform)
        {
            // The position argument is replaced by the raw mouse position and used only for
            // lastPos comparisons; the actual movement comes from DeltaMove.
            position = Input.mousePosition;
            GameHelper.GetPaintMgr().Select(this.data, this.gameObject);
            // The first event of a drag only records the position, so the item does not jump on
            // touch-down.
            if (this.lastPos == Vector3.zero)
            {
                this.lastPos = position;
                return true;
            }

            // No pointer change since the last event means no movement.
            if (this.lastPos == position)
            {
                return true;
            }

            float valX = gesture.DeltaMove.x;

            float valY = gesture.DeltaMove.y;

            // Clamps each axis to ±maxSpeed per event: a DeltaMove.x of 25 becomes 10, -14 becomes
            // -10, and 3 stays 3.
            valX = Mathf.Abs(valX) > maxSpeed ? valX > 0 ? maxSpeed : -maxSpeed : valX;
            valY = Mathf.Abs(valY) > maxSpeed ? valY > 0 ? maxSpeed : -maxSpeed : valY;

            // Deltas of 0.1 or less are ignored. The manager always receives a positive distance,
            // and the direction carries the sign.
            if (Mathf.Abs(valX) > 0.1f)
            {
                if (valX > 0)
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Right, valX);
                }
                else
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Left, -valX);
                }
            }

            if (Mathf.Abs(valY) > 0.1f)
            {
                if (valY > 0)
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Forward, valY);
                }
                else
                {
                    GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Back, -valY);
                }
            }

            this.lastPos = position;
        }
        else
        {
            GameHelper.GetPaintMgr().curSelectedItem = this.transform;
            GameHelper.GetPaintMgr().Select(this.data, this.gameObject,false);
            return false;
        }

        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        return true;
    }

    public override bool CallOnDragEnd()
    {
        // Resets the drag value so the next drag begins with an event that only records the
        // position.
        this.lastPos = Vector3.zero;

        return true;
    }

    /// <summary>
    /// Handles the tap in a fixed order: placement UI first, then findable items, then all other
    /// items. Every branch returns true.
    /// </summary>
    public override bool CallOnTap()
    {
        //(1)打印
        Com.Zalsafen.Common.Tool.DebugTool.Log("click PaintItem! sub=",data.Sub);
        //(2) paintMgr状态不对，item重置
        if (BagUI.gNowType == BagUITypeDef.PAINT || BagUI.gNowType == BagUITypeDef.PAINT_YARD)
        {
            // Claims the selection only if nothing is selected, leaving an existing selection
            // intact.
            if (GameHelper.GetPaintMgr().curSelectedItem == null) {
                GameHelper.GetPaintMgr().curSelectedItem = this.transform;
            }
            
           //庭院独有的功能——移除庭院背景墙氛围灯
            if (data.Sub == 43) {
                if (this.transform.FindChild(data.sId) != null) {
                    UnityTools.Destroy(this.transform.FindChild(data.sId).gameObject);
                }
            }
            
            //(3) 可以切换布置状态
            if (!data.IsMutexPaintItem) {
                GameHelper.GetPaintMgr().GotoPaintEditor(this);
            } else {
                //请先保存布置信息
                TipMgr.i.Alert(LocalLang.CANT_SWITCH_PAINT);
            }
            return true;
        }

        //(5)寻宝场景  
        if (data.std.paintCanFind)
        {
            //陌生人防盗 && 访问其他玩家家园 && 没有超越安保机器人等级且不是自己家园
            if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId && !UserMgr.i.VisitData.IsGuardRobotOverrude)
            {
                if (UserMgr.i.VisitData.guardRobotType == GuardRobotType.Prevent_Stranger || UserMgr.i.VisitData.guardRobotType == GuardRobotType.Prevent_Stranger_Pick_Coin)
                {
                    if (!FrdMgr.i.ContainsFrd(UserMgr.i.curVisitUserId))
                    {
                        TipMgr.i.Alert(string.Empty, LocalLang.U_R_NOT_FRD_CANT_PICK_COIN, LocalLang.CONFIRM);
                        return true;
                    }
                }
            }

            // 画作点击抖动
            this.ShakeItem();

            //(6) 过期点击物品状态重置
            if (data.isMy && !data.PaintIsFindFinished && data.isExpire)
            {
                GameBridge.logicMgr.GetLogic<BagLogic>().ItemExpire(data, null);
            }
            else
            {
                //(7) 不可以修改依赖物体寻宝状态,意味着可以修改基础物体寻宝状态！
                if (data.PaintIsInFind)
                {
                    //我和别人都不能点别人家物体收获奖励
                    if (!UserMgr.i.IsMyRoom && !CommonUtils.IsEmpty(data.findUserId))
                    {
                        return true;
                    }

                    // The find's state is read from child objects: a find_time_left countdown
                    // child, else a find_finish marker, else neither.
                    Transform tf = this.transform.FindChild("find_time_left"); //一次寻宝

                    //(5.1)寻宝倒计时被移除,还在计时
                    if (tf != null)
                    {
                        TimeLeftCtrl tlc = tf.GetComponent<TimeLeftCtrl>();
                        //没到寻宝时间!
                        if (!tlc.IsReadyToHarvest())
                        {
                            // Tapping before the timer is ready only refreshes the countdown
                            // display's alpha.
                            tlc.FreshAlpha();
                        }
                        else
                        {
                            //可以领取了!
                            this.ToHarvestPaint();
                        }
                    }
                    else
                    {
                        //(5.2)(防止极端情况，防止状态没有读入进来)寻宝倒计时能被移除,修改寻宝状态
                        tf = this.transform.FindChild("find_finish");
                        if (tf != null)
                        {
                            this.ToHarvestPaint();
                        }
                        else
                        {
                            //寻宝起始时间还在，生成倒计时时钟
                            if (data.findId != 0)
                            {
                                GameHelper.GetPaintMgr().AddFindTimeLeftCtrlToTf(this.transform, data);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            //抖动
            this.ShakeItem();
            //过期物品直接提交删除
            if (data.isMy && data.isExpire)
            {
                // Expired own items are submitted and the tap ends, so expired album or toy items
                // do nothing else.
                GameBridge.logicMgr.GetLogic<BagLogic>().ItemExpire(data, null);
                return true;
            }
            //手登拍照
            switch ((PaintSubs) data.std.Sub)
            {
                    #region//记忆相册
                    case PaintSubs.PhotoAlbum:
                        // The owner picks a photo while the album is still empty. Otherwise, or
                        // for a visitor, the current image is shown, except in train mode.
                        if (CommonUtils.IsEmpty(data.photoAlbumImgPath) && UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
                        {
                            GetPhoto();
                        }
                        else
                        {
                            if (!GlobalParameters.IsTrainMode) {
                                // Passes the texture of the renderer's second material slot, the
                                // same slot OnTextureGeted writes the photo into, together with
                                // this item.
                                UIParent.AddUIToLayer<PictureViewUI>(UILayerDef.TopLayer, new object[] { this.transform.GetComponent<Renderer>().materials[1].mainTexture, this });
                            }
                        }
                        break;
                    #endregion
                    
                    #region 庭院玩具AI处理
                    case PaintSubs.YardToys:
                        //秋千
                        if (data.sId=="42c01001") {
                            PlayTrapeze();
                        }
                        //独木舟
                        if (data.sId == "42c02001") {
                            PlaySwimming();
                        }
                        break;
                    #endregion
            }
        }
        return true;
    }

    /// <summary>
    /// Charges power before harvesting: 1 in the player's own home for their own find (empty
    /// findUserId), 2 in another home for an unclaimed item. An own-home find with a non-empty
    /// findUserId is harvested without cost. With Power at 1 in a friend's home, the check against
    /// 2 shows the shop alert and returns before anything changes.
    /// </summary>
    private void ToHarvestPaint()
    {
        //扣除体力
        if (UserMgr.i.IsMyRoom)
        {
            //自己的寻宝
            if (CommonUtils.IsEmpty(data.findUserId))
            {

                if (UserMgr.i.MyUserData.Power < 1)
                {
                    TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIP_POWER_NOT_ENOUGH, LocalLang.OKBTN, ShopMgr.i.OpenShopPower);
                    return;
                }
                else
                {
                    // Power is reduced locally before the harvest request is sent.
                    UserMgr.i.MyUserData.Power += -1;
                }
            }
        }
        else
        {
            //其他人家的寻宝
            //不是自己的重要
            if (!CommonUtils.IsEmpty(data.findUserId))
            {
                // Items already claimed by a finder are left alone in other players' homes.
                return;
            }
            if (UserMgr.i.MyUserData.Power < 2)
            {
                TipMgr.i.Alert(LocalLang.HINT, LocalLang.TIP_POWER_NOT_ENOUGH, LocalLang.OKBTN, ShopMgr.i.OpenShopPower);
                return;
            }
            else
            {
                UserMgr.i.MyUserData.Power += -2;
            }
        }
        //(5.3)移除寻宝倒计时时钟，显示寻宝完成图
        GameHelper.GetPaintMgr().RemoveFindTimeLeftCtrlToTf(this.transform, data);

        GameHelper.GetPaintMgr().RemoveFindFinishTf(this.transform, data);

        //发送寻宝结束的数据请求
        GameBridge.logicMgr.GetLogic<BagLogic>().HarvestPaint(data);
        data.findId = 0;    //这句话也暗含在发送寻宝结束的数据请求中
    }
    
    /// <summary>
    /// 获取手机相册照片
    /// </summary>
    public void GetPhoto()
    {
        // Builds a native request for an image sized to the album template. SelectPhotoCallBack
        // runs on the result with the BagItem as its parameter, and the target file is the item's
        // next-version path under the writable folder.
        NativeDto dto = GameTool.GetDto<NativeDto>();
        dto.uiCallback = SelectPhotoCallBack;
        dto.uiCallbackParam = this.data;
        dto.filePath = YxPlat.rwPath + this.data.NextVerPaintConcatPath;
        dto.width = this.data.std.photoAlbumWidth;
        dto.height = this.data.std.photoAlbumHeight;
        dto.optionText = LocalLang.OPTIONS_ALBUM_CAMERA;
        dto.txtOK = LocalLang.OKBTN;
        dto.txtCancel = LocalLang.CANCEL;
        dto.txtReset = LocalLang.RESET;

        // Web builds open a crop and upload page instead. Its query carries the width, height,
        // item id, index and path as Base64-encoded JSON; Facebook web builds open it with
        // Application.OpenURL, and other web builds open it through the native openURL bridge.
        if (YxPlat.IsWebPlayer)
        {
            var param = dto.GetSendJSONObject();
            param.Add("width", dto.width);
            param.Add("height", dto.height);
            param.Add("item_id", this.data.sId);
            param.Add("idx", this.data.idx);
            param.Add("file_path", this.data.NextVerPaintConcatPath);
            dto.url = YxCfgMgr.i.yxCfgData.downServer + "crop/uploadimg.php?param=" + CommonUtils.Base64Encode(param.ToFileString());
            if (YxPlat.IsWebFacebook)
            {
                Application.OpenURL(dto.url);
            }
            else {
                YxPlat.CallNativeJSON("openURL", dto);
            }
        }
        else {
            // Other platforms call the native getPhoto command, and the result returns through
            // dto.uiCallback.
            YxPlat.CallNativeJSON("getPhoto", dto);
        }
    }

    /// <summary>
    /// Stores the picked file path from the response's param field. It shows the new image at once
    /// by loading the next-version path with version 0 into the album material, then queues the
    /// upload.
    /// </summary>
    private void SelectPhotoCallBack(BaseDto dto)
    {
        imgPath = dto.resposeJSON.GetRecd<string>("param");
        BagItem item = dto.uiCallbackParam as BagItem;
        UnityTools.GetRes<Texture>(item.NextVerPaintConcatPath, item.NextVerPaintConcatPath, 0, OnTextureGeted, this.transform);
        StartCoroutine(WaittoLoad(item));
    }

    /// <summary>
    /// Waits 0.5 s, then uploads imgPath under file_key with command 3 and the next-version path as
    /// the target. UploadOk runs on the response.
    /// </summary>
    IEnumerator WaittoLoad(BagItem item)
    {
        yield return new WaitForSeconds(0.5f);
        FileDto fileDto = GameTool.GetDto<FileDto>();
        fileDto.msg = "file";
        fileDto.cmd = "3";
        fileDto.userId = UserMgr.i.MyUserId;
        fileDto.file = item.NextVerPaintConcatPath;
        fileDto.paramObj = item;
        fileDto.netResponseCallback = UploadOk;
        GameTool.UploadFile("file_key", imgPath, fileDto);
    }

    /// <summary>
    /// 图片上传成功后
    /// </summary>
    private void UploadOk(BaseDto dto)
    {
        // Uses this.data rather than the item in fileDto.paramObj. It bumps photoVer and copies
        // the next-version file to PaintConcatPath plus "_" plus the new version; for example,
        // photoVer 2 becomes 3 and the copy ends in _3. It then points photoAlbumImgPath at the
        // base path and reloads it with the new version.
        Transform tf = this.transform;
        BagItem item = this.data;
        item.photoAlbumImgPath = item.NextVerPaintConcatPath;
        if (tf == null || item.photoAlbumImgPath == null)
        {
            return;
        }
        item.photoVer++;
        //重命名文件
        string destName = YxPlat.rwPath + item.PaintConcatPath + "_" + item.photoVer;
        // Any file already at the versioned name is removed before the copy.
        if (File.Exists(destName))
        {
            File.Delete(destName);
        }
        if (File.Exists(YxPlat.rwPath + item.NextVerPaintConcatPath))
        {
            File.Copy(YxPlat.rwPath + item.NextVerPaintConcatPath, destName, true);
        }
        item.photoAlbumImgPath = item.PaintConcatPath;
        UnityTools.GetRes<Texture>(item.PaintConcatPath, item.PaintConcatPath, item.photoVer, OnTextureGeted, this.transform);
    }

    /// <summary>
    /// Writes into materials[1], the album's second material. A null transform, a missing Renderer
    /// or fewer than two materials throw, and the exception is only logged.
    /// </summary>
    private void OnTextureGeted(string path, string name, object obj, object param)
    {
        try
        {
            Transform tf = param as Transform;
            tf.GetComponent<Renderer>().materials[1].mainTexture = obj as Texture;
        }
        catch (Exception e)
        {
            DebugTool.LogError("=====================加载图片 OnTextureGeted:" + e.Message);
        }
    }

  



    /// <summary>
    /// Enter checks run immediately, unlike Stay checks, which are limited in rate.
    /// </summary>
    private void OnTriggerEnter(Collider collisionInfo)
    {
        TriggerEnterOrStay(collisionInfo);
    }

    /// <summary>
    /// Stay fires on every physics step while colliders overlap. Limiting it to placement mode and
    /// one pass per second still re-applies the manager's collision handling periodically.
    /// </summary>
    private void OnTriggerStay(Collider collisionInfo)
    {
        //(1)防空指针
        if (GameHelper.GetPaintMgr() == null)
        {
            return;
        }
        //(2)检测是否进入布置状态
        if (!GameHelper.GetPaintMgr().isInPaintState)
        {
            return;
        }
        //(3)Stay绘制时间间隔大于1秒,用来实现状态检测修正
        if (Time.time - preChkStayTime < 1.0f)
        {
            return;
        }
        //(4)记录上一次触发时间
        preChkStayTime = Time.time;
        //(5)正常作碰撞检测
        TriggerEnterOrStay(collisionInfo);
    }

    /// <summary>
    /// Window curtains and electrical appliances react only to walls. All other items skip mutex
    /// items and the listed tags, and react to floor contact only for Subs 33, 27, 13, 8, 41 and
    /// 32. Every remaining contact goes to SimpleMoveCollisionEnter.
    /// </summary>
    private void TriggerEnterOrStay(Collider collisionInfo)
    {
        //缓冲,防止null和木有数据
        if (data == null)
        {
            return;
        }
        if (data.Sub == (int)PaintSubs.WindowCurtain ||
            data.Sub == (int)PaintSubs.Electricalappliances)
        {
            //窗帘不可以穿墙
            if (collisionInfo.gameObject.CompareTag("wall"))
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionEnter(this.transform, collisionInfo);
            }
        }
        else
        {
            if (data.IsMutexPaintItem)
            {
                return;
            }

            if (collisionInfo.gameObject.CompareTag("dog") || 
                collisionInfo.gameObject.CompareTag("exp") || 
                collisionInfo.gameObject.CompareTag("gold") || 
                collisionInfo.gameObject.CompareTag("shit") || 
                collisionInfo.gameObject.CompareTag("ngui") || 
                collisionInfo.gameObject.CompareTag("rug"))
            {
                return;
            }
            if (collisionInfo.gameObject.CompareTag("floor") && 
                !(data.Sub == 33 ||
                  data.Sub == 27 ||
                  data.Sub == 13 ||
                  data.Sub == 8 ||
                  data.Sub == 41 ||
                  data.Sub == 32))
            {
                
                return;
               
            }
            GameHelper.GetPaintMgr().SimpleMoveCollisionEnter(this.transform, collisionInfo);
        }
    }

    /// <summary>
    /// Mirrors the enter rules for walls and floors but has no mutex check or ignored-tag list, so
    /// exits from dog, gold and similar colliders still reach SimpleMoveCollisionExit.
    /// </summary>
    private void OnTriggerExit(Collider collisionInfo)
    {
        if (data.Sub == (int) PaintSubs.WindowCurtain ||
            data.Sub==(int)PaintSubs.Electricalappliances)
        {
            //窗帘
            if (collisionInfo.gameObject.CompareTag("wall"))
            {
                GameHelper.GetPaintMgr().SimpleMoveCollisionExit(this.transform, collisionInfo);
            }
        }
        else
        {
            //地面碰撞处理
            if (collisionInfo.gameObject.CompareTag("floor") && 
                !(data.Sub == 33 ||
                  data.Sub == 27 ||
                  data.Sub == 13 ||
                  data.Sub == 8 ||
                  data.Sub == 41 ||
                  data.Sub == 32))
            {
                return;
            }
            GameHelper.GetPaintMgr().SimpleMoveCollisionExit(this.transform, collisionInfo);
        }
    }

    /// <summary>
    /// 画作抖动
    /// </summary>
    public void ShakeItem()
    {
        //抖动类型
        var shakeType = data.ItemShakeType;

        // Items whose shake type is None are not shaken; any other type is passed to ItemManager
        // with the template's sId.
        if (shakeType == PaintItemShakeType.None)
        {
            return;
        }

        ItemManager.ShakeItem(this.transform, this.data.std.sId);
    }

    private void PlayTrapeze()
    {
        // A swing already holding a pet, or a pet already playing in the yard, is left untouched.
        if (IsUsed) {
            return;
        }
        if (PetAICtrl.i.CurrPetAI.IsPlayInYard) {
            return;
        }
        
        // Clears any earlier tween and state before the new YardTrapezeAI takes over this item and
        // the current pet.
        PlayToyAIReset();
        this.petAI = PetAICtrl.i.CurrPetAI;
        this.yardToyAI = new YardTrapezeAI();
        this.yardToyAI.StartPlay(this.petAI, this);
    }
    /// <summary>
    /// Stops every iTween on this object and its children and levels the swing panel. It also drops
    /// the pet and AI references, so IsUsed turns false, and resets the swing counter for the next
    /// ride.
    /// </summary>
    public void PlayTrapezeReset(){
        //1. tween取消
        iTween.Stop(this.gameObject, true);
        //2. 秋千本身
        var swingTransform = this.transform.FindChild("trapeze_swing");
        if (swingTransform != null) {
            swingTransform.localEulerAngles = Vector3.zero;
        }
        //3. 片刻
        this.yardToyAI = null;
        this.petAI = null;

        this.swingCount = 0;
    }
    
    //跳跃到秋千完成
    public void OnJumpComplete(object param){
        JumpCallBack();
    }

    /// <summary>
    /// Sets the pet to idle and zeroes its x and z rotation. It then tweens the pet's rotation over
    /// 0.3 s to match the swing's heading, after which CallToSwing seats it.
    /// </summary>
    private void JumpCallBack(){
        //1. 改掉walk状态，切换idle状态
        NAIUtils.SetState(this.petAI,"humer","zl_idle");
        
        //获取目标角度
        var targetAngleNow = petAI.transform.localEulerAngles;
        targetAngleNow.x = 0;
        targetAngleNow.z = 0;
        petAI.transform.localEulerAngles = targetAngleNow;

        //2. 调整和秋千角度一致
        var targetAngle = this.transform.eulerAngles;
        // Both yaws go through the same steps, ending above 360 and up to 720, so the tween runs
        // between comparable values: 30 becomes 390, -30 becomes 690, and 0 becomes 720.
        while(targetAngle.y >= 360) {
            targetAngle.y = targetAngle.y - 360;
        }
        while(targetAngle.y <= 360) {
            targetAngle.y = targetAngle.y + 360;
        }

        while(targetAngleNow.y >= 360) {
            targetAngleNow.y = targetAngleNow.y - 360;
        }
        while(targetAngleNow.y <= 360) {
            targetAngleNow.y = targetAngleNow.y + 360;
        }

        //4. 旋转设置
        YXTweenTool.SetTweenRotation(this.petAI.gameObject,0f,0.3f,targetAngleNow,targetAngle,UITweener.Method.EaseInOut,this.CallToSwing);
    }
    private void CallToSwing(){
        //1. 数据清理
        var swingTransform = this.transform.FindChild("trapeze_swing");
        if (swingTransform == null) {
            return;
        }
        // The pet becomes a child of the swing panel so it rocks with it; SwingComplelte later
        // moves it back under PetAICtrl.
        this.petAI.transform.parent = swingTransform;
        // Starts at +15 degrees and ping-pongs to -15 degrees on local x, 0.5 s per leg.
        swingTransform.localEulerAngles = new Vector3(15f, 0f, 0f);

        //2. 骑着秋千运动
        Hashtable args = new Hashtable();
        args.Add("name","swing");
        args.Add("rotation",new Vector3(-15f,0f,0f));
        args.Add("islocal",true);
        args.Add("time",0.5f);
        args.Add("easetype",iTween.EaseType.linear);
        args.Add("looptype",iTween.LoopType.pingPong);
        // iTween finds the callback by this string on this.gameObject and calls it at the end of
        // each ping-pong leg, so renaming SwingComplelte breaks the count.
        args.Add("oncomplete","SwingComplelte");
        args.Add("oncompleteparams",swingTransform.gameObject);
        args.Add("oncompletetarget",this.gameObject);
        iTween.RotateTo(swingTransform.gameObject,args);
    }
    
    //秋千运动完成
    public void SwingComplelte(object param){
        // After maxSwingCount legs (8 legs of 0.5 s by default), the pet is released, the AI is
        // told the ride is over and the swing is tweened back to level.
        this.swingCount = this.swingCount+1;

        if (swingCount >= maxSwingCount)
        {
            this.petAI.transform.parent = PetAICtrl.i.transform;
            if (this.yardToyAI != null) {
                ((YardTrapezeAI)this.yardToyAI).CallToSwingComplelte();
            }
            Hashtable args = new Hashtable();
            args.Add("rotation",Vector3.zero);
            args.Add("islocal",true);
            args.Add("time",0.5f);
            args.Add("easetype",iTween.EaseType.linear);
            GameObject swingObj = (GameObject)param;

            iTween.RotateTo(swingObj,args);
        }
    }
    
    //秋千下落完成
    public void OnFallComplete(object param){
        // EndAI must run before the reset, because the reset sets yardToyAI to null.
        if (this.yardToyAI != null) {
            this.yardToyAI.EndAI();
        }
        this.PlayTrapezeReset();
    }

    //游泳
    void PlaySwimming()
    {
        if (PetAICtrl.i.CurrPetAI.IsPlayInYard) {
            return;
        }
        // The swimming AI is not stored in yardToyAI, so IsUsed stays false; the AI passes itself
        // into the callbacks below instead.
        YardToyBaseAI ai = new YardSwimmingAI();
        NNPetAI pet = PetAICtrl.i.CurrPetAI;
        ai.StartPlay(pet, this);
    }
    
    //跳到泳池边完成
    public void OnJumpSwimmingComplete(YardSwimmingAI toy){
        // Each swimming callback only forwards to the AI instance it receives and ignores null.
        if (toy != null) {
            toy.OnJumpToComplete();
        }
    }
    
    //韪到泳池边完成
    public void OnJumpToPoolComplete(YardSwimmingAI toy){
        if (toy != null) {
            toy.OnJumpToPoolComplete();  //需要给这个注册跳入水中回调
        }
    }
    
    //游入中央完成
    public void PlayInPoolComplete(YardSwimmingAI toy){
        if (toy != null) {
            toy.PlayInPoolComplete();
        }
    }
    
    //跳出手泳池中
    public void OnJumpOutPoolComplete(YardSwimmingAI toy){
        if (toy != null) {
            toy.OnJumpOutPoolComplete();
        }
    }
    
    //离开泳池
    public void JumpLeavePoolComplete(YardSwimmingAI toy){
        if (toy != null) {
            toy.EndAI();
        }
    }
    
    /// <summary>
    /// 玩具重置
    /// </summary>
    public void PlayToyAIReset(){
        // Clears both toy references and then runs the swing reset, which also levels the swing
        // and zeroes the counter.
        iTween.Stop(this.gameObject, true);

        this.yardToyAI = null;
        this.petAI = null;
        
        PlayTrapezeReset();
    }

    //是否使用
    public bool IsUsed{
        // True only during a swing ride, because only PlayTrapeze sets petAI.
        get{return this.petAI !=null;}
    }

    void OnDestroy(){
        // Destroying the swing during a ride tells the pet to stop its yard play.
        if (data.sId=="42c01001") {//秋千
            if (IsUsed) {
                this.petAI.StopPlayInYard();
            }
        }
    }
}
