/*
 * Tests timers that report asynchronously, without any engine frames. The tests wait on events or
 * SpinWait for at most two seconds, and they collect milestone numbers in a concurrent queue.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UsefulTool.Timers;
using Xunit;

public class TimerTests
{
    /// <summary>
    /// Returns false after 2000 ms, so a timer that never fires fails the test instead of hanging
    /// it.
    /// </summary>
    static bool WaitFor(System.Func<bool> condition) => SpinWait.SpinUntil(condition, 2000);

    [Fact]
    public void ExpireTimerCompletesThenResetClearsIt()
    {
        var completed = new ManualResetEventSlim();
        // A callback that must not run fails the test through Assert.Fail.
        var timer = new ExpireTimer(0.05f) { onCompleteExpire = completed.Set, onPrematureExpire = () => Assert.Fail("premature") };

        timer.StartNewTimer();

        Assert.True(completed.Wait(2000));
        Assert.True(WaitFor(() => timer.isExpired));
        timer.Reset();
        Assert.False(timer.isExpired);
    }

    [Fact]
    public void ExpireTimerStoppedByResetExpiresPrematurely()
    {
        var premature = new ManualResetEventSlim();
        var timer = new ExpireTimer(30f) { onPrematureExpire = premature.Set, onCompleteExpire = () => Assert.Fail("completed") };
        timer.StartNewTimer();
        // Reset is only called once the timer is running, so that it counts as a premature stop.
        Assert.True(WaitFor(() => timer.isTimerActive));

        timer.Reset();

        Assert.True(premature.Wait(2000));
    }

    [Fact]
    public void MileStonesAreReportedInTimeOrderWithTheNumbersTheyWereAddedUnder()
    {
        var reached = new ConcurrentQueue<int>();
        var timer = new MileStoneTimer { onAMileStoneReached = reached.Enqueue };
        // Milestones are numbered in the order they were added, 0.2 as 0, 0.1 as 1 and 0.15 as 2,
        // and they fire in time order: 1, 2, 0.
        timer.AddMileStone(0.2f);
        timer.AddMileStone(0.1f);
        timer.AddMileStone(0.15f);

        timer.StartNewTimer();

        Assert.True(WaitFor(() => reached.Count == 3));
        Assert.Equal(new[] { 1, 2, 0 }, reached.ToArray());
    }

    [Fact]
    public void RestartRunsAMileStoneTimerAgainAndResetStopsIt()
    {
        var reached = new ConcurrentQueue<int>();
        var timer = new MileStoneTimer { onAMileStoneReached = reached.Enqueue };
        timer.AddMileStone(0.01f);
        // The 30-second milestone is never reached: Restart fires milestone 0 a second time, and
        // Reset stops the timer long before 30 s.
        timer.AddMileStone(30f);
        timer.StartNewTimer();
        Assert.True(WaitFor(() => reached.Count == 1));
        timer.Restart();
        Assert.True(WaitFor(() => reached.Count == 2));

        timer.Reset();

        Assert.True(WaitFor(() => !timer.isTimerActive));
        Assert.Equal(new[] { 0, 0 }, reached.ToArray());
    }

    [Fact]
    public void CronometerMeasuresFromItsStartTime()
    {
        var cronometer = new Cronometer();
        Thread.Sleep(1100);
        // After 1.1 s, timeSeconds gives the whole seconds, 1.
        Assert.Equal(1, cronometer.timeSeconds);

        cronometer.SetStartTime();

        // SetStartTime restarts the measurement, so the milliseconds start again near zero.
        Assert.InRange(cronometer.timeMilliseconds, 0, 500);
    }
}
