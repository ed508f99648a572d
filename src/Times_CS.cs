/*
 * Runs at most one frame-driven countdown at a time, chosen by attrCountType, and measures it with
 * real time so the time scale does not affect it. Update advances the selected countdown each
 * frame: ResumeGame reports the whole seconds left to GameMainBLL.ins.TimesCallback and stops
 * after timeTaken seconds, while LianJiTime calls ClearDelay_1 after one second. Update also
 * copies PlayerManager.ins.attrSumStraightDis into ConstValue.iDistance, and timeBegin2 starts a
 * separate coroutine that adds one to ConstValue.timeGame per second.
 */
using System.Timers;
using System.Collections;
using UnityEngine;
using dradevan.Tools;
/// <summary>
/// 允许设置延时再执行某个方法
/// </summary>
public class Times_CS : MonoBehaviour
{
    //计时器类型
	public enum Enum_TimeCountType
    {
		//没有计时器
        None = 0,
		//继续游戏计时器
        ResumeGame,
		//连击计时器
        LianJiTime,
		//极巧计时器
        JiQiaoTime
    }
	//计时中用到的秒钟数
	public float timeDelay=1.0f;
    /// <summary>
    /// The countdown length in whole seconds for ResumeGame, set by timeBegin.
    /// </summary>
    public int timeTaken= 0;

    //心跳设置，使本对象单例
	public static Times_CS ins =null;

	//计时器类型
    private Enum_TimeCountType type = Enum_TimeCountType.None;

    private float fTimeStart = 0;

   	//已经计时中已经过去的时间
    private float fTakenTime = 0;
    //计时器类型属性
    public Enum_TimeCountType attrCountType
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

	void Start()
    {
		// The first instance to start becomes ins; later instances leave it in place.
		if(ins==null)
		{
            ins = this;
		}
	}

    /// <summary>
    /// 心跳开启倒计时
    /// </summary>
    void Update()
    {
        switch(attrCountType)
        {
            case Enum_TimeCountType.ResumeGame:
                DelayTimeMethod();
                break;
            case Enum_TimeCountType.LianJiTime:
                DelayTimeMethod_1();
                break;
            case Enum_TimeCountType.JiQiaoTime:
                break;
        }

		//统计距离
		if(GameMainBLL.ins!=null && PlayerManager.ins!=null)
		{
            ConstValue.iDistance = PlayerManager.ins.attrSumStraightDis;
		}
	}

	#region 检测游戏有无从后台进入系列方法

	//当前游戏进入后台
    private void OnApplicationPause()
    {
		// Banks the time run so far before the app goes to the background, for any active
		// countdown.
		if((int)attrCountType != 0)
		{
			fTakenTime += Time.realtimeSinceStartup - fTimeStart;
		}	
	}

	//当前游戏回到前台
    private void OnApplicationFocus()
    {
		if((int)attrCountType != 0)
		{
			fTimeStart = Time.realtimeSinceStartup;

			// For a ResumeGame countdown this zeroes the taken time, so coming back to the
			// foreground restarts it at its full length.
			ResetTimeBegin();
		}
	}

	#endregion

	//清除连击数
    public void ClearDelay_1()
    {
        GameMainBLL.ins.uiRootBLL.HideLianJi();
        attrCountType = Enum_TimeCountType.None;
        fTakenTime = 0;
    }


    /// <summary>
    /// 初始化计时器使用到的属性
    /// </summary>
	public void SetBegin()
	{
		fTakenTime = 0;
		fTimeStart = Time.realtimeSinceStartup;
	}


	/// <summary>
    /// 开启连击计时器计时
    /// </summary>
    private void DelayTimeMethod_1()
    {
		//一直在循环过程中实时计算计时
		fTakenTime += Time.realtimeSinceStartup - fTimeStart;

		//更新本次计时开始时的时间戳
		fTimeStart = Time.realtimeSinceStartup;
		
        // The one second limit is only checked while GameMainBLL.ins and its uiRootBLL exist;
        // until then time keeps accumulating, and the reset happens on the first frame they are
        // present.
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null )
        {
			//已经到达计时时间后清除连击数
			if(fTakenTime >= 1)
			{
				ClearDelay_1();
			}
        }
	}

	#region 简单倒计时---如果是复活后还有时间限制，使用这个倒计时方法计时

	/// <summary>
    /// 开启计时器计时
    /// </summary>
    private void DelayTimeMethod()
    {
		//一直在循环过程中实时计算计时
		fTakenTime += Time.realtimeSinceStartup - fTimeStart;

		//更新本次计时开始时的时间戳
		fTimeStart = Time.realtimeSinceStartup;
        if (GameMainBLL.ins != null)
        {
			int takenTemp = (int)fTakenTime;
            // Example with timeTaken 3: at 0.4 seconds the callback gets 3, at 3.2 it gets 0, and
            // at 4.0 it gets -1 and the countdown stops, because the stop test needs more than
            // timeTaken whole seconds.
            GameMainBLL.ins.TimesCallback(timeTaken - takenTemp);

			//已经到达计时时间后执行初始化计时器的方法
            if (takenTemp > timeTaken)
			{
				attrCountType = Enum_TimeCountType.None;
				fTakenTime = 0;
			}
        }
    }

    /// <summary>
    /// 开启倒计时
    /// </summary>
    /// <param name="t">倒计时的时间</param>
    /// <param name="taken">设置的秒钟数</param>
   public void timeBegin(float t, int taken)
    {
        timeDelay = t;
        timeTaken = taken;
        fTakenTime = 0;
        attrCountType = Enum_TimeCountType.ResumeGame;

        fTimeStart = Time.realtimeSinceStartup;
    }

	/// <summary>
    /// 重新设置时间仅启动状态为执行简单倒计时的
    /// </summary>
    private void ResetTimeBegin()
    {
		if(attrCountType == Enum_TimeCountType.ResumeGame)
		{
			fTakenTime = 0;
			fTimeStart = Time.realtimeSinceStartup;
		}
    }
	#endregion
    /// <summary>
    /// 本游戏统计游戏时间使用的倒计时，游戏时间指出玩家沉迷游戏的时间，与回到主界面的时间无关
    /// </summary>
    public void timeBegin2()
    {
		// Stops any running chain, along with every other coroutine on this component, so only one
		// counter runs.
		StopAllCoroutines();
        StartCoroutine(DelayTime2());
    }

    IEnumerator DelayTime2()
    {
        yield return new WaitForSeconds(1);

        if (GameMainBLL.ins != null)
        {
			// While paused, over or won, the chain keeps waiting a second at a time without
			// counting.
			if(GodBLL.isPause||GameMainBLL.ins.isGameOver||GameMainBLL.ins.isGameWin)
			{
                StartCoroutine(DelayTime2());
                yield break;
			}

			ConstValue.timeGame++;
            // Each tick starts the next one; the chain ends once GameMainBLL.ins is null.
            StartCoroutine(DelayTime2());
        }
    }
}
