/*
 * Remembers trace file names passed to the last 50 calls of Add, so callers can skip names
 * dispatched recently. Each Add is a numbered step; once there are more than 50 steps, the oldest
 * step is dropped and its names are forgotten unless a newer step also holds them.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class TraceFileInfoBuffer
    {
        private const int NUM_OF_ADDS_TO_SAVE = 50;
        private readonly Dictionary<int, IEnumerable<string>> m_step = new Dictionary<int, IEnumerable<string>>();
        private readonly HashSet<string> m_traces = new HashSet<string>();

        private int m_currentStep;

        public void Add(IEnumerable<string> values)
        {
            m_currentStep++;
            m_step[m_currentStep] = values;

            // remove older collections
            if (m_currentStep > NUM_OF_ADDS_TO_SAVE)
            {
                // On the 51st Add, step 1 is the one removed; on the 52nd, step 2.
                int removeCollectionKey = m_currentStep - NUM_OF_ADDS_TO_SAVE;
                foreach (var key in m_step[removeCollectionKey])
                    if (!m_step.Any(s => s.Key > removeCollectionKey && s.Value.Contains(key)))
                        m_traces.Remove(key);

                m_step.Remove(removeCollectionKey);
            }

            foreach (var item in values)
                m_traces.Add(item);
        }

        public bool ContainsTrace(string traceFileName)
        {
            return m_traces.Contains(traceFileName);
        }
    }
}
