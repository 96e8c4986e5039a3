/*
 * Four arrow buttons move the selected paint item through GameHelper.GetPaintMgr().MovePaintItem.
 * The press and release handlers record each button's pressed flag and press time. Update treats a
 * button held more than 0.5 s as a long press and moves 1 step on every frame, while a click moves
 * 10 steps. The fields curSelectDirection, gReleaseFlag and gMoveSucess let OnClickFunc swallow a
 * click that follows a long press or a failed step, so no 10-step move is added.
 */
using System.Collections.Generic;

using UnityEngine;

using Com.Zalsafen.Common.Tool;

public class MoveUI : YxBaseUI
{

    [SerializeField]
    private GameObject up;

    [SerializeField]
    private GameObject down;

    [SerializeField]
    private GameObject left;

    [SerializeField]
    private GameObject right;

    /// <summary>
    /// Set by a long press. When it is not None and gReleaseFlag is set, the next click is treated
    /// as the end of that long press.
    /// </summary>
    private MoveDirection curSelectDirection = MoveDirection.None;

    private bool gReleaseFlag = false;
    /// <summary>
    /// Becomes false when a long-press step fails. The next click then only resets state and moves
    /// nothing.
    /// </summary>
    private bool gMoveSucess = true;

    /// <summary>
    /// Both dictionaries are keyed by button. Entries are added on the first press and never
    /// removed; a release only sets the flag to false.
    /// </summary>
    private Dictionary<GameObject, float> pressTimeDic = new Dictionary<GameObject, float>();
    private Dictionary<GameObject, bool> pressFlagDic = new Dictionary<GameObject, bool>();

    public bool Act
    {
        set
        {
            if (value)
            {
                UnityTools.SetActive(true, base.gameObject);
            }
            else
            {
                UnityTools.SetActive(false, base.gameObject);
            }
        }
    }

    void Start()
    {
        this.Act = true;
    }

    //任意按位按下的元素
    private GameObject AnyPressedObject
    {
        get
        {
            // Returns the first flagged button in enumeration order. If several buttons are held,
            // only one drives the long press.
            Dictionary<GameObject, bool>.Enumerator enumerator = pressFlagDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<GameObject, bool> e = enumerator.Current;
                if (e.Value)
                {
                    return e.Key;
                }
            }
            return null;
        }
    }

    void Update()
    {
        // Example: a press at time 10.0 and RealTime.time 10.6 gives 10.1 > 10.0. OnLongPress then
        // runs this frame and every later frame while the button is held.
        if (AnyPressedObject != null && RealTime.time - 0.5f > pressTimeDic[AnyPressedObject])
        {
            this.OnLongPress(AnyPressedObject);
        }
    }

    //点击回调
    void OnClickFunc(GameObject go)
    {
        // A long press set the direction and the release set gReleaseFlag, so this click only
        // clears state.
        if (curSelectDirection != MoveDirection.None&&gReleaseFlag)
        {
            gReleaseFlag = false;
            curSelectDirection = MoveDirection.None;
            return;
        }
        if (!gMoveSucess)
        {
            gReleaseFlag = false;
            gMoveSucess = true;
            curSelectDirection = MoveDirection.None;
            return;
        }

        if (go == up)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Forward, 10);
            return;
        }
        if (go == down)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Back, 10);
            return;
        }
        if (go == left)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Left, 10);
            return;
        }
        if (go == right)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Right, 10);
            return;
        }
    }

    //长按移动回调
    void OnLongPress(GameObject go)
    {
        if (go == up)
        {
            curSelectDirection = MoveDirection.Forward;
        }
        else if (go == down)
        {
            curSelectDirection = MoveDirection.Back;
        }
        else if (go == left)
        {
            curSelectDirection = MoveDirection.Left;
        }
        else if (go == right)
        {
            curSelectDirection = MoveDirection.Right;
        }
        if (curSelectDirection != MoveDirection.None)
        {
             // The result is kept so that a failed step cancels the move of the click that
             // follows.
             gMoveSucess= GameHelper.GetPaintMgr().MovePaintItem(curSelectDirection, 1);
        }
    }

    void OnPressFunc(GameObject go)
    {
        pressFlagDic[go] = true;
        pressTimeDic[go] = RealTime.time;
    }

    void OnReleaseFunc(GameObject go)
    {
        pressFlagDic[go] = false;
        // Only the four arrow buttons set gReleaseFlag.
        if (go == up || go == down || go == left || go == right)
        {
            gReleaseFlag = true;
            return;
        }
    }
}
