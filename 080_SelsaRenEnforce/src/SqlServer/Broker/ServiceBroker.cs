using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
    /// <summary>
    /// Represents the Sql2005 service broker
    /// </summary>
    public sealed class ServiceBroker : DatabaseSubObject
    {
        /// <summary>
        /// Each child collection below stays null until its property is first read, so building a
        /// broker does not enumerate any broker objects.
        /// </summary>
        private MessageTypeCollection messageTypes;
        private ServiceQueueCollection queues;
        private RemoteServiceBindingCollection remoteServiceBindings;
        private ServiceRouteCollection routes;
        private ServiceContractCollection serviceContracts;
        private BrokerServiceCollection services;

        /// <summary>
        /// Always named "ServiceBroker"; there is one such object per database wrapper.
        /// </summary>
        internal ServiceBroker(Database db) : base(db, "ServiceBroker")
        {
        }

        /// <summary>
        /// Gets the message types in the service broker
        /// </summary>
        public MessageTypeCollection MessageTypes
        {
            get
            {
                // The collection is built once; objects added to the database afterwards do not
                // appear until a new ServiceBroker is created.
                if (messageTypes == null)
                    messageTypes = new MessageTypeCollection(this);
                return messageTypes;
            }
        }

        /// <summary>
        /// Gets the Service Queues
        /// </summary>
        public ServiceQueueCollection Queues
        {
            get
            {
                // Queues are lazy-loaded the same way, and a queue's SMO lookup is deferred
                // further until SMO-only values are read.
                if (queues == null)
                    queues = new ServiceQueueCollection(this);
                return queues;
            }
        }

        /// <summary>
        /// Gets the binding of service instances to the target service instance
        /// </summary>
        public RemoteServiceBindingCollection RemoteServiceBindings
        {
            get
            {
                if (remoteServiceBindings == null)
                    remoteServiceBindings = new RemoteServiceBindingCollection(this);
                return remoteServiceBindings;
            }
        }

        /// <summary>
        /// Gets the broker to send messages for a particular service.
        /// </summary>
        public ServiceRouteCollection Routes
        {
            get
            {
                if (routes == null)
                    routes = new ServiceRouteCollection(this);
                return routes;
            }
        }

        /// <summary>
        /// Gets the service contracts
        /// </summary>
        public ServiceContractCollection ServiceContracts
        {
            get
            {
                // BrokerService.ServiceContracts reads this collection, so it reuses these
                // instances for matching names.
                if (serviceContracts == null)
                    serviceContracts = new ServiceContractCollection(this);
                return serviceContracts;
            }
        }

        /// <summary>
        /// Gets the services
        /// </summary>
        public BrokerServiceCollection Services
        {
            get
            {
                if (services == null)
                    services = new BrokerServiceCollection(this);
                return services;
            }
        }

        /// <summary>
        /// Gets the type of the Sql object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.ServiceBroker;

    }
}
