using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
    /// <summary>
    /// Represents the route to specified service in the service broker
    /// </summary>
    public sealed class ServiceRoute : BrokerObjectBase
    {
        /// <summary>
        /// Wrapped scripter route; every route value comes from it.
        /// </summary>
        private readonly Sql2005Route scripterRoute;
        private ExtendedPropertyCollection extendedProperties;

        /// <summary>
        /// The base receives the server of the broker, the same as the other broker objects.
        /// </summary>
        internal ServiceRoute(Sql2005Route r, ServiceBroker b) : base(b.Server, r)
        {
            scripterRoute = r;
            Parent = b;
        }

        /// <summary>
        /// Gets the address
        /// </summary>
        public string Address => scripterRoute.Address;

        /// <summary>
        /// Gets the broker instance
        /// </summary>
        public string BrokerInstance => scripterRoute.BrokerInstance;

        /// <summary>
        /// Gets the expiration date of the route
        /// </summary>
        public DateTime ExpirationDate => scripterRoute.Lifetime;

        /// <summary>
        /// Gets the extended properties of the route
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // Built on first read and reused afterwards.
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(scripterRoute, this);
                return extendedProperties;
            }
        }

        /// <summary>
        /// Gets the ID of the service route
        /// </summary>
        public int ID => scripterRoute.Id;

        /// <summary>
        /// Gets the mirror address
        /// </summary>
        public string MirrorAddress => scripterRoute.MirrorAddress;

        /// <summary>
        /// Gets the owner
        /// </summary>
        public string Owner => scripterRoute.Owner;

        /// <summary>
        /// Gets the broker that route belongs to
        /// </summary>
        public ServiceBroker Parent { get; }

        /// <summary>
        /// Gets the parent SqlObject if any, null for top-level objects
        /// </summary>
        protected override RuledObjectBase ParentSqlObject => Parent.Parent;

        /// <summary>
        /// Gets the service where to route to
        /// </summary>
        public string RemoteService => scripterRoute.RemoteServiceName;

        /// <summary>
        /// Gets the type of the Sql object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Route;


    }
}
