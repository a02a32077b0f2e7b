using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of services
	/// </summary>
	public sealed class BrokerServiceCollection : SqlObjectsBase<BrokerService>
	{
		/// <summary>
		/// Wraps every service that the scripter of the database reports, in scripter order, when
		/// the collection is built.
		/// </summary>
		internal BrokerServiceCollection(ServiceBroker b)
		{
			Parent = b;
			foreach (Sql2005Service service in b.Parent.Scripter.Services)
				Add(new BrokerService(service, b));
		}

		/// <summary>
		/// Gets the parent broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
