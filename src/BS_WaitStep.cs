using System.Collections.Generic;

/// <summary>
/// 等待步骤: calls timeOut after fWaitTime seconds (a TimeCounter entry, so it can pause).
/// </summary>
public class BS_WaitStep : BossSkillStep
{
    public delegate void TimeOut();
    public float fWaitTime;
    public TimeOut timeOut;
    int iKey = -1;

    public override void BeginTheStep()
    {
        iKey = TimeCounter.AddTimeData(fWaitTime, OnTimeOut, null, true);
        // TimeCounter 不收零等待 (返回 -1), 直接结束
        if (iKey == -1)
        {
            OnTimeOut(null);
        }
    }

    void OnTimeOut(List<object> listParam)
    {
        iKey = -1;
        if (timeOut != null)
        {
            timeOut();
        }
    }

    public void Pause()
    {
        TimeCounter.PauseTimeData(iKey);
    }

    public void Resume()
    {
        TimeCounter.ResumeTimeData(iKey);
    }
}
