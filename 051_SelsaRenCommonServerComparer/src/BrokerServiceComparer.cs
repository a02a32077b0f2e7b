/*
 * Compares a master and a target broker service and returns a ComparedObject tagged as a broker
 * service, or null when both are null. After the base comparison reports Equal, scalar properties
 * are checked by name. The service contract mappings and extended properties are then compared
 * through collection comparers taken from ComparerFactory. Those child results are appended to the
 * shared options.Resultset rather than stored in the returned object, and options.IgnoreObjectType
 * can switch off each child kind.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class BrokerServiceComparer : BaseComparer<BrokerService>
    {
        public override ComparedObject CompareObjects(BrokerService master, BrokerService target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.BROKERSERVICE;

            // Property and child checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                CompareString("Owner", compObj, options);
                CompareString("QueueName", compObj, options);
                CompareString("QueueSchema", compObj, options);

                // Skipping a child kind drops all of its results from Resultset, but the parent's
                // own property checks still run.
                if (!options.IgnoreObjectType[ObjectType.SERVICECONTRACTMAPPING])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ServiceContractMappingCollection)).CompareObjects(master.ServiceContractMappings, target.ServiceContractMappings, options));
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
