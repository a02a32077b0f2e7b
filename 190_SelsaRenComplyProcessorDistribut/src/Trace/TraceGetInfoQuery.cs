/*
 * Lists the SQL Server traces currently defined by running fn_trace_getinfo(NULL), whose rows hold
 * a trace id, a property number and a value. Each trace's rows are folded into one TraceInfo.
 * GetCurrentTraces groups rows the same way as the event query: a trace is yielded when the id
 * changes, and the last one after the reader ends, so rows of one trace must be adjacent.
 * AssignTraceInfoPropertyValue stores each value in the field that its property number selects.
 * The query runs lazily on first enumeration and needs an open connection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    internal static class TraceGetInfoQuery
    {
        private const string SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY = "SELECT * FROM ::fn_trace_getinfo(NULL)";

        private const int TRACEID_COLUMN_ID = 0;
        private const int PROPERTY_COLUMN_ID = 1;
        private const int VALUE_COLUMN_ID = 2;

        /// <summary>
        /// These are the property numbers that fn_trace_getinfo returns; any other number is
        /// ignored by AssignTraceInfoPropertyValue.
        /// </summary>
        private const int OPTIONS_PROPERTY = 1;
        private const int FILENAME_PROPERTY = 2;
        private const int MAXSIZE_PROPERTY = 3;
        private const int STOPTIME_PROPERTY = 4;
        private const int STATUS_PROPERTY = 5;

        #region Internal methods

        internal static IEnumerable<TraceInfo> GetCurrentTraces(SqlConnection connection)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY;

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    int prevTraceId = -1;
                    TraceInfo traceInfo = new TraceInfo();
                    bool hasAtLeastOneProperty = false;

                    while (rdr.Read())
                    {
                        int tempTraceId = (int)rdr[TRACEID_COLUMN_ID];
                        if (prevTraceId == -1)
                        {
                            prevTraceId = tempTraceId;
                            traceInfo.id = prevTraceId;
                        }
                        if (tempTraceId != prevTraceId)
                        {
                            yield return traceInfo;
                            traceInfo = new TraceInfo();
                            hasAtLeastOneProperty = false;
                            prevTraceId = tempTraceId;
                            traceInfo.id = prevTraceId;
                        }

                        // traceInfo is a struct, so it is passed by ref; passing a copy would drop
                        // the assigned value.
                        TraceGetInfoQuery.AssignTraceInfoPropertyValue(ref traceInfo, (int)rdr[PROPERTY_COLUMN_ID], rdr[VALUE_COLUMN_ID]);
                        hasAtLeastOneProperty = true;
                    }

                    if (hasAtLeastOneProperty)
                    {
                        yield return traceInfo;
                    }
                }
            }
        }

        #endregion

        #region Private methods

        private static void AssignTraceInfoPropertyValue(ref TraceInfo traceInfo, int property, object value)
        {
            switch (property)
            {
                case OPTIONS_PROPERTY:
                    traceInfo.options = (int)value;
                    break;
                case FILENAME_PROPERTY:
                    // The as operator leaves fileName, maxSize and stopTime null when the value is
                    // DBNull or of another type, while the int casts for options and status throw
                    // in that case.
                    traceInfo.fileName = value as string;
                    break;
                case MAXSIZE_PROPERTY:
                    traceInfo.maxSize = value as long?;
                    break;
                case STOPTIME_PROPERTY:
                    traceInfo.stopTime = value as System.DateTime?;
                    break;
                case STATUS_PROPERTY:
                    traceInfo.status = (int)value;
                    break;
            }
        }

        #endregion

        internal struct TraceInfo
        {
            internal int id;
            internal int options;
            internal string fileName;
            internal long? maxSize;
            internal System.DateTime? stopTime;
            internal int status;
        }
    }
}
