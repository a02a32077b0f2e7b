/*
 * Compares two PhysicalPartition objects, returning null for two nulls and otherwise the base
 * result tagged PHYSICALPARTITION. On Equal it is refined by filegroup name, partition number, row
 * count, boundary value, range type, data compression and name. No child comparisons are made.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class PhysicalPartitionComparer : BaseComparer<PhysicalPartition>
    {
        public override ComparedObject CompareObjects(PhysicalPartition master, PhysicalPartition target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PHYSICALPARTITION;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareString("FileGroupName", comparedObject, options);
                CompareProps<int>("PartitionNumber", comparedObject);
                // RowCount uses double as the type argument and RightBoundaryValue uses plain
                // object, so no particular value type is assumed for the boundary here.
                CompareProps<double>("RowCount", comparedObject);
                CompareProps<object>("RightBoundaryValue", comparedObject);
                CompareProps<RangeType>("RangeType", comparedObject);
                CompareProps<DataCompressionType>("DataCompression", comparedObject);
                CompareString("Name", comparedObject, options);


            }
            return comparedObject;
        }


    }
}
