using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of routes
	/// </summary>
	public sealed class ServiceRouteCollection : SqlObjectsBase<ServiceRoute>
	{
		/// <summary>
		/// Wraps every route that the scripter of the database reports, in scripter order.
		/// </summary>
		internal ServiceRouteCollection(ServiceBroker broker)
		{
			Parent = broker;
			foreach (Sql2005Route scripterRoute in broker.Parent.Scripter.Routes)
				Add(new ServiceRoute(scripterRoute, broker));
		}

		/// <summary>
		/// Gets the broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
