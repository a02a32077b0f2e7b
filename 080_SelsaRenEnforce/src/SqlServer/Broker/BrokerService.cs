using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
    /// <summary>
    /// Represents the service in the ServiceBroker
	/// </summary>
	public sealed class BrokerService : BrokerObjectBase
	{
		/// <summary>
		/// Wrapped scripter service; every property except Parent reads from it, so it is never
		/// null after construction.
		/// </summary>
		private readonly Sql2005Service scripterService;
		private ExtendedPropertyCollection extendedProperties;

		/// <summary>
		/// The base receives the server of the broker, so a service is bound to the same server as
		/// its broker.
		/// </summary>
		internal BrokerService(Sql2005Service s, ServiceBroker b) : base(b.Server, s)
		{
			scripterService = s;
			Parent = b;
		}

		/// <summary>
		/// Gets the extended properties of the service
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// Built on first read and then reused, so each service keeps a single extended
				// property collection.
				if (extendedProperties == null)
					extendedProperties = new ExtendedPropertyCollection(scripterService, this);
				return extendedProperties;
			}
		}
		/// <summary>
		/// Gets the ID of the service
		/// </summary>
		public int ID => scripterService.Id;

		/// <summary>
		/// Gets a value indicating whether the service is a system object
		/// </summary>
		public bool IsSystemObject => scripterService.IsSystemObject;

		/// <summary>
		/// Gets the owner
		/// </summary>
		public string Owner => scripterService.Owner;

		/// <summary>
		/// Gets the ServiceBroker that service belongs to
		/// </summary>
		public ServiceBroker Parent { get; }

		/// <summary>
		/// Gets the parent SqlObject if any, null for top-level objects
		/// </summary>
		protected override RuledObjectBase ParentSqlObject => Parent.Parent;

		/// <summary>
		/// Gets the service queue of the service
		/// </summary>
		public string QueueName => scripterService.Queue == null ? string.Empty : scripterService.Queue.Name;

        /// <summary>
        /// Gets the schema of the queue
        /// </summary>
        public string QueueSchema => scripterService.Queue == null ? string.Empty : scripterService.Queue.SchemaName;

		/// <summary>
		/// Gets the contracts to be applied to the service.
		/// </summary>
		public ServiceContract[] ServiceContracts {
			get {
                // A new array is built on every read, so callers that change the array do not
                // affect later reads.
                List<ServiceContract> contracts = new List<ServiceContract>();
				foreach (Sql2005ContractInService Contract in scripterService.Contracts)
				{
					// A contract already present in the broker is reused so rules see the same
					// instance; a contract missing from the broker is wrapped afresh and is not
					// added to the broker.
					if (Parent.ServiceContracts.Contains(Contract.Contract.Name))
					{
						ServiceContract serviceContract = Parent.ServiceContracts[Contract.Contract.Name];
                        contracts.Add(serviceContract);
					}
					else
						contracts.Add(new ServiceContract(Contract.Contract, Parent));
				}
                return contracts.ToArray();
			}
		}
		/// <summary>
		/// Gets the type of the Sql object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Service;
	}
}
