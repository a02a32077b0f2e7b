using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelsaRen.Audit.Processor.Distributed.Parser;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Packages;
using SqlVersion = SelsaRen.Audit.SqlVersion;

namespace SelsaRen.Audit.Processor.Distributed.Managers
{
    /// <summary>
    /// Turns the auditing configuration into two traces, server first and database second, by
    /// replaying its filter on a dummy event.
    /// </summary>
    public class AuditingConfigurationToTraceTranslator
    {
        public AuditingConfigurationToTraceTranslator(string connectionString, string traceFolder, AuditingConfiguration auditingConfiguration)
        {
            ConnectionString = connectionString;
            TraceFolder = traceFolder;
            AuditingConfiguration = auditingConfiguration;
            // Runs in the constructor, so a bad version or empty configuration fails construction
            // with an exception.
            TraceManagers = Transalte();
        }

        public AuditingConfiguration AuditingConfiguration { get; private set; }
        public string ConnectionString { get; private set; }
        public string TraceFolder { get; private set; }
        public IEnumerable<TraceManager> TraceManagers { get; private set; }

        private IEnumerable<OperationType> Operations { get; set; }
        private SqlVersion Version { get; set; }

        private IEnumerable<TraceFilterParameter> GetAppParameters(bool isDatabaseFilter)
        {
            bool? areAppsIncluded = null;
            var apps = ExtractNames(AuditingConfiguration, ae => ae.ApplicationName, isDatabaseFilter, out areAppsIncluded);

            if (areAppsIncluded != null)
            {
                // Included names are joined with Or (A = x or A = y), excluded names with And (A
                // <> x and A <> y).
                var list = apps.Select(app => new TraceFilterParameter(TraceColumnId.ApplicationName, areAppsIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                    areAppsIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual, app)).ToList();
                // The first parameter is always joined with And so the whole group is added to the
                // filters before it.
                if (list.Count > 0)
                    list[0].LogicalOperation = TraceFilterLogicalOperator.And;
                return list;
            }

            return new List<TraceFilterParameter>();
        }

        private IEnumerable<TraceFilterParameter> GetDatabaseParameters(bool isDatabaseFilter)
        {
            bool? areDatabasesIncluded = null;
            var dbs = ExtractNames(AuditingConfiguration, ae => ae.DatabaseName, isDatabaseFilter, out areDatabasesIncluded);

            if (areDatabasesIncluded != null)
            {
                var list = dbs.Select(db => new TraceFilterParameter(TraceColumnId.DatabaseName, areDatabasesIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                    areDatabasesIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual, db)).ToList();
                if (list.Count > 0)
                    list[0].LogicalOperation = TraceFilterLogicalOperator.And;
                return list;
            }

            return new List<TraceFilterParameter>();
        }

        private IEnumerable<TraceFilterParameter> GetLoginParameters(bool isDatabaseFilter)
        {
            bool? areLoginsIncluded = null;
            var logins = ExtractNames(AuditingConfiguration, ae => ae.LoginName, isDatabaseFilter, out areLoginsIncluded);

            if (areLoginsIncluded != null)
            {
                var list = logins.Select(login => new TraceFilterParameter(TraceColumnId.LoginName, areLoginsIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                    areLoginsIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual, login)).ToList();
                if (list.Count > 0)
                    list[0].LogicalOperation = TraceFilterLogicalOperator.And;
                return list;
            }

            return new List<TraceFilterParameter>();
        }

        /// <summary>
        /// Unlike the server trace, this one also filters by database name.
        /// </summary>
        private TraceManager CreateDatabaseTrace()
        {
            var filterParams = new List<TraceFilterParameter>();
            filterParams.AddRange(GetLoginParameters(true));
            filterParams.AddRange(GetAppParameters(true));
            filterParams.AddRange(GetDatabaseParameters(true));

            // Events come from the database operations that exist on this server version, plus the
            // events always taken; the always-taken ones are not checked against the version.
            var events =
                TraceProperties.GetTraceEvents(
                    Operations.Where(o => Mappings.IsDatabaseOperation(o)).ToArray())
                    .Intersect(SqlVersionTraceProperties.EventsPerVersion[Version])
                    .Union(TraceProperties.ALWAYS_INCLUDED_DATABASE_EVENT_IDS).ToArray();

            var filename = TraceProperties.GenerateUniqueFileName(TraceFolder);
            return new TraceManager(ConnectionString, filename, events, filterParams.ToArray());
        }

