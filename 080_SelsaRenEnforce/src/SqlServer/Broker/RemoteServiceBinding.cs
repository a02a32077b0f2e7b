using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents remote service binding in the ServiceBroker
	/// </summary>
	public sealed class RemoteServiceBinding : BrokerObjectBase
	{
		/// <summary>
		/// Wrapped scripter binding; the user and remote service values come from it.
		/// </summary>
		private readonly Sql2005RemoteServiceBinding scripterRSB;
		private ExtendedPropertyCollection extendedProperties;

		/// <summary>
		/// The base receives the server of the broker, the same as the other broker objects.
		/// </summary>
		internal RemoteServiceBinding(Sql2005RemoteServiceBinding rsb, ServiceBroker b) : base(b.Server, rsb)
		{
			scripterRSB = rsb;
			Parent = b;
		}


        /// <summary>
        /// Gets certificate user
        /// </summary>
        public string CertificateUser => scripterRSB.RemotePrincipal == null ? string.Empty : scripterRSB.RemotePrincipal.Name;

        /// <summary>
		/// Gets the extended properties for the bindings
		/// </summary>
		public ExtendedPropertyCollection ExtendedProperties
		{
			get
			{
				// Built on first read and reused afterwards.
				if (extendedProperties == null)
					extendedProperties = new ExtendedPropertyCollection(scripterRSB, this);
				return extendedProperties;
			}
		}

		/// <summary>
		/// Gets the ID of the remote service binding
		/// </summary>
		public int ID => scripterRSB.Id;

		/// <summary>
		/// Gets a value indicating whether the remote service is to be anonymous
		/// </summary>
		public bool IsAnonymous => scripterRSB.IsAnonymousOn;

		/// <summary>
		/// Gets the owner
		/// </summary>
		public string Owner => scripterRSB.Owner;

		/// <summary>
		/// Gets the ServiceBroker that remote service binding belongs to
		/// </summary>
		public ServiceBroker Parent { get; }

		/// <summary>
		/// Gets the parent SqlObject if any, null for top-level objects
		/// </summary>
		protected override RuledObjectBase ParentSqlObject => Parent.Parent;

		/// <summary>
		/// Gets the remote service
		/// </summary>
		public string RemoteService => scripterRSB.RemoteServiceName;

        /// <summary>
        /// Gets the type of the Sql object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.RemoteServiceBinding;

    }
}
