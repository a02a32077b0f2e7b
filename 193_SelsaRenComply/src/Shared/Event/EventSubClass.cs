/*
 * Maps SQL Server trace event ids to the numeric EventSubClass values each event can carry and
 * their display names. The mapping comes either from a fixed in-memory table or from a query
 * against the server's trace catalog views. GetEventSubClassesGrouped reads the catalog rows and
 * groups them into the same dictionary type the static table uses. GetEventSubclassesAsCode turns
 * any such dictionary into C# initializer text of that type, so the result of the first is valid
 * input to the second. Neither method reads or changes the static table, and no call order is
 * required between them.
 */
namespace SelsaRen.Comply.Shared.Event
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Holds one subclass entry: the numeric value reported in a trace event's EventSubClass column
    /// and the text shown for it. Both properties are freely settable, and the class does not
    /// override Equals or GetHashCode. Two entries with equal SubClass and FriendlyName are
    /// therefore still different objects for equality checks, dictionary keys, HashSet and
    /// Distinct. Compare the two properties directly when you need to match entries, or when
    /// checking an entry read from the server against one in the static table.
    /// </summary>
    public class EventSubClass
    {
        /// <summary>
        /// Fixed lookup from trace event id to its subclasses, built once when the type is first
        /// used. Each collection-initializer entry calls Dictionary.Add, so listing one
        /// TraceEventId twice would throw during type initialization, and every later use of
        /// EventSubClass would fail with TypeInitializationException. A key missing from the table
        /// makes the indexer throw KeyNotFoundException, so use TryGetValue for ids that may have
        /// no subclasses. Find a subclass by its SubClass value, not by array position: values skip
        /// numbers, as in TransactionEvent, where index 2 holds SubClass 3. The field is public and
        /// not readonly, so any code can replace or edit it.
        /// </summary>
        public static Dictionary<TraceEventId, EventSubClass[]> EventSubClasses = new Dictionary<TraceEventId, EventSubClass[]>
        {
            { TraceEventId.XactCommitEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Nonpooled" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Pooled" }}},
            { TraceEventId.XactCommitEvent2, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Nonpooled" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Pooled" }}},
            { TraceEventId.ServiceEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Shutdown" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Started" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Paused" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Continue" }}},
            { TraceEventId.TransactionEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Get address" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Propagate Transaction" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Close connection" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Creating a new DTC transaction" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Enlisting in a DTC transaction" },
                new EventSubClass() { SubClass = 9, FriendlyName = "Internal commit" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Internal abort" },
                new EventSubClass() { SubClass = 14, FriendlyName = "Preparing Transaction" },
                new EventSubClass() { SubClass = 15, FriendlyName = "Transaction is prepared" },
                new EventSubClass() { SubClass = 16, FriendlyName = "Transaction is aborting" },
                new EventSubClass() { SubClass = 17, FriendlyName = "Transaction is committing" },
                new EventSubClass() { SubClass = 22, FriendlyName = "TM failed while in prepared state" },
                new EventSubClass() { SubClass = 23, FriendlyName = "Unknown" }}},
            { TraceEventId.XactEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Nonpooled" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Pooled" }}},
            { TraceEventId.StmtUpdate2000, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Select" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Insert" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Update" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Delete" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Merge" }}},
            { TraceEventId.PlanCacheChange, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Compplan Remove" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Proc Cache Flush" }}},
            { TraceEventId.ReCompile, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Schema changed" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Statistics changed" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deferred compile" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Set option change" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Temp table changed" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Remote rowset changed" },
                new EventSubClass() { SubClass = 7, FriendlyName = "For browse permissions changed" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Query notification environment changed" },
                new EventSubClass() { SubClass = 9, FriendlyName = "PartitionView changed" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Cursor options changed" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Option (recompile) requested" },
                new EventSubClass() { SubClass = 12, FriendlyName = "Parameterized plan flushed" },
                new EventSubClass() { SubClass = 13, FriendlyName = "Test plan linearization" },
                new EventSubClass() { SubClass = 14, FriendlyName = "Plan affecting database version changed" }}},
            { TraceEventId.TransactionsActiveCount, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Begin" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback" }}},
            { TraceEventId.TransactionsWriteCount, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Begin" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback" }}},
            { TraceEventId.TransactionsSnapshotCount, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Begin" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Savepoint" }}},
            { TraceEventId.RecompileMax, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Recursion" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Bailout" }}},
            { TraceEventId.MemoryGrantWarning, new EventSubClass[] {
                new EventSubClass() { SubClass = 101, FriendlyName = "Resource type Lock" },
                new EventSubClass() { SubClass = 102, FriendlyName = "Resource type Exchange" }}},
            { TraceEventId.MemoryUsageWarning, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "LOCK_THRESHOLD" },
                new EventSubClass() { SubClass = 1, FriendlyName = "MEMORY_THRESHOLD" }}},
            { TraceEventId.Deadlock, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Query wait" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Query timeout" }}},
            { TraceEventId.FullTextQueryNotification, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Single pass" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Multiple pass" }}},
            { TraceEventId.Undefined, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Increase" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Decrease" }}},
            { TraceEventId.GrantPermObject, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.GrantPermDatabase, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.DbccEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Add" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" }}},
            { TraceEventId.GrantPermServerObject, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.ObjectDerivedPermission, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Default database changed" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Default language changed" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Name changed" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Credential changed" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Policy changed" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Expiration changed" }}},
            { TraceEventId.ServerDerivedPermission, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Password self changed" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Password changed" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Password self reset" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Password reset" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Password unlocked" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Password must change" }}},
            { TraceEventId.MemberDeriveServer, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Add" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" }}},
            { TraceEventId.MemberDeriveAdmin, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Add" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Grant database access" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Revoke database access" }}},
            { TraceEventId.MemberDeriveDbLevel, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Add" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Change group" }}},
            { TraceEventId.MemberDeriveCertMap, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Add" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" }}},
            { TraceEventId.AuditBackupRestoreEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Restore" },
                new EventSubClass() { SubClass = 3, FriendlyName = "BackupLog" }}},
            { TraceEventId.AuditServerStarts, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Audit started" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Audit stopped" },
                new EventSubClass() { SubClass = 3, FriendlyName = "C2 mode ON" },
                new EventSubClass() { SubClass = 4, FriendlyName = "C2 mode OFF" }}},
            { TraceEventId.AuditDbccEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" }}},
            { TraceEventId.HadrBackupEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Starting" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Completed" }}},
            { TraceEventId.HadrRestoreEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Starting" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Completed" }}},
            { TraceEventId.HadrCheckpoint, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Starting" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Completed" }}},
            { TraceEventId.Broker, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "SEND Message" },
                new EventSubClass() { SubClass = 2, FriendlyName = "END CONVERSATION" },
                new EventSubClass() { SubClass = 3, FriendlyName = "END CONVERSATION WITH ERROR" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Broker Initiated Error" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Terminate Dialog" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Received Sequenced Message" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Received END CONVERSATION" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Received END CONVERSATION WITH ERROR" },
                new EventSubClass() { SubClass = 9, FriendlyName = "Received Broker Error Message" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Received END CONVERSATION Ack" },
                new EventSubClass() { SubClass = 11, FriendlyName = "BEGIN DIALOG" },
                new EventSubClass() { SubClass = 12, FriendlyName = "Dialog Created" },
                new EventSubClass() { SubClass = 13, FriendlyName = "END CONVERSATION WITH CLEANUP" }}},
            { TraceEventId.SortWarning, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Spill begin" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Spill end" }}},
            { TraceEventId.UserErrorMessage, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" }}},
            { TraceEventId.ErrorLog, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Open" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" },
                new EventSubClass() { SubClass = 12, FriendlyName = "Access" }}},
            { TraceEventId.LockDeadlock, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" },
                new EventSubClass() { SubClass = 13, FriendlyName = "Change User Login - Update One" },
                new EventSubClass() { SubClass = 14, FriendlyName = "Change User Login - Auto Fix" }}},
            { TraceEventId.LockDeadlockChain, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Transfer" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" }}},
            { TraceEventId.LockCancel, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Drop" }}},
            { TraceEventId.DataFileAutoGrow, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Connecting" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Connected" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Connect Failed" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Closing" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Closed" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Accept" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Send IO Error" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Receive IO Error" }}},
            { TraceEventId.LogFileAutoGrow, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Local" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Remote" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Delayed" }}},
            { TraceEventId.ErrorReportedToUser, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Transmission Exception" }}},
            { TraceEventId.ServerMemoryChange, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Operational" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Operational with principal only" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Not operational" }}},
            { TraceEventId.Audit28XProtocol, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Message with Acknowledgement Sent" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Acknowledgement Sent" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Message with Acknowledgement Received" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Acknowledgement Received" }}},
            { TraceEventId.MdaProtocol, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Connecting" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Connected" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Connect Failed" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Closing" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Closed" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Accept" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Send IO Error" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Receive IO Error" }}},
            { TraceEventId.MdaProtocolLogin, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Login Success" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Login Protocol Error" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Message Format Error" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Negotiate Failure" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Authentication Failure" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Authorization Failure" }}},
            { TraceEventId.MdaProtocolAuthInfo, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "No Security Header" },
                new EventSubClass() { SubClass = 2, FriendlyName = "No Certificate" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Invalid Signature" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Run As Target Failure" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Bad Data" }}},
            { TraceEventId.MdaProtocolError, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Login Success" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Login Protocol Error" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Message Format Error" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Negotiate Failure" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Authentication Failure" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Authorization Failure" }}},
            { TraceEventId.MdmProtocol, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Sequenced Message" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Unsequenced Message" }}},
            { TraceEventId.MdmGeneral, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Started" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Ended" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Aborted" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Notified" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Task Output" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Failed to start" }}},
            { TraceEventId.TraceFileClose, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Begin" },
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback" },}},
            { TraceEventId.ExecPlanData, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "SQL" },
                new EventSubClass() { SubClass = 1, FriendlyName = "SP:Plan" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Batch:Plan" },
                new EventSubClass() { SubClass = 3, FriendlyName = "QueryStats" },
                new EventSubClass() { SubClass = 4, FriendlyName = "ProcedureStats" },
                new EventSubClass() { SubClass = 5, FriendlyName = "TriggerStats" }}},
            { TraceEventId.Audit28XObjectManageEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Schema changed" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Statistics changed" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deferred compile" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Set option change" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Temp table changed" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Remote rowset changed" },
                new EventSubClass() { SubClass = 7, FriendlyName = "For browse permissions changed" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Query notification environment changed" },
                new EventSubClass() { SubClass = 9, FriendlyName = "PartitionView changed" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Cursor options changed" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Option (recompile) requested" },
                new EventSubClass() { SubClass = 12, FriendlyName = "Parameterized plan flushed" },
                new EventSubClass() { SubClass = 13, FriendlyName = "Test plan linearization" },
                new EventSubClass() { SubClass = 14, FriendlyName = "Plan affecting database version changed" }}},
            { TraceEventId.AuditDatabaseGmt, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.AuditDbObjGmt, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.AuditDbPrincipalGmt, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Grant" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Revoke" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Deny" }}},
            { TraceEventId.AuditDbPrincipalChange, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Administer Bulk Operations" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter Settings" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Alter Resources" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Authenticate" },
                new EventSubClass() { SubClass = 5, FriendlyName = "External Access Assembly" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Unsafe Assembly" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Alter Connection" },
                new EventSubClass() { SubClass = 9, FriendlyName = "Alter Resource Governor" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Use Any Workload Group" },
                new EventSubClass() { SubClass = 11, FriendlyName = "View Server State" },
                new EventSubClass() { SubClass = 175, FriendlyName = "Alter Server State" }}},
            { TraceEventId.AuditServerPrincipalMgmt, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Credential mapped to login" },
                new EventSubClass() { SubClass = 9, FriendlyName = "Credential Map Dropped" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" },
                new EventSubClass() { SubClass = 15, FriendlyName = "Shutdown on Audit Failure" }}},
            { TraceEventId.AuditServerPrincipalChange, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Create" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Alter" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Drop" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Backup" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Disable" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Enable" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Restore" }}},
            { TraceEventId.AuditAccessStatement, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Checkpoint" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Subscribe to Query Notification" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Authenticate" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Showplan" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Connect" },
                new EventSubClass() { SubClass = 6, FriendlyName = "View Database State" }}},
            { TraceEventId.AuditXactCommit, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Commit and Begin" }}},
            { TraceEventId.AuditBatchCommit, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Commit" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Commit and Begin" }}},
            { TraceEventId.AuditXactRollback, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Rollback" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback and Begin" }}},
            { TraceEventId.AuditBatchRollback, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Rollback" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Rollback and Begin" }}},
            { TraceEventId.AuditChangeAudit, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Start" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Stage 1 execution begin" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Stage 1 execution end" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Stage 2 execution begin" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Stage 2 execution end" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Inserted row count" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Done" }}},
            { TraceEventId.SqlAudit, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Tape mount request" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Tape mount complete" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Tape mount cancelled" }}},
            { TraceEventId.NotificationEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Subscription registered" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Subscription rewound" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Subscription fired" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Firing failed with broker error" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Firing failed without broker error" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Broker error intercepted" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Subscription deletion attempt" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Subscription deletion failed" },
                new EventSubClass() { SubClass = 9, FriendlyName = "Subscription destroyed" }}},
            { TraceEventId.QueryStoreEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Table created" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Table drop attempt" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Table drop attempt failed" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Table dropped" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Table pinned" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Table unpinned" },
                new EventSubClass() { SubClass = 7, FriendlyName = "Number of users incremented" },
                new EventSubClass() { SubClass = 8, FriendlyName = "Number of users decremented" },
                new EventSubClass() { SubClass = 9, FriendlyName = "LRU counter reset" },
                new EventSubClass() { SubClass = 10, FriendlyName = "Cleanup task started" },
                new EventSubClass() { SubClass = 11, FriendlyName = "Cleanup task finished" }}},
            { TraceEventId.QueryStoreTextEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Template created" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Template matched" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Template dropped" }}},
            { TraceEventId.QueryStoreClockEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Clock run started" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Clock run finished" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Master cleanup task started" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Master cleanup task finished" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Master cleanup task skipped" }}},
            { TraceEventId.TransactionSqlXmlErrorEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 0, FriendlyName = "Disabled" }}},
            { TraceEventId.ResourceGovernorTriggeredEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "RG Classifier UDF" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Logon Trigger" }}},
            { TraceEventId.ObjectCreatedEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "RG Classifier UDF" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Logon Trigger" }}},
            { TraceEventId.FullTextErrorsEvent, new EventSubClass[] {
                new EventSubClass() { SubClass = 1, FriendlyName = "Fulltext Filter Daemon Connect Success" },
                new EventSubClass() { SubClass = 2, FriendlyName = "Fulltext Filter Daemon Connect Error" },
                new EventSubClass() { SubClass = 3, FriendlyName = "Fulltext Launcher Connect Success" },
                new EventSubClass() { SubClass = 4, FriendlyName = "Fulltext Launcher Connect Error" },
                new EventSubClass() { SubClass = 5, FriendlyName = "Fulltext Inbound Shared Memory Corrupt" },
                new EventSubClass() { SubClass = 6, FriendlyName = "Fulltext Inbound Pipe Message Corrupt" }}}
        };

        /// <summary>
        /// Numeric subclass value as it appears in a trace row. Values read by
        /// GetEventSubClassesGrouped arrive as short and widen implicitly to int, so they stay
        /// within the range of a short even though the property could hold more. Nothing in this
        /// class checks that a value is unique within one event's array. Uniqueness holds only as
        /// far as the static table or the rows returned by the catalog query make it so.
        /// </summary>
        public int SubClass { get; set; }

        /// <summary>
        /// Display text for the subclass. When read from the database it is the subclass_name
        /// column converted with ToString, so a database NULL becomes an empty string rather than
        /// null, and callers need not null-check it. GetEventSubclassesAsCode writes this text
        /// between double quotes exactly as stored, with no escaping. The emitted C# therefore
        /// reproduces the name exactly only when the name holds no double quote, backslash or line
        /// break.
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Reads all available trace event subclasses from the database, grouped by trace event
        /// </summary>
        /// <param name="cnnString">Connection string of the server to read from</param>
        /// <returns>The subclasses of each trace event</returns>
        public static Dictionary<TraceEventId, EventSubClass[]> GetEventSubClassesGrouped(string cnnString)
        {
            // The using block disposes the connection on every exit path, including after the
            // catch below rethrows, so the caller never owns, closes or reuses it. A connection
            // string that cannot be parsed throws from this constructor, which sits outside the
            // try. That error therefore reaches the caller as it is, without the
            // ApplicationException wrapper that every later failure in this method gets.
            using (var cnn = new SqlConnection(cnnString))
            {
                // Everything that talks to the server or converts its rows runs inside this try.
                // Network, login, permission and SQL errors, as well as the casts in the
                // projection below, all surface as one ApplicationException. Its InnerException
                // holds the actual cause, so callers that need to tell a connection failure from a
                // conversion failure must inspect that inner exception rather than the outer type.
                try
                {
                    // Opening explicitly keeps the connection open for the whole block. Fill opens
                    // and closes a closed connection by itself, but when it finds one already
                    // open, as here, it leaves it open. Disposal at the end of the using block
                    // then closes it. A failed open throws at this point, before any query runs,
                    // and the catch below wraps that exception like any other.
                    cnn.Open();

                    // Lists every subclass value the server defines. It joins
                    // sys.trace_subclass_values to sys.trace_events by event id and keeps only
                    // rows whose trace column is named EventSubClass. Subclass rows carry a
                    // trace_column_id, so without this filter the values of other trace columns
                    // would be mixed into the result. ORDER BY event id, then subclass value,
                    // fixes the row order that the grouping below keeps, so each resulting array
                    // comes out sorted by value. An event with no such rows is absent from the
                    // result rather than mapped to an empty array.
                    using (var querySqlDataAdapter = new SqlDataAdapter(@"SELECT TE.trace_event_id, TSV.subclass_value, TSV.subclass_name 
FROM sys.trace_events AS TE 
JOIN sys.trace_subclass_values AS TSV ON TE.trace_event_id = TSV.trace_event_id 
JOIN sys.trace_columns AS TC ON TSV.trace_column_id = TC.trace_column_id 
WHERE TC.[name] = 'EventSubClass' ORDER BY TE.trace_event_id, TSV.subclass_value", cnn))
                    {        
                        // Buffers the whole result set in memory so the rows can be grouped with
                        // LINQ after the query has finished. The table is created fresh on each
                        // call and is not shared with other calls or threads, so concurrent calls
                        // to this method do not interfere through it.
                        var dt = new DataTable();
                        // Runs the query and loads every row into the table at once. When the
                        // query returns no rows, the table still gets its columns but holds no
                        // rows, and the projection below then produces an empty dictionary rather
                        // than null or an exception.
                        querySqlDataAdapter.Fill(dt);
                        // Groups rows by event id and builds one array per group. The (short)
                        // casts unbox, so they succeed only when trace_event_id and subclass_value
                        // arrive as Int16; any other type, including DBNull, throws
                        // InvalidCastException, which the catch wraps. Casting the short to
                        // TraceEventId does no range check, so an id with no named enum member
                        // still becomes a key. GroupBy keeps source order within each group, so
                        // rows (A,1,"x"), (A,2,"y"), (B,0,"z") give A → [1 "x", 2 "y"] and B → [0
                        // "z"]. Keys are unique after grouping, so ToDictionary cannot hit a
                        // duplicate.
                        return dt.Rows.Cast<DataRow>().GroupBy(row => (TraceEventId)((short)row["trace_event_id"])).Select(grouped => new
                        {
                            TraceEventId = grouped.Key,
                            SubClasses = grouped.Select(r => new EventSubClass()
                            {
                                SubClass = (short)r["subclass_value"],
                                FriendlyName = r["subclass_name"].ToString()
                            }).ToArray()
                        }).ToDictionary(i => i.TraceEventId, i => i.SubClasses);
                    }
                }
                catch(Exception ex)
                {
                    // Replaces the caught exception with one that has a fixed message and keeps
                    // the caught one as InnerException. The stack trace of the real failure is
                    // therefore only on the inner exception. Callers that want to react to a
                    // specific type, such as SqlException or InvalidCastException, must unwrap
                    // InnerException first, because a catch clause for that type alone will not
                    // match the exception thrown here.
                    throw new ApplicationException(@"Error reading subclasses.", ex);
                }
            }           
        }

        /// <summary>
        /// Turns a subclass dictionary into C# source text that declares a public static field of
        /// the same type and name as EventSubClasses. It writes one initializer entry per key and
        /// one EventSubClass line per array element, in the dictionary's enumeration order and in
        /// each array's order. The output is indented with tabs, and entries are joined with a bare
        /// line feed. A null dictionary or a null array value makes the LINQ Select throw
        /// ArgumentNullException. An empty dictionary yields the declaration with an empty
        /// initializer.
        /// </summary>
        public static string GetEventSubclassesAsCode(Dictionary<TraceEventId, EventSubClass[]> subClassesGrouped)
        {
            // This is an interpolated verbatim string: doubled braces produce literal braces, and
            // doubled quotes produce the quotes around each name. The line breaks typed inside the
            // literal come from this source file's own line endings, while the joins insert \n.
            // Each key is printed with ToString, so a key with no named member prints as its
            // number after TraceEventId. For example, a key Broker with [{1,"SEND Message"}] gives
            // { TraceEventId.Broker, new EventSubClass[] { and then new EventSubClass() { SubClass
            // = 1, FriendlyName = "SEND Message" }}}. The group's two closing braces follow the
            // last entry directly.
            return $@"		public static Dictionary<TraceEventId, EventSubClass[]> EventSubClasses = new Dictionary<TraceEventId, EventSubClass[]>()
		{{
{string.Join(",\n", subClassesGrouped.Select(subClassGroup => $@"			{{ TraceEventId.{subClassGroup.Key.ToString()}, new EventSubClass[] {{
{string.Join(",\n", subClassGroup.Value.Select(subClass => $@"				new EventSubClass() {{ SubClass = {subClass.SubClass}, FriendlyName = ""{subClass.FriendlyName}"" }}").ToArray())}}}}}").ToArray())}
		}};";
        }
    }
}
