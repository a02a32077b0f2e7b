/*
 * Delays WorkerMethod until DelayTime milliseconds pass with no call to Reset; each Reset pushes
 * the deadline back, then the method runs once and the cycle starts over.
 */
using System;
using SelsaRen.Common.Util;

namespace SelsaRen.Comply.Gui
{
    public class SingleExecutor
    {
        private Action WorkerMethod { get; set; }
        private long DelayTime { get; set; }
        /// <summary>
        /// 10,000 DateTime ticks per millisecond, used to turn DelayTime into ticks.
        /// </summary>
        private const long TICKS_IN_MILISECONDS = 0001 * 10 * 1000;

        private long counter = 0;

        public SingleExecutor(Action workerMethod, long delayTime)
        {
            DelayTime = delayTime;
            WorkerMethod = workerMethod;
        }

        public void Reset()
        {
            // Only the first Reset after a run schedules Exec; later calls just move counter
            // forward.
            if (counter == 0)
                Helper.CallTimeout(Exec, (uint)DelayTime);

            counter = DateTime.Now.Ticks;
        }

        /// <summary>
        /// If less than DelayTime has passed since the last Reset, Exec reschedules itself for the
        /// remaining milliseconds plus one. With DelayTime 500 and 200 ms gone, that is 301.
        /// </summary>
        private void Exec()
        {
            var now = DateTime.Now;

            //not elapsed
            if (now.Ticks < counter + DelayTime * TICKS_IN_MILISECONDS)
            {
                //start timout for remaining time
                Helper.CallTimeout(Exec, (uint)((counter + DelayTime * TICKS_IN_MILISECONDS - now.Ticks) / TICKS_IN_MILISECONDS + 1));
                
                return;
            }
            
            //execute
            WorkerMethod();
            
            //reset counter
            counter = 0;
        }
    }
}
