/*
 * Compares a master and a target service contract and returns a ComparedObject tagged as a service
 * contract, or null when both are null. Once the base result is Equal it checks the ID, system
 * flag and owner. It then compares two child collections, message type mappings and extended
 * properties, each through a ComparerFactory collection comparer whose results are appended to
 * options.Resultset, and finally checks the name.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceContractComparer : BaseComparer<ServiceContract>
    {
        public override ComparedObject CompareObjects(ServiceContract master, ServiceContract target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SERVICECONTRACT;

            // Nothing below runs unless both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                CompareString("Owner", compObj, options);

                // The same options object is passed down, so the nested comparisons share the
                // ignore flags and the Resultset list.
                if (!options.IgnoreObjectType[ObjectType.MESSAGETYPEMAPPING])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(MessageTypeMappingCollection)).CompareObjects(master.MessageTypeMappings, target.MessageTypeMappings, options));
                }

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
