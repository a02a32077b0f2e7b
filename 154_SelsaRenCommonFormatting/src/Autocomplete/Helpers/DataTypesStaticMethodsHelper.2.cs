/*
 * Builds hint data sources holding static method names for geometry, geography and hierarchyid at
 * two version levels. Each getter first creates a StaticMethodHintDataSource and then fills its
 * Hints with StaticMethodHint objects that each hold a reference back to that same source. The
 * source must therefore exist before the hints are made.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class DataTypesStaticMethodsHelper
	{
		/// <summary>
		/// Get methods for SQL 2008
		/// </summary>
		/// <param name="dataTypeSpecified">Data Type Specified</param>
		internal static StaticMethodHintDataSource GetMethods2008(bool dataTypeSpecified)
		{
			// The constructor argument is fixed per getter. The returned source holds 42 hints: 20
			// geometry, 20 geography and 2 hierarchyid.
			StaticMethodHintDataSource methodDataSource = new StaticMethodHintDataSource(100);
			methodDataSource.Hints.AddRange(InitializeMethods2008(dataTypeSpecified, methodDataSource));
			return methodDataSource;
		}

		/// <summary>
		/// Get methods for SQL 2012
		/// </summary>
		/// <param name="dataTypeSpecified">Data Type Specified</param>
		internal static StaticMethodHintDataSource GetMethods2012(bool dataTypeSpecified)
		{
			// Only the 8 names added at this level go into this source, four aggregates each for
			// geometry and geography. It does not include the 2008 hints.
			StaticMethodHintDataSource methodDataSource = new StaticMethodHintDataSource(110);
			methodDataSource.Hints.AddRange(InitializeMethods2012(dataTypeSpecified, methodDataSource));
			return methodDataSource;
		}

		/// <summary>
		/// Verify if property is "Null".
		/// </summary>
		/// <param name="name">Property name.</param>
		/// <returns><value>true</value> if property is "Null", <see cref="false"/> otherwise.</returns>
		internal static bool IsNullProperty(string name)
		{
			// The comparison is ordinal and ignores case, so "null" and "NULL" also match, while a
			// null name gives false. Both 2008 method arrays list this name as "Null".
			return String.Equals(
				name, "Null", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Initialize method hints for SQL 2008
		/// </summary>
		/// <param name="dataTypeSpecified"></param>
		/// <param name="hintDataSource">Hints data source</param>
		/// <returns>Methods</returns>
		private static IEnumerable<IHint> InitializeMethods2008(bool dataTypeSpecified, HintDataSource hintDataSource)
		{
			// dataTypeSpecified is passed unchanged to every hint. Names are added in array order:
			// geometry first, then geography, then hierarchyid.
			List<IHint> tmpMethods = new List<IHint>();

			string[] geomMethods = new string[] 
			{
				"STGeomFromText", "STPointFromText", "STLineFromText", "STPolyFromText", 
				"STMPointFromText", "STMLineFromText", "STMPolyFromText",  "STGeomCollFromText",
				"STGeomFromWKB", "STPointFromWKB", "STLineFromWKB", "STPolyFromWKB", "STMPointFromWKB", 
				"STMLineFromWKB", "STMPolyFromWKB", "STGeomCollFromWKB", "GeomFromGML", "Null", "Parse", 
				"Point" 
			};
			foreach (string method in geomMethods)
			{
				tmpMethods.Add(new StaticMethodHint(method, "geometry", dataTypeSpecified, hintDataSource));
			}

			string[] geogMethods = new string[] 
			{
				"STGeomFromText", "STPointFromText", "STLineFromText", "STPolyFromText", "STMPointFromText", 
				"STMLineFromText", "STMPolyFromText", "STGeomCollFromText", "STGeomCollFromWKB", "STGeomFromWKB",
				"STPointFromWKB", "STLineFromWKB", "STPolyFromWKB", "STMPointFromWKB", "STMLineFromWKB", 
				"STMPolyFromWKB", "GeomFromGML", "Null", "Parse", "Point"
			};
			foreach (string method in geogMethods)
			{
				tmpMethods.Add(new StaticMethodHint(method, "geography", dataTypeSpecified, hintDataSource));
			}

			string[] hierarchyidMethods = new string[] 
			{
				"GetRoot", "Parse" 
			};
			foreach (string method in hierarchyidMethods)
			{
				tmpMethods.Add(new StaticMethodHint(method, "hierarchyid", dataTypeSpecified, hintDataSource));
			}

			return tmpMethods;
		}

		/// <summary>
		/// Initialize method hints for SQL 2012
		/// </summary>
		/// <param name="dataTypeSpecified"></param>
		/// <param name="hintDataSource">Hints data source</param>
		/// <returns>Methods</returns>
		private static IEnumerable<IHint> InitializeMethods2012(bool dataTypeSpecified, HintDataSource hintDataSource)
		{
			// Follows the same pattern as the 2008 list, adding the same four aggregate names once
			// for geometry and once for geography.
			List<IHint> tmpMethods = new List<IHint>();

			string[] geomMethods = new string[] 
			{ 
				"CollectionAggregate", "ConvexHullAggregate", "EnvelopeAggregate", "UnionAggregate" 
			};
			foreach (string method in geomMethods)
			{
				tmpMethods.Add(new StaticMethodHint(method, "geometry", dataTypeSpecified, hintDataSource));
			}

			string[] geogMethods = new string[] 
			{ 
				"CollectionAggregate", "ConvexHullAggregate", "EnvelopeAggregate", "UnionAggregate" 
			};
			foreach (string method in geogMethods)
			{
				tmpMethods.Add(new StaticMethodHint(method, "geography", dataTypeSpecified, hintDataSource));
			}

			return tmpMethods;
		}
	}
}
