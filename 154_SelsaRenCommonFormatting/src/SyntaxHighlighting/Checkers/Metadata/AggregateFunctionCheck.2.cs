using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Class represent check for existing of Aggregate function in database metadata.
	/// </summary>
	/// <remarks>Used to display errors properly in some cases.
	/// (For example, in GROUP BY clause can't be used aggregates).
	/// The reason - syntax parser cannot correctly process cases when aggregate
	/// are used in strict places (like GROUP BY clause, column definitions).
	/// </remarks>
	internal class AggregateFunctionCheck : SyntaxErrorCheck
	{
		#region Fields

		/// <summary>
		/// Name of aggregate function.
		/// </summary>
		private readonly string m_aggregateFunctionName;

		/// <summary>
		/// List of system aggregate functions
		/// </summary>
		private static List<string> s_systemAggregates;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AggregateFunctionCheck"/> class.
		/// </summary>
		/// <param name="error">Error to be generated</param>
		/// <param name="baseLocation">Base location on which error position will be calculated.</param>
		/// <param name="functionName">Name of aggregate function to be checked.</param>
		internal AggregateFunctionCheck(SyntaxError error, Location baseLocation, string functionName)
			: base(error, baseLocation)
		{
			m_aggregateFunctionName = functionName;
		}

		#endregion

		/// <summary>
		/// Gets the System aggregate functions.
		/// </summary>
		/// <value>The System aggregate functions.</value>
		internal static List<string> SystemAggregates
		{
			get
			{
				// Filled lazily with no lock; two threads may both build the list, each building
				// the same content.
				if (s_systemAggregates == null)
				{
					//for performance reasons
					s_systemAggregates = new List<string>(10);
					s_systemAggregates.Add("AVG");
					s_systemAggregates.Add("COUNT");
					s_systemAggregates.Add("GROUPING");
					s_systemAggregates.Add("MAX");
					s_systemAggregates.Add("MIN");
					s_systemAggregates.Add("SUM");
					s_systemAggregates.Add("STDEV");
					s_systemAggregates.Add("STDEVP");
					s_systemAggregates.Add("VAR");
					s_systemAggregates.Add("VARP");

					// Sorting with the case-insensitive comparer is required because
					// IsSystemAggregateFunction binary-searches with that same comparer; adding
					// names without re-sorting breaks lookups.
					s_systemAggregates.Sort(StringHelper.CaseInsensitiveStringComparer);
				}
				return s_systemAggregates;
			}
		}

		/// <summary>
		/// Checks whether error should be generated or not.
		/// </summary>
		/// <param name="metadataHelper"><see cref="MetadataHelper"/> which should be used to get metadata.</param>
		/// <returns>True if error should be generated.</returns>
		/// <remarks>Checks whether the specified name is aggregate function in database.</remarks>
		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// The error is raised when the name is an aggregate, since aggregates are not allowed
			// where this check is queued.
			return IsAggregateFunction(m_aggregateFunctionName, metadataHelper);
		}

		/// <summary>
		/// Determines whether the specified name is base aggregate function in database.
		/// </summary>
		/// <param name="funcName">Name of function.</param>
		/// <param name="metadataHelper">The metadata helper instance.</param>
		/// <returns>
		/// <c>true</c> if the specified function name is base aggregate function; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsBaseAggregateFunction(string funcName, MetadataHelper metadataHelper)
		{
			// Scans all user-defined aggregates in metadata; the name is compared with the
			// helper's comparer, without schema.
			return metadataHelper.FindObjects(SqlTypes.Aggregate).Any(aggregate
				=> metadataHelper.EqualsString(aggregate.Name, funcName));
		}

		/// <summary>
		/// Determines whether the specified name is aggregate function.
		/// </summary>
		/// <param name="funcName">Name of function.</param>
		/// <param name="metadataHelper">The metadata helper instance.</param>
		/// <returns>
		/// <c>true</c> if the specified function name is aggregate function; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsAggregateFunction(string funcName, MetadataHelper metadataHelper)
		{
			// The built-in list is tried first, which avoids the metadata scan for common names
			// such as SUM.
			return IsSystemAggregateFunction(funcName) || IsBaseAggregateFunction(funcName, metadataHelper);
		}

		/// <summary>
		/// Determines whether the specified name is system aggregate function.
		/// </summary>
		/// <param name="funcName">Name of function.</param>
		/// <returns>
		/// <c>true</c> if the specified function name is system aggregate function; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsSystemAggregateFunction(string funcName)
		{
			// BinarySearch returns a negative value when the name is missing, so zero or more
			// means found.
			return SystemAggregates.BinarySearch(funcName, StringHelper.CaseInsensitiveStringComparer) >= 0;
		}
	}
}
