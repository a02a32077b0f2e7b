using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of message types
	/// </summary>
	public sealed class MessageTypeCollection : SqlObjectsBase<MessageType>
	{
		/// <summary>
		/// Wraps every message type that the scripter of the database reports, in scripter order.
		/// </summary>
		internal MessageTypeCollection(ServiceBroker broker)
		{
			Parent = broker;
			foreach (Sql2005MessageType scripterMessageType in broker.Parent.Scripter.MessageTypes)
				Add(new MessageType(scripterMessageType, broker));
		}

		/// <summary>
		/// Gets the parent broker that collection belongs to
		/// </summary>
		public ServiceBroker Parent { get; }


	}
}
