using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents a collection of service queues
	/// </summary>
	public sealed class ServiceQueueCollection : SqlObjectsBase<ServiceQueue>
	{
		/// <summary>
		/// Wraps every queue that the scripter of the database reports, in scripter order.
		/// </summary>
		internal ServiceQueueCollection(ServiceBroker b)
		{
			Parent = b;
			foreach (Sql2005Queue queue in b.Parent.Scripter.Queues)
				Add(new ServiceQueue(queue, b));
		}

		/// <summary>
		/// Gets the broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
