/*
 * Compares a master and a target view and returns a ComparedObject tagged VIEW. It returns null
 * when both are absent, or when system objects are ignored and either side is one. Once the base
 * comparer reports Equal, settings, trigger flags, timestamps and definition text are checked by
 * name. Indexes, triggers, statistics, extended properties and columns are then compared through
 * collection comparers, and the full-text index through a single-object comparer. All child
 * results are appended to the shared options.Resultset, and Name and Schema are checked after
 * them.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ViewComparer : BaseComparer<View>
    {
        #region Public methods

        public override ComparedObject CompareObjects(View master, View target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            // One system object on either side is enough: with master a system view and target a
            // user view, the pair is dropped and null is returned.
            if (options.IgnoreSystemObjects && ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.VIEW;

            // Every check below depends on the base comparer reporting Equal; any other outcome
            // returns the base result with only its Type changed.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AnsiNullsStatus", result);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<bool>("HasAfterTrigger", result);
                CompareProps<bool>("HasColumnSpecification", result);
                CompareProps<bool>("HasDeleteTrigger", result);
                CompareProps<bool>("HasIndex", result);
                CompareProps<bool>("HasInsertTrigger", result);
                CompareProps<bool>("HasInsteadOfTrigger", result);
                CompareProps<bool>("HasUpdateTrigger", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsEncrypted", result);
                CompareProps<bool>("IsIndexable", result);
                CompareProps<bool>("IsSchemaBound", result);
                CompareProps<bool>("IsSchemaOwned", result);
                // IsSystemObject is still compared, because the filter above returns early only
                // when IgnoreSystemObjects is set.
                CompareProps<bool>("IsSystemObject", result);
                CompareString("Owner", result, options);
                CompareProps<bool>("QuotedIdentifierStatus", result);
                CompareProps<bool>("ReturnsViewMetadata", result);
                // The definition text goes through CompareString with options, while TextMode, a
                // flag, uses CompareProps.
                CompareString("TextBody", result, options);
                CompareString("TextHeader", result, options);
                CompareProps<bool>("TextMode", result);
                // Each child block checks its own IgnoreObjectType flag, so skipping one kind does
                // not stop the others.
                if (!options.IgnoreObjectType[ObjectType.INDEX])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(IndexCollection)).CompareObjects(master.Indexes, target.Indexes, options));
                }
                if (!options.IgnoreObjectType[ObjectType.TRIGGER])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(TriggerCollection)).CompareObjects(master.Triggers, target.Triggers, options));
                }
                if (!options.IgnoreObjectType[ObjectType.STATISTIC])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(StatisticCollection)).CompareObjects(master.Statistics, target.Statistics, options));
                }
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                if (!options.IgnoreObjectType[ObjectType.COLUMN])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ColumnCollection)).CompareObjects(master.Columns, target.Columns, options));
                }
                if (!options.IgnoreObjectType[ObjectType.FULLTEXTINDEX])
                {
                    // A view has one full-text index rather than a collection, so its single
                    // ComparedObject is appended with Add.
                    options.Resultset.Add(
                        ComparerFactory.GetObjectComparer(typeof(FullTextIndex)).CompareObjects(master.FullTextIndex, target.FullTextIndex, options));
                }
                // Name and Schema are compared last, after all child entries are in the result
                // set.
                CompareString("Name", result, options);
                CompareString("Schema", result, options);
            }

            return result;
        }

        #endregion
    }
}
