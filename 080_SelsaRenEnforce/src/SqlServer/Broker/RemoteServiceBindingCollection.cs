using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of remote service bindings
	/// </summary>
	public sealed class RemoteServiceBindingCollection : SqlObjectsBase<RemoteServiceBinding>
	{
		/// <summary>
		/// Wraps every remote service binding that the scripter of the database reports, in
		/// scripter order.
		/// </summary>
		internal RemoteServiceBindingCollection(ServiceBroker b)
		{
			Parent = b;
			foreach (Sql2005RemoteServiceBinding scripterRSB in b.Parent.Scripter.RemoteServiceBindings)
				Add(new RemoteServiceBinding(scripterRSB, b));
		}

		/// <summary>
		/// Gets the parent broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
