/*
 * Compares two foreign keys and their children. The base comparer decides first. On Equal, the
 * key's own flags, its delete and update actions and its referenced key, table and schema are
 * checked on result. The key columns and the extended properties are then each compared by their
 * collection comparer, unless options.IgnoreObjectType excludes that kind.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ForeignKeyComparer : BaseComparer<ForeignKey>
    {
        public override ComparedObject CompareObjects(ForeignKey master, ForeignKey target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FOREIGNKEY;

            // Both master and target are dereferenced inside this branch, so it relies on an Equal
            // verdict coming only when both keys exist.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<ForeignKeyAction>("DeleteAction", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsChecked", result);
                CompareProps<bool>("IsEnabled", result);
                CompareProps<bool>("IsFileTableDefined", result);
                CompareProps<bool>("IsMemoryOptimized", result);
                CompareProps<bool>("NotForReplication", result);
                CompareString("ReferencedKey", result, options);
                CompareString("ReferencedTable", result, options);
                CompareString("ReferencedTableSchema", result, options);
                CompareProps<ForeignKeyAction>("UpdateAction", result);
                CompareString("Name", result, options);
                CompareProps<bool>("IsSystemNamed", result);

                // Child differences go into options.Resultset, which is shared by the whole run,
                // and not onto result. The collection comparer receives options but never result,
                // so a mismatched column is reported as its own entry beside this key's.
                if (!options.IgnoreObjectType[ObjectType.FOREIGNKEYCOLUMN])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(ForeignKeyColumnCollection)).
                        CompareObjects(master.Columns, target.Columns, options));
                }

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).
                        CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                // The two scripted referenced-table names are still checked when either child
                // collection is skipped, because they sit outside both guards.
                CompareString("ScriptReferencedTable", result, options);
                CompareString("ScriptReferencedTableSchema", result, options);
            }

            return result;
        }
    }
}
