/*
 * Reads the events and columns configured for one SQL Server trace by running
 * fn_trace_geteventinfo and folding its event/column rows into one EventInfo per event.
 * GetConfiguredEvents is a lazy iterator, so the query only runs once enumeration starts, and the
 * connection must be open by then. The command and reader are released when enumeration ends or
 * the enumerator is disposed.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    internal static class TraceGetEventInfoQuery
    {
        private const string SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT = "SELECT * FROM ::fn_trace_geteventinfo({0})";

        private const int EVENTID_COLUMN_ID = 0;
        private const int COLUMNID_COLUMN_ID = 1;

        #region Internal methods

        internal static IEnumerable<EventInfo> GetConfiguredEvents(SqlConnection connection, int traceId)
        {
            using (SqlCommand cmd = connection.CreateCommand())
            {
                // The trace id is an int formatted with the invariant culture, so the query text
                // gets only digits and an optional minus sign.
                cmd.CommandText = string.Format(CultureInfo.InvariantCulture, SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT, traceId);

                using (SqlDataReader rdr = cmd.ExecuteReader())
                {
                    // -1 marks that no row has been read yet. Rows of one event must be adjacent,
                    // because a group is yielded only when the event id changes: rows (5,14),
                    // (5,12), (6,14) yield event 5 with columns 14 and 12, then event 6 with
                    // column 14.
                    int prevEventId = -1;
                    var eventInfo = new EventInfo();
                    var insertEvent = false;

                    while (rdr.Read())
                    {
                        var tempEventId = (int)rdr[EVENTID_COLUMN_ID];

                        if (prevEventId == -1)
                        {
                            prevEventId = tempEventId;
                            TraceProperties.TryConvertValueToEnum(prevEventId, out eventInfo.eventId);
                        }

                        if (tempEventId != prevEventId)
                        {
                            yield return eventInfo;

                            eventInfo = new EventInfo();
                            insertEvent = false;
                            prevEventId = tempEventId;
                            TraceProperties.TryConvertValueToEnum(prevEventId, out eventInfo.eventId);
                        }

                        int columnIdValue = (int)rdr[COLUMNID_COLUMN_ID];
                        TraceColumnId columnId;
                        TraceProperties.TryConvertValueToEnum(columnIdValue, out columnId);
                        eventInfo.columnIds.Add(columnId);
                        insertEvent = true;
                    }

                    // This becomes true as soon as any row is read, so an empty result yields
                    // nothing, and otherwise the last group is yielded here.
                    if (insertEvent)
                    {
                        yield return eventInfo;
                    }
                }
            }
        }

        #endregion

        internal class EventInfo
        {
            internal TraceEventId eventId = TraceEventId.ExistsFlag;
            internal List<TraceColumnId> columnIds = new List<TraceColumnId>();
        }
    }
}
