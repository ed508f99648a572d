/*
 * Keeps a static list of countdown entries and fires each entry's callback once its time has run
 * out. Callers register a duration and callback through the AddTimeData or SetTimeData overloads
 * and get back an integer key. Every other static method uses that key to pause, resume, query or
 * cancel the entry. A TimeCounter component in the scene drives everything: its Start schedules
 * Run every 0.1 seconds, and Run moves finished entries out of the live list into a buffer that
 * GetTimeData reuses. Nothing ticks until such a component has started, and each started instance
 * adds its own Run schedule over the same static lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
//通用的时间计数，可添加多个时间，达到时间后执行需要的方法
public class TimeCounter : MonoBehaviour
{
    //链接等待时间的数组 
    private static List<TimeData> listData = new List<TimeData>();

    //缓存等待时间的数组
    private static List<TimeData> listDataBuffer = new List<TimeData>();

    //标记每个等待时间的唯一ID
    private static int iIndex = 1;

	#region Unity
	
	void Start()
	{
		// Checks start at once and repeat every 0.1 seconds, so timers are only as precise as this
		// period: a 0.25 second timer fires on a check up to 0.1 seconds after it runs out.
		InvokeRepeating("Run", 0, 0.1f);
	}
	
	#endregion	
	//清除倒计时
    public static void Clear()
    {
        // Resets the key counter as well, so keys handed out after a Clear start again from 1 and
        // can equal keys still held from before it.
        ClearAll();
        
    }
    public static bool ContainsKey(int key)
    {
        // Lookups scan the list by key; finished or cleared entries have already left the list, so
        // their keys report false here.
        TimeData td = listData.FirstOrDefault(n => n.iIndex == key);
        return td != null;
    }
    /// <summary>
    /// 清除指定的倒计时
    /// </summary>
    /// <param name="key">倒计时的唯一索引</param>
    public static void ClearTimeData(int key)
    {
        // A cleared entry loses its callbacks and goes to the buffer without firing; an unknown
        // key does nothing.
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.Clear();
            listDataBuffer.Add(timeData);
            listData.Remove(timeData);
        }
    }
    //清除指定的倒计时
    public static void ClearTimeDataAndCallback(int key)
    {
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            // Unlike ClearTimeData, the callback runs at once before the entry is recycled; the
            // entry leaves the list first, as in Run.
            listData.Remove(timeData);
            timeData.TimeOutMethod();
            timeData.Clear();
            listDataBuffer.Add(timeData);
        }
    }
    //清除所有的倒计时
    private static void ClearAll()
    {
        // Each live entry is emptied and pooled before the list is cleared, so later GetTimeData
        // calls reuse these objects instead of allocating.
        for (int i = 0; i < listData.Count;i++ )
        {
            listData[i].Clear();
            listDataBuffer.Add(listData[i]);
        }
        listData.Clear();
        iIndex = 1;
    }

    //暂停指定的倒计时
    public static void PauseTimeData(int key)
    {
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.Pause();
        }
    }

    //恢复指定的倒计时
    public static void ResumeTimeData(int key)
    {
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.Resume();
        }
    }

    //暂停所有的倒计时
    public static void PauseAllCounter()
    {
        for(int i=0;i<listData.Count;i++)
        {
            listData[i].Pause();
        }
    }

    //恢复所有的倒计时
    public static void ResumeAllCounter()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            listData[i].Resume();
        }
    }

    //暂停需要暂停的倒计时
    public static void PauseSomeCounter()
    {
        // Only entries created with needPause set are touched here, unlike PauseAllCounter; Pause
        // and Resume return early when already in that state, so a repeated call changes nothing.
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].isNeedPause)
            {
                listData[i].Pause();
            }
        }
    }

    //恢复需要暂停的倒计时
    public static void ResumeSomeCounter()
    {
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].isNeedPause)
            {
                listData[i].Resume();
            }
        }
    }

    //获取与指定key对应的倒计时剩余时间
    public static float GetReleaseTime(int key)
    {
        // The remaining time is only as fresh as the entry's last check or pause, so it can lag by
        // up to one 0.1 second Run period; an unknown key returns 0, the same as a finished timer.
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            return timeData.GetReleaseTime();
        }
        return 0;
    }

    public static float GetTakenTime(int key)
    {
        // Time counted so far, excluding paused spans, and likewise only updated by the last check
        // or pause.
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            return timeData.attrTakenTime;
        }
        return 0;
    }

    //增加时间
    public static int AddTimeData(int key, float needTime, TimeData.TimeOutWithKey delegateEvent, List<System.Object> listParam, bool needPause)
    {
        // Durations below 0.00001 are ignored and the given key comes back unchanged, whether or
        // not an entry exists for it.
        if (needTime < 0.00001f)
        {
            return key;
        }
        // An existing entry keeps its elapsed time and gains needTime on top, with callback and
        // parameters replaced; for example 2 seconds needed and 1.5 taken, adding 3 gives 5
        // needed, so it fires 3.5 seconds later.
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.AddTime(needTime, delegateEvent, listParam);
            return key;
        }
        else
        {
            // An unknown key, including one whose timer has already fired, starts a new entry
            // under a fresh key, so callers must keep the returned value rather than their own
            // key.
            return AddTimeData(needTime, delegateEvent, listParam, needPause);
        }
    }

    public static int AddTimeData(int key, float needTime, TimeData.TimeOut delegateEvent, List<System.Object> listParam, bool needPause)
    {
        if (needTime < 0.00001f)
        {
            return key;
        }
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.AddTime(needTime, delegateEvent, listParam);
            return key;
        }
        else
        {
            return AddTimeData(needTime, delegateEvent, listParam, needPause);
        }
    }

    /// <summary>
    /// Unlike AddTimeData, an existing entry restarts from zero with needTime as its whole
    /// duration; with 1.5 of 2 seconds taken, setting 3 fires 3 seconds later.
    /// </summary>
    public static int SetTimeData(int key, float needTime, TimeData.TimeOut delegateEvent, List<System.Object> listParam, bool needPause)
    {
        if (needTime < 0.00001f)
        {
            return key;
        }
        TimeData timeData = listData.FirstOrDefault(n => n.iIndex == key);
        if (timeData != null)
        {
            timeData.SetTime(needTime, delegateEvent, listParam);
            return key;
        }
        else
        {
            return AddTimeData(needTime, delegateEvent, listParam, needPause);
        }
    }

    //增加时间
    public static int AddTimeData(float needTime, TimeData.TimeOutWithKey delegateEvent, List<System.Object> listParam, bool needPause)
    {
        // The unkeyed overloads return -1 for a too short duration, a value no entry gets because
        // keys start at 1.
        if (needTime < 0.00001f)
        {
            return -1;
        }

        TimeData timeData = GetTimeData(needTime, delegateEvent, listParam, needPause, false);

        return timeData.iIndex;
    }

    /// <summary>
    /// With these defaults the entry has no parameters, is paused by PauseSomeCounter and runs on
    /// scaled game time.
    /// </summary>
    public static int AddTimeData(float needTime, TimeData.TimeOut delegateEvent, List<System.Object> listParam = null, bool needPause = true)
    {
        if (needTime < 0.00001f)
        {
            return -1;
        }

        TimeData timeData = GetTimeData(needTime, delegateEvent, listParam, needPause, false);

        return timeData.iIndex;
    }

    /// <summary>
    /// Passing ignoreTimeScale true times the entry with real time, so it keeps counting while the
    /// time scale is zero.
    /// </summary>
    public static int AddTimeData(float needTime, TimeData.TimeOut delegateEvent, List<System.Object> listParam, bool needPause, bool ignoreTimeScale)
    {
        if (needTime < 0.00001f)
        {
            return -1;
        }

        TimeData timeData = GetTimeData(needTime, delegateEvent, listParam, needPause, ignoreTimeScale);

        return timeData.iIndex;
    }


    /// <summary>
    /// Both GetTimeData overloads take the most recently pooled entry if there is one, re-arm it
    /// through Set with the next key, and otherwise allocate a new one; either way the entry joins
    /// the live list and the counter advances, so keys do not repeat until the next Clear.
    /// </summary>
    private static TimeData GetTimeData(float needTime, TimeData.TimeOutWithKey delegateEvent, List<System.Object> listParam, bool needPause, bool ignoreTimeScale)
    {
        TimeData data = null;
        if (listDataBuffer.Count > 0)
        {
            //在缓存队列中取出一个可以使用的数据
            int iTarIndex = listDataBuffer.Count - 1;
            // Taking from the end keeps RemoveAt cheap, since no later elements have to shift.
            data = listDataBuffer[iTarIndex];
            data.Set(needTime, delegateEvent, listParam, iIndex, needPause, ignoreTimeScale);
            listDataBuffer.RemoveAt(iTarIndex);
        }
        else
        {
            data = new TimeData(needTime, delegateEvent, listParam, iIndex, needPause, ignoreTimeScale);
        }
        iIndex++;
        listData.Add(data);
        return data;
    }

    private static TimeData GetTimeData(float needTime, TimeData.TimeOut delegateEvent, List<System.Object> listParam, bool needPause, bool ignoreTimeScale)
    {
        TimeData data = null;
        if (listDataBuffer.Count > 0)
        {
            //在缓存队列中取出一个可以使用的数据
            int iTarIndex = listDataBuffer.Count - 1;
            data = listDataBuffer[iTarIndex];
            data.Set(needTime, delegateEvent, listParam, iIndex, needPause, ignoreTimeScale);
            listDataBuffer.RemoveAt(iTarIndex);
        }
        else
        {
            data = new TimeData(needTime, delegateEvent, listParam, iIndex, needPause, ignoreTimeScale);
        }
        iIndex++;
        listData.Add(data);
        return data;
    }


    //每100毫秒执行一次，检测计时器，若已经完成，把这条数据加入缓存，执行事件
    void Run()
    {
        if (listData.Count == 0)
        {
            return;
        }

        TimeData data = null;
        // Walking backwards means RemoveAt(i) shifts only entries already checked, and entries
        // added by a callback go to the end, past i, so they wait for the next run.
        for (int i = listData.Count - 1; i >= 0; i--)
        {
            // A callback that cleared other timers may have left i past the end of the list.
            if (i >= listData.Count)
            {
                continue;
            }
            data = listData[i];
            // IsTimeOut also adds the time since the entry's last check, so it is called once per
            // entry per run; paused entries report false and count nothing.
            if (data.IsTimeOut())
            {
                // The entry leaves the list before its callback runs, so a callback that clears
                // its own key or another timer's finds the list as it is.
                listData.RemoveAt(i);
                //防止代码出错中断下边的流程导致产生内存泄漏
                try
                {
                    // A throwing callback is swallowed so the entry still goes back to the buffer.
                    data.TimeOutMethod();
                }
                catch 
                {
				}		
                // A finished entry goes back to the buffer for reuse by GetTimeData, only after
                // its callback, so a key must not be used after its callback has run.
                listDataBuffer.Add(data);
            }
        }

    }
}
