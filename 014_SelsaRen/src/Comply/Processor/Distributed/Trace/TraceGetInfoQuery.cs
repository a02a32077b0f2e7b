/*
 * Reads fn_trace_getinfo(NULL), which reports one row per property per trace, and lazily yields
 * one TraceInfo per trace id by grouping consecutive rows that share an id. Each row's property
 * number picks the TraceInfo field that receives its value. As an iterator, it keeps the command
 * and reader open until enumeration ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    internal static class TraceGetInfoQuery
    {
        private const string SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY =
            "SELECT * FROM ::fn_trace_getinfo(NULL)";


        private const int TRACEID_COLUMN_ID = 0;
        private const int PROPERTY_COLUMN_ID = 1;
        private const int VALUE_COLUMN_ID = 2;

        /// <summary>
        /// Property numbers as they appear in the property column; AssignTraceInfoPropertyValue
        /// ignores any other number.
        /// </summary>
        private const int OPTIONS_PROPERTY = 1;
        private const int FILENAME_PROPERTY = 2;
        private const int MAXSIZE_PROPERTY = 3;
        private const int STOPTIME_PROPERTY = 4;
        private const int STATUS_PROPERTY = 5;

        internal static IEnumerable<TraceInfo> GetCurrentTraces(SqlConnection connection)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY;

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    int traceId = -1;
                    TraceInfo traceInfo = new TraceInfo();
                    bool valuesRead = false;

                    while (reader.Read())
                    {
                        var currentTraceId = (int)reader[TRACEID_COLUMN_ID];

                        if (traceId == -1)
                        {
                            traceId = currentTraceId;
                            traceInfo.id = traceId;
                        }

                        // TraceInfo is a struct, so the yielded value is a copy, and replacing
                        // traceInfo afterwards does not change what the caller received.
                        if (currentTraceId != traceId)
                        {
                            yield return traceInfo;

                            traceInfo = new TraceInfo();
                            valuesRead = false;
                            

                            traceId = currentTraceId;
                            traceInfo.id = traceId;
                        }

                        //set trace info properties
                        AssignTraceInfoPropertyValue(ref traceInfo, (int)reader[PROPERTY_COLUMN_ID], reader[VALUE_COLUMN_ID]);
                        valuesRead = true;
                    }

                    if (valuesRead)
                    {
                        yield return traceInfo;
                    }
                }
            }
        }


        /// <summary>
        /// ref is required because TraceInfo is a struct; without it the assignments would land on
        /// a copy and be lost. options and status are unboxed with (int), so a DBNull or non-int
        /// value throws InvalidCastException. The other fields use as and become null for DBNull,
        /// so a DBNull stop time gives stopTime null.
        /// </summary>
        private static void AssignTraceInfoPropertyValue(ref TraceInfo traceInfo, int property, object value)
        {
            switch (property)
            {
                case OPTIONS_PROPERTY:
                    traceInfo.options = (int)value;
                    break;
                case FILENAME_PROPERTY:
                    traceInfo.fileName = value as String;
                    break;
                case MAXSIZE_PROPERTY:
                    traceInfo.maxSize = value as Int64?;
                    break;
                case STOPTIME_PROPERTY:
                    traceInfo.stopTime = value as DateTime?;
                    break;
                case STATUS_PROPERTY:
                    traceInfo.status = (int)value;
                    break;
            }
        }


        /// <summary>
        /// Fields whose property row never arrives keep their defaults: 0 for options and status,
        /// null for the rest.
        /// </summary>
        internal struct TraceInfo
        {
            internal int id;
            internal int options;
            internal String fileName;
            internal Int64? maxSize;
            internal DateTime? stopTime;
            internal int status;     
        }
    }
    
}
