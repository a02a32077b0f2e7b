/*
 * Turns an AuditingConfiguration's filter conditions into two SQL Server trace definitions, one
 * for server-level and one for database-level events. The constructor does all the work: it checks
 * the connection and server version, works out which operation types the filter admits, then
 * builds a TraceManager for each scope. Each scope gets its event IDs and its name-based trace
 * filters. Operations and names are found by running the configured filter against a placeholder
 * AuditEvent, with all conditions except the one under test rewritten so they match the
 * placeholder. Version and Operations are set during translation and read by the trace builders,
 * so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Comply.Processor.Distributed.Trace;

namespace SelsaRen.Comply.Processor.Distributed.Managers
{
    /// <summary>
    /// Builds trace managers once, at construction, from a connection string, a trace output folder
    /// and a filter configuration; the results are exposed through TraceManagers.
    /// </summary>
    public class AuditingConfigurationToTraceTranslator
    {
        public string ConnectionString { get; private set; }
        public string TraceFolder { get; private set; }
        public AuditingConfiguration AuditingConfiguration { get; private set; }

        /// <summary>
        /// Holds exactly two managers after construction, server trace first and database trace
        /// second.
        /// </summary>
        public IEnumerable<TraceManager> TraceManagers { get; private set; }
        /// <summary>
        /// Set during translation and used to index SqlVersionTraceProperties.EventsPerVersion, so
        /// it must be assigned before either trace is created.
        /// </summary>
        private SqlVersion Version { get; set; }
        /// <summary>
        /// Operation types admitted by the configured filter; shared by both trace builders and
        /// filtered per scope.
        /// </summary>
        private IEnumerable<OperationType> Operations { get; set; }
        
        /// <summary>
        /// Runs the whole translation immediately, so a bad connection, unknown version or empty
        /// filter makes the constructor throw.
        /// </summary>
        public AuditingConfigurationToTraceTranslator(
            string connectionString,
            string traceFolder,
            AuditingConfiguration auditingConfiguration)
        {
            ConnectionString = connectionString;
            TraceFolder = traceFolder;
            AuditingConfiguration = auditingConfiguration;

            TraceManagers = Transalte();
        }

        private TraceManager[] Transalte()
        {
            // The connection is probed first, so an unreachable server throws TraceException
            // before any filter validation happens.
            var tryOpenConnectionResult = SqlHelper.TryOpenConnection(ConnectionString);
            if (!tryOpenConnectionResult.Item1)
            {
                throw new TraceException("Unable to open connection to server");
            }

            // An unparseable version aborts here because event availability is looked up per
            // version later.
            Version = SqlHelper.ServerVersion(ConnectionString);
            if (Version == SqlVersion.Unknown)
            {
                throw new TraceException("Failed to parse SQL Server version while configuring the trace query.");
            }

            // An empty top-level condition list is rejected even though the server checks passed.
            if (AuditingConfiguration.FilterConditions.Count == 0)
            {
                throw new ArgumentException("auditingConfiguration.FilterConditions is empty, please include at least one operation.");
            }

            // Must run before the Create calls below, which read Operations.
            Operations = GetOperations(AuditingConfiguration);

            // Each call generates its own file name, so the two traces write to separate files.
            var serverTrace = CreateServerTrace();
            var databaseTrace = CreateDatabaseTrace();

            return new TraceManager[] { serverTrace, databaseTrace };
        }

        /// <summary>
        /// The server trace is filtered only by login and application, never by database name. Its
        /// event set is the server operations' events that this server version supports, plus the
        /// fixed server event IDs, which are added regardless of version.
        /// </summary>
        private TraceManager CreateServerTrace()
        {
            var parameters = new List<TraceFilterParameter>();
            parameters.AddRange(GetLoginParameters(false));
            parameters.AddRange(GetAppParameters(false));

            var serverOperations = Operations
                .Where(o => Mappings.IsServerOperation(o))
                .ToArray();

            // Intersect removes events the detected version lacks; Union then adds the
            // always-included IDs back unconditionally, and both operators drop duplicates.
            var serverEventIds = TraceProperties
                .GetTraceEvents(serverOperations)
                .Intersect(SqlVersionTraceProperties.EventsPerVersion[Version])
                .Union(TraceProperties.ALWAYS_INCLUDED_SERVER_EVENT_IDS)
                .ToArray();

            var serverFileName = TraceProperties.GenerateUniqueFileName(TraceFolder);

            var serverTrace = new TraceManager(
                ConnectionString, serverFileName,
                serverEventIds,
                parameters.ToArray()
                );

            return serverTrace;
        }

        /// <summary>
        /// Mirrors CreateServerTrace for database operations, and adds database-name filters. The
        /// isDatabaseFilter=true flag makes name extraction treat operation conditions naming
        /// server operations as unmatched.
        /// </summary>
        private TraceManager CreateDatabaseTrace()
        {
            var parameters = new List<TraceFilterParameter>();
            parameters.AddRange(GetLoginParameters(true));
            parameters.AddRange(GetAppParameters(true));
            // Only the database trace is narrowed by database name.
            parameters.AddRange(GetDatabaseParameters(true));

            var databaseOperations = Operations
                .Where(o => Mappings.IsDatabaseOperation(o))
                .ToArray();

            var databaseEventIds = TraceProperties
                .GetTraceEvents(databaseOperations)
                .Intersect(SqlVersionTraceProperties.EventsPerVersion[Version])
                .Union(TraceProperties.ALWAYS_INCLUDED_DATABASE_EVENT_IDS)
                .ToArray();

            var databaseFileName = TraceProperties.GenerateUniqueFileName(TraceFolder);

            var databaseTrace = new TraceManager(
                ConnectionString, databaseFileName,
                databaseEventIds,
                parameters.ToArray()
                );

            return databaseTrace;
        }

        /// <summary>
        /// An include list becomes LoginName Equal filters joined by Or; an exclude list becomes
        /// NotEqual filters joined by And. A null isInclude (no usable restriction, or
        /// Contains/NotContains in use) yields no filters.
        /// </summary>
        private IEnumerable<TraceFilterParameter> GetLoginParameters(bool isDatabaseFilter)
        {
            bool? areLoginsIncluded;
            var names = ExtractNames(AuditingConfiguration, a => a.LoginName, isDatabaseFilter, out areLoginsIncluded);
            if (areLoginsIncluded.HasValue)
            {
                // For example, include ["a","b"] gives (And, Equal, "a"), (Or, Equal, "b") after
                // the first entry is adjusted below.
                var parameters = names.Select(login => new TraceFilterParameter(
                        TraceColumnId.LoginName,
                        areLoginsIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                        areLoginsIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual,
                        login))
                        .ToList();

                // The first parameter of each column's group is forced to And so the group is
                // And-joined to the filters before it; the rest keep Or within an include list.
                if (parameters.Count > 0)
                {
                    parameters[0].LogicalOperation = TraceFilterLogicalOperator.And;
                }

                return parameters;
            }

            return new List<TraceFilterParameter>();
        }

        /// <summary>
        /// Same scheme as GetLoginParameters applied to ApplicationName.
        /// </summary>
        private IEnumerable<TraceFilterParameter> GetAppParameters(bool isDatabaseFilter)
        {
            bool? areAppsIncluded;
            var names = ExtractNames(AuditingConfiguration, a => a.ApplicationName, isDatabaseFilter, out areAppsIncluded);
            if (areAppsIncluded.HasValue)
            {
                var parameters = names.Select(app => new TraceFilterParameter(
                        TraceColumnId.ApplicationName,
                        areAppsIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                        areAppsIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual,
                        app))
                        .ToList();

                if (parameters.Count > 0)
                {
                    parameters[0].LogicalOperation = TraceFilterLogicalOperator.And;
                }

                return parameters;
            }

            return new List<TraceFilterParameter>();
        }

        /// <summary>
        /// Same scheme applied to DatabaseName; used only by the database trace.
        /// </summary>
        private IEnumerable<TraceFilterParameter> GetDatabaseParameters(bool isDatabaseFilter)
        {
            bool? areDatabasesIncluded;
            var names = ExtractNames(AuditingConfiguration, a => a.DatabaseName, isDatabaseFilter, out areDatabasesIncluded);
            if (areDatabasesIncluded.HasValue)
            {
                var parameters = names.Select(db => new TraceFilterParameter(
                        TraceColumnId.DatabaseName,
                        areDatabasesIncluded.Value ? TraceFilterLogicalOperator.Or : TraceFilterLogicalOperator.And,
                        areDatabasesIncluded.Value ? TraceFilterComparisonOperator.Equal : TraceFilterComparisonOperator.NotEqual,
                        db))
                        .ToList();

                if (parameters.Count > 0)
                {
                    parameters[0].LogicalOperation = TraceFilterLogicalOperator.And;
                }

                return parameters;
            }

            return new List<TraceFilterParameter>();
        }

        /// <summary>
        /// Finds the operation types the filter admits by neutralising every non-Operation
        /// condition and then testing each known OperationType on one placeholder event.
        /// </summary>
        private static IEnumerable<OperationType> GetOperations(AuditingConfiguration auditingCfg)
        {
            var defaultAuditEvent = CreateDefaultAuditEvent();
            var defaults = GetDefaults(defaultAuditEvent);

            // Every condition not on Operation is rewritten to Equals the placeholder's own value,
            // so only the Operation conditions can reject the event.
            var newCfg = ReconfigureConfiguration(
                auditingCfg,
                Meta.GetName<AuditEvent>(p => p.Operation),
                defaults);

            // The filter is built from the rewritten copy, not from the caller's configuration.
            var filter = new CachedFilter(newCfg.FilterConditions, false);

            var operations = new List<OperationType>();
            // The same event instance is mutated for each candidate, so each test sees only the
            // Operation value changing.
            foreach (var op in Mappings.AllOperationTypes)
            {
                defaultAuditEvent.Operation = op;
                if (filter.PassesFilter(defaultAuditEvent))
                {
                    operations.Add(op);
                }
            }
            return operations;
        }

        /// <summary>
        /// Every property gets a non-null placeholder value so that GetDefaults records it;
        /// conditions are later rewritten to Equals these values, which the event therefore always
        /// satisfies.
        /// </summary>
        private static AuditEvent CreateDefaultAuditEvent()
        {
            var aEvent = new AuditEvent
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
                ObjectType = SqlObjectType.None,
                Operation = OperationType.None,
                SchemaName = "1",
                ServerName = "1",
                StartTime = new DateTimeOffset(1, 1, 1, 1, 1, 1, new TimeSpan(1, 1, 0)),
                Success = true,
                TextData = "1",
                TraceObjectType = 1,
                TransactionId = 1,
                AccessListTyped = new List<SqlObjectName> { new SqlObjectName("1.1") }
            };

            return aEvent;
        }

        /// <summary>
        /// Maps property name to its current value via reflection; properties whose value is null
        /// are left out.
        /// </summary>
        private static Dictionary<string, object> GetDefaults(AuditEvent aEvent)
        {
            var defaults = new Dictionary<string, object>();
            var properties = aEvent.GetType().GetProperties();
            foreach (var p in properties)
            {
                var val = p.GetValue(aEvent);
                // A condition on a property missing from this dictionary makes the later
                // defaults[c.PropertyName] lookups throw KeyNotFoundException.
                if (val != null)
                {
                    defaults[p.Name] = val;
                }
            }

            return defaults;
        }

        /// <summary>
        /// Rewrites the conditions of the AuditingConfiguration built from old by its copy
        /// constructor, returning that new instance.
        /// </summary>
        private static AuditingConfiguration ReconfigureConfiguration(
            AuditingConfiguration old,
            string propertyNameToCheck,
            Dictionary<string, object> defaults,
            Action<Condition> customAction = null)
        {
            var nCfg = new AuditingConfiguration(old);
            ReconfigureConditions(nCfg.FilterConditions, propertyNameToCheck, defaults, customAction);
            return nCfg;
        }

        /// <summary>
        /// Walks the condition tree recursively, rewriting every condition whose property differs
        /// from propertyNameToCheck; conditions on that property keep their original operation and
        /// values.
        /// </summary>
        private static void ReconfigureConditions(
            IEnumerable<Condition> conditions,
            string propertyNameToCheck,
            Dictionary<string, object> defaults,
            Action<Condition> customAction = null)
        {
            foreach (var c in conditions)
            {
                if (c.PropertyName != propertyNameToCheck)
                {
                    if (customAction == null)
                    {
                        c.MatchingOperation = MatchingOperation.Equals;
                        // Equals with the placeholder value makes this condition always true for
                        // the placeholder event.
                        c.Values = new List<object> { defaults[c.PropertyName] };
                    }
                    else
                    {
                        customAction(c);
                    }
                }

                // Recursion applies the same rewrite to nested conditions, so the property under
                // test is isolated at every depth.
                if (c.NextConditions.Count > 0)
                {
                    ReconfigureConditions(c.NextConditions, propertyNameToCheck, defaults, customAction);
                }
            }
        }

        /// <summary>
        /// Flattens the tree depth-first, each parent before its children; a null list gives an
        /// empty result.
        /// </summary>
        private static List<Condition> GetAllConditions(IEnumerable<Condition> conditions)
        {
            var allConditions = new List<Condition>();
            if (conditions == null)
            {
                return allConditions;
            }

            foreach (Condition c in conditions)
            {
                allConditions.Add(c);
                if (c.NextConditions != null && c.NextConditions.Count > 0)
                {
                    allConditions.AddRange(GetAllConditions(c.NextConditions));
                }
            }

            return allConditions;
        }

        /// <summary>
        /// Operation conditions become Equals the placeholder's operation (OperationType.None)
        /// unless they use NotEquals or list a server operation. In that case they are compared
        /// against OperationType.Unknown instead. Every other condition becomes Equals its
        /// placeholder value.
        /// </summary>
        private static void SpecialDatabaseFilterCondition(Condition c, Dictionary<string, object> defaults)
        {
            var operationPropName = Meta.GetName<AuditEvent>(p => p.Operation);
            if (c.PropertyName == operationPropName)
            {
                // NotEquals is treated like listing a server operation, whatever values it holds.
                var hasServerOp = c.MatchingOperation == MatchingOperation.NotEquals ||
                    c.Values.Cast<OperationType>().Any(o => Mappings.IsServerOperation(o));

                c.MatchingOperation = MatchingOperation.Equals;
                c.Values = new List<object> { hasServerOp ? OperationType.Unknown : defaults[c.PropertyName] };
            }
            else
            {
                c.MatchingOperation = MatchingOperation.Equals;
                c.Values = new List<object> { defaults[c.PropertyName] };
            }
        }

        /// <summary>
        /// Counterpart of SpecialDatabaseFilterCondition for the server trace: the test here is
        /// whether any listed operation is a database operation.
        /// </summary>
        private static void SpecialServerFilterCondition(Condition c, Dictionary<string, object> defaults)
        {
            var operationPropName = Meta.GetName<AuditEvent>(p => p.Operation);
            if (c.PropertyName == operationPropName)
            {
                var hasServerOp = c.MatchingOperation == MatchingOperation.NotEquals ||
                    c.Values.Cast<OperationType>().Any(o => Mappings.IsDatabaseOperation(o));

                c.MatchingOperation = MatchingOperation.Equals;
                c.Values = new List<object> { hasServerOp ? OperationType.Unknown : defaults[c.PropertyName] };
            }
            else
            {
                c.MatchingOperation = MatchingOperation.Equals;
                c.Values = new List<object> { defaults[c.PropertyName] };
            }
        }

        /// <summary>
        /// Works out whether the filter limits a string property to an include list, an exclude
        /// list or not at all. It tests each literal value from that property's conditions against
        /// the rewritten filter. For example, LoginName Equals ["a","b"] gives both passing and a
        /// random name failing, so isInclude is true with ["a","b"]. LoginName NotEquals ["x"]
        /// gives "x" failing, so isInclude is false with ["x"].
        /// </summary>
        private static string[] ExtractNamesInternal(AuditingConfiguration auditingCfg,
            Expression<Func<AuditEvent, object>> property, bool isDatabaseFilter, out bool? isInclude)
        {
            var propertyName = Meta.GetName(property);

            var defaultAuditEvent = CreateDefaultAuditEvent();
            var defaults = GetDefaults(defaultAuditEvent);

            // Operation conditions get the scope-specific rewrite; all other conditions on other
            // properties become always-true equalities.
            var customAction = isDatabaseFilter ?
                (Action<Condition>)(c => SpecialDatabaseFilterCondition(c, defaults)) :
                (c => SpecialServerFilterCondition(c, defaults));

            var newCfg = ReconfigureConfiguration(
                auditingCfg,
                propertyName,
                defaults,
                customAction);

            // The property under test keeps its original conditions in this filter, so it alone
            // decides pass or fail, apart from the rewritten Operation conditions.
            var filter = new CachedFilter(newCfg.FilterConditions, false);

            // Values are read from the caller's configuration and cast to string, so a non-string
            // value here throws InvalidCastException.
            var filteredConditions = GetAllConditions(auditingCfg.FilterConditions)
                .Where(p => p.PropertyName == propertyName)
                .Select(p => p.Values.Cast<string>())
                .SelectMany(p => p);

            var extractedNames = filteredConditions.Distinct().ToList();

            var info = typeof(AuditEvent).GetProperty(propertyName);

            // Distinct names become keys; the property is set through reflection on the shared
            // placeholder event before each test.
            var passes = new Dictionary<string, bool>();
            foreach (var name in extractedNames)
            {
                info.SetValue(defaultAuditEvent, name);
                passes[name] = filter.PassesFilter(defaultAuditEvent);
            }

            // let the filter work out the missing names
            if (passes.All(p => p.Value))
            {
                // All can be true on an empty set too. A fresh GUID stands for a name not listed:
                // if it also passes, the property is unrestricted; otherwise the passing names
                // form an include list.
                info.SetValue(defaultAuditEvent, Guid.NewGuid().ToString());
                var allClear = filter.PassesFilter(defaultAuditEvent);
                if (allClear)
                {
                    isInclude = null;
                    return new string[0];
                }
                else
                {
                    isInclude = true;
                    return passes.Keys.ToArray();
                }
            }
            else if (passes.All(p => !p.Value))
            {
                // Every listed name is rejected, so they form an exclude list.
                isInclude = false;
                return passes.Keys.ToArray();
            }
            else
            {
                // A mix of passing and failing names cannot be expressed as one include or exclude
                // list, so no name filter is produced.
                isInclude = null;
                return new string[0];
            }
        }

        /// <summary>
        /// Public entry point: returns null with isInclude null when any condition on the property
        /// uses Contains or NotContains, since those are not exact names. Otherwise it defers to
        /// ExtractNamesInternal.
        /// </summary>
        public static string[] ExtractNames(AuditingConfiguration auditingConfiguration,
            Expression<Func<AuditEvent, object>> property, bool isDatabaseFilter, out bool? isInclude)
        {
            var propertyName = Meta.GetName(property);

            var allConditions = GetAllConditions(auditingConfiguration.FilterConditions);

            // The check covers nested conditions because it runs over the flattened tree.
            var hasContainsOrNotContains = allConditions
                .Any(p =>
                    p.PropertyName == propertyName &&
                    (p.MatchingOperation == MatchingOperation.Contains || p.MatchingOperation == MatchingOperation.NotContains)
                );

            if (hasContainsOrNotContains)
            {
                isInclude = null;
                return null;
            }

            // Reached only when every condition on this property uses exact matching operations.
            return ExtractNamesInternal(auditingConfiguration, property, isDatabaseFilter, out isInclude);
        }
    }
}
