/*
 * Maps each operation category to the trace event ids that belong to it. The static constructor
 * fills the table once, and callers then read it through the public dictionary. Lookups go from a
 * category to an array of ids. Several ids sit under more than one category, so the table cannot
 * be inverted to find a single category for an event. Only the eight categories assigned below
 * have entries.
 */
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Holds only static state, so creating an instance adds nothing.
    /// </summary>
    public class ComplyTraceCategories
    {
        /// <summary>
        /// The readonly modifier fixes only the reference, so other code can still add, replace or
        /// remove entries and change array elements. Reading a category that was never assigned
        /// through the indexer throws KeyNotFoundException, while TryGetValue returns false
        /// instead.
        /// </summary>
        public static readonly Dictionary<SqlOperationCategory, TraceEventId[]> EventsPerCategory = new Dictionary<SqlOperationCategory, TraceEventId[]>();

        /// <summary>
        /// The runtime runs this once, before the first access to EventsPerCategory, so readers see
        /// the filled table. Each line assigns through the indexer, so naming a category twice
        /// would silently replace its array rather than throw as Add would.
        /// </summary>
        static ComplyTraceCategories()
        {
            // SPCompleted appears here and again under StoredProcExec, so a procedure-completion
            // event matches both categories.
            EventsPerCategory[SqlOperationCategory.ObjectManagement] = new[]
            {
                TraceEventId.ObjectAltered,
                TraceEventId.ObjectCreated,
                TraceEventId.ObjectDeleted,
                TraceEventId.SPCompleted
            };

            // DataRead and DataInsert list the same three ids in separate arrays, so an event with
            // one of these ids matches both categories, and editing one array leaves the other
            // unchanged.
            EventsPerCategory[SqlOperationCategory.DataRead] = new[]
            {
                TraceEventId.SqlStmtCompleted,
                TraceEventId.SPStmtCompleted,
                TraceEventId.XQueryStaticType
            };


            EventsPerCategory[SqlOperationCategory.DataInsert] = new[]
            {
                TraceEventId.SqlStmtCompleted,
                TraceEventId.SPStmtCompleted,
                TraceEventId.XQueryStaticType                
            };

            EventsPerCategory[SqlOperationCategory.StoredProcExec] = new[]
            {
                TraceEventId.RpcCompleted,
                TraceEventId.SPCompleted
            };

            EventsPerCategory[SqlOperationCategory.Error] = new[]
            {
                TraceEventId.Attention,
                TraceEventId.BackgroundJobError,
                TraceEventId.BlockedProcessReport,
                TraceEventId.ErrorLog,
                TraceEventId.EventLog,
                TraceEventId.Exception,
                TraceEventId.UserErrorMessage,
                TraceEventId.DatabaseSuspectDataPage
            };

            EventsPerCategory[SqlOperationCategory.PerformanceWarning] = new[]
            {
                TraceEventId.BitmapWarning,
                TraceEventId.CpuThresholdExceeded,
                TraceEventId.ExchangeSpillEvent,
                TraceEventId.ExecutionWarnings,
                TraceEventId.HashWarning,
                TraceEventId.MissingColumnStatistics,
                TraceEventId.MissingJoinPredicate,
                TraceEventId.SortWarnings
            };

            // This category holds only SqlStmtCompleted, which also appears under DataRead and
            // DataInsert, so the event id alone does not set this category apart from those two.
            EventsPerCategory[SqlOperationCategory.CriticalPerformanceWarning] = new[]
            {
                TraceEventId.SqlStmtCompleted
            };

            // This is the largest list, and none of its ids appear in any other category here, so
            // a match on one of them points to this category alone.
            EventsPerCategory[SqlOperationCategory.AuditableEvent] = new[]
            {
                TraceEventId.AuditAddDBUserEvent,
                TraceEventId.AuditAddLogintoServerRoleEvent,
                TraceEventId.AuditAddMembertoDBRoleEvent,
                TraceEventId.AuditAddRoleEvent,
                TraceEventId.AuditAddLoginEvent,
                TraceEventId.AuditAppRoleChangePasswordEvent,
                TraceEventId.AuditBrokerConversation,
                TraceEventId.AuditBrokerLogin,
                TraceEventId.AuditChangeAuditEvent,
                TraceEventId.AuditChangeDatabaseOwner,
                TraceEventId.AuditDatabaseManagementEvent,
                TraceEventId.AuditDatabaseMirroringLogin,
                TraceEventId.AuditDatabaseObjectAccessEvent,
                TraceEventId.AuditDatabaseObjectGdrEvent,
                TraceEventId.AuditDatabaseObjectManagementEvent,
                TraceEventId.AuditDatabaseObjectTakeOwnershipEvent,
                TraceEventId.AuditDatabaseOperationEvent,
                TraceEventId.AuditDatabasePrincipalImpersonationEvent,
                TraceEventId.AuditDatabasePrincipalManagementEvent,
                TraceEventId.AuditDatabaseScopeGdrEvent,
                TraceEventId.AuditDBCCEvent,
                TraceEventId.AuditFullText,
                TraceEventId.AuditLoginChangePasswordEvent,
                TraceEventId.AuditLoginChangePropertyEvent,
                TraceEventId.AuditLogin,
                TraceEventId.AuditLoginFailed,
                TraceEventId.AuditLoginGdrEvent,
                TraceEventId.AuditLogout,
                TraceEventId.AuditObjectDerivedPermissionEvent,
                TraceEventId.AuditSchemaObjectAccessEvent,
                TraceEventId.AuditSchemaObjectGdrEvent,
                TraceEventId.AuditSchemaObjectManagementEvent,
                TraceEventId.AuditSchemaObjectTakeOwnershipEvent,
                TraceEventId.AuditServerAlterTraceEvent,
                TraceEventId.AuditServerObjectGdrEvent,
                TraceEventId.AuditServerObjectManagementEvent,
                TraceEventId.AuditServerObjectTakeOwnershipEvent,
                TraceEventId.AuditServerOperationEvent,
                TraceEventId.AuditServerPrincipalImpersonationEvent,
                TraceEventId.AuditServerPrincipalManagementEvent,
                TraceEventId.AuditServerScopeGdrEvent,
                TraceEventId.AuditServerStartsAndStops,
                TraceEventId.AuditStatementPermissionEvent
            };

        }
    }
}
