using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents collection of message type mappings
	/// </summary>
	public sealed class MessageTypeMappingCollection : SqlObjectsBase<MessageTypeMapping>
	{
		/// <summary>
		/// Built from the contract's own scripter message types, so each contract holds its own
		/// separate mappings.
		/// </summary>
		internal MessageTypeMappingCollection(ServiceContract c)
		{
			Parent = c;
			foreach (Sql2005MessageTypeInContract scripterMapping in c.ScripterContract.MessageTypes)
				Add(new MessageTypeMapping(scripterMapping, c));
		}

		/// <summary>
		/// Gets the contract that the mapping belong to
		/// </summary>
		public ServiceContract Parent { get; }


	}
}
