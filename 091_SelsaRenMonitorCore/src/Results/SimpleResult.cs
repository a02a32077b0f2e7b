/*
 * A result carrying one nullable number, with conversion of a cumulative counter reading into its
 * change since the previous run.
 */
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Core.Results
{
    public class SimpleResult : ResultBase
    {
        public double? Value { get; set; }

        /// <summary>
        /// Expects both values to be set. Turns this raw counter reading into the change since
        /// previousValue, or the change per second, and moves the previous result to this reading
        /// so it becomes the next baseline. Example: 100 then 160, 30 seconds apart, gives 2 per
        /// second, or 60 without per-second.
        /// </summary>
        public override bool CalculateCumulative(ResultBase previousValue, bool isPerSecond)
        {
            SimpleResult previousSimple = previousValue as SimpleResult;
            double currentValue = Value.Value;

            /*
             * NOTE: Handle case such as SQL Server restart, replica failover, failback, database restore, etc.
             */
            if (previousSimple.Value.Value > Value.Value)
            {
                // The counter went down, so only the baseline is reset; false tells the caller
                // there is no delta, and Value keeps the raw reading.
                previousSimple.Value = currentValue;

                previousSimple.MeasuredAt = MeasuredAt;

                return false;
            }

            double valueDifference = Math.Abs((Value.Value - previousSimple.Value.Value));
            double timeDifference = 1;
            if (isPerSecond)
            {
                timeDifference = Math.Abs((this.MeasuredAt - previousValue.MeasuredAt).TotalSeconds);
                // Readings with no time between them are logged and rejected, leaving the baseline
                // unchanged.
                if (timeDifference == 0)
                {
                    Logger.Error("Cumulative interval is 0 seconds for {0}", this.Config.MeasurmentDesc.Id);
                    return false;
                }
                // The baseline's time moves only in per-second mode.
                previousSimple.MeasuredAt = MeasuredAt;
            }
            if (valueDifference > 0)
            {
                Value = valueDifference / timeDifference;
            }
            else
            {
                Value = 0;
            }
            previousSimple.Value = currentValue;
            return true;
        }
        public override string ToString()
        {
            if (!Value.HasValue)
                return "NULL";
            return string.Format("{0}", Value.Value);
        }
    }
}
