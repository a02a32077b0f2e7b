/*
 * Builds a single lookup from each of eight trace event categories to the SQL Trace event
 * identifiers grouped under it, published through the static EventsPerCategory field. The static
 * constructor fills the table before the class is first used, so readers just read the field and
 * need no setup call. Any category not assigned in the constructor has no entry. Lookups for such
 * a category must use TryGetValue or ContainsKey, because the indexer would throw
 * KeyNotFoundException. Each lookup returns the stored array itself, so a caller that changes one
 * changes it for every later reader.
 */
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Contains mapping between trace event categories and SQL Trace events included in those categories.
    /// </summary>
    public static class TraceCategoryEvents
    {
        /// <summary>
        /// Maps trace event categories with associated SQL Trace events.
        /// </summary>
        public static Dictionary<TraceEventCategoryId, TraceEventId[]> EventsPerCategory;

        /// <summary>
        /// The runtime runs this once, before the first access to EventsPerCategory or any other
        /// static member. If any statement here threw, every later use of the type would fail with
        /// TypeInitializationException. Any new entry that relies on other code should therefore be
        /// unable to fail.
        /// </summary>
        static TraceCategoryEvents()
        {
            // The table starts empty and holds only the categories assigned below. Reassigning the
            // public field elsewhere would drop all of them for every reader.
            EventsPerCategory = new Dictionary<TraceEventCategoryId, TraceEventId[]>();

            // Indexer assignment is used rather than Add, so assigning the same category twice
            // keeps only the later array and throws nothing. A copied line with an unchanged key
            // would therefore silently lose the earlier list. This category holds four
            // query-notification events.
            EventsPerCategory[TraceEventCategoryId.QueryNotifications] = new[] {
                                                                                   TraceEventId.QNDynamics,
                                                                                   TraceEventId.QNParameterTable,
                                                                                   TraceEventId.QNSubscription,
                                                                                   TraceEventId.QNTemplate
                                                                               };
            // This is the largest group, with 44 audit events covering logins, logouts, roles,
            // principals, database, schema and server objects, backup and restore, and permission
            // events. The entries are not in alphabetical order; for example, AuditAddLoginEvent
            // comes after AuditAddRoleEvent. A caller that needs sorted order or a binary search
            // must sort its own copy rather than the shared array.
            EventsPerCategory[TraceEventCategoryId.SecurityAudit] = new[] {
                                                                              TraceEventId.AuditAddDBUserEvent,
                                                                              TraceEventId.AuditAddLogintoServerRoleEvent,
                                                                              TraceEventId.AuditAddMembertoDBRoleEvent,
                                                                              TraceEventId.AuditAddRoleEvent,
                                                                              TraceEventId.AuditAddLoginEvent,
                                                                              TraceEventId.AuditAppRoleChangePasswordEvent,
                                                                              TraceEventId.AuditBackupRestoreEvent,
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
            // Three server-level events: tape mounting, server memory change and trace file close.
            EventsPerCategory[TraceEventCategoryId.Server] = new[] {
                                                                       TraceEventId.MountTape,
                                                                       TraceEventId.ServerMemoryChange,
                                                                       TraceEventId.TraceFileClose
                                                                   };
            // Only one event belongs to this category. It is still stored as an array, so callers
            // can iterate every category the same way without special-casing single entries.
            EventsPerCategory[TraceEventCategoryId.Sessions] = new[] {
                                                                         TraceEventId.ExistingConnection
                                                                     };
            // Fourteen entries. They cover RPC starting, completed and output-parameter events,
            // the pre-connect pair, the four stored procedure cache events, recompile, and
            // starting and completed events for both procedures and their statements.
            EventsPerCategory[TraceEventCategoryId.StoredProcedures] = new[] {
                                                                                 TraceEventId.RpcCompleted,
                                                                                 TraceEventId.PreConnectCompleted,
                                                                                 TraceEventId.PreConnectStarting,
                                                                                 TraceEventId.RpcOutputParameter,
                                                                                 TraceEventId.RpcStarting,
                                                                                 TraceEventId.SPCacheHit,
                                                                                 TraceEventId.SPCacheInsert,
                                                                                 TraceEventId.SPCacheMiss,
                                                                                 TraceEventId.SPCacheRemove,
                                                                                 TraceEventId.SPCompleted,
                                                                                 TraceEventId.SPRecompile,
                                                                                 TraceEventId.SPStarting,
                                                                                 TraceEventId.SPStmtCompleted,
                                                                                 TraceEventId.SPStmtStarting
                                                                             };
            // Thirteen entries: DTC and SQL transaction events, the starting and completed pairs
            // for the begin, commit, promote, rollback and save transaction-manager operations,
            // and the transaction log event.
            EventsPerCategory[TraceEventCategoryId.Transactions] = new[] {
                                                                             TraceEventId.DtcTransaction,
                                                                             TraceEventId.SqlTransaction,
                                                                             TraceEventId.TMBeginTranCompleted,
                                                                             TraceEventId.TMBeginTranStarting,
                                                                             TraceEventId.TMCommitTranCompleted,
                                                                             TraceEventId.TMCommitTranStarting,
                                                                             TraceEventId.TMPromoteTranCompleted,
                                                                             TraceEventId.TMPromoteTranStarting,
                                                                             TraceEventId.TMRollbackTranCompleted,
                                                                             TraceEventId.TMRollbackTranStarting,
                                                                             TraceEventId.TMSaveTranCompleted,
                                                                             TraceEventId.TMSaveTranStarting,
                                                                             TraceEventId.TransactionLog
                                                                         };

            // Nine batch, statement, prepare, execute and unprepare events plus XQueryStaticType.
            // Statement recompile sits here, while procedure recompile is listed under
            // StoredProcedures.
            EventsPerCategory[TraceEventCategoryId.TSql] = new[] {
                                                                     TraceEventId.ExecPreparedSql, 
                                                                     TraceEventId.PrepareSql,
                                                                     TraceEventId.SqlBatchCompleted,
                                                                     TraceEventId.SqlBatchStarting,
                                                                     TraceEventId.SqlStmtCompleted,
                                                                     TraceEventId.SqlStmtRecompile,
                                                                     TraceEventId.SqlStmtStarting,
                                                                     TraceEventId.UnprepareSql,
                                                                     TraceEventId.XQueryStaticType
                                                                 };
            // The last group holds the ten user-configurable slots, numbered 0 through 9. Across
            // all eight categories the table lists 98 identifiers: 4 + 44 + 3 + 1 + 14 + 13 + 9 +
            // 10. Adding a category means adding one more assignment in this constructor.
            EventsPerCategory[TraceEventCategoryId.UserConfigurable] = new[] {
                                                                                  TraceEventId.UserConfigurable0, 
                                                                                  TraceEventId.UserConfigurable1,
                                                                                  TraceEventId.UserConfigurable2,
                                                                                  TraceEventId.UserConfigurable3,
                                                                                  TraceEventId.UserConfigurable4,
                                                                                  TraceEventId.UserConfigurable5,
                                                                                  TraceEventId.UserConfigurable6,
                                                                                  TraceEventId.UserConfigurable7,
                                                                                  TraceEventId.UserConfigurable8,
                                                                                  TraceEventId.UserConfigurable9
                                                                              };

        }
    }
}
