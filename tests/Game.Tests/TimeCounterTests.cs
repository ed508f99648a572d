using UnityEngine;
using Xunit;

public class TimeCounterTests : TestEnv
{
    [Fact]
    public void TimerFiresAfterItsTimeAndWaitsWhilePaused()
    {
        TimeCounter.Clear(); // its timers are static: none left from an earlier test
        Program.BuildScene(); // the start's scene has its TimeCounter on God
        int iFired = 0;
        TimeCounter.AddTimeData(0.5f, list => iFired++);

        EngineLoop.RunFrames(24); // 0.4 s
        Assert.Equal(0, iFired);

        TimeCounter.PauseAllCounter();
        EngineLoop.RunFrames(30);
        Assert.Equal(0, iFired);

        TimeCounter.ResumeAllCounter();
        EngineLoop.RunFrames(18);
        Assert.Equal(1, iFired);
        EngineLoop.RunFrames(60);
        Assert.Equal(1, iFired);
    }

    [Fact]
    public void ABossWaitStepOfZeroEndsAtOnceForNoTimerIsMade()
    {
        bool isEnd = false;
        new BS_WaitStep { fWaitTime = 0, timeOut = () => isEnd = true }.BeginTheStep();
        Assert.True(isEnd);
    }
}
