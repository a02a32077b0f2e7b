/*
 * Compares two table columns. It returns null when both sides are missing, and compares properties
 * only after the base comparison reports Equal. About thirty scalar properties are checked into
 * the returned result, covering collation, computed text, encryption, identity, masking, rules and
 * the many Is* flags. Three kinds of child objects are compared through ComparerFactory, each
 * gated by its own IgnoreObjectType flag: extended properties, the data type and the default
 * constraint. Child results are never attached to the column's result; they are pushed into the
 * shared options.Resultset as they are produced.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ColumnComparer : BaseComparer<Column>
    {
        public override ComparedObject CompareObjects(Column master, Column target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.COLUMN;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<Boolean>("AnsiPaddingStatus", result);
                CompareString("Collation", result, options);
                CompareProps<Int32>("ColumnEncryptionKeyID", result);
                CompareString("ColumnEncryptionKeyName", result, options);
                CompareProps<Boolean>("Computed", result);
                CompareString("ComputedText", result, options);
                CompareString("Default", result, options);
                CompareString("DefaultSchema", result, options);
                CompareString("EncryptionAlgorithm", result, options);
                CompareProps<ColumnEncryptionType>("EncryptionType", result);
                CompareProps<GeneratedAlwaysType>("GeneratedAlwaysType", result);
                CompareProps<Int32>("ID", result);
                CompareProps<Boolean>("Identity", result);
                CompareProps<Int64>("IdentityIncrement", result);
                CompareProps<Int64>("IdentitySeed", result);
                CompareProps<Boolean>("InPrimaryKey", result);
                CompareProps<Boolean>("IsColumnSet", result);
                CompareProps<Boolean>("IsDeterministic", result);
                CompareProps<Boolean>("IsFileStream", result);
                CompareProps<Boolean>("IsForeignKey", result);
                CompareProps<Boolean>("IsFullTextIndexed", result);
                CompareProps<Boolean>("IsHidden", result);
                CompareProps<Boolean>("IsMasked", result);
                CompareProps<Boolean>("IsPersisted", result);
                CompareProps<Boolean>("IsPrecise", result);
                CompareProps<Boolean>("IsSparse", result);
                CompareString("MaskingFunction", result, options);
                CompareProps<Boolean>("NotForReplication", result);
                CompareProps<Boolean>("Nullable", result);
                CompareProps<Boolean>("RowGuidCol", result);
                CompareString("Rule", result, options);
                CompareString("RuleSchema", result, options);
                CompareProps<Int32>("StatisticalSemantics", result);
                // Extended properties form a collection, so their comparer returns several results
                // and AddRange is used.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", result, options);
                // DataType is a single object, so GetObjectComparer is used and its one result
                // goes in with Add. If both columns have no data type, DataTypeComparer returns
                // null, and that null is what gets added here.
                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType))
                        .CompareObjects(master.DataType, target.DataType, options));
                }

                CompareProps<Boolean>("IsEncrypted", result);
                // The default constraint is compared the same way as the data type, one object
                // through Add. A pair of columns with no default constraint on either side can
                // likewise contribute a null entry, depending on how that comparer handles nulls.
                if (!options.IgnoreObjectType[ObjectType.DEFAULTCONSTRAINT])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DefaultConstraint))
                        .CompareObjects(master.DefaultConstraint, target.DefaultConstraint, options));
                }
            }
            return result;
        }
    }
}
