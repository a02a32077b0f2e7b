using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;

namespace SelsaRen.Comply.Processor.Helpers
{
	/// <summary>
	/// Reads every trace on the server. Each trace comes back as several property rows, which are
	/// folded into one TraceInfo per trace ID.
	/// </summary>
	internal static class TraceGetInfoQuery
	{
		internal struct TraceInfo
		{
			internal int id;
			internal int options;
			internal string fileName;
			internal long? maxSize;
			internal DateTime? stopTime;
			internal int status;
		}

		private const string SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY =
            "SELECT * FROM ::fn_trace_getinfo(NULL)";

		private const int TRACEID_COLUMN_ID = 0;
		private const int PROPERTY_COLUMN_ID = 1;
		private const int VALUE_COLUMN_ID = 2;

		private const int OPTIONS_PROPERTY = 1;
		private const int FILENAME_PROPERTY = 2;
		private const int MAXSIZE_PROPERTY = 3;
		private const int STOPTIME_PROPERTY = 4;
		private const int STATUS_PROPERTY = 5;

		internal static IEnumerable<TraceInfo> GetCurrentTraces(SqlConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = SELECT_ALL_FROM_FN_TRACE_GETINFO_QUERY;

				using (var reader = command.ExecuteReader())
				{
					// Initialize this to -1 since it hasn't ever been set
					int currentTraceId = -1;
					TraceInfo currentTraceInfo = new TraceInfo();
					bool currentTraceInfoIsValid = false;

					while (reader.Read())
					{
						Debug.Assert(reader != null, "reader != null");
						// Get the current row's Trace ID
						var traceId = (int)reader[TRACEID_COLUMN_ID];
						// -1 marks the first row. Rows must be grouped by trace ID; a trace ID
						// that reappears later yields a second, partial TraceInfo.
						if (currentTraceId == -1)
						{
							// First time that this is set, so just go in and set the id
							currentTraceId = traceId;
							currentTraceInfo.id = currentTraceId;
						}
						if (traceId != currentTraceId)
						{
							// We've run into a different trace ID so return the current TraceInfo object
							yield return currentTraceInfo;

							// Since we're about to reuse the same TraceInfo object, we need to reset it
							currentTraceInfo = new TraceInfo();
							// And also, since the program is here, the current TraceInfo object is not valid
							currentTraceInfoIsValid = false;
							// Reinitialize the currentTraceId variable too
							currentTraceId = traceId;
							currentTraceInfo.id = currentTraceId;
						}

						// Since we know that this particular traceId is the one we want, grab the property value
						AssignTraceInfoPropertyValue(ref currentTraceInfo, (int)reader[PROPERTY_COLUMN_ID], reader[VALUE_COLUMN_ID]);
						currentTraceInfoIsValid = true;
					}

					// This emits the final trace. With no rows, nothing is returned.
					if (currentTraceInfoIsValid)
					{
						// Since a valid TraceInfo was initialized and no other valid TraceInfo objects were returned
						// above, make sure to return it too
						yield return currentTraceInfo;
					}
				}  // end using reader
			}  // end using command
		}  // end function GetCurrentTraces

		private static void AssignTraceInfoPropertyValue(ref TraceInfo traceInfo, int property, object value)
		{
			switch (property)
			{
				case OPTIONS_PROPERTY:
					traceInfo.options = (int)value;
					break;
				case FILENAME_PROPERTY:
					// The as-casts leave null when the value is DBNull or of another type; the int
					// casts for options and status throw instead.
					traceInfo.fileName = value as string;
					break;
				case MAXSIZE_PROPERTY:
					traceInfo.maxSize = value as long?;
					break;
				case STOPTIME_PROPERTY:
					traceInfo.stopTime = value as DateTime?;
					break;
				case STATUS_PROPERTY:
					traceInfo.status = (int)value;
					break;
			}
		}
	}
}
