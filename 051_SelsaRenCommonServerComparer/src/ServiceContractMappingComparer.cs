/*
 * Compares a master and a target service contract mapping and returns null when both are null.
 * Otherwise it returns a ComparedObject tagged as a mapping, whose only property check, on Name,
 * runs when the base result is Equal.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceContractMappingComparer : BaseComparer<ServiceContractMapping>
    {
        public override ComparedObject CompareObjects(ServiceContractMapping master, ServiceContractMapping target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SERVICECONTRACTMAPPING;

            // The name is compared only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
