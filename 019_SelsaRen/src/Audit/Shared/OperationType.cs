using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Recognized operation type
    /// </summary>
    [Serializable]
    public enum OperationType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// No type determined, recognized or it is unknown for this type of trace  
        /// </summary>
        Unknown,
        /// <summary>
        /// Trace started 
        /// </summary>
        TraceStarted,
        /// <summary>
        /// Trace closed
        /// </summary>
        TraceClosed,
        /// <summary>
        /// ALTER TRACE event was fired (closed or dropped)
        /// </summary>
        AuditServerAlterTraceEvent,
        /// <summary>
        /// AUDIT SERVER STARTS OR STOPS event
        /// </summary>
        AuditServerStartsAndStops,
        /// <summary>
        /// AUDIT ASSEMBLY LOADS event class indicates that a CLR assembly was added to 
        /// or removed from an instance of SQL Server.
        /// </summary>
        AssemblyLoad,
        /// <summary>
        /// INSERT operation
        /// </summary>
        Insert,
        /// <summary>
        /// UPDATE operation
        /// </summary>
        Update,
        /// <summary>
        /// DELETE operation
        /// </summary>
        Delete,
        /// <summary>
        /// Event indicates that a BULK INSERT statement has been executed.
        /// </summary>
        BulkInsert,
        /// <summary>
        /// SELECT INTO operation
        /// </summary>
        SelectInto,
        /// <summary>
        /// WRITETEXT Transact-SQL statement
        /// </summary>
        WriteText,
        /// <summary>
        /// Event indicates that MERGE statement has been executed.
        /// </summary>
        Merge,
        /// <summary>
        /// UPDATETEXT Transact-SQL statement
        /// </summary>
        UpdateText,
        /// <summary>
        /// SELECT operation
        /// </summary>
        Select,
        /// <summary>
        /// READTEXT Transact-SQL statement
        /// </summary>
        ReadText,
        /// <summary>
        /// Event indicates that a Transact-SQL batch contained an EXEC statement.
        /// </summary>
        Exec,
        /// <summary>
        /// Event occurs when a CREATE TABLE statement is issued.
        /// </summary>
        CreateTable,
        /// <summary>
        /// Event occurs when a DROP TABLE statement is issued.
        /// </summary>
        DropTable,
        /// <summary>
        /// Event occurs when an ALTER TABLE statement is issued.
        /// </summary>
        AlterTable,
        /// <summary>
        /// Event occurs when a CREATE VIEW statement is issued.
        /// </summary>
        CreateView,
        /// <summary>
        /// Event occurs when a DROP VIEW statement is issued.
        /// </summary>
        DropView,
        /// <summary>
        /// Event occurs when ALTER VIEW is issued.
        /// </summary>
        AlterView,
        /// <summary>
        /// Event occurs when a CREATE PROCEDURE statement is issued.
        /// </summary>
        CreateProcedure,
        /// <summary>
        /// Event occurs when a DROP PROCEDURE statement is issued.
        /// </summary>
        DropProcedure,
        /// <summary>
        /// Event occurs when an ALTER PROCEDURE statement is issued.
        /// </summary>
        AlterProcedure,
        /// <summary>
        /// Event indicates that a CREATE INDEX statement has been executed.
        /// </summary>
        CreateIndex,
        /// <summary>
        /// Event indicates that a DROP INDEX statement has been executed.
        /// </summary>
        DropIndex,
        /// <summary>
        /// Event occurs when a CREATE FUNCTION statement is issued.
        /// </summary>
        CreateFunction,
        /// <summary>
        /// Event occurs when a DROP FUNCTION statement is issued.
        /// </summary>
        DropFunction,
        /// <summary>
        /// Event occurs when an ALTER FUNCTION statement is issued.
        /// </summary>
        AlterFunction,
        /// <summary>
        /// Event occurs when a CREATE TRIGGER statement is issued.
        /// </summary>
        CreateTrigger,
        /// <summary>
        /// Event occurs when a DROP TRIGGER statement is issued.
        /// </summary>
        DropTrigger,
        /// <summary>
        /// Event occurs when a ALTER TRIGGER statement is issued.
        /// </summary>
        AlterTrigger,
        /// <summary>
        /// Event occurs when a TRIGGER is enabled.
        /// </summary>
        EnableTrigger,
        /// <summary>
        /// Event occurs when a TRIGGER is disabled.
        /// </summary>
        DisableTrigger,
        /// <summary>
        /// This event occurs when a rule is created.
        /// </summary>
        CreateRule,
        /// <summary>
        /// This event occurs when a rule is dropped.
        /// </summary>
        DropRule,
        /// <summary>
        /// Event indicates that an RENAME object was executed.
        /// </summary>
        RenameObject,
        /// <summary>
        /// This event occurs when a DEFAULT object is created.
        /// </summary>
        CreateDefault,
        /// <summary>
        /// This event occurs when a DEFAULT object is dropped.
        /// </summary>
        DropDefault,
        /// <summary>
        /// This event occurs when a CREATE TYPE event is issued.
        /// </summary>
        CreateType,
        /// <summary>
        /// This event occurs when a DROP TYPE event is issued.
        /// </summary>
        DropType,
        /// <summary>
        /// This event indicated that STATISTICS is created.
        /// </summary>
        CreateStatistics,
        /// <summary>
        /// This event indicates that STATISTICS is dropped.
        /// </summary>
        DropStatistics,
        /// <summary>
        /// This event occurs when a CREATE SCHEMA event is issued.
        /// </summary>
        CreateSchema,
        /// <summary>
        /// This event occurs when a DROP SCHEMA event is issued.
        /// </summary>
        DropSchema,
        /// <summary>
        /// Event indicates that a CREATE SEQUENCE statement is executed.
        /// </summary>
        CreateSequence,
        /// <summary>
        /// Event indicates that an ALTER SEQUENCE statement is executed.
        /// </summary>
        AlterSequence,
        /// <summary>
        /// Event indicates that a DROP SEQUENCE statement is executed.
        /// </summary>
        DropSequence,
        /// <summary>
        /// Grant database permissions.
        /// </summary>
        GrantDatabasePermissions,
        /// <summary>
        /// Deny database permissions.
        /// </summary>
        DenyDatabasePermissions,
        /// <summary>
        /// Revoke database permissions.
        /// </summary>
        RevokeDatabasePermissions,
        /// <summary>
        /// Grant server permissions.
        /// </summary>
        GrantServerPermissions,
        /// <summary>
        /// Deny server permissions.
        /// </summary>
        DenyServerPermissions,
        /// <summary>
        /// Revoke server permissions.
        /// </summary>
        RevokeServerPermissions,
        /// <summary>
        /// Backup event class indicates that a backup operation has started or ended.
        /// </summary>
        Backup,
        /// <summary>
        /// Restore event class indicates that a restore operation has started or ended.
        /// </summary>
        Restore,
        /// <summary>
        /// This event class indicates that a Transact-SQL exception (error) has occurred
        /// during statement execution.
        /// </summary>
        ErrorAttention,
        /// <summary>
        /// This event class indicates that a CREATE, ALTER, or DROP operation involving
        /// a signature occurred against a certificate, asymmetric key, or symmetric key.
        /// </summary>
        [Obsolete]
        AddSignature,
        /// <summary>
        /// Indicates that a CREATE MASTER KEY statement is executed.
        /// </summary>
        CreateMasterKey,
        /// <summary>
        /// Indicates that ALTER MASTER KEY has been executed.
        /// </summary>
        AlterMasterKey,
        /// <summary>
        /// Indicates that a DROP MASTER KEY statement has been executed.
        /// </summary>
        DropMasterKey,
        /// <summary>
        /// Indicates that a master key has been closed (for example, as a result of
        ///CLOSE MASTER KEY).
        /// </summary>
        CloseMasterKey,
        /// <summary>
        /// Indicates that a symmetric key has been closed (for example, as a result of
        ///CLOSE SYMMETRIC KEY, ex_openkey, or ex_newkey).
        /// </summary>
        CloseSymmetricKey,
        /// <summary>
        /// Indicates that a master key has been opened (for example, as a result of OPEN
        ///MASTER KEY).
        /// </summary>
        OpenMasterKey,
        /// <summary>
        /// Indicates that a symmetric key has been opened (for example, as a result of
        /// OPEN SYMMETRIC KEY, ex_openkey, or ex_newkey).
        /// </summary>
        OpenSymmetricKey,
        /// <summary>
        /// Indicates that a context-switching operation (REVERT) has taken place when
        /// the statement/batch-level starts or stops event class is also selected.
        /// </summary>
        Revert,
        /// <summary>
        /// Indicates that a DBCC command is issued.
        /// </summary>
        Dbcc,
        /// <summary>
        /// Indicates TRUNCATE TABLE command
        /// </summary>
        TruncateTable,
        /// <summary>
        /// Update statistics operation
        /// </summary>
        UpdateStatistics,
        /// <summary>
        /// Create database operation
        /// </summary>
        CreateDatabase,
        /// <summary>
        /// Nama ili event class odredjuje da je kreirana CLR agregatna funkcija  ahoc
        /// ili skladistena.
        /// </summary>
        CreateAggregate,
        /// <summary>
        /// Create application role operation
        /// </summary>
        CreateApplicationRole,
        /// <summary>
        /// Naznacuje da je CREATE ASSEMBLY naredba izvrsena.
        /// </summary>
        CreateAssembly,
        /// <summary>
        /// Naznacuje da je CREATE ASYMMETRIC KEY naredba izvrsena.
        /// </summary>
        CreateAsymmetricKey,
        /// <summary>
        /// Create certificate operation
        /// </summary>
        CreateCertificate,
        /// <summary>
        /// Indicates that a CREATE CONTRACT statement has been executed.
        /// </summary>
        CreateContract,
        /// <summary>
        /// Indicates that a CREATE CREDENTIAL statement has been executed.
        /// </summary>
        CreateCredential,
        /// <summary>
        /// Indicates that CREATE ENDPOINT has been executed.
        /// </summary>
        CreateEndpoint,
        /// <summary>
        /// Indicates that CREATE EVENT NOTIFICATION has been executed.
        /// </summary>
        CreateEventNotification,
        /// <summary>
        /// Indicates that a CREATE FULLTEXT CATALOG statement has been executed.
        /// </summary>
        CreateFullTextCatalog,
        /// <summary>
        /// Indicates that a CREATE FULLTEXT INDEX statement is executed to register a
        ///full text index for the specified table or view.
        /// </summary>
        CreateFullTextIndex,
        /// <summary>
        /// Specifies that a CREATE LOGIN statement was executed.
        /// </summary>
        CreateLogin,
        /// <summary>
        /// Indicates that CREATE MESSAGE TYPE statement has been executed.
        /// </summary>
        CreateMessageType,
        /// <summary>
        /// Indicates that a CREATE PARTITION FUNCTION statement has been executed.
        /// </summary>
        CreatePartitionFunction,
        /// <summary>
        /// Indicates that a CREATE PARTITION SCHEME statement has been executed.
        /// </summary>
        CreatePartitionScheme,
        /// <summary>
        /// Indicates that a CREATE QUEUE statement has been executed.
        /// </summary>
        CreateQueue,
        /// <summary>
        /// Indicates that the CREATE REMOTE SERVICE BINDING statement has been executed.
        /// </summary>
        CreateRemoteServiceBinding,
        /// <summary>
        /// Indicates that a CREATE ROLE statement has been executed.
        /// </summary>
        CreateRole,
        /// <summary>
        /// Indicates that the CREATE ROUTE statement has been executed.
        /// </summary>
        CreateRoute,
        /// <summary>
        /// Indicates that a CREATE SERVICE statement has been executed.
        /// </summary>
        CreateService,
        /// <summary>
        /// Indicates that a CREATE SYMMETRIC KEY statement has been executed.
        /// </summary>
        CreateSymmetricKey,
        /// <summary>
        /// Indicates that CREATE SYNONYM has been executed.
        /// </summary>
        CreateSynonym,
        /// <summary>
        /// Indicates that CREATE USER has been executed.
        /// </summary>
        CreateUser,
        /// <summary>
        /// Indicates that a CREATE XML SCHEMA COLLECTION operation has occurred.
        /// </summary>
        CreateXmlSchemaCollection,
        /// <summary>
        /// Occurs when an ALTER APPLICATION ROLE statement has been issued
        /// </summary>
        AlterApplicationRole,
        /// <summary>
        /// Indicates that the ALTER ASSEMBLY statement has been executed.
        /// </summary>
        AlterAssembly,
        /// <summary>
        /// Indicates that the ALTER ASYMMETRIC KEY statement has been executed.
        /// </summary>
        AlterAsymmetricKey,
        /// <summary>
        /// Indicates that an ALTER AUTHORIZATION statement has been executed.
        /// </summary>
        AlterAuthorization,
        /// <summary>
        /// Indicates that an ALTER CERTIFICATE statement has been executed.
        /// </summary>
        AlterCertificate,
        /// <summary>
        /// Indicates that an ALTER CREDENTIAL statement has been executed.
        /// </summary>
        AlterCredential,
        /// <summary>
        /// Indicates that an ALTER DATABASE statement has been executed.
        /// </summary>
        AlterDatabase,
        /// <summary>
        /// Indicates that an ALTER ENDPOINT statement has been executed.
        /// </summary>
        AlterEndpoint,
        /// <summary>
        /// Indicates that an ALTER FULLTEXT CATALOG statement has been executed.
        /// </summary>
        AlterFullTextCatalog,
        /// <summary>
        /// Indicates that an ALTER FULLTEXT INDEX statement has been executed.
        /// </summary>
        AlterFullTextIndex,
        /// <summary>
        /// Fires whenever an ALTER INDEX statement is resolved in SQL Server 2005.
        /// </summary>
        AlterIndex,
        /// <summary>
        /// Indicates that an ALTER LOGIN statement has been executed.
        /// </summary>
        AlterLogin,
        /// <summary>
        /// Indicates that the ALTER MESSAGE TYPE statement has been executed.
        /// </summary>
        AlterMessageType,
        /// <summary>
        /// Indicates that an ALTER PARTITION FUNCTION statement has been executed.
        /// </summary>
        AlterPartitionFunction,
        /// <summary>
        /// Indicates that an ALTER PARTITION SCHEME statement has been executed.
        /// </summary>
        AlterPartitionScheme,
        /// <summary>
        /// Indicates that an ALTER QUEUE statement has been executed.
        /// </summary>
        AlterQueue,
        /// <summary>
        /// Indicates that the ALTER REMOTE SERVICE BINDING statement has been executed.
        /// </summary>
        AlterRemoteServiceBinding,
        /// <summary>
        /// Indicates that an ALTER ROLE statement has been executed.
        /// </summary>
        AlterRole,
        /// <summary>
        /// Indicates that the ALTER ROUTE statement has been executed.
        /// </summary>
        AlterRoute,
        /// <summary>
        /// Indicates that an ALTER SCHEMA statement has been executed.
        /// </summary>
        AlterSchema,
        /// <summary>
        /// Indicates that an ALTER SERVICE statement has been executed.
        /// </summary>
        AlterService,
        /// <summary>
        /// Indicates that an ALTER SERVICE MASTER KEY statement has been executed.
        /// </summary>
        AlterServiceMasterKey,
        /// <summary>
        /// Indicates that an ALTER SYMMETRIC KEY statement has been executed.
        /// </summary>
        AlterSymmetricKey,
        /// <summary>
        /// Indicates that an ALTER USER statement has been executed.
        /// </summary>
        AlterUser,
        /// <summary>
        /// Indicates that an ALTER XML SCHEMA COLLECTION statement has been executed.
        /// </summary>
        AlterXmlSchemaCollection,
        /// <summary>
        /// Drop aggregate event class indicates that a CLR aggregate function, whether
        /// ad-hoc or stored, has been removed.
        /// </summary>
        DropAggregate,
        /// <summary>
        /// Indicates that a DROP APPLICATION ROLE has been issued.
        /// </summary>
        DropApplicationRole,
        /// <summary>
        /// Indicates that a DROP ASSEMBLY has been issued.
        /// </summary>
        DropAssembly,
        /// <summary>
        /// Indicates that a DROP ASYMMETRIC KEY has been issued.
        /// </summary>
        DropAsymmetricKey,
        /// <summary>
        /// Indicates that a DROP CERTIFICATE has been issued.
        /// </summary>
        DropCertificate,
        /// <summary>
        /// Indicates that a DROP CONTRACT statement has been issued.
        /// </summary>
        DropContract,
        /// <summary>
        /// Indicates that a DROP CREDENTIAL statement has been issued.
        /// </summary>
        DropCredential,
        /// <summary>
        /// Indicates that a DROP DATABASE has been issued.
        /// </summary>
        DropDatabase,
        /// <summary>
        /// Indicates that a DROP ENDPOINT statement has been issued.
        /// </summary>
        DropEndpoint,
        /// <summary>
        /// Indicates that a DROP EVENT NOTIFICATION statement has been issued.
        /// </summary>
        DropEventNotification,
        /// <summary>
        /// Indicates that a DROP FULLTEXT CATALOG statement has been issued.
        /// </summary>
        DropFulltextCatalog,
        /// <summary>
        /// Indicates that a DROP FULLTEXT INDEX statement has been issued.
        /// </summary>
        DropFulltextIndex,
        /// <summary>
        /// Indicates that a DROP LOGIN statement has been issued.
        /// </summary>
        DropLogin,
        /// <summary>
        /// Indicates that a DROP MESSAGE TYPE statement has been issued.
        /// </summary>
        DropMessageType,
        /// <summary>
        /// Indicates that a DROP PARTITION FUNCTION statement has been issued.
        /// </summary>
        DropPartitionFunction,
        /// <summary>
        /// Indicates that a DROP PARTITION SCHEME statement has been issued.
        /// </summary>
        DropPartitionScheme,
        /// <summary>
        /// Indicates that a DROP QUEUE statement has been issued.
        /// </summary>
        DropQueue,
        /// <summary>
        /// Indicates that a DROP REMOTE SERVICE BINDING statement has been issued.
        /// </summary>
        DropRemoteServiceBinding,
        /// <summary>
        /// Indicates that a DROP ROUTE statement has been issued.
        /// </summary>
        DropRoute,
        /// <summary>
        /// Indicates that a DROP ROLE statement has been issued.
        /// </summary>
        DropRole,
        /// <summary>
        /// Indicates that a DROP SERVICE statement has been issued.
        /// </summary>
        DropService,
        /// <summary>
        /// This event class indicates that a CREATE, ALTER, or DROP operation involving
        /// a signature occurred against a certificate, asymmetric key, or symmetric key.
        /// </summary>
        [Obsolete]
        DropSignature,
        /// <summary>
        /// Indicates that a DROP SYMMETRIC KEY statement has been issued.
        /// </summary>
        DropSymmetricKey,
        /// <summary>
        /// Indicates that a DROP SYNONYM statement has been issued.
        /// </summary>
        DropSynonym,
        /// <summary>
        /// Indicates that a DROP USER statement has been issued.
        /// </summary>
        DropUser,
        /// <summary>
        /// Indicates that a DROP XML SCHEMA COLLECTION statement occurs.
        /// </summary>
        DropXmlSchemaCollection,
        /// <summary>
        /// Bitmap Warnings, notifications of lack of Bitmap Filters
        /// </summary>
        BitmapWarning,
        /// <summary>
        /// Error in Background jon occurred, detectable error in the SQL Server Agent
        /// </summary>
        BackgroundJobError,
        /// <summary>
        /// Blocked Process Report, detectable blocked queries
        /// </summary>
        BlockedProcessReport,
        /// <summary>
        /// Error log, an event from the Server Error Log
        /// </summary>
        ErrorLog,
        /// <summary>
        /// Event Log, provides event log entries.
        /// </summary>
        EventLog,
        /// <summary>
        /// Exception in SQL Server, an exception from inside SQL Server
        /// </summary>
        Exception,
        /// <summary>
        /// Raiserror(), users who intentionally or unintentionally raise errors in
        /// code, usually 50,000 and up
        /// </summary>
        UserErrorMessage,
        /// <summary>
        /// Suspect pages events, these are identified pages in the database that may be
        /// suspect for data corruption or hardware issues, detectable suspect pages
        /// </summary>
        DatabaseSuspectDataPage,
        /// <summary>
        /// Exchange spill events, this is a warning on exchange operators in execution
        /// plans. Detectable exchange spill
        /// </summary>
        ExchangeSpillEvent,
        /// <summary>
        /// Execution warnings, warnings during a statement execution
        /// </summary>
        ExecutionWarnings,
        /// <summary>
        /// CPU threshold exceeded, SQL queries that take a long time to execute, if
        /// they are run often enough, these can be a large source of heat
        /// </summary>
        CpuThresholdExceeded,
        /// <summary>
        /// Hash warning events, warnings on hash aggregates on execution plans,
        /// detectable hash aggregates
        /// </summary>
        HashWarning,
        /// <summary>
        /// Missing column statistics, missing statistic detected by the optimizer
        /// </summary>
        MissingColumnStatistics,
        /// <summary>
        /// Missing join predicate, log if a query has a missing join clause in the
        /// query. Generally the result of a bad query
        /// </summary>
        MissingJoinPredicate,
        /// <summary>
        /// Sort warnings, detectable sort warnings in execution plans
        /// </summary>
        SortWarnings,
        /// <summary>
        /// Login failure via audit
        /// </summary>
        AuditLoginFailed,
        /// <summary>
        /// Login
        /// </summary>
        AuditLogin,
        /// <summary>
        /// Logout
        /// </summary>
        AuditLogout,
        /// <summary>
        /// Create server role
        /// </summary>
        CreateServerRole,
        /// <summary>
        /// Alter server role
        /// </summary>
        AlterServerRole,
        /// <summary>
        /// Drop server role
        /// </summary>
        DropServerRole,
        /// <summary>
        /// Drop database trigger operation
        /// </summary>
        DropDatabaseTrigger,
        /// <summary>
        /// Alter database trigger operation
        /// </summary>
        AlterDatabaseTrigger,
        /// <summary>
        /// Create database trigger operation
        /// </summary>
        CreateDatabaseTrigger,
        /// <summary>
        /// Create server trigger operation
        /// </summary>
        CreateServerTrigger,
        /// <summary>
        /// Alter server trigger operation
        /// </summary>
        AlterServerTrigger,
        /// <summary>
        /// Drop server trigger operation
        /// </summary>
        DropServerTrigger,
        /// <summary>
        /// Server principal impersonation
        /// </summary>
        ServerPrincipalImpersonation,
        /// <summary>
        /// Database principal impersonation
        /// </summary>
        DatabasePrincipalImpersonation
    }
}
