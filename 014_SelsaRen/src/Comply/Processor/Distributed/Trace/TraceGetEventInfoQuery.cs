/*
 * Queries fn_trace_geteventinfo for one trace and lazily yields one EventInfo per event id,
 * listing the column ids configured for that event. Consecutive rows that share an event id are
 * grouped together. Because the method is an iterator, the command and reader stay open until
 * enumeration finishes or is disposed, so the connection must remain open throughout.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    internal static class TraceGetEventInfoQuery
    {
        /// <summary>
        /// The trace id is formatted into the text with InvariantCulture, so the integer renders
        /// the same under any culture.
        /// </summary>
        private const string SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT =
            "SELECT * FROM ::fn_trace_geteventinfo({0})";


        private const int EVENTID_COLUMN_ID = 0;
        private const int COLUMNID_COLUMN_ID = 1;

        internal static IEnumerable<EventInfo> GetConfiguredEvents(SqlConnection connection, int traceId)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = string.Format(CultureInfo.InvariantCulture,
                    SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT, traceId);

                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // -1 means no row has been read yet.
                    int eventId = -1;
                    EventInfo eventInfo = new EventInfo();
                    bool valuesRead = false;

                    while (reader.Read())
                    {
                        var currentEventId = (int)reader[EVENTID_COLUMN_ID];

                        if (eventId == -1)
                        {
                            eventId = currentEventId;
                            TraceProperties.TryConvertValueToEnum(eventId, out eventInfo.eventId);
                        }

                        // Rows (10,1), (10,14), (11,1) yield two items: event 10 with columns [1,
                        // 14], then event 11 with [1]. The results of TryConvertValueToEnum are
                        // not checked, so an unconvertible number still adds whatever value it
                        // outputs.
                        if (currentEventId != eventId)
                        {
                            yield return eventInfo;

                            eventInfo = new EventInfo();
                            valuesRead = false;
                            eventId = currentEventId;
                            TraceProperties.TryConvertValueToEnum(eventId, out eventInfo.eventId);
                        }


                        //event column properties
                        var traceProperty = (int)reader[COLUMNID_COLUMN_ID];
                        TraceColumnId columnId;
                        TraceProperties.TryConvertValueToEnum(traceProperty, out columnId);
                        eventInfo.columnIds.Add(columnId);
                        valuesRead = true;
                    }

                    // valuesRead is only false here when the reader returned no rows, in which
                    // case nothing is yielded.
                    if (valuesRead)
                    {
                        yield return eventInfo;                       
                    }
                }
            }
        }

        internal class EventInfo
        {
            internal TraceEventId eventId = TraceEventId.Unknown;
            internal List<TraceColumnId> columnIds = new List<TraceColumnId>();
        }
    }
}
