using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
	/// <summary>
	/// Represents the message type mapped to a service contract
	/// </summary>
	public sealed class MessageTypeMapping : SqlServerSubObject
	{
		/// <summary>
		/// Scripter row that links one message type to one contract; its sent-by flags drive
		/// MessageSource.
		/// </summary>
		private readonly Sql2005MessageTypeInContract scripterMapping;

		/// <summary>
		/// The mapping is named after the message type, and Key reuses that name, so names are
		/// unique only within one contract.
		/// </summary>
		internal MessageTypeMapping(Sql2005MessageTypeInContract m, ServiceContract c) : base(c.Server,m.Name)
		{
			scripterMapping = m;
			Parent = c;
		}

		/// <summary>
		/// Gets the key of the object in the collection
		/// </summary>
		internal override string Key => Name;

		/// <summary>
		/// Gets which sent by options are set for the message type
		/// </summary>
		public MessageSource MessageSource {
			get {
				// Both flags set gives InitiatorAndTarget; if neither flag is set, the getter
				// falls through to Target.
				if (scripterMapping.IsSentByInitiator && scripterMapping.IsSentByTarget)
					return MessageSource.InitiatorAndTarget;
				return scripterMapping.IsSentByInitiator ? MessageSource.Initiator : MessageSource.Target;
			}
		}

		/// <summary>
		/// Gets the service contract to be used in routing
		/// </summary>
		public ServiceContract Parent { get; }

		/// <summary>
		/// Gets the parent SqlObject if any, null for top-level objects
		/// </summary>
		protected override RuledObjectBase ParentSqlObject => Parent;

		/// <summary>
		/// Gets the type of the Sql object
		/// </summary>
		public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.MessageTypeMapping;

		
	}
}
