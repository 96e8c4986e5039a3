/*
 * Plays one AudioClip at a time through a Unity AudioSource that sits under a root GameObject. The
 * root also carries a UnityMono, which runs end-of-play callbacks as coroutines. The loop mode is
 * fixed on the source at construction or through Loop, and Play refuses a clip whose loop argument
 * disagrees with it. Play, Pause, StopPause and Stop each check the source's isPlaying state first
 * and throw a dedicated exception when the state is wrong. Play and StopPause record the times
 * that PlayPercent uses to measure progress without pauses, and Dispose destroys the root object.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// audio 播放器
/// </summary>
public class AudioClipPlayer : IDisposable, ISoundPlayer
{
    /// <summary>
    /// The single source this player drives; its loop flag is the one Play compares against.
    /// </summary>
    private AudioSource m_source;
    private AudioClip m_clip;
    private bool m_loop;
    private GameObject m_player_obj;
    /// <summary>
    /// Runs the coroutine that waits for a clip to end; it lives on the root object, so destroying
    /// the root also stops that wait.
    /// </summary>
    private UnityMono m_mono;
    /// <summary>
    /// Time.time at the last successful Play, which is the zero point for PlayPercent.
    /// </summary>
    private float m_start_play_time;
    private float startPauseTime, pauseTime;     //暂停的记时
    private bool IsDisposed;
    /// <summary>
    /// Builds a non-looping player whose root is named "audio_player"; m_loop stays false, which
    /// matches the source.
    /// </summary>
    public AudioClipPlayer()
    {
        if (m_player_obj == null)
        {
            m_player_obj = new GameObject("audio_player");
        }
        if (m_mono == null)
        {
            m_mono = m_player_obj.AddComponent<UnityMono>();
        }
        GameObject sourceObj = new GameObject("Audio Source");
        m_source = sourceObj.AddComponent<AudioSource>();
        m_source.loop = false;
        sourceObj.transform.parent = m_player_obj.transform;
    }

    /// <summary>
    /// Builds the player the same way as the default constructor, but names the root playerName and
    /// sets the child source's loop flag and name from loop.
    /// </summary>
    public AudioClipPlayer(bool loop, string playerName = "audio_player")
    {
        m_loop = loop;
        if (m_player_obj == null)
        {
            m_player_obj = new GameObject(playerName);
        }
        if (m_mono == null)
        {
            m_mono = m_player_obj.AddComponent<UnityMono>();
        }
        if (loop == true)
        {
            GameObject sourceObj = new GameObject("Loop Audio Source");
            m_source = sourceObj.AddComponent<AudioSource>();
            m_source.loop = true;
            sourceObj.transform.parent = m_player_obj.transform;
        }
        else
        {
            GameObject sourceObj = new GameObject("Once Audio Source");
            m_source = sourceObj.AddComponent<AudioSource>();
            m_source.loop = false;
            sourceObj.transform.parent = m_player_obj.transform;
        }
    }

    public bool Loop
    {
        get { return m_loop; }
        // Reconfigures the existing source instead of creating one: it takes the root's first
        // child, which is the source object a constructor made, makes sure it has an AudioSource,
        // sets its loop flag and renames the child to match.
        set
        {
            m_loop = value;
            if (m_loop == true)
            {
                GameObject sourceObj = m_player_obj.transform.GetChild(0).gameObject;
                m_source = sourceObj.GetComponent<AudioSource>();
                if (m_source == null)
                    m_source = sourceObj.AddComponent<AudioSource>();
                m_source.loop = m_loop;
                sourceObj.transform.parent = m_player_obj.transform;
                m_source.name = "Loop Audio Source";
            }
            else
            {
                GameObject sourceObj = m_player_obj.transform.GetChild(0).gameObject;
                m_source = sourceObj.GetComponent<AudioSource>();
                if (m_source == null)
                    m_source = sourceObj.AddComponent<AudioSource>();
                m_source.loop = m_loop;
                sourceObj.transform.parent = m_player_obj.transform;
                m_source.name = "Once Audio Source";
            }
        }
    }

    /// <summary>
    /// 播放器播放声音
    /// </summary>
    /// <param name="res">声音资源</param>
    /// <exception cref="SoundPlayerResTypeMismatchException"></exception>
    /// <exception cref="SoundPlayerIsPlayingException"></exception>
    /// <exception cref="SoundPlayerLoopTypeMismatchException"></exception>
    /// loop：    是否循环播放
    /// volume:   声音音量大小
    /// <returns></returns>
    public void Play(object res, bool loop = false, float volume = 1, PlayEndCall call = null)
    {
        // Only an AudioClip is accepted; any other object, including null, throws
        // SoundPlayerResTypeMismatchException.
        if (res is AudioClip)
        {
            // For example, Play(clip, true) on a player built with loop false throws, so callers
            // must use a player of the matching mode.
            if (loop != m_source.loop)
            {
                throw new SoundPlayerLoopTypeMismatchException();
            }
            // A second Play while the source is audible throws instead of replacing the clip.
            if (m_source.isPlaying == false)
            {
                m_source.clip = res as AudioClip;
                m_clip = res as AudioClip;
                m_source.Play();
                // Resetting pauseTime here keeps pauses from an earlier clip out of PlayPercent.
                m_start_play_time = Time.time;
                pauseTime = 0;
                if (call != null)
                {
                    // The callback fires after the clip's length, counted in scaled game time from
                    // this call; the wait is fixed at this point.
                    m_mono.StartCoroutine(WaitForPlayEnd(call, m_clip.length));
                }
                m_source.volume = volume;
            }
            else
            {
                throw new SoundPlayerIsPlayingException();
            }
        }
        else
            throw new SoundPlayerResTypeMismatchException();
    }

    public void Pause()
    {
        if (m_source.isPlaying == true)
        {
            // startPauseTime marks when the pause began, so StopPause can add its length to
            // pauseTime.
            m_source.Pause();
            startPauseTime = Time.time;
        }

        else
            throw new SoundPlayerIsNotPlayingException();
    }

    public void StopPause()
    {
        if (m_source.isPlaying == false)
        {
            // For example, pausing at Time.time 5 and resuming at 8 adds 3 seconds to pauseTime.
            m_source.Play();
            pauseTime += Time.time - startPauseTime;
        }

        else
            throw new SoundPlayerIsPlayingException();
    }

    public void Stop()
    {
        // Stop leaves m_clip and the timing fields unchanged; PlayPercent then returns 0 because
        // the source is not playing.
        if (m_source.isPlaying == true)
            m_source.Stop();
        else
            throw new SoundPlayerIsNotPlayingException();
    }

    public bool IsPlaying()
    {
        return m_source.isPlaying;
    }

    /// <summary>
    /// 计算当前播放百分比
    /// </summary>
    /// <returns></returns>
    public float PlayPercent()
    {
        // Progress is the time since Play minus the total paused time, divided by the clip length
        // and capped at 1. For a 10 s clip started at 2 with 3 s paused, at Time.time 9 it gives
        // (9 - 2 - 3) / 10 = 0.4. It returns 0 while paused or stopped and when there is no clip,
        // and the length check prevents a division by zero.
        if (m_clip != null && m_clip.length != 0 && m_source.isPlaying)
        {
            float percent = (Time.time - m_start_play_time - pauseTime) / m_clip.length;
            if(percent > 1) { percent = 1; }
            return percent;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 等待播放结束
    /// </summary>
    /// <param name="call"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator WaitForPlayEnd(PlayEndCall call, float time)
    {
        // Waits the given number of seconds, then invokes the callback once.
        yield return new WaitForSeconds(time);
        if (call != null)
        {
            call();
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
            {
                // Destroying the root also removes the child source and the UnityMono, which ends
                // any pending end-of-play coroutine. The finalizer's thread may not destroy it.
                UnityEngine.Object.Destroy(m_player_obj);
            }
            m_mono = null;
            m_source = null;
            m_clip = null;
        }
        // Set on every path, so any later Dispose call does nothing.
        IsDisposed = true;
    }
    ~AudioClipPlayer()
    {
        // Passes false, so only references are dropped and the Unity objects are left untouched
        // here.
        Dispose(false);
    }
}

/// <summary>
/// 播放器播放声音资源异常
/// </summary>
public class SoundPlayerResTypeMismatchException : ApplicationException
{
    /// <summary>
    /// Thrown by Play when res is not an AudioClip.
    /// </summary>
    public SoundPlayerResTypeMismatchException() { }
    public SoundPlayerResTypeMismatchException(string message) : base(message) { }
    public SoundPlayerResTypeMismatchException(string message, Exception inner) : base(message, inner) { }
}

/// <summary>
/// 播放器循环方式不匹配异常
/// </summary>
public class SoundPlayerLoopTypeMismatchException : ApplicationException
{
    /// <summary>
    /// Thrown by Play when the loop argument differs from the source's loop setting.
    /// </summary>
    public SoundPlayerLoopTypeMismatchException() { }
    public SoundPlayerLoopTypeMismatchException(string message) : base(message) { }
    public SoundPlayerLoopTypeMismatchException(string message, Exception inner) : base(message, inner) { }
}

/// <summary>
/// 播放器正在播放时重复调用播放声音
/// </summary>
public class SoundPlayerIsPlayingException : ApplicationException
{
    /// <summary>
    /// Thrown by Play while the source is playing, and by StopPause when the source is not paused.
    /// </summary>
    public SoundPlayerIsPlayingException() { }
    public SoundPlayerIsPlayingException(string message) : base(message) { }
    public SoundPlayerIsPlayingException(string message, Exception inner) : base(message, inner) { }
}

/// <summary>
/// 播放器静止状态时调用暂停或停止
/// </summary>
public class SoundPlayerIsNotPlayingException : ApplicationException
{
    /// <summary>
    /// Thrown by Pause and Stop when the source is not playing.
    /// </summary>
    public SoundPlayerIsNotPlayingException() { }
    public SoundPlayerIsNotPlayingException(string message) : base(message) { }
    public SoundPlayerIsNotPlayingException(string message, Exception inner) : base(message, inner) { }
}
