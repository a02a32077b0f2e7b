/*
 * Compares two full-text indexes. After the base comparer reports Equal, it checks the catalog,
 * filegroup, stop list and search property list names, change tracking, counts and population
 * status. The indexed columns then go to their collection comparer unless that child kind is
 * ignored, and the size is checked last.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FullTextIndexComparer : BaseComparer<FullTextIndex>
    {
        public override ComparedObject CompareObjects(FullTextIndex master, FullTextIndex target, ComparisonOptions options)
        {
            // A pair where both sides are absent yields null, which callers must tolerate.
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FULLTEXTINDEX;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("CatalogName", result, options);
                CompareProps<ChangeTracking>("ChangeTracking", result);
                CompareProps<int>("DocumentsProcessed", result);
                CompareString("FilegroupName", result, options);
                CompareProps<bool>("IsEnabled", result);
                CompareProps<int>("ItemCount", result);
                CompareProps<int>("NumberOfFailures", result);
                CompareProps<int>("PendingChanges", result);
                CompareProps<IndexPopulationStatus>("PopulationStatus", result);
                CompareString("SearchPropertyListName", result, options);
                CompareString("StopListName", result, options);
                CompareProps<StopListOption>("StopListOption", result);
                CompareString("UniqueIndexName", result, options);

                // Column-level differences are appended to the shared options.Resultset as
                // separate entries; the collection comparer is given options but not result.
                if (!options.IgnoreObjectType[ObjectType.FULLTEXTINDEXCOLUMN])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(FullTextIndexColumnCollection)).
                        CompareObjects(master.IndexedColumns, target.IndexedColumns, options));
                }
                CompareProps<int>("Size", result);
            }

            return result;
        }
    }
}
