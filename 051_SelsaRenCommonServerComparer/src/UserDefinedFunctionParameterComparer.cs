/*
 * Compares a master and a target function parameter and returns a ComparedObject tagged
 * USERDEFINEDFUNCTIONPARAMETER, or null when both are absent. Once the base comparer reports
 * Equal, it checks the default value, ID, read-only flag and name by name. Extended property and
 * data type comparisons are sent into the shared options.Resultset instead of the returned object.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedFunctionParameterComparer : BaseComparer<UserDefinedFunctionParameter>
    {
        #region Public methods

        public override ComparedObject CompareObjects(UserDefinedFunctionParameter master, UserDefinedFunctionParameter target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDFUNCTIONPARAMETER;

            // Unlike the function and view comparers, this one applies no IgnoreSystemObjects
            // filter, so every pair that is not both null reaches the base comparison.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("DefaultValue", result, options);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsReadOnly", result);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                CompareString("Name", result, options);
                // The data type is compared as one object, so its result is appended with Add
                // rather than AddRange.
                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
            }
            
            return result;
        }

        #endregion
    }
}
