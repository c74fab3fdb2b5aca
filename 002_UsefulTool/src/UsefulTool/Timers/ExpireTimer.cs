/*
 * Runs once for timeLimit seconds on the TimerWatch background task and reports whether the run
 * ended normally or was cancelled by Reset.
 */
using System;

namespace UsefulTool.Timers
{
    public sealed class ExpireTimer : TimerWatch
    {
        float timeLimit;

        bool hasStarted;

        public Action onCompleteExpire;
        public Action onPrematureExpire;

        /// <summary>
        /// True only after a started run has finished; Reset clears hasStarted, so a reset timer
        /// reads as not expired.
        /// </summary>
        public bool isExpired => hasStarted && !isTimerActive;

        public ExpireTimer(float timeLimit)
        {
            this.timeLimit = timeLimit;
        }

        public override void StartNewTimer()
        {
            base.StartNewTimer();

            hasStarted = true;
        }

        public override void Reset()
        {
            base.Reset();

            hasStarted = false;
        }

        protected override void TimerTask()
        {
            isTimerActive = true;

            DateTime startTime = DateTime.Now;
            // timeLimit is in seconds and elapsed time in milliseconds, so 2.5 gives a goal of
            // 2500.
            float goalTime = timeLimit * 1000;

            bool isPrematureTermination = false;

            while ((DateTime.Now - startTime).TotalMilliseconds < goalTime)
            {
                if (tokenSource.IsCancellationRequested)
                {
                    isPrematureTermination = true;
                    break;
                }
            }

            isTimerActive = false;

            // Both callbacks run on the task's thread, not on the thread that called
            // StartNewTimer.
            if (isPrematureTermination)
            {
                onPrematureExpire?.Invoke();
                return;
            }

            onCompleteExpire?.Invoke();
        }
    }
}
