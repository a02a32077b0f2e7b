/*
 * Serves several per-database measurements with one query, keying each measurement by the database
 * id of its availability database source. The combined object takes the first measurement's
 * config, so that config's source, connection parameters and command text drive the query.
 * PerformMeasurment reads one row per database, hands each value to the matching measurement to
 * build and evaluate its own result, and returns the results together in a CombinedResult.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class AvailabilityDatabaseMeasurement : MeasurementBase
    {
        private Dictionary<int, MeasurementBase> m_measurements;

        public AvailabilityDatabaseMeasurement(MeasurementBase measurement)
           : base(measurement.Config)
        {
            m_measurements = new Dictionary<int, MeasurementBase>();
            AddMeasurement(measurement);
        }

        /// <summary>
        /// The measurement's source must be an AvailabilityDatabaseSource, and each database id can
        /// be added once; Dictionary.Add throws on a repeated id.
        /// </summary>
        public void AddMeasurement(MeasurementBase measurement)
        {
            AvailabilityDatabaseSource source = (measurement.Source as AvailabilityDatabaseSource);
            m_measurements.Add(source.DatabaseId, measurement);
        }

        /// <summary>
        /// Runs the config's Tag text as the SQL command with the source's parameters; a null
        /// result is logged and passed back to the caller.
        /// </summary>
        protected virtual IEnumerable<T> Query<T>()
        {
            IEnumerable<T> result = null;
            using (var client = new SqlServerConnection(Config.Source.ConnectionParams as SqlConnectionParams))
            {
                string commandText = Config.MeasurmentDesc.Tag;
                result = client.Query<T>(commandText, Config.Source.Params);
            }

            if (result == null)
            {
                Logger.Warning("Query for measurement {0} returned a null recordset for {1}", this.Config.Id, this.Config.Source.NameWithParent);
            }
            return result;
        }

        public override ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
            {
                return null;
            }

            // One timestamp is shared by every result produced in this run.
            DateTimeOffset measuredAt = DateTimeOffset.Now;

            List<ResultBase> results = new List<ResultBase>();
            var queryResult = Query<AvailabilityDatabaseMultiQuery>();
            if(queryResult == null)
            {
                return null;
            }
            foreach (AvailabilityDatabaseMultiQuery q in queryResult)
            {
                MeasurementBase measurement;
                // Rows that are null, or whose database id has no registered measurement, are
                // skipped.
                if (q != null && m_measurements.TryGetValue(q.DatabaseId, out measurement))
                {
                    ResultBase simpleResult = measurement.CreateResult(Convert.ToDouble(q.Value), measuredAt);
                    simpleResult = measurement.CalculateResult(simpleResult);
                    // CalculateResult may return null, which leaves that database out of the
                    // combined result.
                    if (simpleResult != null)
                    {
                        results.Add(simpleResult);
                    }
                }
            }
            return new CombinedResult(results);
        }

        /// <summary>
        /// Always throws; results for this class come only from PerformMeasurment.
        /// </summary>
        protected override ResultBase TakeMeasurment()
        {
            throw new NotSupportedException();
        }
    }
}
