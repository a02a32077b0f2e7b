/*
 * Compares two parameters of a user-defined aggregate into a ComparedObject tagged
 * USERDEFINEDAGGREGATEPARAMETER, or null when both are null. An Equal base outcome leads to ID and
 * Name checks on the result. Unless excluded, a data type comparison and extended property
 * comparisons are then appended to options.Resultset.
 */
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedAggregateParameterComparer : BaseComparer<UserDefinedAggregateParameter>
    {
        public override ComparedObject CompareObjects(UserDefinedAggregateParameter master, UserDefinedAggregateParameter target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // Both parameters are dereferenced in the block below, so an Equal result must come
            // with both sides present.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDAGGREGATEPARAMETER;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", result);
                CompareString("Name", result, options);
                // Skipping DATATYPE here leaves the parameter's ID and Name checks in place; only
                // the child entry is dropped.
                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }

            return result;
        }
    }
}
