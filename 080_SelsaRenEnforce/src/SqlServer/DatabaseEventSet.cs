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
            get { return m_storage[(int)DatabaseEventValues.AddRoleMember]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_APPLICATION_ROLE</summary>
        public bool AlterApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.AlterApplicationRole]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ASSEMBLY</summary>
        public bool AlterAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.AlterAssembly]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_AUTHORIZATION_DATABASE</summary>
        public bool AlterAuthorizationDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.AlterAuthorizationDatabase]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_CERTIFICATE</summary>
        public bool AlterCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.AlterCertificate]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_FUNCTION</summary>
        public bool AlterFunction
        {
            get { return m_storage[(int)DatabaseEventValues.AlterFunction]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_INDEX</summary>
        public bool AlterIndex
        {
            get { return m_storage[(int)DatabaseEventValues.AlterIndex]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_MESSAGE_TYPE</summary>
        public bool AlterMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.AlterMessageType]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PARTITION_FUNCTION</summary>
        public bool AlterPartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.AlterPartitionFunction]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PARTITION_SCHEME</summary>
        public bool AlterPartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.AlterPartitionScheme]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_PROCEDURE</summary>
        public bool AlterProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.AlterProcedure]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_QUEUE</summary>
        public bool AlterQueue
        {
            get { return m_storage[(int)DatabaseEventValues.AlterQueue]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_REMOTE_SERVICE_BINDING</summary>
        public bool AlterRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.AlterRemoteServiceBinding]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ROLE</summary>
        public bool AlterRole
        {
            get { return m_storage[(int)DatabaseEventValues.AlterRole]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_ROUTE</summary>
        public bool AlterRoute
        {
            get { return m_storage[(int)DatabaseEventValues.AlterRoute]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_SCHEMA</summary>
        public bool AlterSchema
        {
            get { return m_storage[(int)DatabaseEventValues.AlterSchema]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_SERVICE</summary>
        public bool AlterService
        {
            get { return m_storage[(int)DatabaseEventValues.AlterService]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_TABLE</summary>
        public bool AlterTable
        {
            get { return m_storage[(int)DatabaseEventValues.AlterTable]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_TRIGGER</summary>
        public bool AlterTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.AlterTrigger]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_USER</summary>
        public bool AlterUser
        {
            get { return m_storage[(int)DatabaseEventValues.AlterUser]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_VIEW</summary>
        public bool AlterView
        {
            get { return m_storage[(int)DatabaseEventValues.AlterView]; }
        }

        /// <summary>Corresponds to T-SQL event ALTER_XML_SCHEMA_COLLECTION</summary>
        public bool AlterXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.AlterXmlSchemaCollection]; }
        }

        /// <summary>Corresponds to T-SQL event BROKER_QUEUE_DISABLED</summary>
        public bool BrokerQueueDisabled
        {
            // BROKER_QUEUE_DISABLED and QUEUE_ACTIVATION are read from the same array as the DDL
            // events, so their enum members must also fall inside 0..count-1.
            get { return m_storage[(int)DatabaseEventValues.BrokerQueueDisabled]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_APPLICATION_ROLE</summary>
        public bool CreateApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.CreateApplicationRole]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ASSEMBLY</summary>
        public bool CreateAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.CreateAssembly]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_CERTIFICATE</summary>
        public bool CreateCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.CreateCertificate]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_CONTRACT</summary>
        public bool CreateContract
        {
            get { return m_storage[(int)DatabaseEventValues.CreateContract]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_EVENT_NOTIFICATION</summary>
        public bool CreateEventNotification
        {
            get { return m_storage[(int)DatabaseEventValues.CreateEventNotification]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_FUNCTION</summary>
        public bool CreateFunction
        {
            get { return m_storage[(int)DatabaseEventValues.CreateFunction]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_INDEX</summary>
        public bool CreateIndex
        {
            get { return m_storage[(int)DatabaseEventValues.CreateIndex]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_MESSAGE_TYPE</summary>
        public bool CreateMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.CreateMessageType]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PARTITION_FUNCTION</summary>
        public bool CreatePartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.CreatePartitionFunction]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PARTITION_SCHEME</summary>
        public bool CreatePartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.CreatePartitionScheme]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_PROCEDURE</summary>
        public bool CreateProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.CreateProcedure]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_QUEUE</summary>
        public bool CreateQueue
        {
            get { return m_storage[(int)DatabaseEventValues.CreateQueue]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_REMOTE_SERVICE_BINDING</summary>
        public bool CreateRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.CreateRemoteServiceBinding]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ROLE</summary>
        public bool CreateRole
        {
            get { return m_storage[(int)DatabaseEventValues.CreateRole]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_ROUTE</summary>
        public bool CreateRoute
        {
            get { return m_storage[(int)DatabaseEventValues.CreateRoute]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SCHEMA</summary>
        public bool CreateSchema
        {
            get { return m_storage[(int)DatabaseEventValues.CreateSchema]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SERVICE</summary>
        public bool CreateService
        {
            get { return m_storage[(int)DatabaseEventValues.CreateService]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_STATISTICS</summary>
        public bool CreateStatistics
        {
            get { return m_storage[(int)DatabaseEventValues.CreateStatistics]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_SYNONYM</summary>
        public bool CreateSynonym
        {
            get { return m_storage[(int)DatabaseEventValues.CreateSynonym]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TABLE</summary>
        public bool CreateTable
        {
            get { return m_storage[(int)DatabaseEventValues.CreateTable]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TRIGGER</summary>
        public bool CreateTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.CreateTrigger]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_TYPE</summary>
        public bool CreateType
        {
            get { return m_storage[(int)DatabaseEventValues.CreateType]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_USER</summary>
        public bool CreateUser
        {
            get { return m_storage[(int)DatabaseEventValues.CreateUser]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_VIEW</summary>
        public bool CreateView
        {
            get { return m_storage[(int)DatabaseEventValues.CreateView]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_XML_INDEX</summary>
        public bool CreateXmlIndex
        {
            get { return m_storage[(int)DatabaseEventValues.CreateXmlIndex]; }
        }

        /// <summary>Corresponds to T-SQL event CREATE_XML_SCHEMA_COLLECTION</summary>
        public bool CreateXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.CreateXmlSchemaCollection]; }
        }

        /// <summary>Corresponds to T-SQL event DENY_DATABASE</summary>
        public bool DenyDatabase
        {
            // DENY_DATABASE, GRANT_DATABASE and REVOKE_DATABASE use the same index rule as every
            // other event.
            get { return m_storage[(int)DatabaseEventValues.DenyDatabase]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_APPLICATION_ROLE</summary>
        public bool DropApplicationRole
        {
            get { return m_storage[(int)DatabaseEventValues.DropApplicationRole]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ASSEMBLY</summary>
        public bool DropAssembly
        {
            get { return m_storage[(int)DatabaseEventValues.DropAssembly]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_CERTIFICATE</summary>
        public bool DropCertificate
        {
            get { return m_storage[(int)DatabaseEventValues.DropCertificate]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_CONTRACT</summary>
        public bool DropContract
        {
            get { return m_storage[(int)DatabaseEventValues.DropContract]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_DATABASE</summary>
        public bool DropDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.DropDatabase]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_EVENT_NOTIFICATION</summary>
        public bool DropEventNotification
        {
            get { return m_storage[(int)DatabaseEventValues.DropEventNotification]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_FUNCTION</summary>
        public bool DropFunction
        {
            get { return m_storage[(int)DatabaseEventValues.DropFunction]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_INDEX</summary>
        public bool DropIndex
        {
            get { return m_storage[(int)DatabaseEventValues.DropIndex]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_MESSAGE_TYPE</summary>
        public bool DropMessageType
        {
            get { return m_storage[(int)DatabaseEventValues.DropMessageType]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PARTITION_FUNCTION</summary>
        public bool DropPartitionFunction
        {
            get { return m_storage[(int)DatabaseEventValues.DropPartitionFunction]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PARTITION_SCHEME</summary>
        public bool DropPartitionScheme
        {
            get { return m_storage[(int)DatabaseEventValues.DropPartitionScheme]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_PROCEDURE</summary>
        public bool DropProcedure
        {
            get { return m_storage[(int)DatabaseEventValues.DropProcedure]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_QUEUE</summary>
        public bool DropQueue
        {
            get { return m_storage[(int)DatabaseEventValues.DropQueue]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_REMOTE_SERVICE_BINDING</summary>
        public bool DropRemoteServiceBinding
        {
            get { return m_storage[(int)DatabaseEventValues.DropRemoteServiceBinding]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROLE</summary>
        public bool DropRole
        {
            get { return m_storage[(int)DatabaseEventValues.DropRole]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROLE_MEMBER</summary>
        public bool DropRoleMember
        {
            get { return m_storage[(int)DatabaseEventValues.DropRoleMember]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_ROUTE</summary>
        public bool DropRoute
        {
            get { return m_storage[(int)DatabaseEventValues.DropRoute]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SCHEMA</summary>
        public bool DropSchema
        {
            get { return m_storage[(int)DatabaseEventValues.DropSchema]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SERVICE</summary>
        public bool DropService
        {
            get { return m_storage[(int)DatabaseEventValues.DropService]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_STATISTICS</summary>
        public bool DropStatistics
        {
            get { return m_storage[(int)DatabaseEventValues.DropStatistics]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_SYNONYM</summary>
        public bool DropSynonym
        {
            get { return m_storage[(int)DatabaseEventValues.DropSynonym]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TABLE</summary>
        public bool DropTable
        {
            get { return m_storage[(int)DatabaseEventValues.DropTable]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TRIGGER</summary>
        public bool DropTrigger
        {
            get { return m_storage[(int)DatabaseEventValues.DropTrigger]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_TYPE</summary>
        public bool DropType
        {
            get { return m_storage[(int)DatabaseEventValues.DropType]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_USER</summary>
        public bool DropUser
        {
            get { return m_storage[(int)DatabaseEventValues.DropUser]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_VIEW</summary>
        public bool DropView
        {
            get { return m_storage[(int)DatabaseEventValues.DropView]; }
        }

        /// <summary>Corresponds to T-SQL event DROP_XML_SCHEMA_COLLECTION</summary>
        public bool DropXmlSchemaCollection
        {
            get { return m_storage[(int)DatabaseEventValues.DropXmlSchemaCollection]; }
        }

        /// <summary>Corresponds to T-SQL event GRANT_DATABASE</summary>
        public bool GrantDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.GrantDatabase]; }
        }

        /// <summary>Corresponds to T-SQL event QUEUE_ACTIVATION</summary>
        public bool QueueActivation
        {
            get { return m_storage[(int)DatabaseEventValues.QueueActivation]; }
        }

        /// <summary>Corresponds to T-SQL event REVOKE_DATABASE</summary>
        public bool RevokeDatabase
        {
            get { return m_storage[(int)DatabaseEventValues.RevokeDatabase]; }
        }

        /// <summary>Corresponds to T-SQL event UPDATE_STATISTICS</summary>
        public bool UpdateStatistics
        {
            // This is the last property. Its enum member, like all the others, must be below the
            // array length set in the constructor.
            get { return m_storage[(int)DatabaseEventValues.UpdateStatistics]; }
        }
    }
}
