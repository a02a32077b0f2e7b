/*
 * Decides whether a function name refers to an aggregate: either one of ten built-in names kept in
 * a shared, sorted list, or an aggregate object found through the metadata helper. NeedAddErrors
 * runs the lookup. It checks the built-in list by binary search first, and it queries metadata
 * only when that search misses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Checks if SQL object is aggregate function
	/// </summary>
	internal class AggregateFunctionCheck : SyntaxErrorCheck
	{
		/// <summary>
		/// Built lazily by SystemAggregates and shared by every instance; it stays null until that
		/// getter first runs.
		/// </summary>
		private static List<string> s_systemAggregates;
		private readonly string m_aggregateFunctionName;

		/// <summary>
		/// Initializes a new instance of the <see cref="AggregateFunctionCheck"/> class.
		/// </summary>
		/// <param name="error">Error to add in case condition is not met</param>
		/// <param name="baseLocation">The base location.</param>
		/// <param name="functionName">Function name</param>
		internal AggregateFunctionCheck(SyntaxError error, Location baseLocation, string functionName)
			: base(error, baseLocation)
		{
			m_aggregateFunctionName = functionName;
		}

		internal static List<string> SystemAggregates
		{
			get
			{
				if (s_systemAggregates == null)
				{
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
					// The list must be sorted with the same case-insensitive comparer that
					// IsSystemAggregateFunction passes to BinarySearch, or the search can miss
					// names that are present; with it, "count" matches "COUNT".
					s_systemAggregates.Sort(StringHelper.CaseInsensitiveStringComparer);
				}
				return s_systemAggregates;
			}
		}

		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			return IsAggregateFunction(m_aggregateFunctionName, metadataHelper);
		}

		private static bool IsAggregateFunction(string funcName, MetadataHelper metadataHelper)
		{
			return IsSystemAggregateFunction(funcName) || IsBaseAggregateFunction(funcName, metadataHelper);
		}
		
		private static bool IsBaseAggregateFunction(string funcName, MetadataHelper metadataHelper)
		{
			// Any entry whose name the helper's EqualsString matches gives true; when metadata
			// holds no aggregates, the result is false.
			return metadataHelper.FindObjects(SqlTypes.Aggregate).Any(aggregate =>
				metadataHelper.EqualsString(aggregate.Name, funcName));
		}

		private static bool IsSystemAggregateFunction(string funcName)
		{
			return SystemAggregates.BinarySearch(funcName, StringHelper.CaseInsensitiveStringComparer) >= 0;
		}
	}
}
