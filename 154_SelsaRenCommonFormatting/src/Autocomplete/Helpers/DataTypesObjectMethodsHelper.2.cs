/*
 * Supplies autocomplete method names for the xml, geometry, geography and hierarchyid types from
 * three static lists, each tied to a version threshold and built once when the class is first
 * used. DbDescription.ServerVersion decides which lists apply, and each threshold adds its list on
 * top of the lower ones. GetAllMethods merges the chosen lists into one sorted list with no
 * repeats. GetMethodsByType finds the entry for one type and joins its lists in version order,
 * without sorting or removing repeats.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class DataTypesObjectMethodsHelper
	{
		#region Private members

		/// <summary>
		/// Pairs a type name with its method names. The Methods lists live in static fields for the
		/// life of the process, so changing one in place would change every later lookup.
		/// </summary>
		private class DataTypeMethodsContext : IComparer<DataTypeMethodsContext>
		{
			public DataTypeMethodsContext(string name, List<string> methods)
			{
				Name = name;
				Methods = methods;
			}

			public string Name { get; private set; }
			public List<string> Methods { get; private set; }

			/// <summary>
			/// Orders entries by Name with ordinal, case-sensitive comparison, and throws
			/// ArgumentNullException for a null entry instead of ordering it.
			/// </summary>
			public int Compare(DataTypeMethodsContext x, DataTypeMethodsContext y)
			{
				if (x == null)
				{
					throw new ArgumentNullException("x");
				}
				if (y == null)
				{
					throw new ArgumentNullException("y");
				}

				return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
			}
		}

		/// <summary>
		/// For a given type, a later list holds only names that the earlier lists lack, so geometry
		/// and geography appear in both the 2008 and 2012 lists with different methods.
		/// </summary>
		private static readonly List<DataTypeMethodsContext> s_methods2005 = CreateMethods2005();
		private static readonly List<DataTypeMethodsContext> s_methods2008 = CreateMethods2008();
		private static readonly List<DataTypeMethodsContext> s_methods2012 = CreateMethods2012();

		/// <summary>
		/// These are compared to ServerVersion with &gt;=, so any version at or above a threshold
		/// includes that threshold's list.
		/// </summary>
		private const int SERVER_VERSION_2005 = 90;
		private const int SERVER_VERSION_2008 = 100;
		private const int SERVER_VERSION_2012 = 110;

		/// <summary>
		/// Create list of data type methods for SQL Server 2005
		/// </summary>
		/// <returns></returns>
		private static List<DataTypeMethodsContext> CreateMethods2005()
		{
			return new List<DataTypeMethodsContext>
			{
				new DataTypeMethodsContext(
					"xml",
					new List<string>
					{
						"Query",
						"Value",
						"Exist",
						"Modify",
						"Nodes"
					})
			};
		}

		/// <summary>
		/// Create list of data type methods for SQL Server 2008
		/// </summary>
		/// <returns></returns>
		private static List<DataTypeMethodsContext> CreateMethods2008()
		{
			return new List<DataTypeMethodsContext>
			{
				new DataTypeMethodsContext("geometry",
					new List<string>
					{
						"STArea",
						"STAsBinary",
						"STAsText",
						"STBoundary",
						"STBuffer",
						"STCentroid",
						"STContains",
						"STConvexHull",
						"STCrosses",
						"STDifference",
						"STDimension",
						"STDisjoint",
						"STDistance",
						"STEndpoint",
						"STEnvelope",
						"STEquals",
						"STExteriorRing",
						"STGeometryN",
						"STGeometryType",
						"STInteriorRingN",
						"STIntersection",
						"STIntersects",
						"STIsClosed",
						"STIsEmpty",
						"STIsRing",
						"STIsSimple",
						"STIsValid",
						"STLength",
						"STNumGeometries",
						"STNumInteriorRing",
						"STNumPoints",
						"STOverlaps",
						"STPointN",
						"STPointOnSurface",
						"STRelate",
						"STSrid",
						"STStartPoint",
						"STSymDifference",
						"STTouches",
						"STUnion",
						"STWithin",
						"STX",
						"STY",
						"AsGml",
						"AsTextZM",
						"BufferWithTolerance",
						"InstanceOf",
						"Filter",
						"IsNull",
						"M",
						"MakeValid",
						"Reduce",
						"ToString",
						"Z"
					}),
				new DataTypeMethodsContext("geography",
					new List<string>
					{
						"STArea",
						"STAsBinary",
						"STAsText",
						"STBuffer",
						"STDimension",
						"STDisjoint",
						"STDistance",
						"STEndpoint",
						"STGeometryN",
						"STGeometryType",
						"STIntersection",
						"STIntersects",
						"STIsClosed",
						"STIsEmpty",
						"STLength",
						"STNumGeometries",
						"STNumPoints",
						"STPointN",
						"STSrid",
						"STStartPoint",
						"STUnion",
						"AsGml",
						"AsTextZM",
						"BufferWithTolerance",
						"InstanceOf",
						"IsNull",
						"Lat",
						"Long",
						"M",
						"NumRing",
						"RingN",
						"ToString",
						"Z"
					}),
				new DataTypeMethodsContext("hierarchyid",
					new List<string>
					{
						"GetAncestor",
						"GetDescendant",
						"GetLevel",
						"IsDescendantOf",
						"GetReparentedValue",
						"ToString"
					})
			};
		}

		/// <summary>
		/// Create list of data type methods for SQL Server 2012
		/// </summary>
		/// <returns></returns>
		private static List<DataTypeMethodsContext> CreateMethods2012()
		{
			return new List<DataTypeMethodsContext>
			{
				new DataTypeMethodsContext(
					"geometry",
					new List<string>
					{
						"STCurveN",
						"STCurveToLine",
						"STNumCurves",
						"AsBinaryZM",
						"BufferWithCurves",
						"CurveToLineWithTolerance",
						"HasM",
						"HasZ",
						"IsValidDetailed",
						"MinDbCompatibilityLevel",
						"ShortestLineTo"
					}),
				new DataTypeMethodsContext(
					"geography",
					new List<string>
					{
						"STCurveN",
						"STCurveToLine",
						"STDifference",
						"STEquals",
						"STIsValid",
						"STNumCurves",
						"STSymDifference",
						"AsBinaryZM",
						"BufferWithCurves",
						"CurveToLineWithTolerance",
						"EnvelopeAngle",
						"EnvelopeCenter",
						"Filter",
						"HasM",
						"HasZ",
						"IsValidDetailed",
						"MakeValid",
						"MinDbCompatibilityLevel",
						"Reduce",
						"ReorientObject",
						"ShortestLineTo"
					})
			};
		}

		/// <summary>
		/// Keeps resultMethods sorted in ordinal order and free of repeats. BinarySearch returns
		/// the index of a name that is already present, or the bitwise complement of the insertion
		/// point when it is absent. For example, searching ["Exist", "Query"] for "Modify" yields
		/// ~1, so the name is inserted at index 1. The target must already be sorted the same way.
		/// </summary>
		private static void InsertUniqueMethods(List<string> resultMethods, IEnumerable<string> sourceMethods)
		{
			foreach (var sourceMethod in sourceMethods)
			{
				var index = resultMethods.BinarySearch(sourceMethod, StringComparer.Ordinal);

				if (index < 0)
				{
					resultMethods.Insert(~index, sourceMethod);
				}
			}
		}

		/// <summary>
		/// Versions are cumulative, so each version also gets the earlier versions' lists. Any
		/// version below 90 gets an empty set.
		/// </summary>
		private static IEnumerable<DataTypeMethodsContext> GetMethodsByVersion(DbDescription dbDescription)
		{
			var result = new List<DataTypeMethodsContext>();
			// With ServerVersion 100, the first two checks pass, giving the xml entry plus the
			// geometry, geography and hierarchyid entries. At 110 and above, geometry and
			// geography each appear twice.
			if (dbDescription.ServerVersion >= SERVER_VERSION_2005)
			{
				result.AddRange(s_methods2005);
			}
			if (dbDescription.ServerVersion >= SERVER_VERSION_2008)
			{
				result.AddRange(s_methods2008);
			}
			if (dbDescription.ServerVersion >= SERVER_VERSION_2012)
			{
				result.AddRange(s_methods2012);
			}
			return result;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets methods list.
		/// </summary>
		/// <param name="dbDescription">The db description.</param>
		/// <returns>methods list</returns>
		public static List<string> GetAllMethods(DbDescription dbDescription)
		{
			// Starts empty and grows only through InsertUniqueMethods, so it stays sorted. A name
			// shared by several types or versions, such as ToString, ends up once.
			var allMethods = new List<string>();

			var methods = GetMethodsByVersion(dbDescription);

			foreach (var method in methods)
			{
				InsertUniqueMethods(allMethods, method.Methods);
			}

			return allMethods;
		}

		/// <summary>
		/// Gets methods list by data type name.
		/// </summary>
		/// <param name="typeName">The data type name.</param>
		/// <param name="dbDescription">The db description.</param>
		/// <returns>methods list</returns>
		public static List<string> GetMethodsByType(string typeName, DbDescription dbDescription)
		{
			// For geography at version 110, the 2008 names come first, then the 2012 names. An
			// unknown type name yields an empty list.
			var result = new List<string>();

			if (dbDescription.ServerVersion >= SERVER_VERSION_2005)
			{
				result.AddRange(GetMethods(s_methods2005, typeName, dbDescription));
			}
			if (dbDescription.ServerVersion >= SERVER_VERSION_2008)
			{
				result.AddRange(GetMethods(s_methods2008, typeName, dbDescription));
			}
			if (dbDescription.ServerVersion >= SERVER_VERSION_2012)
			{
				result.AddRange(GetMethods(s_methods2012, typeName, dbDescription));
			}

			return result;
		}

		/// <summary>
		/// Name matching is left to CommonHelper.AreEqualStrings with the database description, and
		/// Find takes only the first match. A miss returns a new empty list so AddRange never
		/// receives null.
		/// </summary>
		private static IEnumerable<string> GetMethods(List<DataTypeMethodsContext> methodsContexts, string typeName, DbDescription dbDescription)
		{
			var context = methodsContexts.Find(
				c => CommonHelper.AreEqualStrings(c.Name, typeName, dbDescription));

			if (context == null)
			{
				return new List<string>();
			}

			// Returns the stored list itself; GetMethodsByType only copies its items with
			// AddRange.
			return context.Methods;
		}

		#endregion
	}
}
