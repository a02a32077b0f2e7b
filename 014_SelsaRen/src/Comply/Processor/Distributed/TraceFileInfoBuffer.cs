/*
 * Remembers the file names passed to the last 50 Add calls, so ContainsTrace can tell whether a
 * name was handed out recently.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class TraceFileInfoBuffer
    {
        const int NUM_OF_ADDS_TO_SAVE = 50;

        int currentStep = 0;
        Dictionary<int, IEnumerable<string>> step = new Dictionary<int, IEnumerable<string>>();

        HashSet<string> traces = new HashSet<string>();

        public void Add(IEnumerable<string> values)
        {
            currentStep++;
            step[currentStep] = values;

            // Example: on the 51st Add, step 1 ages out, and each of its names is dropped unless
            // one of steps 2 to 51 also lists it.
            if (currentStep > NUM_OF_ADDS_TO_SAVE)
            {
                var removeStepNumber = currentStep - NUM_OF_ADDS_TO_SAVE;
                var valuesToRemove = step[removeStepNumber];

                valuesToRemove.Foreach(p =>
                {
                    if (!Enumerable.Range(removeStepNumber + 1, NUM_OF_ADDS_TO_SAVE).Any(s => step[s].Contains(p)))
                        traces.Remove(p);
                });
            }

            // These are added after the removal, so a name found in both the aged-out step and
            // this one stays.
            values.Foreach(p => { traces.Add(p); });
        }

        public bool ContainsTrace(string traceFileName)
        {
            return traces.Contains(traceFileName);
        }
    }
}
