using System.Threading;
using System.Threading.Tasks;

using UnityEngine;

namespace UsefulTool.Timers
{
    /// <summary>
    /// Base for timers that run TimerTask on the thread pool. Only one task runs at a time per
    /// instance.
    /// </summary>
    public abstract class TimerWatch
    {
        protected Task timer;

        protected CancellationTokenSource tokenSource;

        public bool isTimerActive { get; protected set; }


        protected TimerWatch()
        {
            // Cancels any running task when the application quits. The subscription keeps every
            // instance alive until then.
            Application.quitting += Reset;
        }


        public virtual void StartNewTimer()
        {
            // A second start while a task is still running is ignored.
            if (timer != null && !timer.IsCompleted)
            {
                return;
            }

            // Active from here, so nothing reads isTimerActive as false before the task begins. The
            // task always runs, even when Reset comes first, so it is the one that clears the flag.
            isTimerActive = true;
            tokenSource = new CancellationTokenSource();
            timer = Task.Run(TimerTask);
        }

        public virtual void Reset()
        {
            if(tokenSource == null)
            {
                return;
            }

            // Already cancelled means already disposed, so it is not disposed twice.
            if (tokenSource.IsCancellationRequested)
            {
                return;
            }
            tokenSource.Cancel();
            tokenSource.Dispose();
        }

        public virtual void Restart()
        {
            Reset();

            // The cancelled task is waited for, else the new start would be ignored; from inside
            // the task itself it can't be.
            if (timer != null && Task.CurrentId != timer.Id)
            {
                timer.ContinueWith(_ => { }).Wait();
            }

            StartNewTimer();
        }


        protected abstract void TimerTask();
    }
}
