using System;

namespace SelsaRen.Monitor.Shared
{
    public class TimerAction
    {
        /// <summary>
        /// Values are in seconds, matching the idle time.
        /// </summary>
        public const int MINUTE = 60;
        public const int HOUR = MINUTE * 60;
        public const int DAY = 24 * HOUR;

        /// <summary>
        /// Idle time in seconds.
        /// </summary>
        protected long m_idleTime;

        /// <summary>
        /// Last tick.
        /// </summary>
        protected DateTime m_lastTick = DateTime.Now;

        public TimerAction(long seconds)
        {
            // This virtual call also runs derived overrides before the derived constructor body.
            Reset(seconds);
        }

        /// <summary>
        /// Reset the timer for a new cycle.
        /// </summary>
        /// <param name="seconds">Sets a new idle time in seconds.</param>
        public virtual void Reset(long seconds = -1)
        {
            // Zero or negative values, including the default -1, leave the interval and last tick
            // unchanged.
            if (seconds > 0)
            {
                m_lastTick = DateTime.Now;
                m_idleTime = seconds;
            }
        }

        /// <summary>
        /// Call an action if idle time is passed.
        /// </summary>
        /// <param name="action">Action to call.</param>
        public void DoAction(Action action)
        {
            var now = DateTime.Now;
            // The first action fires one full interval after construction.
            if ((now - m_lastTick).TotalSeconds >= m_idleTime)
            {
                // The tick is recorded before the action, so a throwing action still waits a full
                // interval. The exception propagates to the caller.
                m_lastTick = now;
                action();
            }
        }
    }
}
