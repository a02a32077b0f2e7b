using System;
using System.Collections;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents event set of Database
    /// </summary>
    public sealed class DatabaseEventSet : EventSetBase
    {
        /// <summary>
        /// One bit per DatabaseEventValues member. Each property reads the bit at its enum member's
        /// integer value.
        /// </summary>
        private readonly BitArray m_storage;

        /// <summary>
        /// Passes the enum type to the base so that it describes the same set of events this
        /// storage holds.
        /// </summary>
        internal DatabaseEventSet() : base(typeof(DatabaseEventValues))
        {
            // The bit count equals the number of enum members, and every bit starts false.
            // Indexing by (int)member therefore works only if the enum values run from 0 to
            // count-1 with no gaps or duplicates. A member valued at count or above would throw
            // ArgumentOutOfRangeException on read.
            m_storage = new BitArray(Enum.GetValues(typeof(DatabaseEventValues)).Length);
        }

        /// <summary>Corresponds to T-SQL event ADD_ROLE_MEMBER</summary>
        public bool AddRoleMember
        {
            // Every event property follows this pattern: cast the enum member to int and read that
            // bit. A new event needs both an enum member and a property like this one. Adding the
            // member alone widens the array but exposes nothing.
            get { return m_storage[(int)DatabaseEventValues.ADD_ROLE_MEMBER]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_APPLICATION_ROLE</summary>
        public bool AlterApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_APPLICATION_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ASSEMBLY</summary>
        public bool AlterAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_ASSEMBLY]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_AUTHORIZATION_DATABASE</summary>
        public bool AlterAuthorizationDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_AUTHORIZATION_DATABASE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_CERTIFICATE</summary>
        public bool AlterCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_CERTIFICATE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_FUNCTION</summary>
        public bool AlterFunction
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_INDEX</summary>
        public bool AlterIndex
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_INDEX]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_MESSAGE_TYPE</summary>
        public bool AlterMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_MESSAGE_TYPE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PARTITION_FUNCTION</summary>
        public bool AlterPartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_PARTITION_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PARTITION_SCHEME</summary>
        public bool AlterPartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_PARTITION_SCHEME]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PROCEDURE</summary>
        public bool AlterProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_PROCEDURE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_QUEUE</summary>
        public bool AlterQueue
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_QUEUE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_REMOTE_SERVICE_BINDING</summary>
        public bool AlterRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_REMOTE_SERVICE_BINDING]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ROLE</summary>
        public bool AlterRole
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ROUTE</summary>
        public bool AlterRoute
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_ROUTE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_SCHEMA</summary>
        public bool AlterSchema
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_SCHEMA]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_SERVICE</summary>
        public bool AlterService
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_SERVICE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_TABLE</summary>
        public bool AlterTable
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_TABLE]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_TRIGGER</summary>
        public bool AlterTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_TRIGGER]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_USER</summary>
        public bool AlterUser
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_USER]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_VIEW</summary>
        public bool AlterView
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_VIEW]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_XML_SCHEMA_COLLECTION</summary>
        public bool AlterXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.ALTER_XML_SCHEMA_COLLECTION]; }
        }

        /// <summary>Corresponds to T-SQL event BROKER_QUEUE_DISABLED</summary>
        public bool BrokerQueueDisabled
        {
            // BROKER_QUEUE_DISABLED and QUEUE_ACTIVATION are read from the same array as the DDL
            // events, so their enum members must also fall inside 0..count-1.
            get { return m_storage[(int)DatabaseEventValues.BROKER_QUEUE_DISABLED]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_APPLICATION_ROLE</summary>
        public bool CreateApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_APPLICATION_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ASSEMBLY</summary>
        public bool CreateAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_ASSEMBLY]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_CERTIFICATE</summary>
        public bool CreateCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_CERTIFICATE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_CONTRACT</summary>
        public bool CreateContract
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_CONTRACT]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_EVENT_NOTIFICATION</summary>
        public bool CreateEventNotification
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_EVENT_NOTIFICATION]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_FUNCTION</summary>
        public bool CreateFunction
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_INDEX</summary>
        public bool CreateIndex
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_INDEX]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_MESSAGE_TYPE</summary>
        public bool CreateMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_MESSAGE_TYPE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PARTITION_FUNCTION</summary>
        public bool CreatePartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_PARTITION_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PARTITION_SCHEME</summary>
        public bool CreatePartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_PARTITION_SCHEME]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PROCEDURE</summary>
        public bool CreateProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_PROCEDURE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_QUEUE</summary>
        public bool CreateQueue
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_QUEUE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_REMOTE_SERVICE_BINDING</summary>
        public bool CreateRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_REMOTE_SERVICE_BINDING]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ROLE</summary>
        public bool CreateRole
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ROUTE</summary>
        public bool CreateRoute
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_ROUTE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SCHEMA</summary>
        public bool CreateSchema
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_SCHEMA]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SERVICE</summary>
        public bool CreateService
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_SERVICE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_STATISTICS</summary>
        public bool CreateStatistics
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_STATISTICS]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SYNONYM</summary>
        public bool CreateSynonym
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_SYNONYM]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TABLE</summary>
        public bool CreateTable
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_TABLE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TRIGGER</summary>
        public bool CreateTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_TRIGGER]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TYPE</summary>
        public bool CreateType
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_TYPE]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_USER</summary>
        public bool CreateUser
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_USER]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_VIEW</summary>
        public bool CreateView
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_VIEW]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_XML_INDEX</summary>
        public bool CreateXmlIndex
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_XML_INDEX]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_XML_SCHEMA_COLLECTION</summary>
        public bool CreateXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.CREATE_XML_SCHEMA_COLLECTION]; }
        }

        /// <summary>Corresponds to T-SQL event DENY_DATABASE</summary>
        public bool DenyDatabase
        {
            // DENY_DATABASE, GRANT_DATABASE and REVOKE_DATABASE use the same index rule as every
            // other event.
            get { return m_storage[(int)DatabaseEventValues.DENY_DATABASE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_APPLICATION_ROLE</summary>
        public bool DropApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_APPLICATION_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ASSEMBLY</summary>
        public bool DropAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_ASSEMBLY]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_CERTIFICATE</summary>
        public bool DropCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_CERTIFICATE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_CONTRACT</summary>
        public bool DropContract
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_CONTRACT]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_DATABASE</summary>
        public bool DropDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_DATABASE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_EVENT_NOTIFICATION</summary>
        public bool DropEventNotification
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_EVENT_NOTIFICATION]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_FUNCTION</summary>
        public bool DropFunction
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_INDEX</summary>
        public bool DropIndex
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_INDEX]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_MESSAGE_TYPE</summary>
        public bool DropMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_MESSAGE_TYPE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PARTITION_FUNCTION</summary>
        public bool DropPartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_PARTITION_FUNCTION]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PARTITION_SCHEME</summary>
        public bool DropPartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_PARTITION_SCHEME]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PROCEDURE</summary>
        public bool DropProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_PROCEDURE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_QUEUE</summary>
        public bool DropQueue
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_QUEUE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_REMOTE_SERVICE_BINDING</summary>
        public bool DropRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_REMOTE_SERVICE_BINDING]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROLE</summary>
        public bool DropRole
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_ROLE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROLE_MEMBER</summary>
        public bool DropRoleMember
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_ROLE_MEMBER]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROUTE</summary>
        public bool DropRoute
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_ROUTE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SCHEMA</summary>
        public bool DropSchema
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_SCHEMA]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SERVICE</summary>
        public bool DropService
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_SERVICE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_STATISTICS</summary>
        public bool DropStatistics
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_STATISTICS]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SYNONYM</summary>
        public bool DropSynonym
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_SYNONYM]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TABLE</summary>
        public bool DropTable
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_TABLE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TRIGGER</summary>
        public bool DropTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_TRIGGER]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TYPE</summary>
        public bool DropType
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_TYPE]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_USER</summary>
        public bool DropUser
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_USER]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_VIEW</summary>
        public bool DropView
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_VIEW]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_XML_SCHEMA_COLLECTION</summary>
        public bool DropXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.DROP_XML_SCHEMA_COLLECTION]; }
        }

        /// <summary>Corresponds to T-SQL event GRANT_DATABASE</summary>
        public bool GrantDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.GRANT_DATABASE]; }
        }

        /// <summary>Corresponds to T-SQL event QUEUE_ACTIVATION</summary>
        public bool QueueActivation
        {
            get { return m_storage[(int)DatabaseEventValues.QUEUE_ACTIVATION]; }
        }

        /// <summary>Corresponds to T-SQL event REVOKE_DATABASE</summary>
        public bool RevokeDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.REVOKE_DATABASE]; }
        }

        /// <summary>Corresponds to T-SQL event UPDATE_STATISTICS</summary>
        public bool UpdateStatistics
        {
            // This is the last property. Its enum member, like all the others, must be below the
            // array length set in the constructor.
            get { return m_storage[(int)DatabaseEventValues.UPDATE_STATISTICS]; }
        }
    }
}
