/*
 * Static lookup of method names callable on certain SQL Server data types, keyed first by type
 * name and then by server version. It is built once in the static constructor, and every version's
 * list is sorted. The lists are per version, not cumulative: for geography and geometry the
 * Sql2012 list holds only the four aggregates. Collecting every method listed up to a version
 * therefore means combining the lists of all earlier versions too.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Collections.Generic;
    using Enums = Common.Formatting.Refactoring.Enums;

    static class DataTypesMethods
    {
        /// <summary>
        /// Runs once before Methods is first used, so the tables are complete for every reader.
        /// </summary>
        static DataTypesMethods()
        {
            // The outer dictionary uses the default, case-sensitive comparer, so type names must
            // be looked up in exactly the lower case used below.
            Methods = new Dictionary<string, Dictionary<Enums.ServerVersion, List<string>>>();

            Methods["hierarchyid"] = GetHierarchyidMethods();
            Methods["geography"] = GetGeographyMethods();
            Methods["geometry"] = GetGeometryMethods();
            Methods["xml"] = GetXmlMethods();
        }

        /// <summary>
        /// Readers get the same dictionary and List instances, so any change made through them is
        /// seen by every later lookup.
        /// </summary>
        public static Dictionary<string, Dictionary<Enums.ServerVersion, List<string>>> Methods { get; }

        private static Dictionary<Enums.ServerVersion, List<string>> GetGeographyMethods()
        {
            // Entry order here does not matter, because the list is sorted right after.
            var sql2008Methods = new List<string>
            {
                "STArea",
                "STAsBinary",
                "STAsText",
                "STBuffer",
                "STCurveN",
                "STCurveToLine",
                "STDifference",
                "STDimension",
                "STDisjoint",
                "STDistance",
                "STEndpoint",
                "STEquals",
                "STGeometryN",
                "STGeometryType",
                "STIntersection",
                "STIntersects",
                "STIsClosed",
                "STIsEmpty",
                "STIsValida",
                "STLength",
                "STNumCurves",
                "STNumGeometries",
                "STNumPoints",
                "STPointN",
                "STSrid",
                "STStartPoint",
                "STSymDifference",
                "STUnion",
                "AsGml",
                "AsTextZM",
                "BufferWithCurves",
                "BufferWithTolerance",
                "CurveToLineWithTolerance",
                "EnvelopeAngle",
                "EnvelopeCenter",
                "Filter",
                "InstanceOf",
                "IsNull",
                "Lat",
                "Long",
                "M",
                "MakeValida",
                "MinDbCompatibilityLevel",
                "NumRing",
                "Reduce",
                "ReorientObject",
                "RingN",
                "ShortestLineTo",
                "ToString",
                "Z",
                "STGeomFromText",
                "STPointFromText",
                "STLineFromText",
                "STPolyFromText",
                "STMPointFromText",
                "STMLineFromText",
                "STMPolyFromText",
                "STGeomCollFromText",
                "STGeomCollFromWKB",
                "STGeomFromWKB",
                "STPointFromWKB",
                "STLineFromWKB",
                "STPolyFromWKB",
                "STMPointFromWKB",
                "STMLineFromWKB",
                "STMPolyFromWKB",
                "GeomFromGML",
                "Null",
                "Parse",
                "Point"
            };

            // List.Sort uses the default culture-aware string comparer. A binary search on these
            // lists must use the same comparer to find entries.
            sql2008Methods.Sort();

            // Holds only the Sql2012 additions; the Sql2008 entries are not repeated here.
            var sql2012Methods = new List<string>
            {
                "CollectionAggregate",
                "ConvexHullAggregate",
                "EnvelopeAggregate",
                "UnionAggregate"
            };

            sql2012Methods.Sort();

            // Version map for geography. It has no Sql2005 key, so indexing it with Sql2005 throws
            // KeyNotFoundException.
            return new Dictionary<Enums.ServerVersion, List<string>>
            {
                [Enums.ServerVersion.Sql2008] = sql2008Methods,
                [Enums.ServerVersion.Sql2012] = sql2012Methods
            };
        }

        private static Dictionary<Enums.ServerVersion, List<string>> GetGeometryMethods()
        {
            // Geometry's own list, including members that the geography list lacks, such as STX,
            // STY and STContains, so the two types cannot share one list.
            var sql2008Methods = new List<string>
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
                "Z",
                "STGeomFromText",
                "STPointFromText",
                "STLineFromText",
                "STPolyFromText",
                "STMPointFromText",
                "STMLineFromText",
                "STMPolyFromText",
                "STGeomCollFromText",
                "STGeomFromWKB",
                "STPointFromWKB",
                "STLineFromWKB",
                "STPolyFromWKB",
                "STMPointFromWKB",
                "STMLineFromWKB",
                "STMPolyFromWKB",
                "STGeomCollFromWKB",
                "GeomFromGML",
                "Null",
                "Parse",
                "Point"
            };

            // Sorted with the default comparer, like every other list here.
            sql2008Methods.Sort();

            // The same four Sql2012 aggregates as geography.
            var sql2012Methods = new List<string>
            {
                "CollectionAggregate",
                "ConvexHullAggregate",
                "EnvelopeAggregate",
                "UnionAggregate"
            };

            sql2012Methods.Sort();

            return new Dictionary<Enums.ServerVersion, List<string>>
            {
                [Enums.ServerVersion.Sql2008] = sql2008Methods,
                [Enums.ServerVersion.Sql2012] = sql2012Methods
            };
        }

        /// <summary>
        /// hierarchyid has a single Sql2008 list, so a lookup under any other version key finds
        /// nothing.
        /// </summary>
        private static Dictionary<Enums.ServerVersion, List<string>> GetHierarchyidMethods()
        {
            var sql2008Methods = new List<string>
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
            };

            sql2008Methods.Sort();

            return new Dictionary<Enums.ServerVersion, List<string>>
            {
                [Enums.ServerVersion.Sql2008] = sql2008Methods
            };
        }

        /// <summary>
        /// xml has only a Sql2005 list, and its names are lower case, unlike the other types'
        /// names, so a case-sensitive search needs that exact casing.
        /// </summary>
        private static Dictionary<Enums.ServerVersion, List<string>> GetXmlMethods()
        {
            var sql2005Methods = new List<string>
            {
                "query",
                "value",
                "exist",
                "modify",
                "nodes"
            };

            // After sorting, the order is exist, modify, nodes, query, value.
            sql2005Methods.Sort();

            return new Dictionary<Enums.ServerVersion, List<string>>
            {
                [Enums.ServerVersion.Sql2005] = sql2005Methods
            };
        }
    }
}
