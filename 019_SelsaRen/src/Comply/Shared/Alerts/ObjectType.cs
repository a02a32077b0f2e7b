/*
 * Lists the kinds of database objects, serialized by name through EnumMember. Values are implicit,
 * from Table = 0 to XmlSchemaCollection = 35, so inserting or reordering members changes the
 * integer of every later kind. Many names also appear in SqlObjectType with different numbers:
 * Table is 0 here but 1 there, and Index is 4 here but 68 there. Convert between the two by name,
 * never by casting the number.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Database object types
    /// </summary>
    [DataContract]
    public enum ObjectType
    {
        [EnumMember]
        Table,
        [EnumMember]
        View,
        [EnumMember]
        StoredProcedure,
        [EnumMember]
        Function,
        [EnumMember]
        Index,
        [EnumMember]
        Trigger,
        [EnumMember]
        Database,
        /// <summary>
        /// From this member on, the names run alphabetically. Adding one in its alphabetical place
        /// still renumbers everything after it.
        /// </summary>
        [EnumMember]
        ApplicationRole,
        [EnumMember]
        Assembly,
        [EnumMember]
        AsymmetricKey,
        [EnumMember]
        Certificate,
        [EnumMember]
        Contract,
        [EnumMember]
        Default,
        [EnumMember]
        Credential,
        [EnumMember]
        EndPoint,
        [EnumMember]
        EventNotification,
        [EnumMember]
        FulltextCatalog,
        [EnumMember]
        FulltextIndex,
        [EnumMember]
        Login,
        [EnumMember]
        MasterKey,
        [EnumMember]
        MessageType,
        [EnumMember]
        PartitionFunction,
        [EnumMember]
        PartitionScheme,
        [EnumMember]
        Queue,
        [EnumMember]
        RemoteServiceBinding,
        [EnumMember]
        Role,
        [EnumMember]
        Route,
        [EnumMember]
        Rule,
        [EnumMember]
        Schema,
        [EnumMember]
        Service,
        [EnumMember]
        Statistics,
        [EnumMember]
        SymmetricKey,
        [EnumMember]
        Synonym,
        [EnumMember]
        Type,
        [EnumMember]
        User,
        [EnumMember]
        XmlSchemaCollection
    }
}
