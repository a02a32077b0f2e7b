/*
 * Compares a master and a target user-defined type and returns a ComparedObject tagged
 * USERDEFINEDTYPE, or null when both are absent. After the base comparer reports Equal, string,
 * byte, integer, flag and format properties are checked by name. Extended properties are the only
 * child comparison, and their results go to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedTypeComparer : BaseComparer<UserDefinedType>
    {
        #region Public methods

        public override ComparedObject CompareObjects(UserDefinedType master, UserDefinedType target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDTYPE;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("AssemblyName", result, options);
                // BinaryTypeIdentifier uses CompareBytes instead of CompareProps, and like
                // CompareProps it takes no options argument, so string-comparison settings do not
                // affect it.
                CompareBytes("BinaryTypeIdentifier", result);
                CompareString("ClassName", result, options);
                CompareString("Collation", result, options);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsBinaryOrdered", result);
                CompareProps<bool>("IsComVisible", result);
                CompareProps<bool>("IsFixedLength", result);
                CompareProps<bool>("IsNullable", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareProps<int>("MaxLength", result);
                CompareProps<int>("NumericPrecision", result);
                CompareProps<int>("NumericScale", result);
                CompareString("Owner", result, options);
                // The format is compared as a UserDefinedTypeFormat value through the same generic
                // check used for ints and bools.
                CompareProps<UserDefinedTypeFormat>("UserDefinedTypeFormat", result);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                // Schema and Name are checked last, after the extended property entries have been
                // added.
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
            }
            
            return result;
        }

        #endregion
    }
}