        private TraceManager CreateServerTrace()
        {
            var filterParams = new List<TraceFilterParameter>();
            filterParams.AddRange(GetLoginParameters(false));
            filterParams.AddRange(GetAppParameters(false));

            var events =
                TraceProperties.GetTraceEvents(
                    Operations.Where(o => Mappings.IsServerOperation(o)).ToArray())
                    .Intersect(SqlVersionTraceProperties.EventsPerVersion[Version])
                    .Union(TraceProperties.ALWAYS_INCLUDED_SERVER_EVENT_IDS).ToArray();

            var filename = TraceProperties.GenerateUniqueFileName(TraceFolder);
            return new TraceManager(ConnectionString, filename, events, filterParams.ToArray());
        }

        /// <summary>
        /// A Like or NotLike on the property cannot be sent as a trace filter, so null is returned
        /// with isInclude null and matching is left to SQL parsing; callers must not enumerate the
        /// result when isInclude is null.
        /// </summary>
        public static string[] ExtractNames(AuditingConfiguration auditingConfiguration, Expression<Func<AuditEvent, object>> property, bool isDatabaseFilter, out bool? isInclude)
        {
            var propertyName = Meta.GetName<AuditEvent>(property);
            if (GetAllConditions(auditingConfiguration.FilterConditions).Any(p => p.PropertyName == propertyName && (p.MatchingOperation == MatchingOperation.Like || p.MatchingOperation == MatchingOperation.NotLike)))
            {
                isInclude = null;
                return null;//we can't to it LIKE - we'll to our SQL Parsing
            }
            return ExtractNamesInternal(auditingConfiguration, property, isDatabaseFilter, out isInclude);
        }

        /// <summary>
        /// Every property gets a non-null value so GetDefaults records each one; conditions on
        /// other properties are later pinned to these values.
        /// </summary>
        private static AuditEvent CreateDefaultAuditEvent()
        {
            return new AuditEvent()
            {
                ApplicationName = "1",
                ClientHostName = "1",
                ClientProcessId = 1,
                DatabaseId = 1,
                DatabaseName = "1",
                Duration = 1,
                Error = 1,
                Id = Guid.Empty,
                LoginName = "1",
                ObjectId = 1,
                ObjectName = "1",
                ObjectType =
                SqlObjectType.Aggregate,
                Operation =
               OperationType.Alter,
                SchemaName = "1",
                ServerName = "1",
                StartTime = new DateTimeOffset(1, 1, 1, 1, 1, 1, new TimeSpan(1, 1, 0)),
                Success = true,
                TextData = "1",
                TraceObjectType = 1,
                TransactionId = 1,
                AccessListTyped = new List<SqlObjectName> { new SqlObjectName("1.1") },
            };
        }

