using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
    /// <summary>
    /// Represents the service contract in the ServiceBroker
    /// </summary>
    public sealed class ServiceContract : BrokerObjectBase
    {
        /// <summary>
        /// Both collections are created lazily and cached for the life of this contract.
        /// </summary>
        private ExtendedPropertyCollection extendedProperties;
        private MessageTypeMappingCollection messageTypeMappings;

        /// <summary>
        /// The scripter contract is kept in ScripterContract because MessageTypeMappingCollection
        /// reads its message types.
        /// </summary>
        internal ServiceContract(Sql2005Contract c, ServiceBroker b) : base(b.Server, c)
        {
            ScripterContract = c;
            Parent = b;
        }

        /// <summary>
        /// Gets the extended properties for the contract
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // Built on first read and then reused.
                if (extendedProperties == null)
                    extendedProperties = new ExtendedPropertyCollection(ScripterContract, this);
                return extendedProperties;
            }
        }

        /// <summary>
        /// Gets the ID  of the contract
        /// </summary>
        public int ID => ScripterContract.Id;

        /// <summary>
        /// Gets a value indicating whether the contract is a system object
        /// </summary>
        public bool IsSystemObject => ScripterContract.IsSystemObject;

        /// <summary>
        /// Gets the message type mappings
        /// </summary>
        public MessageTypeMappingCollection MessageTypeMappings
        {
            get
            {
                // Built on first read from ScripterContract.MessageTypes.
                if (messageTypeMappings == null)
                    messageTypeMappings = new MessageTypeMappingCollection(this);
                return messageTypeMappings;
            }
        }

        /// <summary>
        /// Gets the owner
        /// </summary>
        public string Owner => ScripterContract.Owner;

        /// <summary>
        /// Gets the ServiceBroker that contract belongs to
        /// </summary>
        public ServiceBroker Parent { get; }

        /// <summary>
        /// Gets the parent SqlObject if any, null for top-level objects
        /// </summary>
        protected override RuledObjectBase ParentSqlObject => Parent.Parent;

        /// <summary>
        /// Internal so that the mapping collection can enumerate the contract's message types.
        /// </summary>
        internal Sql2005Contract ScripterContract { get; }

        /// <summary>
        /// Gets the type of the Sql object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType => SqlObjectTypeScope.Contract;
    }
}
