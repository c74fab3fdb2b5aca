/*
 * Fires a callback at each registered time, in seconds from the start of a run, on the TimerWatch
 * background task. Milestones are kept sorted by time, so they fire in time order whatever order
 * they were added in.
 */
using System;
using System.Collections.Generic;

namespace UsefulTool.Timers
{
    public sealed class MileStoneTimer : TimerWatch
    {
        SortedList<float, int> timesMileStone = new SortedList<float, int>();

        public Action<int> onAMileStoneReached;

        public void AddMileStone(float time)
        {
            // Milestones can't change during a run, so the loop's indices stay valid.
            if (isTimerActive)
            {
                return;
            }

            // Adding a duplicate time throws. The int stored is the order of insertion, and the
            // callback receives it.
            timesMileStone.Add(time, timesMileStone.Count);
        }

        protected override void TimerTask()
        {
            if (timesMileStone.Count == 0)
            {
                // With no milestones StartNewTimer has already set the flag, so it is cleared
                // here.
                isTimerActive = false;
                return;
            }

            isTimerActive = true;

            int i = 0;
            DateTime startTime = DateTime.Now;
            float goalTime = timesMileStone.Keys[0] * 1000;

            // Busy-waits until the last milestone, or until Reset cancels the run.
            while (i < timesMileStone.Count)
            {
                if (tokenSource.IsCancellationRequested)
                {
                    break;
                }

                // Times count from the run's start, not from the previous milestone: milestones
                // added as 3 then 1 fire index 1 at 1 s, then index 0 at 3 s.
                if ((DateTime.Now - startTime).TotalMilliseconds >= goalTime)
                {
                    onAMileStoneReached?.Invoke(timesMileStone.Values[i]);

                    ++i;

                    if(i == timesMileStone.Count)
                    {
                        break;
                    }

                    goalTime = timesMileStone.Keys[i] * 1000;
                }
            }

            isTimerActive = false;
        }
    }
}
