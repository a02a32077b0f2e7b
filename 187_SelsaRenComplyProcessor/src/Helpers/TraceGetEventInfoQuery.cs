using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;

using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Helpers
{
	/// <summary>
	/// Reads the events and columns configured for a trace, grouping consecutive rows by event ID.
	/// </summary>
	internal static class TraceGetEventInfoQuery
	{
		internal class EventInfo
		{
			internal TraceEventId eventId = TraceEventId.AllEvents;
			internal List<TraceColumnId> columnIds = new List<TraceColumnId>();
		}

		private const string SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT = "SELECT * FROM ::fn_trace_geteventinfo({0})";
		private const int EVENTID_COLUMN_ID = 0;
		private const int COLUMNID_COLUMN_ID = 1;

		internal static IEnumerable<EventInfo> GetConfiguredEvents(SqlConnection connection, int traceId)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = string.Format(CultureInfo.InvariantCulture,
					SELECT_ALL_FROM_FN_TRACE_GETEVENTINFO_QUERY_FORMAT, traceId);

				using (var reader = command.ExecuteReader())
				{
					// -1 marks that no row has been read yet. Grouping assumes rows for the same
					// event arrive together; an event ID that reappears later produces a second
					// EventInfo.
					int currentEventId = -1;
					EventInfo currentEventInfo = new EventInfo();
					bool currentEventInfoIsValid = false;

					while (reader.Read())
					{
						Debug.Assert(reader != null, "reader != null");

						// Get the current row's Event ID
						var eventId = (int)reader[EVENTID_COLUMN_ID];
						if (currentEventId == -1)
						{
							// First time here so set currentEventId
							currentEventId = eventId;
							// If the conversion fails, the eventId keeps whatever
							// TryConvertValueToEnum writes through out.
							ComplyTraceProperties.TryConvertValueToEnum(currentEventId, out currentEventInfo.eventId);
						}
						if (eventId != currentEventId)
						{
							// We've run into a different event ID so return the current EventInfo object
							yield return currentEventInfo;

							// Since we're about to reuse the same EventInfo object, we need to reset it
							currentEventInfo = new EventInfo();
							// And also, the new EventInfo object is not valid until a column is added
							currentEventInfoIsValid = false;
							// Reinitialize the currentEventId variable too
							currentEventId = eventId;
							ComplyTraceProperties.TryConvertValueToEnum(currentEventId, out currentEventInfo.eventId);
						}

						// Get the current row's Column ID
						var fieldColumnId = (int)reader[COLUMNID_COLUMN_ID];
						TraceColumnId columnId;
						// Unknown column IDs are added anyway, with whatever value the failed
						// conversion leaves.
						ComplyTraceProperties.TryConvertValueToEnum(fieldColumnId, out columnId);

						currentEventInfo.columnIds.Add(columnId);
						currentEventInfoIsValid = true;
					}

					// With no rows at all, nothing is yielded. Otherwise the last group is emitted
					// here, because the loop only yields a group when the next one begins.
					if (currentEventInfoIsValid)
					{
						// Since a valid EventInfo was initialized and no other valid EventInfo objects were returned
						// above, make sure to return it too
						yield return currentEventInfo;
					}
				}  // end using reader
			}  // end using command
		}  // end function GetConfiguredEvents
	}
}
