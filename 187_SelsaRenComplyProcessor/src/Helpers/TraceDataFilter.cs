/*
 * Decides whether each audit trace event is kept, based on the auditing configuration, and
 * annotates the kept event with its parsed SQL operation. The constructor builds one prepared
 * filter for the server, one default database filter and one filter per configured database.
 * PassesEventFilters first drops empty events that are not reportable, then sends each
 * non-always-included event class through the filter chosen by its database name. Statement text
 * is parsed on SqlParserPool, and both the filter checks and UpdateTraceEvent block on that task's
 * result. Each event that passes is also wrapped in a CheckDataAlertsMessage and queued on the
 * parent actor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Processor.Helpers;

namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// Class used for filtering Events data based on Configuration using Trace data
    /// </summary>
    internal sealed class TraceDataFilter : ActorObject
    {
        /// <summary>
        /// Stored procedure names are compared with == against this constant, so the match is exact
        /// and case-sensitive.
        /// </summary>
        private const string SP_RENAME_NAME = "sp_rename";

        /// <summary>
        /// The nested PreparedFilter reads this through m_parent for ExcludeSystemObjects and
        /// AuditAllNewObjectsDetected.
        /// </summary>
        private readonly Configuration m_configuration;
        private PreparedFilter m_serverFilter;
        private PreparedFilter m_defaultDatabaseFilter;
        /// <summary>
        /// Null when there are no database configurations; a value is null for a database
        /// configured as Exclude.
        /// </summary>
        private Dictionary<SqlObjectName, PreparedFilter> m_databaseFilters;

        /// <summary>
        /// Keys and values are the same and only ContainsKey is used, so this acts as a set. These
        /// login and logout classes are kept even when they have no TextData.
        /// </summary>
        internal static readonly SortedDictionary<TraceEventId, TraceEventId> ReportableEventsIds
            = new SortedDictionary<TraceEventId, TraceEventId>()
                  {
                      { TraceEventId.AuditLoginFailed, TraceEventId.AuditLoginFailed },
                      { TraceEventId.AuditLogin, TraceEventId.AuditLogin },
                      { TraceEventId.AuditLogout, TraceEventId.AuditLogout }
                  };

        private static readonly Regex DML_REGEX = new Regex(@"(INSERT|UPDATE|DELETE|MERGE|WRITETEXT|UPDATETEXT|INTO)\s+",
            RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex QUERY_REGEX = new Regex(@"(SELECT|READTEXT)\s+",
            RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Constructor
        /// </summary>
        internal TraceDataFilter(TraceFileCollectingActor parent, Configuration config)
            : base(parent)
        {
            // PrepareFilters comes last because it reads m_configuration.
            CodeContract.ArgumentNotNull(config, "config");
            m_configuration = config;
            PrepareFilters();
        }

        /// <summary>
        /// Determines if Event has passed filter or not.
        /// </summary>
        internal bool PassesEventFilters(AuditEvent traceEvent)
        {
            // The event is dropped here only when it has no TextData and its class is neither
            // reportable nor always included.
            if (ShouldIgnore(traceEvent))
            {
                // set reference to null to collect the garbage
                traceEvent = null;
                return false;
            }

            if (traceEvent.EventClass != null)
            {
                TraceEventId id;
                // An event class that cannot be converted only produces a warning. The event still
                // reaches the alert queue and returns true.
                if (!ComplyTraceProperties.TryConvertValueToEnum(traceEvent.EventClass.Value, out id))
                {
                    Parent.WriteWarningEvent(Resources.TRACE_DATA_UNKNOWN_EVENT_CLASS_WARNING, traceEvent.EventClass.Value);
                }
                else if (!ComplyTraceProperties.IsAlwaysIncludedEvent(id))
                {
                    // Always-included classes skip this check. For example, a statement event for
                    // an excluded database gets a null filter and is rejected here.
                    if (!PassesEventFilters(id, traceEvent))
                    {
                        // set reference to null to collect the garbage
                        traceEvent = null;
                        return false;
                    }
                }
            }
            else
            {
                // An event with no class is also kept after the warning.
                Parent.WriteWarningEvent(Resources.TRACE_DATA_EVENT_CLASS_NULL);
            }

            if (traceEvent != null)
            {
                var checkDataAlertsMessage = new CheckDataAlertsMessage(new AuditEvent(traceEvent));
                Parent.EnqueueMessage(checkDataAlertsMessage);
            }

            return true;
        }

        private bool ShouldIgnore(AuditEvent traceEvent)
        {
            // ignore Trace event if reporting is not enabled for it
            bool isEmptyTextData = String.IsNullOrEmpty(traceEvent.TextData);
            // With a null EventClass this is false, so an empty event with no class is not
            // ignored.
            bool isIgnored = traceEvent.EventClass != null
                             && !ReportableEventsIds.ContainsKey((TraceEventId)traceEvent.EventClass.Value)
                             && !ComplyTraceProperties.IsAlwaysIncludedEvent((TraceEventId)traceEvent.EventClass.Value);

            return isEmptyTextData && isIgnored;
        }

        /// <summary>
        /// Determine if the Event passed filter and return corresponding result
        /// </summary>
        private bool PassesEventFilters(TraceEventId eventId, AuditEvent auditEvent)
        {
            bool result = false;

            // Null means the event's database has no usable filter, either because it is excluded
            // or because new databases are not audited.
            PreparedFilter preparedFilter = GetCorrespondingFilter(auditEvent);

            // return false if there is no corresponding Database Auditing Configuration.
            if (preparedFilter == null)
            {
                return result;
            }

            // Parsing starts before the switch so it runs alongside the filter lookup. It is only
            // scheduled when there is text, so the task can be null further on.
            Task<SqlParsedObject> parseObjectNamesTask = null;
            if (!String.IsNullOrEmpty(auditEvent.TextData))
            {
                parseObjectNamesTask = SqlParserPool.ScheduleParsingForObjectNames(auditEvent.TextData);
            }

            switch (eventId)
            {
                case TraceEventId.SQLStmtCompleted:
                case TraceEventId.SPStmtCompleted:
                    // A statement event with no text passes without any category check.
                    result = parseObjectNamesTask == null || preparedFilter.PassesSqlStmtFilter(auditEvent, parseObjectNamesTask);
                    break;

                case TraceEventId.RPCCompleted:
                case TraceEventId.SPCompleted:
                    // Stored procedure events are judged on ObjectName, not on parsed text.
                    result = preparedFilter.PassesSpFilter(auditEvent);
                    break;

                case TraceEventId.ObjectCreated:
                case TraceEventId.ObjectDeleted:
                case TraceEventId.ObjectAltered:
                    result = preparedFilter.PassesDdlFilter(auditEvent);
                    break;

                // Any other non-always-included class passes once a filter exists.
                default:
                    result = true;
                    break;
            }

            // This runs whether or not the event passed, and it blocks until parsing finishes.
            UpdateTraceEvent(auditEvent, parseObjectNamesTask);
            return result;
        }

        private void UpdateTraceEvent(AuditEvent auditEvent, Task<SqlParsedObject> parseObjectNamesTask)
        {
            if (parseObjectNamesTask == null)
            {
                // The two fixed operation codes set here and below tell "no text to parse" apart
                // from "parse failed".
                auditEvent.OperationCategory = SqlOperationCategory.None;
                auditEvent.Operation = 10001;
                return;
            }
            if (parseObjectNamesTask.Result.ErrorParsing)
            {
                auditEvent.OperationCategory = SqlOperationCategory.None;
                auditEvent.Operation = 10000;
                return;
            }

            auditEvent.Operation = parseObjectNamesTask.Result.Operation;
            auditEvent.OperationCategory = parseObjectNamesTask.Result.Category;

            // Operations 5, 3 and 4 receive the access list, and when exactly one object was
            // parsed they also receive its name and schema. Operation 2 receives only the access
            // list.
            if (parseObjectNamesTask.Result.Operation == 5 ||
                parseObjectNamesTask.Result.Operation == 3 ||
                parseObjectNamesTask.Result.Operation == 4)
            {
                auditEvent.AccessList = parseObjectNamesTask.Result.GetAccessListAsXml();

                if (parseObjectNamesTask.Result.ObjectNames.Count == 1)
                {
                    auditEvent.ObjectName = parseObjectNamesTask.Result.ObjectNames[0].ToString();
                    auditEvent.SchemaName = parseObjectNamesTask.Result.ObjectNames[0].Schema;
                }
            }
            else if (parseObjectNamesTask.Result.Operation == 2)
            {
                auditEvent.AccessList = parseObjectNamesTask.Result.GetAccessListAsXml();
            }
        }

        /// <summary>
        /// Prepare all the filters.
        /// </summary>
        private void PrepareFilters()
        {
            // The server filter is built from a bare category list, so it has no object name
            // rules.
            m_serverFilter = new PreparedFilter(this, m_configuration.ServerAuditedCategories);
            // The default filter uses a freshly built default database configuration. It serves
            // databases that have no entry of their own.
            m_defaultDatabaseFilter = new PreparedFilter(this, new DatabaseAuditingConfigurationBuilder().BuildConfiguration());

            var databaseConfigurations = m_configuration.DatabasesConfigurations;
            if (databaseConfigurations == null || databaseConfigurations.Count == 0)
            {
                // A null map makes GetCorrespondingFilter decide with AuditAllNewDatabasesDetected
                // instead.
                m_databaseFilters = null;
            }
            else
            {
                m_databaseFilters = new Dictionary<SqlObjectName, PreparedFilter>();

                foreach (var configurationPair in databaseConfigurations)
                {
                    // A database whose option is Exclude is stored with a null filter. Its events
                    // then find no filter and fail, instead of falling back to the default filter.
                    m_databaseFilters[configurationPair.Key] = configurationPair.Value.DatabaseFilterOption != FilterOption.Exclude
                        ? new PreparedFilter(this, configurationPair.Value)
                        : null;
                }
            }
        }

        /// <summary>
        /// Return corresponding PreparedFilter object from configuration based on database name.
        /// </summary>
        private PreparedFilter GetCorrespondingFilter(AuditEvent auditEvent)
        {
            // An event without a database name is judged by the server categories.
            if (auditEvent.DatabaseName == null)
            {
                return m_serverFilter;
            }

            if (m_databaseFilters == null)
            {
                // This applies only when no database is configured at all.
                return m_configuration.AuditAllNewDatabasesDetected
                    ? m_defaultDatabaseFilter
                    : null;
            }

            // Once any database is configured, an unlisted or empty-named database gets the
            // default filter regardless of AuditAllNewDatabasesDetected. For example, with only
            // "A" configured, an event in "B" is judged by the default filter. With no
            // configurations and the flag false, the same event gets null and is rejected.
            SqlObjectName auditedDatabase = new SqlObjectName(auditEvent.DatabaseName);

            PreparedFilter result;
            return string.IsNullOrEmpty(auditedDatabase.Name) || !m_databaseFilters.TryGetValue(auditedDatabase, out result)
                ? m_defaultDatabaseFilter
                : result;
        }

        #region Nested types
        /// <summary>
        /// Nested private class for holding prepared filtering structs
        /// </summary>
        private sealed class PreparedFilter
        {
            private readonly TraceDataFilter m_parent;

            private bool m_dmlAuditingOn;
            private bool m_queryAuditingOn;
            private bool m_executeAuditingOn;
            private bool m_backupRestoreAuditingOn;
            private bool m_ddlAuditingOn;
            private bool m_securityAuditingOn;

            /// <summary>
            /// Null for filters built from a category list. In that case the object checks fall
            /// back to AuditAllNewObjectsDetected.
            /// </summary>
            private readonly Dictionary<SqlObjectName, FilterOption> m_objectNameFilters;

            /// <summary>
            /// Constructor
            /// </summary>
            internal PreparedFilter(TraceDataFilter parent, IEnumerable<SqlOperationCategory> categories)
            {
                CodeContract.ArgumentNotNull(categories, "categories");

                m_parent = parent;

                PrepareAuditingCategoryFlags(categories);
            }

            /// <summary>
            /// Constructor
            /// </summary>
            internal PreparedFilter(TraceDataFilter parent, DatabaseAuditingConfiguration dbAuditConfig)
            {
                CodeContract.ArgumentNotNull(dbAuditConfig, "dbAuditConfig");

                m_parent = parent;

                PrepareAuditingCategoryFlags(dbAuditConfig.TraceAuditedCategories);
                // Only this constructor loads object rules, taken from the database configuration.
                m_objectNameFilters = dbAuditConfig.GetDeepCopyObjectNameFilters();
            }

            /// <summary>
            /// Determines if SQLStatement has passed filter or not.
            /// </summary>
            internal bool PassesSqlStmtFilter(AuditEvent auditEvent, Task<SqlParsedObject> parseObjectNamesTask)
            {
                // check for DML operations
                if (m_dmlAuditingOn
                    && parseObjectNamesTask.Result.Category == SqlOperationCategory.Dml
                    && PassesObjectNameFilter(parseObjectNamesTask))
                {
                    // Categories are tried in a fixed order. Security and backup/restore
                    // statements pass on their category flag alone, without object name rules.
                    return true;
                }

                // check for queries
                if (m_queryAuditingOn
                    && parseObjectNamesTask.Result.Category == SqlOperationCategory.Query
                    && PassesObjectNameFilter(parseObjectNamesTask))
                {
                    // Enumerable.All returns true for an empty access list, so with
                    // ExcludeSystemObjects set, a query with no accessed objects is rejected as
                    // well.
                    if (m_parent.m_configuration.ExcludeSystemObjects
                        && parseObjectNamesTask.Result.AccessList.All(p => p.Name.StartsWith("sys.", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                // check for permission & security changes
                if (m_securityAuditingOn
                    && parseObjectNamesTask.Result.Category == SqlOperationCategory.SecurityAuditing)
                {
                    return true;
                }

                // check for any EXECUTE command
                if (m_executeAuditingOn
                    && parseObjectNamesTask.Result.Category == SqlOperationCategory.Execute
                    && PassesObjectNameFilter(parseObjectNamesTask))
                {
                    return true;
                }

                // check for backup/restore
                if (m_backupRestoreAuditingOn
                    && parseObjectNamesTask.Result.Category == SqlOperationCategory.BackupRestore)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Determines if Stored Procedure has passed filter or not.
            /// </summary>
            internal bool PassesSpFilter(AuditEvent auditEvent)
            {
                // check for executes
                if (m_executeAuditingOn && PassesObjectNameFilter(auditEvent.ObjectName))
                {
                    // With execute auditing on, a null ObjectName passes, because the string
                    // overload returns true for null.
                    return true;
                }
                // check for sp_rename operations
                if (m_ddlAuditingOn &&
                    auditEvent.ObjectName != null && auditEvent.ObjectName == SP_RENAME_NAME)
                {
                    // sp_rename passes under DDL auditing even when execute auditing is off or the
                    // object rules reject it.
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Determines if DDL has passed filter or not.
            /// </summary>
            internal bool PassesDdlFilter(AuditEvent auditEvent)
            {
                // The outcome here depends only on the object name rules; no category flag is
                // read.
                return PassesObjectNameFilter(auditEvent.ObjectName);
            }

            /// <summary>
            /// Determines if object name string has passed filter or not.
            /// </summary>
            internal bool PassesObjectNameFilter(string objectName)
            {
                if (objectName == null)
                {
                    // A missing name counts as passing. This differs from the SqlObjectName
                    // overload, which uses AuditAllNewObjectsDetected.
                    return true;
                }

                // parse the string object name into an object and pass it to next method
                return PassesObjectNameFilter(new SqlObjectName(objectName));
            }

            /// <summary>
            /// Determines if SqlObjectName object has passed filter or not.
            /// </summary>
            internal bool PassesObjectNameFilter(SqlObjectName objectName)
            {
                if (objectName == null
                    || string.IsNullOrEmpty(objectName.Name)
                    || m_objectNameFilters == null || m_objectNameFilters.Count == 0)
                {
                    // Without a usable name or any rules, the choice falls to the new-object
                    // setting.
                    return m_parent.m_configuration.AuditAllNewObjectsDetected;
                }

                FilterOption objectNameFilter;
                if (!m_objectNameFilters.TryGetValue(objectName, out objectNameFilter))
                {
                    // The schema comparison is exact, so a differently cased "SYS" takes the
                    // new-object path. For example, with rules {dbo.T: Exclude}, dbo.T fails, an
                    // unlisted sys.objects fails when ExcludeSystemObjects is set, and an unlisted
                    // dbo.U follows AuditAllNewObjectsDetected.
                    if (objectName.Schema != "sys")
                    {
                        return m_parent.m_configuration.AuditAllNewObjectsDetected;
                    }

                    // for 'sys' schema objects return systemObjectsOn flag
                    return !m_parent.m_configuration.ExcludeSystemObjects;
                }

                // Any explicit option other than Include rejects the object.
                return objectNameFilter == FilterOption.Include;
            }


            /// <summary>
            /// Determines if exists at least one object name in the given SqlParsedObject object name collection that has passed the filter.
            /// </summary>
            internal bool PassesObjectNameFilter(Task<SqlParsedObject> objectNamesAsync)
            {
                if (objectNamesAsync == null)
                {
                    // A null task, a null result or an empty name list all pass, so statements
                    // whose objects are unknown are not dropped here.
                    return true;
                }
                SqlParsedObject parsedObject = objectNamesAsync.Result;
                if (parsedObject == null)
                {
                    return true;
                }
                if (parsedObject.ObjectNames == null || parsedObject.ObjectNames.Count == 0)
                {
                    return true;
                }

                // True as soon as one parsed name passes the rules above, so a statement touching
                // both an excluded and an included object is kept.
                return parsedObject.ObjectNames.Any(PassesObjectNameFilter);
            }

            #region Private Helper methods
            /// <summary>
            /// Prepares cached auditing category flags.
            /// </summary>
            private void PrepareAuditingCategoryFlags(IEnumerable<SqlOperationCategory> categories)
            {
                CodeContract.ArgumentNotNull(categories, "categories");

                // Caching these flags means each event reads a bool instead of searching the
                // category collection again.
                m_dmlAuditingOn = categories.Contains(SqlOperationCategory.Dml);
                m_queryAuditingOn = categories.Contains(SqlOperationCategory.Query);
                m_executeAuditingOn = categories.Contains(SqlOperationCategory.Execute);
                m_ddlAuditingOn = categories.Contains(SqlOperationCategory.Ddl);
                m_securityAuditingOn = categories.Contains(SqlOperationCategory.SecurityAuditing);
                m_backupRestoreAuditingOn = categories.Contains(SqlOperationCategory.BackupRestore);
            }
            #endregion
        }
        #endregion
    }
}
