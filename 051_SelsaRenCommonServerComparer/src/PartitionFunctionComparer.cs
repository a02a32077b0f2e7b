/*
 * Compares two PartitionFunction objects. Two nulls give null. Otherwise the base result is tagged
 * PARTITIONFUNCTION and, if Equal, the scalar properties are compared first. Next the extended
 * properties and the parameter collections are compared into options.Resultset, and last the
 * RangeValues arrays are compared. Each child collection can be turned off separately through
 * IgnoreObjectType.
 */
using System;
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class PartitionFunctionComparer : BaseComparer<PartitionFunction>
    {
        public override ComparedObject CompareObjects(PartitionFunction master, PartitionFunction target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PARTITIONFUNCTION;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareProps<int>("NumberOfPartitions", comparedObject);
                CompareProps<RangeType>("RangeType", comparedObject);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                if (!options.IgnoreObjectType[ObjectType.PARTITIONFUNCTIONPARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(PartitionFunctionParameterCollection)).CompareObjects(master.PartitionFunctionParameters, target.PartitionFunctionParameters, options));
                }

                // RangeValues is compared last, with object[] as the type argument, after both
                // child collections have been appended to Resultset.
                CompareProps<object[]>("RangeValues", comparedObject);
            }
            return comparedObject;
        }


    }
}
