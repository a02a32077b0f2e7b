/*
 * Compares two PartitionSchemeParameter objects, returning null when both are null and otherwise
 * the base result tagged PARTITIONSCHEMEPARAMETER. For an Equal base result it is refined by
 * comparing the ID and the Name.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class PartitionSchemeParameterComparer : BaseComparer<PartitionSchemeParameter>
    {
        public override ComparedObject CompareObjects(PartitionSchemeParameter master, PartitionSchemeParameter target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PARTITIONSCHEMEPARAMETER;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", comparedObject);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
