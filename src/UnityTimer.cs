/*
 * Repeating timer that, once started, raises Elapsed with its interval after every interval
 * seconds. A coroutine on a hidden GameObject carrying UnityTimerMono drives the ticks. Start
 * creates that host on first use and reuses it on later restarts, while Stop changes the state and
 * halts the host's coroutines. Dispose destroys the host object.
 */
using System;
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// unity 定时器
/// </summary>
public delegate void VoidFloatDelegate(float i);
public class UnityTimer : System.IDisposable
{
    public enum TimerState
    {
        Idle,
        Started,
        Stoped
    }
    public event VoidFloatDelegate Elapsed;

    /// <summary>
    /// Interval in seconds; it is both the wait between ticks and the value passed to each Elapsed
    /// handler.
    /// </summary>
    private float m_fDelta;
    private TimerState m_state;

    private MonoBehaviour m_behaviour;
    private GameObject m_timerObj;
    private bool IsDisposed;
    /// <summary>
    /// 构建定时器
    /// </summary>
    /// <param name="delta">定时间隔，单位为秒</param>
    public UnityTimer(float delta)
    {
        m_fDelta = delta;
        m_state = TimerState.Idle;
    }

    /// <summary>
    /// 定时器状态
    /// </summary>
    public TimerState State
    {
        get { return m_state; }
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Start()
    {
        // Start is ignored while the timer is already Started, so only one tick loop runs at a
        // time.
        if (m_state == TimerState.Idle || m_state == TimerState.Stoped)
        {
            m_state = TimerState.Started;
            if (m_behaviour == null)
            {
                m_timerObj = new GameObject();
                m_timerObj.name = "_Timer";
                m_timerObj.transform.localPosition = Vector3.zero;
                m_timerObj.transform.localEulerAngles = Vector3.zero;
                m_timerObj.transform.localScale = Vector3.one;

                m_behaviour = m_timerObj.AddComponent<UnityTimerMono>();
            }
            // The first tick comes one full interval after Start, not immediately.
            m_behaviour.StartCoroutine(UpdatePerFrame());
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Stop()
    {
        if (m_state == TimerState.Started)
        {
            m_state = TimerState.Stoped;
            if (m_behaviour != null)
            {
                // The host runs only this timer's loop, which was not started by name.
                m_behaviour.StopAllCoroutines();
            }
        }
    }

    /// <summary>
    /// 逐帧函数
    /// </summary>
    private IEnumerator UpdatePerFrame()
    {
        // Stop ends the loop where it waits, so no tick comes after it.
        while (m_state == TimerState.Started)
        {
            yield return new WaitForSeconds(m_fDelta);

            // With no subscribers the event is null, so the tick is skipped but the loop goes on.
            if (Elapsed != null)
                Elapsed(m_fDelta);
        }
    }

    //实现IDispose中的Dispose　　　　
    public void Dispose()
    {
        //必须为true
        Dispose(true);
        //通知垃圾回收器不再调用终结器（析构器）　　　　
        GC.SuppressFinalize(this);
    }
    protected void Dispose(bool Diposing)
    {
        if (!IsDisposed)
        {
            if (Diposing)
            { //表示实现了IDisposable接口进行的释放　　　　　　
                m_behaviour = null;
                // Destroying the host also ends any running tick loop.
                UnityEngine.Object.Destroy(m_timerObj);
            }
            // Logged on both the Dispose path and the finalizer path, but only the first time.
            DebugTool.Log("释放托管资源");
        }
        IsDisposed = true;
    }
    ~UnityTimer()
    {
        DebugTool.Log("~UnityTimer()");
        Dispose(false);
    }
}

/// <summary>
/// 用于定时器挂载
/// </summary>
public class UnityTimerMono : MonoBehaviour
{

}
