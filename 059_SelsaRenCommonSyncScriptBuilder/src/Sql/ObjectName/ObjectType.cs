using System;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    /// <summary>
    /// Object type
    /// </summary>
    [Flags]
    public enum ObjectType : long
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Windows login
        /// </summary>
        WindowsLogin = 0x1,

        /// <summary>
        /// SQL Server login
        /// </summary>
        SqlServerLogin = 0x2,

        /// <summary>
        /// Service level: Endpoint
        /// </summary>
        Endpoint = 0x200000,

        /// <summary>
        /// Database level: Event notification
        /// </summary>
        EventNotification = 0x400000,

        /// <summary>
        /// Service level: Database
        /// </summary>
        Database = 0x80000000,

        /// <summary>
        /// Database level: Schema
        /// </summary>
        Schema = 0x8,

        /// <summary>
        /// Database level: Application role
        /// </summary>
        ApplicationRole = 0x10,

        /// <summary>
        /// Database level: Assembly
        /// </summary>
        Assembly = 0x20,

        /// <summary>
        /// Database level: Database role
        /// </summary>
        Role = 0x40,

        /// <summary>
        /// Database level: Database user
        /// </summary>
        User = 0x80,

        /// <summary>
        /// Database level: Asymmetric key
        /// </summary>
        AsymmetricKey = 0x100,

        /// <summary>
        /// Database level: Certificate
        /// </summary>
        Certificate = 0x200,

        /// <summary>
        /// Database level: Partition scheme
        /// </summary>
        PartitionScheme = 0x400,

        /// <summary>
        /// Database level: Service Broker contract
        /// </summary>
        Contract = 0x800,

        /// <summary>
        /// Database level: Service Broker message types
        /// </summary>
        MessageType = 0x1000,

        /// <summary>
        /// Database level: Credential
        /// </summary>
        Credential = 0x2000,

        /// <summary>
        /// Database level: Cryptographic provider
        /// </summary>
        CryptographicProvider = 0x4000,

        /// <summary>
        /// Database level: Service Broker service
        /// </summary>
        Service = 0x800000,

        /// <summary>
        /// Database level: Full Text Catalog
        /// </summary>
        FullTextCatalog = 0x10000000000,

        /// <summary>
        /// Database level: Full Text Index
        /// </summary>
        FullTextIndex = 0x8000000,

        /// <summary>
        /// Database level: Full Text Stop List
        /// </summary>
        FullTextStopList = 0x10000000,

        /// <summary>
        /// Database level: Service Broker remote service binding
        /// </summary>
        RemoteServiceBinding = 0x4,

        /// <summary>
        /// Database level: Service Broker route
        /// </summary>
        Route = 0x100000000,

        /// <summary>
        /// Database level: Symmetric key
        /// </summary>
        SymmetricKey = 0x200000000,

        /// <summary>
        /// Database level: Partition functions
        /// </summary>
        PartitionFunction = 0x800000000,

        /// <summary>
        /// Database level: Search property lists
        /// </summary>
        SearchPropertyList = 0x1000000000,

        /// <summary>
        /// Database level: Sequences
        /// </summary>
        Sequence = 0x2000000000,

        /// <summary>
        /// Schema level: Table
        /// </summary>
        Table = 0x8000,

        /// <summary>
        /// Schema level: Aggregate
        /// </summary>
        Aggregate = 0x10000,

        /// <summary>
        /// Schema level: XML schema collection
        /// </summary>
        XmlSchemaCollection = 0x20000,

        /// <summary>
        /// Schema level: Type
        /// </summary>
        Type = 0x40000,

        /// <summary>
        /// Schema level: Default
        /// </summary>
        Default = 0x80000,

        /// <summary>
        /// Schema level: Service Broker queue
        /// </summary>
        Queue = 0x1000000,

        /// <summary>
        /// Schema level: View
        /// </summary>
        View = 0x2000000,

        /// <summary>
        /// Schema level: Function
        /// </summary>
        Function = 0x20000000,

        /// <summary>
        /// Schema level: Stored procedure
        /// </summary>
        StoredProcedure = 0x4000000,

        /// <summary>
        /// Schema level: Synonym
        /// </summary>
        Synonym = 0x400000000,

        /// <summary>
        /// Schema level: Rule
        /// </summary>
        Rule = 0x4000000000,

        /// <summary>
        /// Table level: Trigger
        /// </summary>
        Trigger = 0x8000000000,

        /// <summary>
        /// Table level: Column store index
        /// </summary>
        ColumnStoreIndex = 0x100000,

        /// <summary>
        /// Index level
        /// </summary>
        Index = 0x40000000,

        /// <summary>
        /// Table constraint
        /// </summary>
        TableConstraint = 0x40000000000,

        /// <summary>
        /// Table column
        /// </summary>
        TableColumn = 0x80000000000,

        /// <summary>
        /// Statement EXEC()
        /// </summary>
        ExecStatement = 0x20000000000,
    }
}
