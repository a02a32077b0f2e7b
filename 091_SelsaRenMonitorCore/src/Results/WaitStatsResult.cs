/*
 * Holds wait-time totals per wait type as named SimpleResults and turns them into per-interval
 * changes against the previous run. The previous result is the running baseline: its entries are
 * updated in place, and wait types it lacks are added to it.
 */
using System.Collections.Generic;
using System.Text;
using SelsaRen.Monitor.Core.Measurements;

namespace SelsaRen.Monitor.Core.Results
{
    public class WaitStatsResult : ResultBase
    {
        /// <summary>
        /// Each wait becomes its own SimpleResult sharing this result's time and config; a repeated
        /// wait type name makes Dictionary.Add throw.
        /// </summary>
        public WaitStatsResult(System.Guid id, MeasurementConfig config, System.DateTimeOffset measuredAt, IEnumerable<WaitType> data)
        {
            Id = id;
            Config = config;
            MeasuredAt = measuredAt;
            Values = new Dictionary<string, SimpleResult>();
            foreach (WaitType w in data)
            {
                Values.Add(w.WaitTypeName, new SimpleResult()
                {
                    Id = System.Guid.NewGuid(),
                    Value = w.WaitTime,
                    MeasuredAt = measuredAt,
                    Config = config
                });
            }
        }

        public Dictionary<string, SimpleResult> Values { get; set; }

        /// <summary>
        /// A wait type that is new since the previous run only seeds the baseline and is left out
        /// here. Known types are converted by SimpleResult, and only nonzero changes are kept, so
        /// Values ends up holding just the waits that grew. Example: previous A=100 and current
        /// A=160, 30 seconds apart in per-second mode, gives A=2. Always returns true.
        /// </summary>
        public override bool CalculateCumulative(ResultBase result, bool isPerSecond)
        {
            WaitStatsResult previousWaitResult = result as WaitStatsResult;

            Dictionary<string, SimpleResult> values = new Dictionary<string, SimpleResult>();

            foreach (KeyValuePair<string, SimpleResult> pair in Values)
            {
                if (!previousWaitResult.Values.ContainsKey(pair.Key))
                {
                    previousWaitResult.Values.Add(pair.Key, pair.Value);
                }
                else
                {
                    SimpleResult previousWaitValue = previousWaitResult.Values[pair.Key];
                    if (pair.Value.CalculateCumulative(previousWaitValue, isPerSecond))
                    {
                        if (pair.Value.Value != 0)
                        {
                            values.Add(pair.Key, pair.Value);
                        }
                    }
                }
            }
            Values = values;
            return true;
        }

        /// <summary>
        /// Writes one "name: value;" pair per entry.
        /// </summary>
        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            foreach (KeyValuePair<string, SimpleResult> pair in Values)
            {
                ret.AppendFormat("{0}: {1};", pair.Key, pair.Value.ToString());
            }
            return ret.ToString();
        }
    }
}
