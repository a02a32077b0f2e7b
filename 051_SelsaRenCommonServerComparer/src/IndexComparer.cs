/*
 * Compares two indexes, covering spatial, XML, memory-optimized and partition settings as well as
 * ordinary ones, together with their child collections. When both sides are null it returns null,
 * and with IgnoreSystemObjects set a pair is dropped when either side is a system index. Otherwise
 * the base comparer decides first, and only on Equal are the index's own settings checked on
 * result. Each enabled child collection is then compared by the comparer ComparerFactory returns
 * for its collection type, with those findings appended to the shared options.Resultset. Finally
 * the build and storage settings are checked.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class IndexComparer : BaseComparer<Index>
    {
        public override ComparedObject CompareObjects(Index master, Index target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            // Example: with IgnoreSystemObjects true, a user index in master and a system index in
            // target make the second test true. The method returns null, so the pair yields no
            // result.
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.INDEX;

            // Only an Equal verdict from the base comparer leads to the checks below; any other
            // verdict is returned with just its type set. Both master and target are dereferenced
            // in this branch, so it relies on Equal coming only when both indexes exist.
            if (result.Result == ComparisonResult.Equal)
            {
                // The bounding-box limits, bucket count and cells per object are typed checks that
                // receive no options, unlike the CompareString calls.
                CompareProps<double>("BoundingBoxXMax", result);
                CompareProps<double>("BoundingBoxXMin", result);
                CompareProps<double>("BoundingBoxYMax", result);
                CompareProps<double>("BoundingBoxYMin", result);
                CompareProps<int>("BucketCount", result);
                CompareProps<int>("CellsPerObject", result);
                CompareProps<bool>("DisallowPageLocks", result);
                CompareProps<bool>("DisallowRowLocks", result);
                CompareString("FileGroup", result, options);
                CompareString("FileStreamFileGroup", result, options);
                CompareString("FileStreamPartitionScheme", result, options);
                CompareProps<byte>("FillFactor", result);
                CompareString("FilterDefinition", result, options);
                CompareProps<bool>("HasCompressedPartitions", result);
                CompareProps<bool>("HasFilter", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IgnoreDuplicateKeys", result);
                CompareString("IndexedXmlPathName", result, options);
                CompareProps<IndexKeyType>("IndexKeyType", result);
                CompareProps<IndexType>("IndexType", result);
                CompareProps<bool>("IsClustered", result);
                CompareProps<bool>("IsDisabled", result);
                CompareProps<bool>("IsFileTableDefined", result);
                CompareProps<bool>("IsFullTextKey", result);
                CompareProps<bool>("IsMemoryOptimized", result);
                CompareProps<bool>("IsPartitioned", result);
                CompareProps<bool>("IsSpatialIndex", result);
                // IsSystemObject is still compared here because, with IgnoreSystemObjects off, a
                // system index can reach this point.
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<bool>("IsUnique", result);
                CompareProps<bool>("IsXmlIndex", result);
                CompareProps<SpatialGeoLevelSize>("Level1Grid", result);
                CompareProps<SpatialGeoLevelSize>("Level2Grid", result);
                CompareProps<SpatialGeoLevelSize>("Level3Grid", result);
                CompareProps<SpatialGeoLevelSize>("Level4Grid", result);
                CompareProps<bool>("NoAutomaticRecomputation", result);
                CompareProps<bool>("PadIndex", result);
                CompareString("ParentXmlIndex", result, options);
                CompareString("PartitionScheme", result, options);
                CompareProps<SecondaryXmlIndexType>("SecondaryXmlIndexType", result);
                CompareProps<double>("SpaceUsed", result);
                CompareProps<SpatialIndexType>("SpatialIndexType", result);
                CompareString("Name", result, options);
                CompareProps<bool>("IsSystemNamed", result);

                // Each child collection below is guarded by its own IgnoreObjectType entry, so
                // turning one kind off skips only that collection. The rest still run in this
                // fixed order: columns, XML paths, XML path namespaces, extended properties,
                // partition scheme parameters and physical partitions.
                if (!options.IgnoreObjectType[ObjectType.INDEXEDCOLUMN])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(IndexedColumnCollection)).
                        CompareObjects(master.IndexedColumns, target.IndexedColumns, options));
                }

                if (!options.IgnoreObjectType[ObjectType.INDEXEDXMLPATH])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(IndexedXmlPathCollection)).
                        CompareObjects(master.IndexedXmlPaths, target.IndexedXmlPaths, options));
                }

                if (!options.IgnoreObjectType[ObjectType.INDEXEDXMLPATHNAMESPACE])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(IndexedXmlPathNamespaceCollection)).
                        CompareObjects(master.IndexedXmlPathNamespaces, target.IndexedXmlPathNamespaces, options));
                }

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).
                        CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                if (!options.IgnoreObjectType[ObjectType.PARTITIONSCHEMEPARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(PartitionSchemeParameterCollection)).
                        CompareObjects(master.PartitionSchemeParameters, target.PartitionSchemeParameters, options));
                }

                // Physical partitions are the last child kind; after them, control returns to
                // property checks on result.
                if (!options.IgnoreObjectType[ObjectType.PHYSICALPARTITION])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(PhysicalPartitionCollection)).
                        CompareObjects(master.PhysicalPartitions, target.PhysicalPartitions, options));
                }
                // The remaining settings are checked on result after the children, still inside
                // the Equal branch, so a non-Equal base verdict skips them too. They cover
                // compression delay, tempdb sorting, online and low-priority options, parallelism,
                // compaction, placement flags and size.
                CompareProps<int>("CompressionDelay", result);
                CompareProps<bool>("SortInTempdb", result);
                CompareProps<bool>("OnlineIndexOperation", result);
                CompareProps<int>("LowPriorityMaxDuration", result);
                CompareProps<AbortAfterWait>("LowPriorityAbortAfterWait", result);
                CompareProps<int>("MaximumDegreeOfParallelism", result);
                CompareProps<bool>("CompactLargeObjects", result);
                CompareProps<bool>("CompressAllRowGroups", result);
                CompareProps<bool>("IsIndexOnTable", result);
                CompareProps<bool>("IsIndexOnComputed", result);
                CompareProps<int>("Size", result);
            }

            return result;
        }
    }
}
