/*
 * Reads wait statistics as name/value rows and keeps only the wait types configured for this
 * measurement. Everything from one poll goes into a single result with a shared timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Core.Results;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class WaitStatMeasurement : SqlMeasurement
    {
        /// <summary>
        /// Wait type names to report; incoming names are trimmed before an exact, case-sensitive
        /// match against these.
        /// </summary>
        IEnumerable<string> m_waitTypes;
        public WaitStatMeasurement(MeasurementConfig config, IEnumerable<string> waitTypes) 
            : base(config)
        {
            m_waitTypes = waitTypes;
        }

        protected override ResultBase TakeMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;

            DateTimeOffset measuredAt = DateTimeOffset.Now;
            List<WaitType> results = new List<WaitType>();

            // A null row set gives no result, but an empty match list still yields a result with
            // no entries.
            var query = Query<MultiQuery>();

            if (query == null)
                return null;

            foreach (var queryResult in query)
            {
                if (queryResult == null)
                    continue;

                // Unlisted names and null rows are skipped.
                string found = m_waitTypes.FirstOrDefault(j => j == queryResult.KeyName.Trim());

                if (found != null)
                {
                    // The value is cast to long, so any fractional part is truncated toward zero,
                    // e.g. 12.9 becomes 12.
                    results.Add(new WaitType()
                                {
                                    WaitTypeName = found,
                                    WaitTime = (long)queryResult.Value
                                });
                }
            }

            return new WaitStatsResult(Guid.NewGuid(),
                                       Config,
                                       measuredAt,
                                       results);
        }
    }
}
