/*
 * Compares a master and a target user-defined data type and returns one ComparedObject tagged
 * USERDEFINEDDATATYPE. The base comparer produces the first result, and the individual properties
 * are checked by name only when it reports Equal. String checks also receive the options, while
 * the typed property checks do not. Extended property results are not stored on the returned
 * object; they are appended to the shared options.Resultset list.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedDataTypeComparer : BaseComparer<UserDefinedDataType>
    {
        #region Public methods

        public override ComparedObject CompareObjects(UserDefinedDataType master, UserDefinedDataType target, ComparisonOptions options)
        {
            // When both objects are absent the method returns null instead of a result, so callers
            // must handle a null return.
            if (master == null && target == null) return null;

            var result = base.CompareObjects(master, target, options);
            // This is set after the base call, so this tag is what the caller sees whatever the
            // base assigned.
            result.Type = ObjectType.USERDEFINEDDATATYPE;

            // Any outcome other than Equal from the base skips every property and child check
            // below, and the result is returned as the base left it with only its Type changed.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AllowIdentity", result);
                CompareString("Collation", result, options);
                CompareString("Default", result, options);
                CompareString("DefaultSchema", result, options);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareProps<int>("Length", result);
                CompareProps<short>("MaxLength", result);
                CompareProps<bool>("Nullable", result);
                CompareProps<int>("NumericPrecision", result);
                CompareProps<int>("NumericScale", result);
                CompareString("Owner", result, options);
                CompareString("Rule", result, options);
                CompareString("RuleSchema", result, options);
                CompareString("SystemType", result, options);
                CompareProps<bool>("VariableLength", result);
                CompareString("Name", result, options);
                CompareString("Schema", result, options);

                // IgnoreObjectType is indexed by ObjectType, and a true value for EXTENDEDPROPERTY
                // skips this child comparison entirely.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }

            return result;
        }

        #endregion
    }
}
