/*
 * Holds a fixed list of method names callable on the hierarchyid, geography, geometry and xml data
 * types, grouped by the server version under which each set is listed. A static constructor fills
 * one shared dictionary once, calling one builder per type. Each builder sorts its lists and wraps
 * them in a dictionary keyed by version. Callers reach everything through the Methods property,
 * which returns that same dictionary instance rather than a copy.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Contains datatypes methods accessor.
	/// </summary>
	internal static class DataTypesMethods
	{
		#region fields

		/// <summary>
		/// The outer key is the data type name in lower case. The dictionary uses the default
		/// comparer, so lookups are case-sensitive and a key such as "XML" finds nothing.
		/// </summary>
		private static readonly Dictionary<string, Dictionary<ServerVersion, List<string>>> s_methods;

		#endregion

		#region constructor

		/// <summary>
		/// Runs once before the first use of the class, so Methods never returns an unfilled
		/// dictionary.
		/// </summary>
		static DataTypesMethods()
		{
			s_methods = new Dictionary<string, Dictionary<ServerVersion, List<string>>>();
			s_methods["hierarchyid"] = GetHierarchyidMethods();
			s_methods["geography"] = GetGeographyMethods();
			s_methods["geometry"] = GetGeometryMethods();
			s_methods["xml"] = GetXmlMethods();
		}

		#endregion

		public static Dictionary<string, Dictionary<ServerVersion, List<string>>> Methods
		{
			get { return s_methods; }
		}

		/// <summary>
		/// Hierarchyid methods appear only under the Sql2008 key.
		/// </summary>
		private static Dictionary<ServerVersion, List<string>> GetHierarchyidMethods()
		{
			List<string> sql2008 = new List<string>(new[]
			{
				"GetAncestor",
				"GetDescendant",
				"GetLevel",
				"GetRoot",
				"IsDescendantOf",
				"Parse",
				"Read",
				"GetReparentedValue",
				"ToString",
				"Write"
			});
			// Each list is sorted with the default string comparer so that it can be binary
			// searched. A search must use that same comparer; an ordinal or case-insensitive
			// comparer may miss names that are present.
			sql2008.Sort();

			return new Dictionary<ServerVersion, List<string>>
			{
				{ServerVersion.Sql2008, sql2008}
			};
		}

		/// <summary>
		/// The xml type has only an Sql2005 entry, so looking up any other version key in this
		/// inner dictionary fails.
		/// </summary>
		private static Dictionary<ServerVersion, List<string>> GetXmlMethods()
		{
			List<string> sql2005 = new List<string>(new[]
			{
				"query", "value", "exist", "modify", "nodes"
			});
			sql2005.Sort();

			return new Dictionary<ServerVersion, List<string>>
			{
				{ServerVersion.Sql2005, sql2005}
			};
		}

		private static Dictionary<ServerVersion, List<string>> GetGeometryMethods()
		{
			List<string> sql2008 = new List<string>(new[]
			{
					"STArea", "STAsBinary", "STAsText", "STBoundary", "STBuffer",
					"STCentroid", "STContains", "STConvexHull", "STCrosses", "STDifference",
					"STDimension", "STDisjoint", "STDistance", "STEndpoint", "STEnvelope",
					"STEquals", "STExteriorRing", "STGeometryN", "STGeometryType", "STInteriorRingN",
					"STIntersection", "STIntersects", "STIsClosed", "STIsEmpty", "STIsRing",
					"STIsSimple", "STIsValid", "STLength", "STNumGeometries", "STNumInteriorRing",
					"STNumPoints", "STOverlaps", "STPointN", "STPointOnSurface", "STRelate",
					"STSrid", "STStartPoint", "STSymDifference", "STTouches", "STUnion",
					"STWithin", "STX", "STY", "AsGml", "AsTextZM",
					"BufferWithTolerance", "InstanceOf", "Filter", "IsNull", "M",
					"MakeValid", "Reduce", "ToString", "Z", "STGeomFromText",
					"STPointFromText", "STLineFromText", "STPolyFromText", "STMPointFromText","STMLineFromText",
					"STMPolyFromText","STGeomCollFromText","STGeomFromWKB",  "STPointFromWKB",
					"STLineFromWKB",  "STPolyFromWKB",  "STMPointFromWKB",  "STMLineFromWKB",  "STMPolyFromWKB",
					"STGeomCollFromWKB",  "GeomFromGML", "Null", "Parse", "Point"
			});
			sql2008.Sort();
			// The Sql2012 list holds only the four aggregate methods; the Sql2008 names are not
			// repeated in it.
			List<string> sql2012 = new List<string>(new[]
			{
					"CollectionAggregate", "ConvexHullAggregate", "EnvelopeAggregate",
					"UnionAggregate"
			});
			sql2012.Sort();

			return new Dictionary<ServerVersion, List<string>>
			{
				{ServerVersion.Sql2008, sql2008},
				{ServerVersion.Sql2012, sql2012}
			};
		}

		private static Dictionary<ServerVersion, List<string>> GetGeographyMethods()
		{
			List<string> sql2008 = new List<string>(new[]
			{
					"STArea",  "STAsBinary",  "STAsText",  "STBuffer",  "STCurveN",  "STCurveToLine",
					"STDifference",  "STDimension",  "STDisjoint",  "STDistance",  "STEndpoint",
					"STEquals",  "STGeometryN",  "STGeometryType",  "STIntersection",  "STIntersects",
					"STIsClosed",  "STIsEmpty",  "STIsValida",  "STLength",  "STNumCurves",  "STNumGeometries",
					"STNumPoints",  "STPointN",  "STSrid",  "STStartPoint",  "STSymDifference",  "STUnion",
					"AsGml",  "AsTextZM",  "BufferWithCurves",  "BufferWithTolerance",  "CurveToLineWithTolerance",
					"EnvelopeAngle",  "EnvelopeCenter",  "Filter",  "InstanceOf",  "IsNull",  "Lat",  "Long",  "M",
					"MakeValida",  "MinDbCompatibilityLevel",  "NumRing",  "Reduce",  "ReorientObject",  "RingN",
					"ShortestLineTo",  "ToString",  "Z",  "STGeomFromText",  "STPointFromText",  "STLineFromText",
					"STPolyFromText",  "STMPointFromText",  "STMLineFromText",  "STMPolyFromText",  "STGeomCollFromText",
					"STGeomCollFromWKB",  "STGeomFromWKB",  "STPointFromWKB",  "STLineFromWKB",  "STPolyFromWKB",
					"STMPointFromWKB",  "STMLineFromWKB",  "STMPolyFromWKB",  "GeomFromGML",  "Null",  "Parse",  "Point"
			});
			sql2008.Sort();

			// Geography gets the same four aggregate names under Sql2012 as geometry, but in a
			// separate list instance.
			List<string> sql2012 = new List<string>(new[]
			{
					"CollectionAggregate", "ConvexHullAggregate", "EnvelopeAggregate",
					"UnionAggregate"
			});
			sql2012.Sort();

			return new Dictionary<ServerVersion, List<string>>
			{
				{ServerVersion.Sql2008, sql2008},
				{ServerVersion.Sql2012, sql2012}
			};
		}
	}
}
