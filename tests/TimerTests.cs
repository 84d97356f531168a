/*
 * Steps the engine clock and ticks Timer instances by hand to check completion, pause handling and
 * tick clamping. OnTick with no argument advances by the time that EngineLoop.Step moved, while
 * OnTick(x) applies x directly.
 */
using UnityEngine;
using Xunit;

public class TimerTests : EngineTest
{
    [Fact]
    public void Timer_TickedEachFrame_CompletesWhenItsTimeHasPassed()
    {
        var timer = new Timer();
        timer.StartTimer(1f, true);

        // Three 0.25-second steps reach 0.75 of a one-second timer, and the fourth step finishes
        // it and makes it inactive.
        for (int i = 0; i < 3; i++) { EngineLoop.Step(0.25f); timer.OnTick(); }
        Assert.False(timer.IsFinished());
        Assert.Equal(0.75f, timer.GetCompletePercent(), 3);

        EngineLoop.Step(0.25f);
        timer.OnTick();
        Assert.True(timer.IsFinished());
        Assert.False(timer.active);
    }

    [Fact]
    public void Timer_RespectingPause_StopsWhileTimeScaleIsZero_OtherwiseRunsOnRealTime()
    {
        var paused = new Timer();
        paused.StartTimer(1f, true);
        var unpaused = new Timer();
        // Configure(false) makes this timer run on real time. It finishes after four 0.25-second
        // steps, while the timer started with true stays at zero under timeScale 0.
        unpaused.Configure(false);
        unpaused.StartTimer(1f);

        Time.timeScale = 0f;
        for (int i = 0; i < 4; i++) { EngineLoop.Step(0.25f); paused.OnTick(); unpaused.OnTick(); }

        Assert.Equal(0f, paused.GetCompletePercent());
        Assert.False(paused.IsFinished());
        Assert.True(unpaused.IsFinished());
    }

    [Fact]
    public void Timer_OfInfiniteLength_NeverFinishes_AndTicksAreClampedToItsLength()
    {
        var infinite = new Timer();
        infinite.StartTimer(float.PositiveInfinity, true);
        infinite.OnTick(1000f);
        Assert.False(infinite.IsFinished());
        Assert.Equal(0f, infinite.GetCompletePercent());

        var timer = new Timer();
        timer.StartTimer(2f, true);
        // A tick of -5 is clamped and leaves the full 2 seconds, and a tick of 10 caps progress at
        // 1.
        timer.OnTick(-5f);
        Assert.Equal(2f, timer.timeLeft);
        timer.OnTick(10f);
        Assert.Equal(1f, timer.GetCompletePercent());
    }
}
