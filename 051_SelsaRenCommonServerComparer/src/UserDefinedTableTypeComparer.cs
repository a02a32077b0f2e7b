/*
 * Compares a master and a target user-defined table type and returns a ComparedObject tagged
 * USERDEFINEDTABLETYPE, or null when both are absent. When the base comparer reports Equal, scalar
 * properties are checked by name. Four child collections are then compared through collection
 * comparers obtained from ComparerFactory: checks, indexes, extended properties and columns. Their
 * results are appended to options.Resultset rather than attached to the returned object.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedTableTypeComparer : BaseComparer<UserDefinedTableType>
    {
        #region Public methods

        public override ComparedObject CompareObjects(UserDefinedTableType master, UserDefinedTableType target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDTABLETYPE;

            // A base result other than Equal is returned at once, with no property or child
            // checks.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("Collation", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsMemoryOptimized", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareProps<bool>("IsUserDefined", result);
                // MaxLength is compared as short here, while UserDefinedTypeComparer compares its
                // MaxLength as int, because the type argument is chosen per model class.
                CompareProps<short>("MaxLength", result);
                CompareProps<bool>("Nullable", result);
                CompareString("Owner", result, options);
                // Schema is compared before Name here, while the other comparers in this set use
                // either order.
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
                // Each child block is guarded by its own IgnoreObjectType flag, so ignoring checks
                // still lets indexes, extended properties and columns be compared.
                if (!options.IgnoreObjectType[ObjectType.CHECK])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(CheckCollection)).CompareObjects(master.Checks, target.Checks, options));
                }
                if (!options.IgnoreObjectType[ObjectType.INDEX])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(IndexCollection)).CompareObjects(master.Indexes, target.Indexes, options));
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
            }

            return result;
        }

        #endregion
    }
}
