/*
 * Holds one countdown: the needed duration, the time taken so far, and the timestamp from which
 * the next slice of elapsed time is measured, plus one or two callbacks and their parameter list.
 * Time accumulates in slices: IsTimeOut and Pause each add the time since fStartTime, and Resume
 * moves fStartTime forward so the paused span is never counted. For example, started at 10 and
 * paused at 12 gives 2 taken; resumed at 20 and checked at 21 gives 3. Entries are reused, so both
 * Set overloads reset all the fields an earlier countdown may have changed.
 */
using System.Collections.Generic;
using UnityEngine;
//记时的数据结构
public class TimeData
{
    //需要等待的时间
    private float fNeedTime;
    //已经等待的时间
    private float fTakenTime;
    //等待时间开始的时间
    private float fStartTime;
    //时间时要处理的方法
    public delegate void TimeOut(List<System.Object> list);
    //时间时要处理的方法，并携带标记索引
	public delegate void TimeOutWithKey(List<System.Object> List, int key);
    //时间到达调用方法
    public TimeOut OnTimeOut;
    //时间到达调用方法，并携带标记索引
    public TimeOutWithKey OnTimeOutWithKey;
    //方法参数 
    private List<System.Object> listParam;

    /// <summary>
    /// The key under which TimeCounter finds this entry; it is also passed to OnTimeOutWithKey
    /// callbacks.
    /// </summary>
    public int iIndex;

    private bool isPause = false;

    /// <summary>
    /// Marks the entries that PauseSomeCounter and ResumeSomeCounter act on.
    /// </summary>
    public bool isNeedPause;

    public bool ignoreTimeScale;

    /// <summary>
    /// A new object starts with zero taken time and not paused, so only the other fields are set
    /// here; ignoreTimeScale is assigned before GetTime so the start stamp comes from the right
    /// clock.
    /// </summary>
    public TimeData(float needTime, TimeOut delegateEvent, List<System.Object> listParam, int index, bool needPause, bool ignoreTimeScale)
    {
        iIndex = index;
        this.ignoreTimeScale = ignoreTimeScale;
        fStartTime = GetTime();
        fNeedTime = needTime;
        OnTimeOut = delegateEvent;
        this.listParam = listParam;
        isNeedPause = needPause;

    }

    public TimeData(float needTime, TimeOutWithKey delegateEvent, List<System.Object> listParam, int index, bool needPause, bool ignoreTimeScale)
    {
        //生成指定的key才知道对哪个倒计时赋值  
        iIndex = index;
        this.ignoreTimeScale = ignoreTimeScale;
        fStartTime = GetTime();
        fNeedTime = needTime;
        OnTimeOutWithKey = delegateEvent;
        this.listParam = listParam;
        isNeedPause = needPause;
    }

    public float attrTakenTime
    {
        get
        {
            return fTakenTime;
        }
    }

    public void Set(float needTime, TimeOut delegateEvent, List<System.Object> listParam, int index, bool needPause, bool ignoreTimeScale)
    {
        iIndex = index;
        this.ignoreTimeScale = ignoreTimeScale;
        fStartTime = GetTime();
        fNeedTime = needTime;
        OnTimeOut = delegateEvent;
        OnTimeOutWithKey = null;
        fTakenTime = 0;
        this.listParam = listParam;
        isNeedPause = needPause;
        isPause = false;
    }

    /// <summary>
    /// Only the delegate kind passed in is set; the other delegate is nulled here.
    /// </summary>
    public void Set(float needTime, TimeOutWithKey delegateEvent, List<System.Object> listParam, int index, bool needPause, bool ignoreTimeScale)
    {
        iIndex = index;
        this.ignoreTimeScale = ignoreTimeScale;
        fStartTime = GetTime();
        fTakenTime = 0;
        fNeedTime = needTime;
        OnTimeOutWithKey = delegateEvent;
        OnTimeOut = null;
        this.listParam = listParam;
        isNeedPause = needPause;
        isPause = false;
    }

    #region 暂停恢复系列

    public void Pause()
    {
        if (isPause)
        {
            return;
        }
        // The early return above keeps a second Pause from adding the same running slice again.
        fTakenTime += GetTime() - fStartTime;
        isPause = true;
    }


    public void Resume()
    {
        if (!isPause)
        {
            return;
        }
        isPause = false;
        // Restarting the stamp here is what leaves the paused span out of the taken time.
        fStartTime = GetTime();
    }

    #endregion

    /// <summary>
    /// Extends the duration without touching taken time or the start stamp.
    /// </summary>
    public void AddTime(float deltaTime, TimeOut delegateEvent, List<System.Object> listParam)
    {
        fNeedTime += deltaTime;
        OnTimeOut = delegateEvent;
        this.listParam = listParam;
    }

    public void AddTime(float deltaTime, TimeOutWithKey delegateEvent, List<System.Object> listParam)
    {
        fNeedTime += deltaTime;
        OnTimeOutWithKey = delegateEvent;
        this.listParam = listParam;
    }

    /// <summary>
    /// Restarts the countdown but leaves isPause as it was, so a paused entry stays paused with
    /// zero taken.
    /// </summary>
    public void SetTime(float deltaTime, TimeOut delegateEvent, List<System.Object> listParam)
    {
        fNeedTime = deltaTime;
        fStartTime = GetTime();
        fTakenTime = 0;
        OnTimeOut = delegateEvent;
        this.listParam = listParam;
    }

    public float GetReleaseTime()
    {
        float fReleaseTime = fNeedTime - fTakenTime;
        // Clamped so an overdue entry reports 0 rather than a negative value.
        fReleaseTime = fReleaseTime > 0 ? fReleaseTime : 0;
        return fReleaseTime;
    }

    /// <summary>
    /// 判断事件是否计时完毕
    /// </summary>
    /// <returns>是否已经到了定时时间</returns>
    public bool IsTimeOut()
    {
        if (isPause)
        {
            return false;
        }
        float fCurTime = GetTime();
        fTakenTime += fCurTime - fStartTime;
        fStartTime = fCurTime;
        //如果计时时间大于需求时间表示时间到达 
        if (fTakenTime >= fNeedTime)
        {
            return true;
        }

        return false;
    }

    private float GetTime()
    {
        // realtimeSinceStartup keeps advancing when the time scale is zero, while Time.time is
        // scaled.
        return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
    }

    /// <summary>
    /// 执行时间到达后回调的方法
    /// </summary>
    public void TimeOutMethod()
    {
        // Each callback is nulled after it runs, so a second call does nothing; OnTimeOut runs
        // before OnTimeOutWithKey when both are set.
        if (OnTimeOut!=null)
        {
            OnTimeOut(listParam);
            OnTimeOut = null;
        }
        if (OnTimeOutWithKey != null)
        {
            OnTimeOutWithKey(listParam, iIndex);
            OnTimeOutWithKey = null;
        }
    }

    /// <summary>
    /// 清除记时的数据结构
    /// </summary>
    public void Clear()
    {
        // Only the callbacks are dropped; the other fields stay until Set re-arms the entry.
        OnTimeOut = null;
        OnTimeOutWithKey = null;
    }
}
