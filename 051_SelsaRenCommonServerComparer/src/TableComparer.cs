/*
 * Compares two tables and their child objects, producing one ComparedObject tagged TABLE for the
 * table itself and adding the child results to the shared options.Resultset. Null comes back when
 * both tables are null, or when system objects are ignored and either side is one. After an Equal
 * base outcome, the table's own properties are checked against the same result object. These
 * checks are interleaved with child comparisons for indexes, checks, foreign keys, physical
 * partitions, partition scheme parameters, triggers, statistics, the full-text index, extended
 * properties and columns, and options can switch each of these off by type.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class TableComparer : BaseComparer<Table>
    {
        public override ComparedObject CompareObjects(Table master, Table target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // The filter tests each side separately, so one system table is enough. With master a
            // system table and target null, null is returned and no missing-table entry is
            // produced.
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }

            // The result is dereferenced next, so the base must return an object whenever at least
            // one table is given.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.TABLE;

            // Everything below, including the child collection comparisons, runs only when
            // both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // Each property check is named by a string and typed by its generic argument, and
                // every one writes into result. No step in this block returns early, so a
                // difference found in one property does not stop the checks that follow.
                CompareProps<bool>("AnsiNullsStatus", result);
                CompareProps<bool>("ChangeTrackingEnabled", result);
                CompareProps<DateTime>("CreateDate", result);
                CompareString("DataSourceName", result, options);
                CompareProps<double>("DataSpaceUsed", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<DurabilityType>("Durability", result);
                CompareProps<bool>("FakeSystemTable", result);
                CompareString("FileFormatName", result, options);
                CompareString("FileGroup", result, options);
                CompareString("FileStreamFileGroup", result, options);
                CompareString("FileStreamPartitionScheme", result, options);
                CompareString("FileTableDirectoryName", result, options);
                CompareString("FileTableNameColumnCollation", result, options);
                CompareProps<bool>("FileTableNamespaceEnabled", result);
                CompareProps<bool>("HasAfterTrigger", result);
                CompareProps<bool>("HasClusteredColumnStoreIndex", result);
                CompareProps<bool>("HasClusteredIndex", result);
                CompareProps<bool>("HasCompressedPartitions", result);
                CompareProps<bool>("HasDeleteTrigger", result);
                CompareProps<bool>("HasIndex", result);
                CompareProps<bool>("HasInsertTrigger", result);
                CompareProps<bool>("HasInsteadOfTrigger", result);
                CompareProps<bool>("HasSystemTimePeriod", result);
                CompareProps<bool>("HasUpdateTrigger", result);
                CompareProps<int>("HistoryTableID", result);
                CompareString("HistoryTableName", result, options);
                CompareString("HistoryTableSchema", result, options);
                CompareProps<int>("ID", result);
                CompareProps<double>("IndexSpaceUsed", result);
                CompareProps<bool>("IsExternal", result);
                CompareProps<bool>("IsFileTable", result);
                CompareProps<bool>("IsIndexable", result);
                CompareProps<bool>("IsMemoryOptimized", result);
                CompareProps<bool>("IsPartitioned", result);
                CompareProps<bool>("IsSchemaOwned", result);
                // With IgnoreSystemObjects on, reaching this point means neither table is a system
                // object, so this check can only find the flags equal. With the option off, a
                // system flag that differs between the two sides is recorded here.
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<bool>("IsSystemVersioned", result);
                CompareString("Location", result, options);                
                CompareProps<LockEscalationType>("LockEscalation", result);
                CompareString("Owner", result, options);
                CompareString("PartitionScheme", result, options);
                CompareProps<bool>("QuotedIdentifierStatus", result);
                CompareProps<double>("RejectSampleValue", result);
                CompareProps<ExternalTableRejectType>("RejectType", result);
                CompareProps<double>("RejectValue", result);
                CompareProps<RemoteDataArchiveMigrationState>("RemoteDataArchiveDataMigrationState", result);
                CompareProps<bool>("RemoteDataArchiveEnabled", result);
                CompareString("RemoteDataArchiveFilterPredicate", result, options);
                CompareString("RemoteTableName", result, options);
                CompareProps<bool>("RemoteTableProvisioned", result);
                CompareProps<bool>("Replicated", result);
                CompareProps<long>("RowCount", result);
                CompareString("SystemTimePeriodEndColumn", result, options);
                CompareString("SystemTimePeriodStartColumn", result, options);
                CompareProps<TableTemporalType>("TemporalType", result);
                CompareString("TextFileGroup", result, options);
                CompareProps<bool>("TrackColumnsUpdatedEnabled", result);
                CompareProps<ExternalTableDistributionType>("ExternalTableDistribution", result);
                CompareString("RemoteObjectName", result, options);
                CompareString("RemoteSchemaName", result, options);
                CompareString("ShardingColumnName", result, options);
                // Child comparisons are gated one kind at a time through IgnoreObjectType. Each
                // collection comparer comes from ComparerFactory by collection type, and its
                // sequence of results is appended with AddRange to options.Resultset, not to
                // result.
                if (!options.IgnoreObjectType[ObjectType.INDEX])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(IndexCollection)).CompareObjects(master.Indexes, target.Indexes, options));
                }
                if (!options.IgnoreObjectType[ObjectType.CHECK])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(CheckCollection)).CompareObjects(master.Checks, target.Checks, options));
                }
                // Property checks resume after the index and check comparisons. Because child
                // results go to options.Resultset and property checks go to result, this
                // interleaving fixes the order in which child entries are appended to the shared
                // list.
                CompareProps<bool>("OnlineHeapOperation", result);
                CompareProps<int>("LowPriorityMaxDuration", result);
                CompareProps<bool>("DataConsistencyCheck", result);
                CompareProps<AbortAfterWait>("LowPriorityAbortAfterWait", result);
                CompareProps<int>("MaximumDegreeOfParallelism", result);
                if (!options.IgnoreObjectType[ObjectType.FOREIGNKEY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ForeignKeyCollection)).CompareObjects(master.ForeignKeys, target.ForeignKeys, options));
                }
                if (!options.IgnoreObjectType[ObjectType.PHYSICALPARTITION])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(PhysicalPartitionCollection)).CompareObjects(master.PhysicalPartitions, target.PhysicalPartitions, options));
                }
                if (!options.IgnoreObjectType[ObjectType.PARTITIONSCHEMEPARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(PartitionSchemeParameterCollection)).CompareObjects(master.PartitionSchemeParameters, target.PartitionSchemeParameters, options));
                }
                // RowCount was compared above as a long, and it is compared again here as a double
                // under its own property name.
                CompareProps<double>("RowCountAsDouble", result);
                CompareProps<bool>("IsVarDecimalStorageFormatEnabled", result);
                if (!options.IgnoreObjectType[ObjectType.TRIGGER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(TriggerCollection)).CompareObjects(master.Triggers, target.Triggers, options));
                }
                if (!options.IgnoreObjectType[ObjectType.STATISTIC])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(StatisticCollection)).CompareObjects(master.Statistics, target.Statistics, options));
                }
                if (!options.IgnoreObjectType[ObjectType.FULLTEXTINDEX])
                {
                    // The full-text index is a single child, so its comparer comes from
                    // GetObjectComparer and its one result goes in with Add rather than AddRange.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(FullTextIndex)).CompareObjects(master.FullTextIndex, target.FullTextIndex, options));
                }
                // Name and Schema come late in the list, but their position does not change which
                // checks run, since nothing here returns early.
                CompareString("Name", result, options);
                CompareString("Schema", result, options);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                if (!options.IgnoreObjectType[ObjectType.COLUMN])
                {
                    // Columns are compared last, so their entries follow all other child entries
                    // this table adds to options.Resultset.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ColumnCollection)).CompareObjects(master.Columns, target.Columns, options));
                }
            }

            // The table's own result is returned to the caller rather than added to
            // options.Resultset here, so its child entries are already in that list before the
            // caller receives it.
            return result;
        }

    }
}
