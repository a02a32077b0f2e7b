/*
 * Runs WorkerMethod once after calls to Reset stop arriving for DelayTime milliseconds. Reset
 * records the time of the latest call, and Exec reschedules itself while that time is too recent.
 */
using System;

namespace SelsaRen.Common.Util
{
    public class SingleExecutor
    {
        /// <summary>
        /// DateTime ticks are 100 ns, so one millisecond equals 10,000 ticks.
        /// </summary>
        private const long TICKS_IN_MILISECONDS = 10000;
        
        private long counter;

        public SingleExecutor(Action workerMethod, long delayTime)
        {
            DelayTime = delayTime;
            WorkerMethod = workerMethod;
        }

        private Action WorkerMethod { get; set; }

        private long DelayTime { get; set; }

        public void Reset()
        {
            // A counter of zero means no run is pending, so only the first Reset of a burst
            // schedules Exec.
            if (counter == 0)
            {
                Helper.CallTimeout(Exec, (uint)DelayTime);   
            }

            counter = DateTime.Now.Ticks;
        }

        private void Exec()
        {
            if (DateTime.Now.Ticks < counter + (DelayTime * TICKS_IN_MILISECONDS))
            {
                Helper.CallTimeout(Exec, (uint)((DateTime.Now.Ticks - counter) / TICKS_IN_MILISECONDS));
                return;
            }

            WorkerMethod();
            counter = 0;
        }
    }
}
