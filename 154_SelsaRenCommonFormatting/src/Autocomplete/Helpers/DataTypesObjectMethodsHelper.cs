/*
 * Supplies autocomplete names of instance methods for the xml, geometry, geography and hierarchyid
 * data types, gated by the server version in a DbDescription. Three static groups, one per version
 * threshold, are built once when the class is first used and are only read afterwards.
 * GetAllMethods collects every name from the groups the server qualifies for and merges them
 * through InsertUniqueMethods into one ordinally sorted list. GetMethodsByType instead looks up a
 * single type in each qualifying group through GetMethods and concatenates those lists unsorted.
 * Both build a fresh result list on each call, so callers can change it without touching the
 * shared groups.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    static class DataTypesObjectMethodsHelper
    {
        /// <summary>
        /// Thresholds are compared with dbDescription.ServerVersion using &gt;=, so a group applies
        /// from its version upward: a ServerVersion of 100 (or 105) takes the 2005 and 2008 groups,
        /// 110 or more takes all three, and 89 takes none.
        /// </summary>
        private const int SERVER_VERSION_2005 = 90;
        private const int SERVER_VERSION_2008 = 100;
        private const int SERVER_VERSION_2012 = 110;

        /// <summary>
        /// Each list holds one DataTypeMethodsContext per type name. The 2012 lists repeat no name
        /// from the 2008 list of the same type, so a type's full set is the union over every
        /// qualifying group.
        /// </summary>
        private static readonly List<DataTypeMethodsContext> s_methods2005 = CreateMethods2005();
        private static readonly List<DataTypeMethodsContext> s_methods2008 = CreateMethods2008();
        private static readonly List<DataTypeMethodsContext> s_methods2012 = CreateMethods2012();

        /// <summary>
        /// Returns a sorted list with no duplicates, built from every group whose version is at or
        /// below the server version. Any version below 90 gives an empty list.
        /// </summary>
        public static List<string> GetAllMethods(
                 DbDescription dbDescription)
        {
            // Stays in ordinal order at every step, because InsertUniqueMethods finds each
            // insertion point by binary search and relies on that order.
            var methods = new List<string>();

            // The groups come back in ascending version order, but every name is placed by its
            // sort position, so the final order does not depend on that.
            var methodsByVersion = GetMethodsByVersion(dbDescription);
            foreach (var dataTypeMethodsContext in methodsByVersion)
            {
                // Names shared between types are added only once here, such as STArea in geometry
                // and geography, or ToString in geometry, geography and hierarchyid.
                InsertUniqueMethods(methods, dataTypeMethodsContext.Methods);
            }
            return methods;
        }

        /// <summary>
        /// Like GetAllMethods, this adds every group whose version is at or below the server
        /// version. A version 110 server gets the 2005, 2008 and 2012 methods for the type. Below
        /// 90 it returns an empty list.
        /// </summary>
        public static List<string> GetMethodsByType(
                string typeName, DbDescription dbDescription)
        {
            // Unlike GetAllMethods, the result is neither sorted nor checked for duplicates: names
            // keep their list order, 2005 first, then 2008, then 2012. For geometry on a 110
            // server that is the 54 names of the 2008 list followed by the 11 names of the 2012
            // list.
            var methods = new List<string>();

            if (dbDescription.ServerVersion >= SERVER_VERSION_2005)
            {
                // A type missing from a group contributes nothing rather than failing; for
                // example, geometry has no entry in the 2005 group and hierarchyid has none in the
                // 2012 group.
                methods.AddRange(GetMethods(s_methods2005, typeName, dbDescription));
            }

            if (dbDescription.ServerVersion >= SERVER_VERSION_2008)
            {
                methods.AddRange(GetMethods(s_methods2008, typeName, dbDescription));
            }

            if (dbDescription.ServerVersion >= SERVER_VERSION_2012)
            {
                methods.AddRange(GetMethods(s_methods2012, typeName, dbDescription));
            }

            return methods;
        }

        /// <summary>
        /// Only xml has methods at this level; the other types first appear in the 2008 group.
        /// </summary>
        private static List<DataTypeMethodsContext> CreateMethods2005()
        {
            return new List<DataTypeMethodsContext>
            {
                new DataTypeMethodsContext(
                       "xml",
                       new List<string> { "Query", "Value", "Exist", "Modify", "Nodes" })
            };
        }

        /// <summary>
        /// Holds the geometry, geography and hierarchyid entries. Each list keeps its own order,
        /// which GetMethodsByType preserves and GetAllMethods re-sorts.
        /// </summary>
        private static List<DataTypeMethodsContext> CreateMethods2008()
        {
            return new List<DataTypeMethodsContext>
            {
                    new DataTypeMethodsContext(
                           "geometry",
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
                    new DataTypeMethodsContext(
                           "geography",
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
                    new DataTypeMethodsContext(
                           "hierarchyid",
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
        /// Holds only the geometry and geography names added at this level. Hierarchyid has no
        /// entry here, so on any server it gets only its six 2008 names.
        /// </summary>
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
        /// Matches the type name with CommonHelper.AreEqualStrings, passing dbDescription along.
        /// Find returns the first matching entry, so only one entry per name in a group is ever
        /// used. The stored list itself is returned, so callers should copy from it, as
        /// GetMethodsByType does with AddRange, rather than change it.
        /// </summary>
        private static IEnumerable<string> GetMethods(
            List<DataTypeMethodsContext> methodsContexts, string typeName, DbDescription dbDescription)
        {
            var context = methodsContexts.Find(
                      c => CommonHelper.AreEqualStrings(c.Name, typeName, dbDescription));
            if (context == null)
            {
                return new List<string>();
            }

            return context.Methods;
        }

        /// <summary>
        /// Flattens the qualifying groups into one list of contexts in ascending version order. A
        /// type such as geometry can therefore appear twice, once from 2008 and once from 2012, and
        /// GetAllMethods reads every context regardless of type.
        /// </summary>
        private static IEnumerable<DataTypeMethodsContext> GetMethodsByVersion(
                        DbDescription dbDescription)
        {
            var result = new List<DataTypeMethodsContext>();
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

        /// <summary>
        /// Merges sourceMethods into the sorted resultMethods. BinarySearch returns the index of an
        /// equal name, or the bitwise complement of the position where the name belongs. A negative
        /// value therefore means the name is absent, and ~index gives the insert position that
        /// keeps the order. Example: with [Exist, Query], Modify is not found and BinarySearch
        /// returns ~1 = -2, so ~(-2) = 1 inserts it between them; a second Query returns 1 and is
        /// skipped.
        /// </summary>
        private static void InsertUniqueMethods(
                          List<string> resultMethods, IEnumerable<string> sourceMethods)
        {
            foreach (var currentMethod in sourceMethods)
            {
                // The comparison is ordinal and case-sensitive, so two names that differ only in
                // case would both be kept.
                var index = resultMethods.BinarySearch(
                            currentMethod, StringComparer.Ordinal);
                if (index < 0)
                {
                    resultMethods.Insert(~index, currentMethod);
                }
            }
        }

        #region Nested type: DataTypeMethodsContext

        /// <summary>
        /// Pairs a data type name with the method names offered for values of that type.
        /// </summary>
        private class DataTypeMethodsContext : IComparer<DataTypeMethodsContext>
        {
            public DataTypeMethodsContext(string name, List<string> methods)
            {
                Name = name;
                Methods = methods;
            }

            /// <summary>
            /// Only the property is read-only; the list it returns is the same instance shared
            /// across all calls.
            /// </summary>
            public List<string> Methods { get; }

            public string Name { get; }

            #region IComparer<DataTypeMethodsContext> Members

            /// <summary>
            /// Orders two contexts by Name with an ordinal, case-sensitive comparison. It throws
            /// ArgumentNullException if either argument is null instead of treating null as
            /// smallest.
            /// </summary>
            public int Compare(DataTypeMethodsContext x, DataTypeMethodsContext y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }

                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }

                return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
            }

            #endregion
        }

        #endregion
    }
}
