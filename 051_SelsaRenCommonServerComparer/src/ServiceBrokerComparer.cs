/*
 * Compares two ServiceBroker objects as a container. Both null gives null. Otherwise the base
 * result is tagged SERVICEBROKER and, only if Equal, seven child collections are compared in turn:
 * message types, contracts, services, queues, routes, remote service bindings and priorities. Each
 * goes through the collection comparer ComparerFactory returns for its collection type, and its
 * results are appended to options.Resultset. The broker's own Name is compared last.
 */
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class ServiceBrokerComparer : BaseComparer<ServiceBroker>
    {
        public override ComparedObject CompareObjects(ServiceBroker master, ServiceBroker target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.SERVICEBROKER;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                // Each block is gated by its own IgnoreObjectType entry, so any subset of the
                // seven can be skipped. The Equal check above is evaluated once and covers all of
                // them.
                if (!options.IgnoreObjectType[ObjectType.MESSAGETYPE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(MessageTypeCollection)).CompareObjects(master.MessageTypes, target.MessageTypes, options));
                }

                if (!options.IgnoreObjectType[ObjectType.SERVICECONTRACT])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ServiceContractCollection)).CompareObjects(master.ServiceContracts, target.ServiceContracts, options));
                }

                if (!options.IgnoreObjectType[ObjectType.BROKERSERVICE])
                {
                    // The BROKERSERVICE entry controls the Services collection and uses
                    // BrokerServiceCollection as the factory key.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(BrokerServiceCollection)).CompareObjects(master.Services, target.Services, options));
                }

                if (!options.IgnoreObjectType[ObjectType.SERVICEQUEUE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ServiceQueueCollection)).CompareObjects(master.Queues, target.Queues, options));
                }

                if (!options.IgnoreObjectType[ObjectType.SERVICEROUTE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ServiceRouteCollection)).CompareObjects(master.Routes, target.Routes, options));
                }

                if (!options.IgnoreObjectType[ObjectType.REMOTESERVICEBINDING])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(RemoteServiceBindingCollection)).CompareObjects(master.RemoteServiceBindings, target.RemoteServiceBindings, options));
                }

                if (!options.IgnoreObjectType[ObjectType.BROKERPRIORITY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(BrokerPriorityCollection)).CompareObjects(master.Priorities, target.Priorities, options));
                }

                // Name is compared after all child collections, so the child results are already
                // in Resultset when this runs.
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
