using System.Diagnostics;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Lets a frequent caller redraw the UI at most once per interval: UpdateNeeded answers true
    /// on the first call after Reset and then once the interval has passed since the last true.
    /// </summary>
    public class UiUpdateLimiter
    {
        private readonly Stopwatch m_stopwatch = new Stopwatch();
        private readonly long m_intervalMilliseconds;

        public UiUpdateLimiter(long intervalMilliseconds = 100)
        {
            m_intervalMilliseconds = intervalMilliseconds;
        }

        public bool UpdateNeeded()
        {
            lock (m_stopwatch)
            {
                if (m_stopwatch.IsRunning && m_stopwatch.ElapsedMilliseconds < m_intervalMilliseconds)
                {
                    return false;
                }
                m_stopwatch.Restart();
                return true;
            }
        }

        public void Reset()
        {
            lock (m_stopwatch)
            {
                m_stopwatch.Reset();
            }
        }
    }
}
