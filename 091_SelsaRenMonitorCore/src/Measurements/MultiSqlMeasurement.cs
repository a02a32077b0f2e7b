/*
 * Groups several SQL-backed measurements that share one query description and one SQL Server
 * source, so a single query run feeds them all. The constructor takes the description and server
 * source from the first measurement, and AddMeasurement keys each child by its query key while
 * keeping the shortest period. PerformMeasurment runs the shared query once and routes each
 * returned row by its trimmed key name to the matching child, which builds and calculates its own
 * result. The child results come back wrapped in one CombinedResult. Update rebuilds the child set
 * from another group while reusing instances that already exist.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;

namespace SelsaRen.Monitor.Core.Measurements
{
    /// <summary>
    /// A MultiSqlMeasurement measures multiple queries (each query is 1
    /// MeasurementBase) in one go.
    /// </summary>
    public class MultiSqlMeasurement : MeasurementBase
    {
        private MeasurementDesc m_desc;
        private string m_idString;
        private Dictionary<string, MeasurementBase> m_measurements;
        private long m_period;
        private SourceBase m_source;

        public MultiSqlMeasurement(MeasurementBase measurement) : base(measurement.Config)
        {
            this.m_desc = measurement.Desc;
            this.m_source = measurement.Source.ParentOfType<SqlServerSource>();
            // Joining the description id with the source id gives groups with the same description
            // on different servers distinct ids.
            this.m_idString = this.m_desc.Id.ToString() + this.m_source.Id.ToString();
            this.m_measurements = new Dictionary<string, MeasurementBase>();
            this.AddMeasurement(measurement);
        }

        public override MeasurementDesc Desc
        {
            get
            {
                return this.m_desc;
            }
        }

        public override string Id
        {
            get
            {
                return this.m_idString;
            }
        }

        public override long Period
        {
            get
            {
                return this.m_period;
            }
        }

        public override SourceBase Source
        {
            get
            {
                return this.m_source;
            }
        }

        public void AddMeasurement(MeasurementBase measurement)
        {
            // Dictionary.Add throws ArgumentException if a second measurement arrives with a query
            // key already present.
            this.m_measurements.Add(measurement.MeasurementQueryKey, measurement);

            // A period of zero means no child has been added yet. After that only a shorter period
            // replaces it, e.g. adding 60000, then 30000, then 120000 leaves 30000.
            if (this.m_period == 0L)
            {
                this.m_period = measurement.Config.Period;
            }
            else
            {
                if (this.m_period > measurement.Config.Period)
                {
                    this.m_period = measurement.Config.Period;
                }
            }
        }

        public override void Update(MeasurementBase measurement)
        {
            // The copy is taken before clearing so that existing children can still be matched by
            // key below.
            var previousMeasurements = new Dictionary<string, MeasurementBase>(this.m_measurements);

            this.m_measurements.Clear();
            this.m_period = 0L;

            if (!(measurement is MultiSqlMeasurement multiSqlMeasurement))
            {
                throw new ArgumentException("MultiSqlMeasurement update error: Incorrect MeasurementBase type.");
            }

            foreach (var newMeasurement in multiSqlMeasurement.m_measurements)
            {
                MeasurementBase measurementToAdd;
                // A child that already exists keeps its instance and only takes the new config.
                // Keys found only in the old set are dropped, and keys found only in the new set
                // are added as new instances.
                if (previousMeasurements.TryGetValue(newMeasurement.Key, out MeasurementBase previousMeasurement))
                {
                    previousMeasurement.Config.Update(newMeasurement.Value.Config);
                    measurementToAdd = previousMeasurement;
                }
                else
                {
                    measurementToAdd = newMeasurement.Value;
                }

                this.AddMeasurement(measurementToAdd);
            }
        }

        protected virtual IEnumerable<T> Query<T>()
        {
            IEnumerable<T> result = null;

            using (var connection = new Sql.SqlServerConnection(Source.ConnectionParams as Sql.SqlConnectionParams))
            {
                result = connection.Query<T>(Desc.Tag, Source.Params);
            }

            if (result == null)
            {
                Common.Logging.Logger.Warning("Query for measurement {0} returned a null recordset for {1}", m_desc.Id, Config.Source.NameWithParent);
            }

            return result;
        }

        public override ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
            {
                return null;
            }

            var timestamp = DateTimeOffset.Now;
            IEnumerable<MultiQuery> results = this.Query<MultiQuery>();
            if (results == null)
            {
                return null;
            }

            var childResults = new List<ResultBase>();
            foreach (var result in results)
            {
                // Rows that are null or whose key matches no child are skipped. The key is trimmed
                // first so padded key names still match.
                if (result == null || !m_measurements.TryGetValue(result.KeyName.Trim(), out MeasurementBase measurement))
                {
                    continue;
                }

                var currentValue = measurement.CreateResult(Convert.ToDouble(result.Value), timestamp);
                currentValue = measurement.CalculateResult(currentValue);
                // A child whose CalculateResult returns null adds nothing to the combined result.
                if (currentValue != null)
                {
                    childResults.Add(currentValue);
                }
            }

            // An empty CombinedResult is still returned when no row matched.
            return new CombinedResult(childResults);
        }

        protected override ResultBase TakeMeasurment()
        {
            // PerformMeasurment is overridden here and never calls this method.
            throw new NotSupportedException("MultiSqlMeasurement takes its measurements in PerformMeasurment.");
        }
    }
}
