/*
 * Compares two PartitionScheme objects. For an Equal base result it checks the ID, the next-used
 * filegroup, the partition function name and the scheme name, then the extended properties, and
 * finally the FileGroups names as a string collection. The partition function is compared here
 * only by its name string, not through a child comparer.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class PartitionSchemeComparer : BaseComparer<PartitionScheme>
    {
        public override ComparedObject CompareObjects(PartitionScheme master, PartitionScheme target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PARTITIONSCHEME;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", comparedObject);
                CompareString("NextUsedFileGroup", comparedObject, options);
                CompareString("PartitionFunction", comparedObject, options);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                // FileGroups is compared after the extended properties, and only inside the Equal
                // branch.
                CompareStringCollection("FileGroups", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
