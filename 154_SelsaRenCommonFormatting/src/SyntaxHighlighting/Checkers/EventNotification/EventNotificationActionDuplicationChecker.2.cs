/*
 * Checks the action list of an event notification by extending the DDL trigger action duplication
 * checker with a table of notification event names. Check passes the token to the inherited
 * CheckActions with three symbol indices. The overridden ProcessActions routes each action key:
 * keys found in the static name table go to ProcessEvent together with that table, and every other
 * key falls back to the base implementation. The table is filled once in the static constructor
 * and is only read afterwards.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.EventNotification
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList;

    #endregion

    internal class EventNotificationActionDuplicationChecker : DdlTriggerActionDuplicationChecker
    {
        #region Properties

        /// <summary>
        /// Maps an action key to its event name. It is shared by all instances and, in this code,
        /// is written only by the static constructor.
        /// </summary>
        private static readonly IDictionary<int, string> notificationEventNames;

        #endregion

        #region Constructor

        /// <summary>
        /// The runtime runs a static constructor once, before the type is first used, so the table
        /// is complete before any Check call. Each entry is set through the indexer, so a repeated
        /// key would replace the earlier name instead of throwing. Entries are not in key order;
        /// lookups go by key, so the order has no effect.
        /// </summary>
        static EventNotificationActionDuplicationChecker()
        {
            notificationEventNames = new Dictionary<int, string>();
            // For example, action key 1201 maps to QUEUE_ACTIVATION, so ProcessActions sends an
            // action with that key to ProcessEvent rather than to the base class.
            notificationEventNames[1201] = "QUEUE_ACTIVATION";
            notificationEventNames[252] = "BROKER_QUEUE_DISABLED";
            notificationEventNames[168] = "AUDIT_ADD_DB_USER_EVENT";
            notificationEventNames[202] = "AUDIT_SERVER_OPERATION_EVENT";
            notificationEventNames[1087] = "OLEDB_ERRORS";
            notificationEventNames[172] = "AUDIT_ADDLOGIN_EVENT";
            notificationEventNames[203] = "AUDIT_SERVER_PRINCIPAL_IMPERSONATION_EVENT";
            notificationEventNames[1088] = "OLEDB_PROVIDER_INFORMATION";
            notificationEventNames[169] = "AUDIT_ADD_LOGIN_TO_SERVER_ROLE_EVENT";
            notificationEventNames[204] = "AUDIT_SERVER_PRINCIPAL_MANAGEMENT_EVENT";
            notificationEventNames[1089] = "OLEDB_QUERYINTERFACE_EVENT";
            notificationEventNames[170] = "AUDIT_ADD_MEMBER_TO_DB_ROLE_EVENT";
            notificationEventNames[205] = "AUDIT_SERVER_SCOPE_GDR_EVENT";
            notificationEventNames[1187] = "QN_DYNAMICS";
            notificationEventNames[171] = "AUDIT_ADD_ROLE_EVENT";
            notificationEventNames[243] = "BLOCKED_PROCESS_REPORT";
            notificationEventNames[1188] = "QN_PARAMETER_TABLE";
            notificationEventNames[173] = "AUDIT_APP_ROLE_CHANGE_PASSWORD_EVENT";
            notificationEventNames[429] = "DATA_FILE_AUTO_GROW";
            notificationEventNames[1189] = "QN_SUBSCRIPTION";
            notificationEventNames[174] = "AUDIT_BACKUP_RESTORE_EVENT";
            notificationEventNames[430] = "DATA_FILE_AUTO_SHRINK";
            notificationEventNames[1190] = "QN_TEMPLATE";
            notificationEventNames[175] = "AUDIT_CHANGE_AUDIT_EVENT";
            notificationEventNames[438] = "DATABASE_MIRRORING_STATE_CHANGE";
            notificationEventNames[1351] = "SERVER_MEMORY_CHANGE";
            notificationEventNames[176] = "AUDIT_CHANGE_DATABASE_OWNER";
            notificationEventNames[540] = "DEADLOCK_GRAPH";
            notificationEventNames[1380] = "SHOWPLAN_ALL_FOR_QUERY_COMPILE";
            notificationEventNames[178] = "AUDIT_DATABASE_MANAGEMENT_EVENT";
            notificationEventNames[564] = "DEPRECATION_ANNOUNCEMENT";
            notificationEventNames[1383] = "SHOWPLAN_XML_FOR_QUERY_COMPILE";
            notificationEventNames[179] = "AUDIT_DATABASE_OBJECT_ACCESS_EVENT";
            notificationEventNames[565] = "DEPRECATION_FINAL_SUPPORT";
            notificationEventNames[1382] = "SHOWPLAN_XML";
            notificationEventNames[180] = "AUDIT_DATABASE_OBJECT_GDR_EVENT";
            notificationEventNames[684] = "ERRORLOG";
            notificationEventNames[1384] = "SHOWPLAN_XML_STATISTICS_PROFILE";
            notificationEventNames[181] = "AUDIT_DATABASE_OBJECT_MANAGEMENT_EVENT";
            notificationEventNames[689] = "EVENTLOG";
            notificationEventNames[1405] = "SORT_WARNINGS";
            notificationEventNames[182] = "AUDIT_DATABASE_OBJECT_TAKE_OWNERSHIP_EVENT";
            notificationEventNames[691] = "EXCEPTION";
            notificationEventNames[1407] = "SP_CACHEINSERT";
            notificationEventNames[183] = "AUDIT_DATABASE_OPERATION_EVENT";
            notificationEventNames[692] = "EXCHANGE_SPILL_EVENT";
            notificationEventNames[1408] = "SP_CACHEMISS";
            notificationEventNames[184] = "AUDIT_DATABASE_PRINCIPAL_IMPERSONATION_EVENT";
            notificationEventNames[697] = "EXECUTION_WARNINGS";
            notificationEventNames[1409] = "SP_CACHEREMOVE";
            notificationEventNames[185] = "AUDIT_DATABASE_PRINCIPAL_MANAGEMENT_EVENT";
            notificationEventNames[776] = "FT_CRAWL_ABORTED";
            notificationEventNames[1410] = "SP_RECOMPILE";
            notificationEventNames[186] = "AUDIT_DATABASE_SCOPE_GDR_EVENT";
            notificationEventNames[777] = "FT_CRAWL_STARTED";
            notificationEventNames[1417] = "SQL_STMTRECOMPILE";
            notificationEventNames[187] = "AUDIT_DBCC_EVENT";
            notificationEventNames[778] = "FT_CRAWL_STOPPED";
            notificationEventNames[1499] = "TRACE_FILE_CLOSE";
            notificationEventNames[189] = "AUDIT_LOGIN";
            notificationEventNames[807] = "HASH_WARNING";
            notificationEventNames[1553] = "USER_ERROR_MESSAGE";
            notificationEventNames[190] = "AUDIT_LOGIN_CHANGE_PASSWORD_EVENT";
            notificationEventNames[927] = "LOCK_DEADLOCK";
            notificationEventNames[1554] = "USERCONFIGURABLE_0";
            notificationEventNames[191] = "AUDIT_LOGIN_CHANGE_PROPERTY_EVENT";
            notificationEventNames[928] = "LOCK_DEADLOCK_CHAIN";
            notificationEventNames[1555] = "USERCONFIGURABLE_1";
            notificationEventNames[192] = "AUDIT_LOGIN_FAILED";
            notificationEventNames[929] = "LOCK_ESCALATION";
            notificationEventNames[1556] = "USERCONFIGURABLE_2";
            notificationEventNames[193] = "AUDIT_LOGIN_GDR_EVENT";
            notificationEventNames[932] = "LOG_FILE_AUTO_GROW";
            notificationEventNames[1557] = "USERCONFIGURABLE_3";
            notificationEventNames[194] = "AUDIT_LOGOUT";
            notificationEventNames[933] = "LOG_FILE_AUTO_SHRINK";
            notificationEventNames[1558] = "USERCONFIGURABLE_4";
            notificationEventNames[195] = "AUDIT_SCHEMA_OBJECT_ACCESS_EVENT";
            notificationEventNames[1003] = "MISSING_COLUMN_STATISTICS";
            notificationEventNames[1559] = "USERCONFIGURABLE_5";
            notificationEventNames[167] = "AUDIT__SCHEMA_OBJECT_GDR_EVENT";
            notificationEventNames[1004] = "MISSING_JOIN_PREDICATE";
            notificationEventNames[1560] = "USERCONFIGURABLE_6";
            notificationEventNames[196] = "AUDIT_SCHEMA_OBJECT_MANAGEMENT_EVENT";
            notificationEventNames[1012] = "MOUNT_TAPE";
            notificationEventNames[1561] = "USERCONFIGURABLE_7";
            notificationEventNames[197] = "AUDIT_SCHEMA_OBJECT_TAKE_OWNERSHIP_EVENT";
            notificationEventNames[1073] = "OBJECT_ALTERED";
            notificationEventNames[1562] = "USERCONFIGURABLE_8";
            notificationEventNames[198] = "AUDIT_SERVER_ALTER_TRACE_EVENT";
            notificationEventNames[1074] = "OBJECT_CREATED";
            notificationEventNames[1563] = "USERCONFIGURABLE_9";
            notificationEventNames[199] = "AUDIT_SERVER_OBJECT_GDR_EVENT";
            notificationEventNames[1075] = "OBJECT_DELETED";
            notificationEventNames[1615] = "XQUERY_STATIC_TYPE";
            notificationEventNames[200] = "AUDIT_SERVER_OBJECT_MANAGEMENT_EVENT";
            notificationEventNames[1085] = "OLEDB_CALL_EVENT";
        }

        #endregion

        #region Overridable methods

        /// <summary>
        /// Both arguments are checked first and throw ArgumentNullException with the parameter name
        /// before any work is done.
        /// </summary>
        protected override void Check(Token token, CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The three symbol indices are passed unchanged to the inherited CheckActions, which
            // decides how they are used.
            CheckActions(token, context, new[] { 2192, 2186, 2696 });
        }

        /// <summary>
        /// Returns whatever the chosen handler returns. actionToken, precedingActions and context
        /// are passed through untouched in both branches.
        /// </summary>
        protected override bool ProcessActions(Token actionToken, int actionKey, ICollection<int> precedingActions,
            CheckerContext context)
        {
            // Keys missing from the table are left entirely to the base implementation, so this
            // override only adds event-name handling on top of it.
            if (!notificationEventNames.ContainsKey(actionKey))
            {
                return base.ProcessActions(actionToken, actionKey, precedingActions, context);
            }

            // Passing the table lets ProcessEvent resolve the key against this class's event
            // names.
            return ProcessEvent(actionToken, actionKey, precedingActions, context, notificationEventNames);
        }

        #endregion
    }
}