        /// <summary>
        /// Probes the filter with only the given property changing: if every listed value passes,
        /// they are included; if every one fails, excluded; a mix gives null and an empty array.
        /// </summary>
        private static string[] ExtractNamesInternal(AuditingConfiguration auditingCfg, Expression<Func<AuditEvent, object>> property, bool isDatabaseFilter, out bool? isInclude)
        {
            var propertyName = Meta.GetName<AuditEvent>(property);
            //try to check if the property values are included/excluded
            //get dummy event
            var dummyEvt = CreateDefaultAuditEvent();

            //remember the defaults and apply them on unhandled conditions 
            Dictionary<string, object> defaults = GetDefaults(dummyEvt);

            //reconfigure the auditing configuration
            //special actions because of other reasons:
            //1.server features are not to be checked when we are looking for database names
            //so we will return true and later on the databases will not be compared
            //2.database features are not to be checked when we are looking for login/app names
            //so we wiill return true and later on logins and apps will not be compared

            Action<Condition> specialAction = isDatabaseFilter ? new Action<Condition>(c => SpecialDatabaseFilterCondition(c, defaults)) :
                new Action<Condition>(c => SpecialServerFilterCondition(c, defaults));
            //remember all conditions that contain the property 
            var reconfigAudingCfg = ReconfigureConfiguration(auditingCfg, propertyName, defaults, specialAction);
            var filter = new CachedFilter(reconfigAudingCfg.FilterConditions, false);

            //for each value of the property check if the dummy event passes
            var elements = GetAllConditions(auditingCfg.FilterConditions)
                .Where(p => p.PropertyName == propertyName)
                .SelectMany(p => ((List<object>)p.Values).Cast<string>())
                .Distinct().ToList();

            var values = new Dictionary<string, bool>();

            var accessProperty = typeof(AuditEvent).GetProperty(propertyName);

            //first check if we will need to distinguish the elements 
            //by changing the property
            foreach (var param in elements)
            {
                accessProperty.SetValue(dummyEvt, param);
                values[param] = filter.PassesFilter(dummyEvt);
            }

            //when the check for all elements return true we need to distingusih them
            if (values.All(p => p.Value))
            {
                // we need to distinguish the elements because of the OR logical operator that connects them
                //set the property to a non existing value and see what happens
                accessProperty.SetValue(dummyEvt, Guid.NewGuid().ToString());

                // A random value that also passes means the property does not narrow the filter,
                // so no trace filter is made for it.
                if (filter.PassesFilter(dummyEvt))
                {
                    //hm...so this doesn't depend on the property at all?
                    //that must mean that there is no negative element (like Exclude) or a pattern like that
                    //return empty list - this will tell the caller that there isn't any check to be made on this element
                    isInclude = null;
                    return new string[] { };
                }
                //we know that all access elements passing means we need to include all of them individually
                isInclude = true;
                return values.Keys.ToArray();
            }
            //when the check for all elements return false we need to distingusih them
            if (values.All(p => !p.Value))
            {
                //we know that all access elements not-passing means we need to exclude all of them individually
                isInclude = false;
                return values.Keys.ToArray();
            }

            //we know that we will not be able to use the values we've got from checking the elements
            //one by one - there were some True and some False - so the column dosn't actually matter
            //in any way.

            isInclude = null;
            return new string[] { };
        }

        private static List<Condition> GetAllConditions(IEnumerable<Condition> conditions)
        {
            var list = new List<Condition>();
            // A null list yields an empty result, so callers can skip null checks.
            if (conditions == null) return list;
            foreach (var cond in conditions)
            {
                list.Add(cond);
                // Flattens nested conditions depth first, parent before children.
                if (cond.NextConditions != null && cond.NextConditions.Count > 0)
                    list.AddRange(GetAllConditions(cond.NextConditions));
            }
            return list;
        }

        private static Dictionary<string, object> GetDefaults(AuditEvent aEvent)
        {
            var defaults = new Dictionary<string, object>();
            var props = aEvent.GetType().GetProperties();
            foreach (var prop in props)
            {
                var value = prop.GetValue(aEvent);
                // Properties that read null get no entry, so reconfiguring a condition on such a
                // property would throw on the missing key.
                if (value != null) defaults[prop.Name] = value;
            }
            return defaults;
        }

        private static IEnumerable<OperationType> GetOperations(AuditingConfiguration auditingCfg)
        {
            //get dummy event
            var dummyEvt = CreateDefaultAuditEvent();

            //remember the defaults and apply them on unhandled conditions 
            Dictionary<string, object> defaults = GetDefaults(dummyEvt);

            //reconfigure the auditing configuration
            //remember all conditions that contain the Operation 
            var reconfigAudingCfg = ReconfigureConfiguration(auditingCfg, Meta.GetName<AuditEvent>(p => p.Operation), defaults);
            var filter = new CachedFilter(reconfigAudingCfg.FilterConditions, false);

            var opList = new List<OperationType>();

            // Every known operation is tried against a filter where only Operation varies; those
            // that pass are the audited operations.
            foreach (OperationType param in Mappings.AllOperationTypes)
            {
                dummyEvt.Operation = param;
                if (filter.PassesFilter(dummyEvt)) opList.Add(param);
            }

            return opList;
        }

