/*
 * Runs one SQL query for a whole set of availability-replica measurements and hands each returned
 * row to the measurement registered for that replica. Sub-measurements are stored by
 * AddMeasurement under a key of replica id and group id. PerformMeasurment queries once, looks up
 * each row's key, and lets the matched measurement build and post-process its own result, so each
 * one keeps its own PreviousResult. The outer object reuses the first measurement's config for the
 * connection, the query text and the availability check, and returns everything as one
 * CombinedResult.
 */
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class AvailabilityReplicaMeasurement : MeasurementBase
    {
        /// <summary>
        /// Keyed by replica id plus group id; rows whose pair is not registered here are ignored.
        /// </summary>
        Dictionary<MultiMeasurementKey, MeasurementBase> m_measurements;

        public AvailabilityReplicaMeasurement(MeasurementBase measurement)
            : base(measurement.Config)
        {
            m_measurements = new Dictionary<MultiMeasurementKey, MeasurementBase>();
            AddMeasurement(measurement);
        }

        /// <summary>
        /// The measurement's Source must be an AvailabilityReplicaSource, and a second measurement
        /// with the same id pair makes Dictionary.Add throw.
        /// </summary>
        public void AddMeasurement(MeasurementBase measurement)
        {
            var replicaSource = measurement.Source as AvailabilityReplicaSource;
            m_measurements.Add(new MultiMeasurementKey(replicaSource.AvailabilityReplicaId, replicaSource.AvailabilityGroupId), measurement);
        }

        protected virtual IEnumerable<T> Query<T>()
        {
            IEnumerable<T> result = null;
            // Connects with Config.Source's connection params, then runs the description's Tag as
            // query text with Source.Params as its parameters.
            using (var conn = new Sql.SqlServerConnection(Config.Source.ConnectionParams as Sql.SqlConnectionParams))
            {
                string query = Config.MeasurmentDesc.Tag;
                result = conn.Query<T>(query, Config.Source.Params);
            }
            if (result == null)
                Logger.Warning("Query for measurement {0} returned a null recordset for {1}", Config.Id, Config.Source.NameWithParent);
            return result;
        }

        public override ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;

            // One timestamp is taken before the query, so every sub-result in this pass carries
            // the same MeasuredAt.
            var time = DateTimeOffset.Now;

            var results = new List<ResultBase>();
            var queryResult = Query<AvailabilityReplicaMultiQuery>();
            if (queryResult == null)
                return null;

            foreach (var q in queryResult)
            {
                MeasurementBase measurement;
                if (q != null && m_measurements.TryGetValue(new MultiMeasurementKey(q.AvailabilityReplicaId, q.AvailabilityGroupId), out measurement))
                {
                    var result = measurement.CreateResult(Convert.ToDouble(q.Value), time);
                    // Each sub-measurement applies its own flags and PreviousResult; a null
                    // result, such as a first cumulative sample kept as a baseline, is dropped.
                    result = measurement.CalculateResult(result);
                    if (result != null)
                        results.Add(result);
                }
            }
            // An empty CombinedResult is still returned when no row matched a registered
            // measurement.
            return new CombinedResult(results);
        }

        /// <summary>
        /// Returns null because PerformMeasurment is overridden here and does not call it.
        /// </summary>
        protected override ResultBase TakeMeasurment() => null;

        class MultiMeasurementKey : IEquatable<MultiMeasurementKey>
        {
            public MultiMeasurementKey(Guid availabilityReplicaId, Guid availabilityGroupId)
            {
                AvailabilityReplicaId = availabilityReplicaId;
                AvailabilityGroupId = availabilityGroupId;
            }

            public Guid AvailabilityReplicaId { get; set; }
            public Guid AvailabilityGroupId { get; set; }

            public bool Equals(MultiMeasurementKey other) =>
                AvailabilityReplicaId == other.AvailabilityReplicaId
                && AvailabilityGroupId == other.AvailabilityGroupId;

            public override bool Equals(object other) => Equals(other as MultiMeasurementKey);

            /// <summary>
            /// Mixes both GUID hashes with a multiplier of 23 inside unchecked, so overflow wraps
            /// instead of throwing; equal id pairs always hash alike, as Equals requires.
            /// </summary>
            public override int GetHashCode()
             => unchecked((17 * 23 + AvailabilityReplicaId.GetHashCode()) * 23 + AvailabilityGroupId.GetHashCode());
        }
    }
}
