using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Comply.Processor.Helpers
{
	/// <summary>
	/// Reads the filters set on a trace, one FilterInfo per row, in server order.
	/// </summary>
	internal static class TraceGetFilterInfoQuery
	{
		internal struct FilterInfo
		{
			/// <summary>
			/// Gets the ID of the Column column.  This is a number corresponding to the TextData column
			/// ID, for example.
			/// </summary>
			internal int columnId;

			/// <summary>
			/// Gets the numerical representation of the logical operator.  A 0 means AND and a 1 means
			/// OR.
			/// </summary>
			internal int logicalOperator;

			/// <summary>
			/// Gets the numerical representation of the comparison operator.  For example, the 0 value
			/// represents an equals (=) operator.
			/// </summary>
			internal int comparisonOperator;

			/// <summary>
			/// Gets the filter value for the trace.
			/// </summary>
			internal object value;
		}

		private const string SELECT_ALL_FROM_FN_TRACE_GETFILTERINFO_QUERY_FORMAT = "SELECT * FROM ::fn_trace_getfilterinfo({0})";
		private const int COLUMNID_COLUMN_ID = 0;
		private const int LOGICAL_OPERATOR_COLUMN_ID = 1;
		private const int COMPARISON_OPERATOR_COLUMN_ID = 2;
		private const int VALUE_OPERATOR_COLUMN_ID = 3;

		/// <summary>
		/// Returns whether no filters are configured for the trace, which means all events are
		/// returned that do not exceed the minimum thresholds.
		/// </summary>
		/// <param name="connection">Connection to the SQL Server database that is executing a trace.</param>
		/// <param name="traceId">The ID of the trace to check.</param>
		/// <returns>Whether or not there are filters configured for this trace in the database.</returns>
		internal static bool NoFiltersConfigured(SqlConnection connection, int traceId)
		{
			// The whole result is materialized, so the reader and command are disposed before this
			// returns.
			return !GetTraceFilters(connection, traceId).ToList().Any();
		}

		/// <summary>
		/// Returns the list of FilterInfo objects for each filter configured in the trace specified.
		/// </summary>
		/// <param name="connection">Connection to the SQL Server database that is executing a trace.</param>
		/// <param name="traceId">The ID of the trace to check.</param>
		/// <returns>IEnumerable list of FilterInfo object corresponding to each filter configured in
		/// the trace specified.</returns>
		internal static IEnumerable<FilterInfo> GetTraceFilters(SqlConnection connection, int traceId)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = string.Format(CultureInfo.InvariantCulture,
					SELECT_ALL_FROM_FN_TRACE_GETFILTERINFO_QUERY_FORMAT, traceId);

				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						Debug.Assert(reader != null, "reader != null");

						FilterInfo info;
						info.columnId = (int) reader[COLUMNID_COLUMN_ID];
						info.logicalOperator = (int) reader[LOGICAL_OPERATOR_COLUMN_ID];
						info.comparisonOperator = (int) reader[COMPARISON_OPERATOR_COLUMN_ID];
						// The filter value is kept as the raw object from the reader and may be
						// DBNull.
						info.value = reader[VALUE_OPERATOR_COLUMN_ID];
						yield return info;
					}
				} // end using reader
			} // end using command
		} // end function GetTraceFilters
	}
}
