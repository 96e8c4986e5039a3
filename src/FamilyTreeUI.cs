/*
 * Drives the family tree screen. It reads the player's family record from FamilyMgr and draws the
 * tree at one of four growth stages, based on total waterings out of 450. It also shows the
 * watering or harvest status with live countdowns. Clicks on water and harvest first check limits
 * locally, then change the cached record and the player's power, then send the request to
 * FamilyLogic. The reply comes back through FreshUI, which calls Fresh to redraw from FamilyMgr,
 * while FixedUpdate refreshes the countdown labels once a second. Five decorative clouds are
 * tweened in from their start points, then switched to an endless loop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


/// <summary>
/// 家族大树
/// </summary>
public class FamilyTreeUI : YxBaseUI
{
    [SerializeField]
    private UILabel lbProgress;
    [SerializeField]
    private UILabel lbWater;
    [SerializeField]
    private UILabel lbGet;
    [SerializeField]
    private UILabel lbLine1;
    [SerializeField]
    private UILabel lbLine2;
    [SerializeField]
    private GameObject btnWater;
    [SerializeField]
    private GameObject btnGet;
    [SerializeField]
    private GameObject btnClose;
    [SerializeField]
    private GameObject btnInfo;
    [SerializeField]
    private UITexture tree;
    [SerializeField]
    private UISlider progressSlider;
    [SerializeField]
    private UILabel lbPower;
    [SerializeField]
    private GameObject objRuleUI;
    [SerializeField]
    private GameObject btnRuleConfirm;
    [SerializeField]
    private UILabel lbRuleTitle;
    [SerializeField]
    private UILabel lbRuleContent;
    [SerializeField]
    private GameObject objWaterAnim;
    [SerializeField]
    private GameObject animParent;
    /// <summary>
    /// Cloud tweens, matched by index to the entries of cloudPositionDatas; the index also picks
    /// the speed group (0 and 1 faster, 2 and above slower).
    /// </summary>
    [SerializeField]
    private TweenPosition[] cloudTps;
    /// <summary>
    /// Per-cloud start point and the two ends of the looping leg, filled by InitCloudDatas.
    /// </summary>
    private CloudPositionData[] cloudPositionDatas;


    /// <summary>
    /// Cached family record from FamilyMgr; the click handlers change it locally before the server
    /// answers, and Fresh reloads it.
    /// </summary>
    private FamilyInfoData infoData;
    /// <summary>
    /// Per-cloud flag read by CallBackEndTp; InitCloudTp sets each entry to false, and the callback
    /// needs the entry to exist, so InitCloudTp must run first.
    /// </summary>
    private Dictionary<int, bool> cloudFinishOnce = new Dictionary<int, bool>();
    private bool initCloudData = false;

    public void InitUI()
    {
        // The position data must exist before ResetCloudData reads it by index.
        InitCloudDatas();
        ResetCloudData();
        Fresh();
    }

    private void InitCloudDatas()
    {
        if (initCloudData)
        {
            return;
        }

        if (cloudTps == null)
        {
            return;
        }

        // Entries 0 to 4 are written directly, so cloudTps needs at least five tweens; each cloud
        // keeps a fixed y and only moves along x.
        cloudPositionDatas = new CloudPositionData[cloudTps.Length];
        CloudPositionData pd1 = new CloudPositionData();
        pd1.start = new Vector3(-103f, 0f, 0f);
        pd1.leftPosition = new Vector3(-360f, 0f, 0f);
        pd1.rightPosition = new Vector3(940f, 0f, 0f);

        cloudPositionDatas[0] = pd1;
        InitCloudTp(cloudTps[0], pd1);

        CloudPositionData pd2 = new CloudPositionData();
        pd2.start = new Vector3(512f, 0f, 0f);
        pd2.leftPosition = new Vector3(-530f, 0f, 0f);
        pd2.rightPosition = new Vector3(940f, 0f, 0f);

        cloudPositionDatas[1] = pd2;
        InitCloudTp(cloudTps[1], pd2);

        CloudPositionData pd3 = new CloudPositionData();
        pd3.start = new Vector3(96f, 90f, 0f);
        pd3.leftPosition = new Vector3(-693f, 90f, 0f);
        pd3.rightPosition = new Vector3(604f, 90f, 0f);

        cloudPositionDatas[2] = pd3;
        InitCloudTp(cloudTps[2], pd3);

        CloudPositionData pd4 = new CloudPositionData();
        pd4.start = new Vector3(-576f, 36f, 0f);
        pd4.leftPosition = new Vector3(-1172f, 36f, 0f);
        pd4.rightPosition = new Vector3(604f, 36f, 0f);

        cloudPositionDatas[3] = pd4;
        InitCloudTp(cloudTps[3], pd4);

        CloudPositionData pd5 = new CloudPositionData();
        pd5.start = new Vector3(143f, -40f, 0f);
        pd5.leftPosition = new Vector3(-1090f, -40f, 0f);
        pd5.rightPosition = new Vector3(604f, -40f, 0f);

        cloudPositionDatas[4] = pd5;
        InitCloudTp(cloudTps[4], pd5);
    }

    private int indexOf(UITweener tp)
    {
        if (tp == null || cloudTps == null)
        {
            return -1;
        }

        for (int i = 0; i < cloudTps.Length; i++)
        {
            if (tp == cloudTps[i])
            {
                return i;
            }
        }

        return -1;
    }
    private void InitCloudTp(TweenPosition tp, CloudPositionData data)
    {
        if (tp == null || data == null)
        {
            return;
        }
        // A tween not found in cloudTps is ignored, because its index picks both the speed and the
        // finish flag.
        int index = indexOf(tp);
        if (index < 0)
        {
            return;
        }
        tp.ResetToBeginning();
        cloudFinishOnce[index] = false;
        tp.from = data.start;
        tp.to = data.leftPosition;
        // Duration is distance over speed, so clouds move at a steady pace. Cloud 0 goes from -103
        // to -360, 257 units at 46 per second, about 5.6 s. Cloud 2 goes from 96 to -693, 789
        // units at 20 per second, about 39.5 s.
        tp.duration = (data.start.x - data.leftPosition.x) / (indexOf(tp) >= 2 ? 20 : 46);
        tp.style = UITweener.Style.Once;
        // When the one-shot leg ends, NGUI messages the receiver by method name, which lands in
        // CallBackEndTp.
        tp.eventReceiver = base.gameObject;
        tp.callWhenFinished = "CallBackEndTp";
    }

    public void CallBackEndTp(UITweener tween)
    {
        int index = indexOf(tween);
        if (index < 0)
        {
            return;
        }

        TweenPosition tp = tween as TweenPosition;
        CloudPositionData data = cloudPositionDatas[index];
        if (cloudFinishOnce[index])
        {
            return;
        }


        // The object is switched off while the tween is reconfigured and back on before playing;
        // every later pass then runs from rightPosition to leftPosition.
        GameTool.SetActive(false, tp.gameObject);
        tp.ResetToBeginning();
        tp.from = data.rightPosition;
        tp.to = data.leftPosition;
        // Loop legs use fixed times rather than a speed: 25 s for clouds 0 and 1 and 60 s for the
        // rest, e.g. cloud 0 covers 940 to -360, 1300 units in 25 s.
        tp.duration = index >= 2 ? 60 : 25;
        tp.style = UITweener.Style.Loop;
        // Clearing the receiver keeps the looping passes from calling back here.
        tp.eventReceiver = null;
        tp.callWhenFinished = string.Empty;
        GameTool.SetActive(true, tp.gameObject);
        tp.Play(true);
    }

    private void ResetCloudData()
    {
        // Restarts every cloud's first leg; needs cloudPositionDatas filled to the same length as
        // cloudTps.
        for (int i = 0; i < cloudTps.Length; i++)
        {
            InitCloudTp(cloudTps[i], cloudPositionDatas[i]);
        }
    }

    void Awake()
    {
        InitUI();
    }

    void Fresh()
    {
        // Reloads the record on each call; with no family the whole screen is hidden and the tree
        // and bottom area are left untouched.
        infoData = FamilyMgr.i.GetMyFamilyInfoData();
        GameTool.SetActive(false, objRuleUI);
        if (infoData == null)
        {
            GameTool.SetActive(false, gameObject);
            return;
        }
        // Power is shown as current/max; the multiply by 1f turns the current value into a float
        // before it is joined into the string.
        GameTool.SetUILabelText(lbPower, Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.Power * 1f + "/" + Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.MaxPower);
        InitTree();             
        InitBottom();
    }



    /// <summary>
    /// 初始化底部按钮与状态
    /// </summary>
    void InitBottom()
    {
        // 450 total waterings is a full tree. Below it the water button shows, and at exactly 450
        // the harvest button does. A value above 450 matches neither branch and leaves the bottom
        // area as it was.
        if (infoData.waterAllCount < 450)//幼苗阶段
        {
            GameTool.SetActive(false, btnGet);
            GameTool.SetActive(true, btnWater);
            if (infoData.todayWaterCount < 3)
            {
                // Three waterings per day; the remaining count is wrapped in NGUI color tags, e.g.
                // one done gives 2 of 3.
                GameTool.SetUILabelText(lbLine1, string.Format(LocalLang.TODAY_REMAIN_WATER_TIME, "[458600]" + (3 - infoData.todayWaterCount) + "[-]", 3));

                // Watering has a 30-minute cooldown, measured in server time from the last
                // watering.
                var ts = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                if (ts.TotalMinutes >= 30)
                {
                    GameTool.SetUILabelText(lbLine2, string.Format("[692b06]" + LocalLang.NO_WATER_COUNT + "[-]", "[ff1212]" + 3 + "[-]"));
                }
                else
                {
                    // Example: last watered 12m20s ago gives 30:00 - 12:20 = 17:40 left, shown as
                    // mm:ss.
                    var tsDiff = new TimeSpan(0, 30, 0) - ts;
                    GameTool.SetUILabelText(lbLine2, string.Format(LocalLang.NEXT_WATER_HINT, "[ff1212]" + tsDiff.Minutes.ToString("00") + ":" + tsDiff.Seconds.ToString("00") + "[-]"));
                }
            }
            else
            {
                GameTool.SetUILabelText(lbLine1, string.Format(LocalLang.TODAY_REMAIN_WATER_TIME, "[ff1212]" + (3 - infoData.todayWaterCount) + "[-]", 3));
                GameTool.SetUILabelText(lbLine2, string.Format("[692b06]" + LocalLang.NO_WATER_COUNT + "[-]", "[ff1212]" + 3 + "[-]"));
            }
        }
        else if (infoData.waterAllCount == 450)//成长阶段
        {
            GameTool.SetActive(true, btnGet);
            GameTool.SetActive(false, btnWater);
            // The tree resets 24 hours after treeRipeTime, and the label prints only the hours,
            // minutes and seconds parts.
            var ts = new TimeSpan(24, 0, 0) - BaseData.nowServerDateTime.Subtract(infoData.treeRipeTime);
            // At exactly 24:00:00 left, Days is 1 and the printed parts would read 00:00:00, so
            // one second (10,000,000 ticks) is taken off to show 23:59:59.
            if (ts.Days > 0)
            {
                ts = ts.Subtract(new TimeSpan(10000000L));
            }
            GameTool.SetUILabelText(lbLine1, string.Format(LocalLang.TREE_WILL_RESET, ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00")));
            GameTool.SetUILabelText(lbLine2, "[692b06]" + LocalLang.QUICKLY_HARVEST_BONE + "[-]");
        }
    }

    void ShowWaterAnim()
    {
        // Each call spawns a new copy of the water effect under animParent, on this UI's layer and
        // at the tree's depth.
        GameObject go = Instantiate(objWaterAnim);
        go.gameObject.layer = transform.gameObject.layer;
        go.transform.parent = animParent.transform;
        go.transform.localScale = Vector3.one;
        go.GetComponent<UISprite>().depth = tree.depth;
        go.transform.localPosition = Vector3.zero;

        // Height follows the same 150/300 stage limits as InitTree, so the effect moves up with
        // each growth stage; the 180-degree Y turn mirrors it.
        if (infoData.waterAllCount < 150)
        {
            go.transform.localPosition = new Vector3(-50f, -60f, 0f);
        }
        else if (infoData.waterAllCount < 300)
        {
            go.transform.localPosition = new Vector3(-50f, 60f, 0f);
        }
        else
        {
            go.transform.localPosition = new Vector3(-50f, 192f, 0f);
        }
        go.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        GameTool.SetActive(go.gameObject, true);
    }


    void InitTree()
    {
        // Progress out of 450 with at most one decimal: 225 gives 50% and 100 gives 22.2%; the
        // slider gets the same ratio from 0 to 1.
        GameTool.SetUILabelText(lbProgress, (infoData.waterAllCount * 100.0f / 450f).ToString("0.#") + "%");
        progressSlider.value = infoData.waterAllCount * 1.0f / 450f;
        // Four stages by total waterings: under 150, under 300, under 450, and 450 or more; each
        // one sets position, size and a texture loaded from Resources.
        if (infoData.waterAllCount < 150)
        {
            tree.transform.localPosition = new Vector3(10f, -236f, 0f);
            tree.width = 120;
            tree.height = 142;
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree0");
        }
        else if (infoData.waterAllCount < 300)
        {
            tree.transform.localPosition = new Vector3(10f, -236f, 0f);
            tree.width = 245;
            tree.height = 357;
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree1");
        }
        else if (infoData.waterAllCount < 450)
        {
            tree.transform.localPosition = new Vector3(35f, -310f, 0f);
            tree.width = 425;
            tree.height = 530;
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree2");
        }
        else
        {
            tree.transform.localPosition = new Vector3(35f, -310f, 0f);
            tree.width = 658;
            tree.height = 549;
            tree.mainTexture = Resources.Load<Texture>("Texture/FamilyTree/tree3");
        }
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetUILabelText(lbWater, LocalLang.WATER);
        GameTool.SetUILabelText(lbGet, LocalLang.HARVEST);
        GameTool.SetUILabelText(lbRuleTitle, LocalLang.FAMILY_TREE_INFO_TITLE);
        GameTool.SetUILabelText(lbRuleContent, LocalLang.FAMILY_TREE_INFO_CONTENT);

        GameTool.SetBtnLabelTxt(btnRuleConfirm, LocalLang.CONFIRM);

        // One handler serves all five buttons and tells them apart by reference.
        GameTool.InitEvent(OnClickBtns, btnWater, btnClose, btnGet, btnInfo, btnRuleConfirm);
    }

    void OnClickBtns(GameObject btn)
    {
        if (btnWater == btn)//浇水
        {
            // Checks run in order: daily limit, then the 30-minute cooldown, then at least 4
            // power; the first one that fails shows an alert and stops.
            if (infoData.todayWaterCount < 3)//今天次数未满
            {
                var ts = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                if (ts.TotalMinutes < 30)
                {
                    var tsDiff = new TimeSpan(0, 30, 0) - ts;
                    TipMgr.i.Alert(string.Format(LocalLang.NEXT_WATER_HINT, "[ff1212]" + tsDiff.Minutes.ToString("00") + ":" + tsDiff.Seconds.ToString("00") + "[-]"));
                    return;
                }

                if (Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.Power < 4)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.NO_POWER_TO_WATER,  4));
                    return;
                }

                //浇水操作
                this.ShowWaterAnim();
                // ShowWaterAnim ran before these increments, so the effect is placed by the
                // pre-watering count. The counters, both timestamps and 4 power are changed
                // locally before the request goes out.
                infoData.waterAllCount++;
                infoData.todayWaterCount++;
                infoData.waterCount++;
                infoData.waterTime = BaseData.nowServerDateTime;
                infoData.treeRipeTime = BaseData.nowServerDateTime;
                Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.Power -= 4;
                var dto = GameTool.GetDto<FamilyDto>();
                dto.uiCallback = FreshUI;
                GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.FamilyLogic>().WaterTree(dto);
            }
            else
            {
                TipMgr.i.Alert(string.Format(LocalLang.NO_WATER_COUNT,3));
                return;
            }
        }
        else if (btnGet == btn)//收获
        {
            // Only members who have watered may harvest, and only once; lastBindBone keeps the
            // bound bone balance so FreshUI can report the gain.
            if (infoData.waterCount <= 0)
            {
                TipMgr.i.Alert(LocalLang.HARVEST_ONLY_WATER_MEMBER);
                return;
            }
            if (infoData.harvest)
            {
                TipMgr.i.Alert(LocalLang.REPEAT_HARVESTED);
                return;
            }
            lastBindBone = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.moneyData.BindBone;
            // The harvested flag is set locally before the request is sent.
            infoData.harvest = true;
            var dto = GameTool.GetDto<FamilyDto>();
            dto.uiCallback = FreshUI;
            GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.FamilyLogic>().HarvestTree(dto);
        }
        else if (btnClose == btn)//关闭
        {
            // Closing swaps back to FamilyProfileUI.
            UIParent.RemoveUI<FamilyTreeUI>();
            UIParent.RevealUI<FamilyProfileUI>();
        }
        else if (btnRuleConfirm == btn)
        {
            GameTool.SetActive(false, objRuleUI);
        }
        else if (btnInfo == btn)
        {
            GameTool.SetActive(true, objRuleUI);
        }
    }

    public void OnClickAddPower()
    {
        ShopUI.OpenUI(new object[] { 0, 0, 4 });  
        Com.Zalsafen.Game.Manager.ShopMgr.i.isAutoUse = true;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbGet, lbLine1, lbLine2, lbProgress, lbRuleContent, lbRuleTitle, lbWater,lbPower);
    }

    public override void FreshUI(Com.Zalsafen.Common.Dto.BaseDto dto)
    {
        // Only successful replies are handled, and after either command Fresh redraws. For a
        // harvest, the gain is the bound bone balance minus the value saved at click time, e.g.
        // 120 - 100 = 20.
        if (dto.IsSuccess)
        {
            switch (dto.cmd)
            {
                case "32"://浇水
                    break;
                case "33"://收获
                    TipMgr.i.Alert(string.Format(LocalLang.HARVEST_SUCCESS, (Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.moneyData.BindBone - lastBindBone)));
                    break;
            }
            Fresh();
        }
    }

    private float lastFreshTime = 0f;
    /// <summary>
    /// Bound bone balance saved when harvest is clicked.
    /// </summary>
    private int lastBindBone = 0;
    void FixedUpdate()
    {
        if (infoData != null)
        {
            // FixedUpdate can run many times per second; this limits label updates to about once
            // per second of game time.
            if (Time.time - lastFreshTime < 1.0f)
            {
                return;
            }
            lastFreshTime = Time.time;
            // Only the countdown lines are redrawn here; the buttons and the stage change only
            // through Fresh.
            if (infoData.waterAllCount < 450)//幼苗阶段
            {
                if (infoData.todayWaterCount < 3)
                {
                    var ts = BaseData.nowServerDateTime.Subtract(infoData.waterTime);
                    if (ts.TotalMinutes >= 30)
                    {
                        GameTool.SetUILabelText(lbLine2, string.Format("[692b06]" + LocalLang.NO_WATER_COUNT + "[-]", "[ff1212]" + 3 + "[-]"));
                    }
                    else
                    {
                        var tsDiff = new TimeSpan(0, 30, 0) - ts;
                        GameTool.SetUILabelText(lbLine2, string.Format(LocalLang.NEXT_WATER_HINT, "[ff1212]" + tsDiff.Minutes.ToString("00") + ":" + tsDiff.Seconds.ToString("00") + "[-]"));
                    }
                }
            }
            else
            {
                TimeSpan ts = new TimeSpan(24, 0, 0) - BaseData.nowServerDateTime.Subtract(infoData.treeRipeTime);
                if (ts.TotalSeconds > 0)
                {
                    if (ts.Days > 0)
                    {
                        ts = ts.Subtract(new TimeSpan(10000000L));
                    }
                    GameTool.SetUILabelText(lbLine1, string.Format(LocalLang.TREE_WILL_RESET, ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00")));
                }
            }
        }
    }
}
