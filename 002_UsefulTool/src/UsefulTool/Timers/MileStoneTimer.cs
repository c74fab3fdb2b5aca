using System;
using System.Collections.Generic;

namespace UsefulTool.Timers
{
    /// <summary>
    /// Fires onAMileStoneReached once per milestone in ascending time order, all measured from the
    /// start of the run.
    /// </summary>
    public sealed class MileStoneTimer : TimerWatch
    {
        SortedList<float, int> timesMileStone = new SortedList<float, int>();

        public Action<int> onAMileStoneReached;

        public void AddMileStone(float time)
        {
            if (isTimerActive)
            {
                return;
            }

            // Adding a duplicate time throws. The int passed is the order of insertion, but the
            // callback receives the position in sorted order instead.
            timesMileStone.Add(time, timesMileStone.Count);
        }

        protected override void TimerTask()
        {
            if (timesMileStone.Count == 0)
            {
                isTimerActive = false;
                return;
            }

            isTimerActive = true;

            int i = 0;
            DateTime startTime = DateTime.Now;
            float goalTime = timesMileStone.Keys[0] * 1000;

            // Busy-waits and never checks cancellation, so Reset does not stop a running milestone
            // task.
            while (i < timesMileStone.Count)
            {
                if ((DateTime.Now - startTime).TotalMilliseconds >= goalTime)
                {
                    onAMileStoneReached?.Invoke(i);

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
