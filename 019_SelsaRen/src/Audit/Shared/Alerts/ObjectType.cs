using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Object type
    /// </summary>
    [DataContract]
    public enum ObjectType
    {
        /// <summary>
        /// Table
        /// </summary>
        [EnumMember]
        Table,
        /// <summary>
        /// View
        /// </summary>
        [EnumMember]
        View,
        /// <summary>
        /// Procedure
        /// </summary>
        [EnumMember]
        StoredProcedure,
        /// <summary>
        /// Function
        /// </summary>
        [EnumMember]
        Function,
        /// <summary>
        /// Index
        /// </summary>
        [EnumMember]
        Index,
        /// <summary>
        /// Trigger
        /// </summary>
        [EnumMember]
        Trigger,
        /// <summary>
        /// Database
        /// </summary>
        [EnumMember]
        Database,
        /// <summary>
        /// Application role
        /// </summary>
        [EnumMember]
        ApplicationRole,
        /// <summary>
        /// Assembly
        /// </summary>
        [EnumMember]
        Assembly,
        /// <summary>
        /// Asymmetric key
        /// </summary>
        [EnumMember]
        AsymmetricKey,
        /// <summary>
        /// Certificate
        /// </summary>
        [EnumMember]
        Certificate,
        /// <summary>
        /// Contract
        /// </summary>
        [EnumMember]
        Contract,
        /// <summary>
        /// Default
        /// </summary>
        [EnumMember]
        Default,
        /// <summary>
        /// Credential
        /// </summary>
        [EnumMember]
        Credential,
        /// <summary>
        /// End point
        /// </summary>
        [EnumMember]
        EndPoint,
        /// <summary>
        /// Event notification
        /// </summary>
        [EnumMember]
        EventNotification,
        /// <summary>
        /// Fulltext catalog
        /// </summary>
        [EnumMember]
        FulltextCatalog,
        /// <summary>
        /// Fulltext index
        /// </summary>
        [EnumMember]
        FulltextIndex,
        /// <summary>
        /// Login
        /// </summary>
        [EnumMember]
        Login,
        /// <summary>
        /// Master key
        /// </summary>
        [EnumMember]
        MasterKey,
        /// <summary>
        /// Message type
        /// </summary>
        [EnumMember]
        MessageType,
        /// <summary>
        /// Partition function
        /// </summary>
        [EnumMember]
        PartitionFunction,
        /// <summary>
        /// Partition scheme
        /// </summary>
        [EnumMember]
        PartitionScheme,
        /// <summary>
        /// Queue
        /// </summary>
        [EnumMember]
        Queue,
        /// <summary>
        /// Remote service binding
        /// </summary>
        [EnumMember]
        RemoteServiceBinding,
        /// <summary>
        /// Role
        /// </summary>
        [EnumMember]
        Role,
        /// <summary>
        /// Route
        /// </summary>
        [EnumMember]
        Route,
        /// <summary>
        /// Rule
        /// </summary>
        [EnumMember]
        Rule,
        /// <summary>
        /// Schema
        /// </summary>
        [EnumMember]
        Schema,
        /// <summary>
        /// Service
        /// </summary>
        [EnumMember]
        Service,
        /// <summary>
        /// Statistics
        /// </summary>
        [EnumMember]
        Statistics,
        /// <summary>
        /// Symmetric key
        /// </summary>
        [EnumMember]
        SymmetricKey,
        /// <summary>
        /// Synonym
        /// </summary>
        [EnumMember]
        Synonym,
        /// <summary>
        /// Type
        /// </summary>
        [EnumMember]
        Type,
        /// <summary>
        /// User
        /// </summary>
        [EnumMember]
        User,
        /// <summary>
        /// XML schema collection
        /// </summary>
        [EnumMember]
        XmlSchemaCollection
    }
}
