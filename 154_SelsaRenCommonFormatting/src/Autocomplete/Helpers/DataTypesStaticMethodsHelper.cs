/*
 * Builds autocomplete hint sources for static methods called on the geometry, geography and
 * hierarchyid data types, one source per server version level. GetMethods2008 and GetMethods2012
 * each create a StaticMethodHintDataSource tagged with its version. They then build
 * StaticMethodHint objects that point back to that same source and add them to its Hints list. The
 * 2012 source holds only aggregate names, none of the 2008 ones. IsNullProperty separately matches
 * the name Null, which is also among the 2008 hint names.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
// ReSharper disable InconsistentNaming

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    static class DataTypesStaticMethodsHelper
    {
        /// <summary>
        /// Passed to each data source's constructor; these are the same values as the 2008 and 2012
        /// thresholds in DataTypesObjectMethodsHelper.
        /// </summary>
        private const int SERVER_VERSION_2008 = 100;
        private const int SERVER_VERSION_2012 = 110;

        internal static StaticMethodHintDataSource GetMethods2008(bool dataTypeSpecified)
        {
            // The source is created before the hints because every hint takes it as a constructor
            // argument; the hints are added to its Hints list only afterwards. Each call yields a
            // new source and new hints: 20 for geometry, 20 for geography and 2 for hierarchyid,
            // 42 in all.
            var dataSource = new StaticMethodHintDataSource(SERVER_VERSION_2008);
            var hints2008 = InitializeMethods2008(dataTypeSpecified, dataSource);
            dataSource.Hints.AddRange(hints2008);
            return dataSource;
        }

        internal static StaticMethodHintDataSource GetMethods2012(bool dataTypeSpecified)
        {
            // Follows the same order of steps as GetMethods2008. This source gets 8 hints, the
            // four aggregates for geometry and the same four for geography, and no hierarchyid
            // hints.
            var dataSource = new StaticMethodHintDataSource(SERVER_VERSION_2012);
            var hints2012 = InitializeMethods2012(dataTypeSpecified, dataSource);
            dataSource.Hints.AddRange(hints2012);
            return dataSource;
        }

        internal static bool IsNullProperty(string name)
        {
            // Compares ordinally while ignoring case, so Null, null and NULL all match, while a
            // null name gives false.
            return String.Equals(name, "Null", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// dataTypeSpecified and the data source are passed unchanged to every hint built here.
        /// </summary>
        private static IEnumerable<IHint> InitializeMethods2008(
            bool dataTypeSpecified, HintDataSource hintDataSource)
        {
            var hints = new List<IHint>();

            foreach (string geometryMethod in new[]
            {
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
            })
            {
                hints.Add(
                       new StaticMethodHint(
                              geometryMethod,
                              "geometry",
                              dataTypeSpecified,
                              hintDataSource));
            }

            // Holds the same 20 names as the geometry array, with STGeomCollFromWKB placed
            // earlier; the hint order follows these arrays.
            foreach (string dataMethod in new[]
            {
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
            })
            {
                hints.Add(
                       new StaticMethodHint(
                              dataMethod,
                              "geography",
                              dataTypeSpecified,
                              hintDataSource));
            }

            // Hierarchyid gets only these two static names, and only in the 2008 source.
            foreach (string hierarchyIdMethod in new[]
            {
                "GetRoot",
                "Parse"
            })
            {
                hints.Add(
                       new StaticMethodHint(
                              hierarchyIdMethod,
                              "hierarchyid",
                              dataTypeSpecified,
                              hintDataSource));
            }
            return hints;
        }

        /// <summary>
        /// Builds only the four aggregate names for each of geometry and geography, each hint tied
        /// to the 2012 source.
        /// </summary>
        private static IEnumerable<IHint> InitializeMethods2012(
            bool dataTypeSpecified, HintDataSource hintDataSource)
        {
            var hints = new List<IHint>();

            foreach (string geometryMethod in new[]
            {
                "CollectionAggregate",
                "ConvexHullAggregate",
                "EnvelopeAggregate",
                "UnionAggregate"
            })
            {
                hints.Add(
                       new StaticMethodHint(
                              geometryMethod,
                              "geometry",
                              dataTypeSpecified,
                              hintDataSource));
            }

            foreach (string dataMethod in new[]
            {
                "CollectionAggregate",
                "ConvexHullAggregate",
                "EnvelopeAggregate",
                "UnionAggregate"
            })
            {
                hints.Add(
                       new StaticMethodHint(
                              dataMethod,
                              "geography",
                              dataTypeSpecified,
                              hintDataSource));
            }
            return hints;
        }
    }
}
