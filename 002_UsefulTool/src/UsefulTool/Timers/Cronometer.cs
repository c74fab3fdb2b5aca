/*
 * Measures wall-clock time since construction or the last SetStartTime, using DateTime.Now.
 */
using System;

namespace UsefulTool.Timers
{
    public sealed class Cronometer
    {
        DateTime startTime;

        public int timeMilliseconds => (int)(DateTime.Now - startTime).TotalMilliseconds;

        /// <summary>
        /// Integer division truncates: 1999 ms reads as 1 s.
        /// </summary>
        public int timeSeconds => timeMilliseconds / 1000;

        public Cronometer()
        {
            SetStartTime();
        }

        public void SetStartTime()
        {
            startTime = DateTime.Now;
        }
    }
}
