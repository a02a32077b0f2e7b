/*
 * Adapts the DDL trigger action checker to event notifications. Check hands the base CheckActions
 * three symbol indices. The ProcessActions override then routes each action key. Keys found in the
 * notification-event table go to the base's static ProcessEvent, which also receives that table.
 * All other keys are processed exactly as the trigger checker does. The table is built once in the
 * static constructor and only read afterward.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Trigger.ActionList;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.EventNotification
{
  /// <summary>
  /// Inherits the action traversal from DdlTriggerActionDuplicationChecker and changes only which
  /// keys are handled as notification events.
  /// </summary>
  internal class EventNotificationActionDuplicationChecker : DdlTriggerActionDuplicationChecker
  {
    /// <summary>
    /// Maps a symbol index to the upper-case event name for that index. It is shared by every
    /// instance. Only the static constructor writes to it; afterward it is used for key lookups and
    /// passed whole to ProcessEvent.
    /// </summary>
    private static readonly IDictionary<int, string> notificationEventNames = new Dictionary<int, string>();

    /// <summary>
    /// Runs once, before the type is first used, so the table is complete before any Check call can
    /// reach ProcessActions.
    /// </summary>
    static EventNotificationActionDuplicationChecker()
    {
      // Entries are assigned through the indexer, not Add, so a repeated key would silently
      // replace the earlier name instead of throwing. As listed, all 97 keys are distinct. Lookups
      // do not depend on the order in which keys are inserted.
      EventNotificationActionDuplicationChecker.notificationEventNames[1201] = "QUEUE_ACTIVATION";
      EventNotificationActionDuplicationChecker.notificationEventNames[252] = "BROKER_QUEUE_DISABLED";
      EventNotificationActionDuplicationChecker.notificationEventNames[168] = "AUDIT_ADD_DB_USER_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[202] = "AUDIT_SERVER_OPERATION_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1087] = "OLEDB_ERRORS";
      EventNotificationActionDuplicationChecker.notificationEventNames[172] = "AUDIT_ADDLOGIN_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[203] = "AUDIT_SERVER_PRINCIPAL_IMPERSONATION_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1088] = "OLEDB_PROVIDER_INFORMATION";
      EventNotificationActionDuplicationChecker.notificationEventNames[169] = "AUDIT_ADD_LOGIN_TO_SERVER_ROLE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[204] = "AUDIT_SERVER_PRINCIPAL_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1089] = "OLEDB_QUERYINTERFACE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[170] = "AUDIT_ADD_MEMBER_TO_DB_ROLE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[205] = "AUDIT_SERVER_SCOPE_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1187] = "QN_DYNAMICS";
      EventNotificationActionDuplicationChecker.notificationEventNames[171] = "AUDIT_ADD_ROLE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[243] = "BLOCKED_PROCESS_REPORT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1188] = "QN_PARAMETER_TABLE";
      EventNotificationActionDuplicationChecker.notificationEventNames[173] = "AUDIT_APP_ROLE_CHANGE_PASSWORD_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[429] = "DATA_FILE_AUTO_GROW";
      EventNotificationActionDuplicationChecker.notificationEventNames[1189] = "QN_SUBSCRIPTION";
      EventNotificationActionDuplicationChecker.notificationEventNames[174] = "AUDIT_BACKUP_RESTORE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[430] = "DATA_FILE_AUTO_SHRINK";
      EventNotificationActionDuplicationChecker.notificationEventNames[1190] = "QN_TEMPLATE";
      EventNotificationActionDuplicationChecker.notificationEventNames[175] = "AUDIT_CHANGE_AUDIT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[438] = "DATABASE_MIRRORING_STATE_CHANGE";
      EventNotificationActionDuplicationChecker.notificationEventNames[1351] = "SERVER_MEMORY_CHANGE";
      EventNotificationActionDuplicationChecker.notificationEventNames[176] = "AUDIT_CHANGE_DATABASE_OWNER";
      EventNotificationActionDuplicationChecker.notificationEventNames[540] = "DEADLOCK_GRAPH";
      EventNotificationActionDuplicationChecker.notificationEventNames[1380] = "SHOWPLAN_ALL_FOR_QUERY_COMPILE";
      EventNotificationActionDuplicationChecker.notificationEventNames[178] = "AUDIT_DATABASE_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[564] = "DEPRECATION_ANNOUNCEMENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1383] = "SHOWPLAN_XML_FOR_QUERY_COMPILE";
      EventNotificationActionDuplicationChecker.notificationEventNames[179] = "AUDIT_DATABASE_OBJECT_ACCESS_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[565] = "DEPRECATION_FINAL_SUPPORT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1382] = "SHOWPLAN_XML";
      EventNotificationActionDuplicationChecker.notificationEventNames[180] = "AUDIT_DATABASE_OBJECT_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[684] = "ERRORLOG";
      EventNotificationActionDuplicationChecker.notificationEventNames[1384] = "SHOWPLAN_XML_STATISTICS_PROFILE";
      EventNotificationActionDuplicationChecker.notificationEventNames[181] = "AUDIT_DATABASE_OBJECT_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[689] = "EVENTLOG";
      EventNotificationActionDuplicationChecker.notificationEventNames[1405] = "SORT_WARNINGS";
      EventNotificationActionDuplicationChecker.notificationEventNames[182] = "AUDIT_DATABASE_OBJECT_TAKE_OWNERSHIP_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[691] = "EXCEPTION";
      EventNotificationActionDuplicationChecker.notificationEventNames[1407] = "SP_CACHEINSERT";
      EventNotificationActionDuplicationChecker.notificationEventNames[183] = "AUDIT_DATABASE_OPERATION_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[692] = "EXCHANGE_SPILL_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1408] = "SP_CACHEMISS";
      EventNotificationActionDuplicationChecker.notificationEventNames[184] = "AUDIT_DATABASE_PRINCIPAL_IMPERSONATION_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[697] = "EXECUTION_WARNINGS";
      EventNotificationActionDuplicationChecker.notificationEventNames[1409] = "SP_CACHEREMOVE";
      EventNotificationActionDuplicationChecker.notificationEventNames[185] = "AUDIT_DATABASE_PRINCIPAL_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[776] = "FT_CRAWL_ABORTED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1410] = "SP_RECOMPILE";
      EventNotificationActionDuplicationChecker.notificationEventNames[186] = "AUDIT_DATABASE_SCOPE_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[777] = "FT_CRAWL_STARTED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1417] = "SQL_STMTRECOMPILE";
      EventNotificationActionDuplicationChecker.notificationEventNames[187] = "AUDIT_DBCC_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[778] = "FT_CRAWL_STOPPED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1499] = "TRACE_FILE_CLOSE";
      // Keys 167 through 205 carry the AUDIT_ names, with no entries at 177, 188 or 201. An action
      // with one of those three keys therefore goes to the base handling.
      EventNotificationActionDuplicationChecker.notificationEventNames[189] = "AUDIT_LOGIN";
      EventNotificationActionDuplicationChecker.notificationEventNames[807] = "HASH_WARNING";
      EventNotificationActionDuplicationChecker.notificationEventNames[1553] = "USER_ERROR_MESSAGE";
      EventNotificationActionDuplicationChecker.notificationEventNames[190] = "AUDIT_LOGIN_CHANGE_PASSWORD_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[927] = "LOCK_DEADLOCK";
      // Keys 1554 through 1563 run consecutively and map to USERCONFIGURABLE_0 through
      // USERCONFIGURABLE_9. The key minus 1554 gives the suffix, for example 1557 maps to
      // USERCONFIGURABLE_3.
      EventNotificationActionDuplicationChecker.notificationEventNames[1554] = "USERCONFIGURABLE_0";
      EventNotificationActionDuplicationChecker.notificationEventNames[191] = "AUDIT_LOGIN_CHANGE_PROPERTY_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[928] = "LOCK_DEADLOCK_CHAIN";
      EventNotificationActionDuplicationChecker.notificationEventNames[1555] = "USERCONFIGURABLE_1";
      EventNotificationActionDuplicationChecker.notificationEventNames[192] = "AUDIT_LOGIN_FAILED";
      EventNotificationActionDuplicationChecker.notificationEventNames[929] = "LOCK_ESCALATION";
      EventNotificationActionDuplicationChecker.notificationEventNames[1556] = "USERCONFIGURABLE_2";
      EventNotificationActionDuplicationChecker.notificationEventNames[193] = "AUDIT_LOGIN_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[932] = "LOG_FILE_AUTO_GROW";
      EventNotificationActionDuplicationChecker.notificationEventNames[1557] = "USERCONFIGURABLE_3";
      EventNotificationActionDuplicationChecker.notificationEventNames[194] = "AUDIT_LOGOUT";
      EventNotificationActionDuplicationChecker.notificationEventNames[933] = "LOG_FILE_AUTO_SHRINK";
      EventNotificationActionDuplicationChecker.notificationEventNames[1558] = "USERCONFIGURABLE_4";
      EventNotificationActionDuplicationChecker.notificationEventNames[195] = "AUDIT_SCHEMA_OBJECT_ACCESS_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1003] = "MISSING_COLUMN_STATISTICS";
      EventNotificationActionDuplicationChecker.notificationEventNames[1559] = "USERCONFIGURABLE_5";
      EventNotificationActionDuplicationChecker.notificationEventNames[167] = "AUDIT__SCHEMA_OBJECT_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1004] = "MISSING_JOIN_PREDICATE";
      EventNotificationActionDuplicationChecker.notificationEventNames[1560] = "USERCONFIGURABLE_6";
      EventNotificationActionDuplicationChecker.notificationEventNames[196] = "AUDIT_SCHEMA_OBJECT_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1012] = "MOUNT_TAPE";
      EventNotificationActionDuplicationChecker.notificationEventNames[1561] = "USERCONFIGURABLE_7";
      EventNotificationActionDuplicationChecker.notificationEventNames[197] = "AUDIT_SCHEMA_OBJECT_TAKE_OWNERSHIP_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1073] = "OBJECT_ALTERED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1562] = "USERCONFIGURABLE_8";
      EventNotificationActionDuplicationChecker.notificationEventNames[198] = "AUDIT_SERVER_ALTER_TRACE_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1074] = "OBJECT_CREATED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1563] = "USERCONFIGURABLE_9";
      EventNotificationActionDuplicationChecker.notificationEventNames[199] = "AUDIT_SERVER_OBJECT_GDR_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1075] = "OBJECT_DELETED";
      EventNotificationActionDuplicationChecker.notificationEventNames[1615] = "XQUERY_STATIC_TYPE";
      EventNotificationActionDuplicationChecker.notificationEventNames[200] = "AUDIT_SERVER_OBJECT_MANAGEMENT_EVENT";
      EventNotificationActionDuplicationChecker.notificationEventNames[1085] = "OLEDB_CALL_EVENT";
    }

    /// <summary>
    /// Validates its arguments before any traversal, so a null token or context throws
    /// ArgumentNullException and nothing is reported.
    /// </summary>
    protected override void Check(Token token, CheckerContext context)
    {
      if (token == null)
        throw new ArgumentNullException(nameof (token));
      if (context == null)
        throw new ArgumentNullException(nameof (context));
      // The three symbol indices are passed to the base CheckActions as an array. This is the only
      // place the set differs from what the trigger checker would pass, and a new array is built
      // on each call.
      this.CheckActions(token, context, new List<int>()
      {
        2192,
        2186,
        2696
      }.ToArray());
    }

    /// <summary>
    /// Chooses the handler for one action key. The override is consulted for every key the base
    /// hands it, including keys that are not notification events.
    /// </summary>
    protected override bool ProcessActions(Token actionToken, int actionKey, ICollection<int> precedingActions, CheckerContext context)
    {
      // A key present in notificationEventNames, such as 1201, goes to ProcessEvent together with
      // the table. Any other key, such as 177, goes to base.ProcessActions. The result is whatever
      // the chosen call returns.
      return !EventNotificationActionDuplicationChecker.notificationEventNames.ContainsKey(actionKey) ? base.ProcessActions(actionToken, actionKey, precedingActions, context) : DdlTriggerActionDuplicationChecker.ProcessEvent(actionToken, actionKey, precedingActions, context, EventNotificationActionDuplicationChecker.notificationEventNames);
    }
  }
}
