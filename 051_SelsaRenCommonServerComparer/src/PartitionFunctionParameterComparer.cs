/*
 * Compares two PartitionFunctionParameter objects, returning null for two nulls and otherwise the
 * base result tagged PARTITIONFUNCTIONPARAMETER. When that result is Equal, collation and name are
 * compared as strings, and the ID, length, precision and scale as int values. Nothing is appended
 * to options.Resultset.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class PartitionFunctionParameterComparer : BaseComparer<PartitionFunctionParameter>
    {
        public override ComparedObject CompareObjects(PartitionFunctionParameter master, PartitionFunctionParameter target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PARTITIONFUNCTIONPARAMETER;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                // Collation goes through CompareString, so it receives options.
                CompareString("Collation", comparedObject, options);
                CompareProps<int>("ID", comparedObject);
                CompareProps<int>("Length", comparedObject);
                CompareProps<int>("NumericPrecision", comparedObject);
                CompareProps<int>("NumericScale", comparedObject);
                CompareString("Name", comparedObject, options);


            }
            return comparedObject;
        }


    }
}