        private static void ReconfigureConditions(IEnumerable<Condition> conditions, string propertyNameToCheck, Dictionary<string, object> defaults, Action<Condition> customAction = null)
        {
            foreach (var cond in conditions)
            {
                // The condition on the checked property is left untouched; its nested conditions
                // are still visited.
                if (cond.PropertyName != propertyNameToCheck)
                {
                    if (customAction == null)
                    {
                        cond.MatchingOperation = MatchingOperation.Equal;
                        cond.Values = new List<object>() { defaults[cond.PropertyName] };
                    }
                    else
                    {
                        customAction(cond);
                    }
                }
                // Assumes NextConditions is never null here, unlike in GetAllConditions.
                if (cond.NextConditions.Count > 0)
                    ReconfigureConditions(cond.NextConditions, propertyNameToCheck, defaults, customAction);
            }
        }

        private static AuditingConfiguration ReconfigureConfiguration(AuditingConfiguration old, string propertyNameToCheck, Dictionary<string, object> defaults, Action<Condition> customAction = null)
        {
            // Works on a copy built from the old configuration so the caller's conditions are not
            // rewritten, as long as that constructor copies the conditions.
            var cfg = new AuditingConfiguration(old);
            ReconfigureConditions(cfg.FilterConditions, propertyNameToCheck, defaults, customAction);
            return cfg;
        }

        private static void SpecialDatabaseFilterCondition(Condition c, Dictionary<string, object> defaults)
        {
            var opName = Meta.GetName<AuditEvent>(p => p.Operation);
            if (c.PropertyName == opName)
            {
                // A NotEqual or any server operation makes the condition Equal to None, which the
                // dummy event never has, so that condition fails.
                bool any = c.MatchingOperation == MatchingOperation.NotEqual || ((List<object>)c.Values).Cast<OperationType>().Any(o => Mappings.IsServerOperation(o));

                c.MatchingOperation = MatchingOperation.Equal;
                c.Values = new List<object>() { any ? OperationType.None : defaults[c.PropertyName] };
            }
            else
            {
                c.MatchingOperation = MatchingOperation.Equal;
                c.Values = new List<object>() { defaults[c.PropertyName] };
            }
        }

        private static void SpecialServerFilterCondition(Condition c, Dictionary<string, object> defaults)
        {
            var opName = Meta.GetName<AuditEvent>(p => p.Operation);
            if (c.PropertyName == opName)
            {
                // Mirror of the database case: a NotEqual or any database operation sets the
                // condition to Equal None.
                bool any = c.MatchingOperation == MatchingOperation.NotEqual || ((List<object>)c.Values).Cast<OperationType>().Any(o => Mappings.IsDatabaseOperation(o));

                c.MatchingOperation = MatchingOperation.Equal;
                c.Values = new List<object>() { any ? OperationType.None : defaults[c.PropertyName] };
            }
            else
            {
                c.MatchingOperation = MatchingOperation.Equal;
                c.Values = new List<object>() { defaults[c.PropertyName] };
            }
        }

        private TraceManager[] Transalte()
        {
            // The version must be known before building traces because the event lists depend on
            // it.
            Version = SelsaRen.Audit.SqlHelper.ServerVersion(ConnectionString);
            if (Version == SqlVersion.None) throw new TraceException("Failed to parse SQL Server version while configuring the trace query.");

            // An empty filter would select no operations, so construction is refused.
            if (AuditingConfiguration.FilterConditions.Count == 0) throw new ArgumentException("auditingConfiguration.FilterConditions is empty, please include at least one operation.");

            Operations = GetOperations(AuditingConfiguration);

            var serverTrace = CreateServerTrace();
            var dbTrace = CreateDatabaseTrace();
            return new TraceManager[] { serverTrace, dbTrace };
        }
    }

    public class TraceFilterParameter
    {
        /// <summary>
        /// LogicalOperation stays settable so the first parameter of a group can be changed to And
        /// afterwards.
        /// </summary>
        public TraceFilterParameter(TraceColumnId columnId, TraceFilterLogicalOperator logicalOperation,
            TraceFilterComparisonOperator comparisonOperation, object value)
        {
            ColumnId = columnId;
            LogicalOperation = logicalOperation;
            ComparisonOperation = comparisonOperation;
            Value = value;
        }

        public TraceColumnId ColumnId { get; private set; }
        public TraceFilterComparisonOperator ComparisonOperation { get; private set; }
        public TraceFilterLogicalOperator LogicalOperation { get; set; }
        public object Value { get; private set; }
    }
}
