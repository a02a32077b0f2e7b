/*
 * Takes one numeric SQL Server measurement for a configured source. TakeMeasurment either times
 * the configured query or runs it and reads the first entry of its first row, then wraps the
 * number in a result stamped with the measurement time. The query text comes from the
 * description's Tag and is bound with the source's Params. Each query opens and disposes its own
 * SqlServerConnection built from the source's connection parameters. A null from either path means
 * no result is produced, and exceptions are caught in both paths and logged only on request.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class SqlMeasurement : MeasurementBase
    {
        public SqlMeasurement(MeasurementConfig config) : base(config)
        {
        }

        protected virtual IEnumerable<T> Query<T>()
        {
            IEnumerable<T> output = null;

            using (SqlServerConnection conn = new SqlServerConnection(Config.Source.ConnectionParams as SqlConnectionParams))
            {
                string text = Config.MeasurmentDesc.Tag;
                // When the tag contains the %Period% placeholder, the query text comes from
                // ReplacePeriodTag instead of the raw tag.
                if (Config.MeasurmentDesc.Tag.Contains("%Period%"))
                {
                    text = ReplacePeriodTag();
                }

                output = conn.Query<T>(text, Config.Source.Params);
            }

            if (output == null)
            {
                Logger.Warning("Query for measurement {0} returned a null recordset for {1}", Config.Id,
                    Config.Source.NameWithParent);
            }

            return output;
        }

        /// <summary>
        /// This overload lets callers supply their own SQL and parameters, and does no %Period%
        /// substitution.
        /// </summary>
        protected virtual IEnumerable<T> Query<T>(string queryText, object param = null)
        {
            IEnumerable<T> output = null;

            using (SqlServerConnection conn = new SqlServerConnection(Config.Source.ConnectionParams as SqlConnectionParams))
            {
                output = conn.Query<T>(queryText, param);
            }

            if (output == null)
            {
                Logger.Warning("Query for measurement {0} returned a null recordset for {1}", Config.Id,
                    Config.Source.NameWithParent);
            }

            return output;
        }

        /// <summary>
        /// Returns null when the query throws, returns no rows, or the first entry of the first row
        /// is null. Rows come back dynamic and are read through IDictionary, so the first key/value
        /// pair supplies the value.
        /// </summary>
        protected double? QuerySingle(bool logErrors)
        {
            IDictionary<string, object> output = null;

            try
            {
                output = Query<dynamic>().FirstOrDefault() as IDictionary<string, dynamic>;
            }
            catch (Exception ex)
            {
                if (logErrors)
                {
                    Logger.Error("Error appeared for measurement: {0} for source: {1}", Config.MeasurmentDesc.Name,
                        Config.Source.Name);
                    Logger.Exception(ex);
                }
                return null;
            }
            
            if (output == null) { return null; }

            object value = output.FirstOrDefault().Value;

            if (value == null) { return null; }

            // Any IConvertible column value works here; for example, an int 42 becomes 42.0.
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Get execution time for given query
        /// </summary>
        protected double? GetExecutionTimeForQuery(bool logErrors)
        {
            double? output = null;
            try
            {
                using(SqlServerConnection conn = new SqlServerConnection(Config.Source.ConnectionParams as SqlConnectionParams))
                {
                    // The raw Tag is timed here, with no %Period% replacement, unlike the
                    // parameterless Query.
                    output = conn.GetQueryExecutionTime(Config.MeasurmentDesc.Tag, Config.Source.Params);
                }

                if (output == null)
                {
                    Logger.Warning("Query for measurement {0} returned a null recordset for {1}", Config.Id,
                            Config.Source.NameWithParent);
                }
            }
            catch (Exception ex)
            {
                if (logErrors)
                {
                    Logger.Exception(ex);
                }
                return null;
            }

            return Convert.ToDouble(output);
        }

        /// <summary>
        /// Take a measurment for a module object
        /// </summary>
        protected override ResultBase TakeMeasurment()
        {
            // When the measurement is unavailable, it returns before MeasuredAt is updated.
            if (!IsMeasurementAvailable)
                return null;

            // The timestamp is taken before the query runs, so it marks the start of the
            // measurement.
            this.MeasuredAt = DateTimeOffset.Now;

            double? val = null;

            // The Execution_Time flag selects timing the query instead of reading the value it
            // returns.
            if (Config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.Execution_Time))
            {
                val = GetExecutionTimeForQuery(true);
            }
            else
            {
                val = QuerySingle(true);
            }

            if (val == null)
                return null;

            return CreateResult(val, this.MeasuredAt);
        }
    }
}
