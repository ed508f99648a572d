/*
 * Tests the static timer store that the engine loop drives. A timer fires once after its time, and
 * its countdown halts while timers are paused. Callbacks that clear their own or another timer's
 * key leave the other due timers to fire and raise no exception. A boss wait step of zero ends
 * inside BeginTheStep. Each timer test clears the static timers and builds the scene first, so a
 * TimeCounter runs on each frame.
 */
using System;
using System.IO;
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
        // At 60 frames a second, 0.4 s plus 18 frames makes 0.7 s, which is past 0.5 s only if the
        // 30 paused frames did not count.
        EngineLoop.RunFrames(18);
        Assert.Equal(1, iFired);
        EngineLoop.RunFrames(60);
        Assert.Equal(1, iFired);
    }

    [Fact]
    public void ACallbackThatClearsItsOwnKeyOrAnotherTimersLeavesTheRestToFire()
    {
        TimeCounter.Clear();
        Program.BuildScene();
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log); // Debug writes here, and so does an exception out of Run
        try
        {
            int iFired = 0, keyOwn = -1, keyCleared = -1;
            keyOwn = TimeCounter.AddTimeData(0.5f, list => TimeCounter.ClearTimeData(keyOwn));
            TimeCounter.AddTimeData(1f, list => iFired++);
            keyCleared = TimeCounter.AddTimeData(1f, list => iFired += 10);
            TimeCounter.AddTimeData(0.5f, list => TimeCounter.ClearTimeData(keyCleared));
            int keyCalled = -1;
            keyCalled = TimeCounter.AddTimeData(5f, list => TimeCounter.ClearTimeData(keyCalled));
            TimeCounter.ClearTimeDataAndCallback(keyCalled);
            TimeCounter.AddTimeData(0.5f, list => iFired += 100);
            TimeCounter.AddTimeData(0.5f, list => iFired += 1000);
            EngineLoop.RunFrames(90); // 1.5 s
            // 1 from the one-second timer plus 100 and 1000 makes 1101; the +10 timer was cleared
            // at 0.5 s, before its one second passed.
            Assert.Equal(1101, iFired);
        }
        finally { Console.SetOut(stdout); }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ABossWaitStepOfZeroEndsAtOnceForNoTimerIsMade()
    {
        bool isEnd = false;
        new BS_WaitStep { fWaitTime = 0, timeOut = () => isEnd = true }.BeginTheStep();
        Assert.True(isEnd);
    }
}
