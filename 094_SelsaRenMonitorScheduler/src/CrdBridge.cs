/*
 * Turns the cached monitor configuration in MonitorCache into the scheduler's source and
 * measurement objects, and tracks maintenance periods and delayed alert-summary emails on the same
 * singleton. GetConfigs calls Reinitialize, which rebuilds m_sources, forces a maintenance refresh
 * and resets the email schedule. It then converts each enabled config through CreateMeasurement
 * and CreateMeasurementBase, and merges some kinds under a MultiMeasurementKey. m_sources stays
 * null until GetConfigs first runs, so GetSourceById and the maintenance checks depend on it
 * having run. The maintenance sets and the email check are rebuilt lazily, at most once per
 * second, from the caller's polling calls.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Core.Wmi;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Monitor.Scheduler
{
    /// <summary>
    /// Singleton reached through Instance; the private constructor stops other code from creating a
    /// second copy with its own source map and timers.
    /// </summary>
    public class CrdBridge
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode builds the single instance thread-safely on first
        /// access to Instance.
        /// </summary>
        private static readonly Lazy<CrdBridge> m_instance = new Lazy<CrdBridge>(() => new CrdBridge());
        public static CrdBridge Instance
        {
            get { return m_instance.Value; }
        }

        /// <summary>
        /// Maps source id to the source object built from the cache. CreateSources replaces the
        /// whole dictionary on each call, and it stays null until the first GetConfigs.
        /// </summary>
        private Dictionary<Guid, SourceBase> m_sources;
        /// <summary>
        /// Minimum gap between two real checks in SendDelayedAlertEmail; calls that arrive sooner
        /// return at once.
        /// </summary>
        private const int EMAIL_SENDER_INTERVAL = 1000; // milliseconds

        /// <summary>
        /// MinValue means no check has run yet, so the next SendDelayedAlertEmail call passes the
        /// one-second throttle.
        /// </summary>
        private DateTimeOffset m_lastEmailTryTime = DateTimeOffset.MinValue;
        /// <summary>
        /// MinValue means no send is scheduled, and SendDelayedAlertEmail returns without sending
        /// while it holds that value.
        /// </summary>
        private DateTimeOffset m_nextEmailSendTime = DateTimeOffset.MinValue;
        /// <summary>
        /// Id of the alert action whose delayed email is due at m_nextEmailSendTime; Guid.Empty
        /// after a reset, until SetNextSendEmailTime picks one.
        /// </summary>
        private Guid m_nextEmailAlertAction;

        /// <summary>
        /// Source ids under alerting maintenance: the SourceId of each active period plus every
        /// descendant that AddSourceMaintenance adds beneath it.
        /// </summary>
        private HashSet<Guid> m_activeAlertingMaintenance = new HashSet<Guid>();
        private HashSet<Guid> m_activeMonitoringMaintenance = new HashSet<Guid>();
        /// <summary>
        /// Holds maintenance period ids, not source ids, and is never cleared on refresh; it exists
        /// only so that start and finish are each logged once per activation.
        /// </summary>
        private HashSet<Guid> m_previouslyActiveMaintenance = new HashSet<Guid>();
        private const int MAINTENANCE_UPDATE_INTERVAL = 1000; //miliseconds
        /// <summary>
        /// MinValue forces UpdateMaintenancePeriods to rebuild on its next call; Reinitialize sets
        /// it back so new sources are taken into account.
        /// </summary>
        private DateTimeOffset m_lastMaintenanceUpdate = DateTimeOffset.MinValue;

        /// <summary>
        /// Key under which GetConfigs merges measurements that share a description id and a source
        /// id. For non-custom measurements with a SqlServerSource found above them, the server's id
        /// replaces the source id. Example: the same description on three databases of one server
        /// gives three equal keys.
        /// </summary>
        class MultiMeasurementKey : IEquatable<MultiMeasurementKey>
        {
            public MultiMeasurementKey(MeasurementBase measurement)
            {
                DescId = measurement.Config.MeasurmentDesc.Id;

                var sqlServerAncestor = measurement.Config.Source.ParentOfType<SqlServerSource>();
                // Custom measurements keep their own source id, so each one gets a separate key
                // even below a SQL server.
                if (sqlServerAncestor != null && measurement.Desc.IsCustom == false)
                { 
                    SourceId = sqlServerAncestor.Id;
                }
                else
                {
                    SourceId = measurement.Config.Source.Id;
                }
            }

            public Guid DescId { get; set; }
            public Guid SourceId { get; set; }

            public bool Equals(MultiMeasurementKey other)
            {
                // Two keys are equal only when both ids match; this and GetHashCode define
                // grouping in the Dictionary used by GetConfigs.
                return ((DescId == other.DescId) && (SourceId == other.SourceId));
            }

            public override bool Equals(object other)
            {
                return Equals(other as MultiMeasurementKey);
            }

            public override int GetHashCode()
            {
                // Combines shifted parts of the description hash with the source hash by XOR. Both
                // inputs are deterministic, so equal keys always hash equal, as Dictionary lookups
                // need.
                var hashCode = DescId.GetHashCode();
                return ((hashCode << 16) | (hashCode >> (16))) ^ SourceId.GetHashCode();
            }
        }

        private CrdBridge()
        {
        }

        #region Public methods

        #region Get methods

        /// <summary>
        /// Gets all the enabled configs in CRD and maps them to old config objects
        /// </summary>
        /// <returns>List of old Config structures</returns>
        public IEnumerable<MeasurementBase> GetConfigs()
        {
            // Must run first: CreateMeasurement indexes m_sources by config source id, so the
            // source map has to match the current cache before any config is converted.
            Reinitialize();

            var monitorConfigs = MonitorCache.Cache.EnabledConfigs.Values;
            var result = new List<MeasurementBase>();

            for (int i = 0; i < 1; i++)
            {
                // One map per pass. Measurements whose keys collide are merged, deduplicated or
                // rejected, depending on the branch below.
                var measurementMap = new Dictionary<MultiMeasurementKey, MeasurementBase>();
                foreach (var crdConfig in monitorConfigs)
                {
                    // A failure in one config is logged and that config skipped; the rest still
                    // produce measurements.
                    try
                    {
                        var measurement = CreateMeasurement(crdConfig);
                        // CreateMeasurement returns null both when building throws and when the
                        // measurement type is not handled.
                        if (measurement == null)
                        {
                            Logger.Error("Measurement failed to be created {0}", crdConfig.MeasurementId);
                            continue;
                        }

                        // Custom measurements get their tag rewritten through ReplaceActionTags,
                        // except on WMI and Windows machine sources, which keep the tag as
                        // configured.
                        if (measurement.Desc.IsCustom == true && measurement.Source.Type != SourceType.WMI && measurement.Source.Type != SourceType.WindowsMachine)
                        {
                            measurement.Desc.Tag = measurement.ReplaceActionTags();
                        }

                        MeasurementBase measurementBase;
                        var measurementKey = new MultiMeasurementKey(measurement);
                        // Non-custom SqlServer measurements on database sources are folded into
                        // one MultiSqlMeasurement per key. Example: descriptions D on databases A,
                        // B, C of server S give key (D, S); A seeds the MultiSqlMeasurement, and B
                        // and C are added to it.
                        if (measurement.Config.Source is DatabaseSource && measurement.Config.MeasurmentDesc.Type == MeasurementType.SqlServer && measurement.Desc.IsCustom == false)
                        {
                            if (measurementMap.TryGetValue(measurementKey, out measurementBase))
                            {
                                (measurementBase as MultiSqlMeasurement).AddMeasurement(measurement);
                            }
                            else
                            {
                                var multiMeasurement = new MultiSqlMeasurement(measurement);
                                measurementMap.Add(measurementKey, multiMeasurement);
                            }
                        }
                        else if (measurement.Config.Source is DatabaseSource && measurement.Config.MeasurmentDesc.Type == MeasurementType.DlmObjectCount && measurement.Desc.IsCustom == false)
                        {
                            // DlmObjectCount keeps only the first measurement for a key; later
                            // ones with the same description on the same server are dropped
                            // silently.
                            if (!measurementMap.TryGetValue(measurementKey, out measurementBase))
                            {
                                measurementMap.Add(measurementKey, measurement);
                            }
                        }
                        else if (measurement.Config.MeasurmentDesc.Type == MeasurementType.Indexes)
                        {
                            // For Indexes the measurement source is taken as the server. The whole
                            // measurement is skipped when that server has no index settings or
                            // index monitoring is off.
                            var indexSettings = MonitorCache.Cache.IndexSettings.Values
                                                .FirstOrDefault(i => i.ServerId == measurement.Source.Id);
                            if (indexSettings == null || indexSettings.IndexMonitoringEnabled == false) continue;

                            // Gathers the server's enabled databases, then the indexes inside
                            // them, then the Index and Database sources already built in
                            // m_sources; sources that failed to build are simply absent here.
                            var databases = MonitorCache.Cache.Databases.Values
                                .Where(i => i.Enabled == true && i.ParentId == measurement.Source.Id)
                                .ToList();

                            var indexes = MonitorCache.Cache.Indexes.Values
                                .Where(i => databases.Select(j => j.Id).Contains(i.ParentId))
                                .ToList();

                            var indexSources = m_sources.Values.Where(i => i.Type == SourceType.Index && indexes.Select(j => j.Id).Contains(i.Id))
                                .Select(i => (IndexSource)i)
                                .ToList();

                            var databaseSources = m_sources.Values.Where(i => i.Type == SourceType.Database &&
                                                                              indexes.Select(j => j.ParentId)
                                                                                  .Distinct()
                                                                                  .Contains(i.Id))
                                .Select(i => (DatabaseSource)i)
                                .ToList();

                            // The execution timeout comes from the communication layer's server
                            // description, fetched once per Indexes measurement.
                            var sqlEntityDescription = SelsaRen.Monitor.Communication.Communication.Invoke.GetServerById(measurement.Source.Id);
                            var executionTimeout = sqlEntityDescription.ExecutionTimeout;

                            var indexMeasurement = new IndexMeasurement(measurement.Config, databaseSources, indexes, indexSources, indexSettings, executionTimeout);

                            // Dictionary.Add throws on a duplicate key; the catch below logs it
                            // and drops this measurement.
                            measurementMap.Add(measurementKey, indexMeasurement);
                        }
                        else if (measurement.Config.Source is AvailabilityReplicaSource && measurement.Config.MeasurmentDesc.Type == MeasurementType.AvailabilityReplica)
                        {
                            // Availability replica measurements with the same key are merged into
                            // one AvailabilityReplicaMeasurement, which the first measurement
                            // seeds.
                            if (measurementMap.TryGetValue(measurementKey, out measurementBase))
                            {
                                (measurementBase as AvailabilityReplicaMeasurement).AddMeasurement(measurement);
                            }
                            else
                            {
                                var multiMeasurement = new AvailabilityReplicaMeasurement(measurement);
                                measurementMap.Add(measurementKey, multiMeasurement);
                            }
                        }
                        else if (measurement.Config.Source is AvailabilityDatabaseSource && measurement.Config.MeasurmentDesc.Type == MeasurementType.AvailabilityDatabase)
                        {
                            // Availability database measurements are merged the same way, into one
                            // AvailabilityDatabaseMeasurement per key.
                            if (measurementMap.TryGetValue(measurementKey, out measurementBase))
                            {
                                (measurementBase as AvailabilityDatabaseMeasurement).AddMeasurement(measurement);
                            }
                            else
                            {
                                var multiMeasurement = new AvailabilityDatabaseMeasurement(measurement);
                                measurementMap.Add(measurementKey, multiMeasurement);
                            }
                        }
                        else
                        {
                            // We don't want to mix count measurements with multi-measurements that have different
                            // measurement descriptions or different alerting periods and counters, that would be
                            // quite complicated
                            measurementMap.Add(measurementKey, measurement);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.Exception(exception);
                    }
                }

                // Holds merged measurements plus singles; Dictionary value order is not
                // guaranteed, so callers should not rely on it.
                result.AddRange(measurementMap.Values);
            }

            return result;
        }

        /// <summary>
        /// Retrieves a source from the local list
        /// </summary>
        /// <param name="sourceId">Id of the source</param>
        /// <returns>Found source or null in case it isn't found</returns>
        public SourceBase GetSourceById(Guid sourceId)
        {
            // Returns null for an unknown id. Throws if GetConfigs has not yet filled m_sources.
            if (m_sources.ContainsKey(sourceId)) return m_sources[sourceId];

            return null;
        }
        #endregion


        #endregion

        #region Private members

        #region Construct methods

        /// <summary>
        /// Copies the cached config and its measurement description into a MeasurementConfig and
        /// hands it to CreateMeasurementBase. Any exception, such as a KeyNotFoundException from
        /// m_sources when the source failed to build, is logged and turned into a null result.
        /// </summary>
        private MeasurementBase CreateMeasurement(MonitorMeasurementConfig crdConfig)
        {
            try
            {
                // If the description is missing, the property reads below throw, and the catch
                // turns that into a null measurement.
                var crdMeasurementDesc = MonitorCache.Cache.Measurments.GetById(crdConfig.MeasurementId);

                // Create base config values so they can be passed to one of the measurement constructors
                var config = new MeasurementConfig()
                {
                    AlertActionProfileId = crdConfig.AlertActionProfileId,
                    AlertEnabled = crdConfig.AlertEnabled,
                    AlertOperator = crdConfig.AlertOperator,
                    AlertThresholdCounter = crdConfig.AlertThresholdCounter,
                    AlertThresholdValueHigh = crdConfig.AlertThresholdValueHigh,
                    AlertThresholdValueLow = crdConfig.AlertThresholdValueLow,
                    AlertThresholdValueMedium = crdConfig.AlertThresholdValueMedium,
                    AlertUsingBaselines = crdConfig.AlertUsingBaselines,
                    Enabled = crdConfig.Enabled,
                    Id = crdConfig.Id,
                    Period = crdConfig.Period,
                    Source = m_sources[crdConfig.SourceId],
                    MeasurmentDesc = new MeasurementDesc()
                    {
                        Description = crdMeasurementDesc.Description,
                        Id = crdMeasurementDesc.Id,
                        Name = crdMeasurementDesc.Name,
                        ReturnType = crdMeasurementDesc.ReturnType,
                        Tag = crdMeasurementDesc.Tag,
                        Type = crdMeasurementDesc.Type,
                        UnitOfMeasurment = crdMeasurementDesc.UnitOfMeasurement,
                        Flags = crdMeasurementDesc.Settings,
                        IsCustom = crdMeasurementDesc.IsCustom
                    }
                };

                // Only the deadlock stats description carries typed options; all other configs
                // leave ConfigOptions unset.
                if (crdMeasurementDesc.Id == MeasurementGuid.DeadlockStats)
                {
                    config.ConfigOptions = crdConfig.Options<DeadlockConfigOptions>();
                }

                return CreateMeasurementBase(config);
            }
            catch (Exception ex)
            {
                Logger.Error("Error when creating measurement {0} for source {1}: {2}", crdConfig.MeasurementId,
                    crdConfig.SourceId,
                    ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Creates the specific subclass of the Measurement based on the config description
        /// </summary>
        /// <param name="config">Base config of previously created Measurement</param>
        private MeasurementBase CreateMeasurementBase(MeasurementConfig config)
        {
            // Selects the measurement subclass from the description type. Types not listed here
            // fall through to the log line and return null, which GetConfigs then reports as a
            // failed creation.
            switch (config.MeasurmentDesc.Type)
            {
                case MeasurementType.SqlServer:
                case MeasurementType.QueryResourceConsumption:
                case MeasurementType.Indexes:
                case MeasurementType.AvailabilityReplica:
                case MeasurementType.AvailabilityDatabase:
                case MeasurementType.DlmObjectCount:
                    // For SQL-type descriptions the flags pick the class. Availability together
                    // with SourceStatus gives SourceStatusMeasurement, Availability alone gives
                    // SqlStatusMeasurement, and neither gives SqlMeasurement.
                    if (config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.Availability))
                    {
                        if (config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.SourceStatus) == true)
                            return new SourceStatusMeasurement(config);

                        return new SqlStatusMeasurement(config);
                    }
                    return new SqlMeasurement(config);
                case MeasurementType.PerformanceCounter:
                    // For performance counters the SourceStatus flag alone is enough to produce a
                    // SourceStatusMeasurement.
                    if (config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.SourceStatus) == true)
                        return new SourceStatusMeasurement(config);

                    // A WMI source's machine is its parent, while a Windows machine source is the
                    // machine itself; any other source type leaves machine null.
                    MonitorMachine machine = null;
                    if (config.Source.Type == SourceType.WMI)
                    {
                        machine =
                            MonitorCache.Cache.Machines.Values.FirstOrDefault(
                                x => x.Id == config.Source.ParentId);
                    }
                    if (config.Source.Type == SourceType.WindowsMachine)
                    {
                        machine =
                            MonitorCache.Cache.Machines.Values.FirstOrDefault(
                                x => x.Id == config.Source.Id);
                    }

                    // Picks the first server-type monitored source whose parent is that machine,
                    // or that is one of the machine's cluster node servers. Its authentication
                    // type decides the NtAuth flag passed to PerformanceMeasurement.
                    var monitorSource = MonitorCache.Cache.MonitorSources.Values
                        .FirstOrDefault(i => i.Type == MonitoredObjectType.Server &&
                                             (config.Source.Type == SourceType.WMI
                                                  ? i.ParentId == config.Source.ParentId || (machine != null && SharedHelpers.GetClusterNodeServerIds(machine.Id).Contains(i.Id))
                                                  : i.ParentId == config.Source.Id || (machine != null && SharedHelpers.GetClusterNodeServerIds(machine.Id).Contains(i.Id))
                                             ));

                    return new PerformanceMeasurement(config, monitorSource.AuthType == ServerAuthenticationType.NtAuth);

                case MeasurementType.QueryWaits:

                    // Query waits cover only the enabled databases under the server source.
                    var allDatabases = MonitorCache.Cache.Databases.GetAllByParent(config.Source.Id).Where(d => d.Enabled).ToList();

                    // Wait types marked excluded are left out of the list passed to the
                    // measurement.
                    var waitTypes = MonitorCache.Cache.WaitTypes.Values.Where(i => i.Excluded == false).Select(i => i.WaitTypeName).ToList();

                    return new QueryWaitsMeasurement(config, allDatabases, waitTypes);

                case MeasurementType.WaitStats:
                    var server = MonitorCache.Cache.Servers.GetById(config.Source.Id);

                    // Also drops wait types newer than the server. A wait type whose
                    // SupportedSQLServerVersion is set is kept only when that number is at most
                    // the server's version number, e.g. 13 against 15 is kept and 16 is dropped. A
                    // non-numeric value throws and the measurement is not created.
                    var serverWaitTypes =
                        MonitorCache.Cache.WaitTypes.Values.Where(i =>
                                i.Excluded == false &&
                                (i.SupportedSQLServerVersion != null
                                    ? Convert.ToInt32(i.SupportedSQLServerVersion) <= Convert.ToInt32(server.ServerVersionNumber)
                                    : true))
                            .Select(i => i.WaitTypeName)
                            .ToList();

                    return new WaitStatMeasurement(config, serverWaitTypes);

                case MeasurementType.Deadlocks:
                    // Databases with DatabaseId 0 are excluded from the deadlock measurement along
                    // with disabled ones.
                    var logs = MonitorCache.Cache.Databases.GetAllByParent(config.Source.Id)
                        .Where(d => d.Enabled && d.DatabaseId != 0).ToList();
                    return new DeadlocksMeasurement(config, logs);
            }

            Logger.Info("Measurement type not found: {0}", config.MeasurmentDesc.Type);

            return null;
        }


        /// <summary>
        /// Creates collections of sources mapped to old source structure
        /// </summary>
        private void CreateSources()
        {
            // A new dictionary each time, so sources removed from the cache disappear and the old
            // source objects are not reused.
            m_sources = new Dictionary<Guid, SourceBase>();
            // ToList iterates over a snapshot of the cached sources.
            foreach (var crdSource in MonitorCache.Cache.MonitorSources.Values.ToList())
            {
                // A source that fails to build is logged and left out. Configs on it then fail in
                // CreateMeasurement, and its children get no Parent link.
                try
                {
                    SourceBase source = null;
                    // A type with no case here leaves source null, so the property assignment
                    // after the switch throws and the catch logs that source.
                    switch (crdSource.Type)
                    {
                        case MonitoredObjectType.Index:
                            var index = MonitorCache.Cache.Indexes.GetById(crdSource.Id);
                            var serverId = MonitorCache.Cache.Databases.GetById(index.ParentId).ParentId;
                            source = new IndexSource(index.Id, index.DatabaseId, index.TableId, index.IndexId);
                            break;
                        case MonitoredObjectType.Database:
                            var crdDatabase = MonitorCache.Cache.Databases.GetById(crdSource.Id);
                            var crdServer = MonitorCache.Cache.Servers.GetById(crdDatabase.ParentId);
                            // A database source connects with its server's address, credentials
                            // and authentication type, but uses the database's own name.
                            var sqlParams = new SqlConnectionParams(crdServer.UserEnteredServerFullName, crdServer.Username,
                                                    crdServer.Password.DecryptPassword(),crdServer.AuthenticationType,
                                                    crdDatabase.Name);
                            source = new DatabaseSource(crdSource.Id, crdDatabase.DatabaseId, sqlParams);

                            break;
                        case MonitoredObjectType.Device:
                            source = new DeviceSource(crdSource.Id);
                            break;
                        case MonitoredObjectType.Machine:
                            // A machine's server is the first cluster node server, or else the
                            // first cached server whose parent is the machine. First throws when
                            // there is none, which drops the machine source.
                            var machineServer = SharedHelpers.GetClusterNodeServers(crdSource.Id)
                                .FirstOrDefault();
                            if (machineServer == null)
                            {
                                machineServer =
                                    MonitorCache.Cache.Servers.Where(s => s.Value.ParentId == crdSource.Id)
                                        .First()
                                        .Value;
                            }

                            // An ordinary machine is reached over WMI with the machine's own
                            // credentials. A machine whose server is an Azure SQL database becomes
                            // a DatabaseSource on that server's first database, keeping the
                            // machine's id.
                            if (machineServer.IsAzureSqlDatabase == false)
                            {
                                var wmiParams = new WmiConnectionParams(crdSource.Name, crdSource.IP, crdSource.Username,
                                    crdSource.Password.DecryptPassword());
                                source = new MachineSource(crdSource.Id, wmiParams);
                            }
                            else
                            {
                                var machineDatabase = MonitorCache.Cache.Databases.Where(d => d.Value.ParentId == machineServer.Id).First().Value;
                                var machineSqlParams = new SqlConnectionParams(machineServer.UserEnteredServerFullName, machineServer.Username,
                                                        machineServer.Password.DecryptPassword(), machineServer.AuthenticationType,
                                                        machineDatabase.Name);
                                source = new DatabaseSource(crdSource.Id, machineDatabase.DatabaseId, machineSqlParams);

                            }
                            break;
                        case MonitoredObjectType.Server:
                            var server = MonitorCache.Cache.Servers.GetById(crdSource.Id);
                            // Unlike database sources, a server source takes its username,
                            // password and auth type from the monitored-source record and connects
                            // to the server's default database.
                            var sqlSourceParams = new SqlConnectionParams(server.UserEnteredServerFullName, crdSource.Username,
                                                        crdSource.Password.DecryptPassword(), crdSource.AuthType,
                                                        server.DefaultDatabase);
                            source = new SqlServerSource(crdSource.Id, sqlSourceParams);

                            break;
                        case MonitoredObjectType.AvailabilityReplica:
                            // First throws if the cache has no matching replica, and the catch
                            // then drops this source.
                            var availabilityReplica = MonitorCache.Cache.AvailabilityReplicas.Values.First(i => i.Id == crdSource.Id);
                            source = new AvailabilityReplicaSource(crdSource.Id, availabilityReplica.ReplicaId, availabilityReplica.AvailabilityGroupId);
                            break;
                        case MonitoredObjectType.AvailabilityDatabase:
                            var availabilityDatabase = MonitorCache.Cache.AvailabilityDatabases.Values.First(i => i.Id == crdSource.Id);
                            source = new AvailabilityDatabaseSource(crdSource.Id, availabilityDatabase.DatabaseId);
                            break;
                    }

                    // Fields common to every source type are set here, after the switch, so each
                    // case only builds the type-specific object.
                    source.Name = crdSource.Name;
                    source.Enabled = crdSource.Enabled;
                    source.ParentId = crdSource.ParentId;
                    // Add throws on a duplicate id; the catch logs it and keeps the first source.
                    m_sources.Add(source.Id, source);
                }
                catch (Exception ex)
                {
                    Logger.Error(
                        $"Source: {crdSource.Name} , Id: {crdSource.Id} , Type: {crdSource.Type}");
                    Logger.Exception(ex);
                }
            }

            // Now that all the sources are created we can assign references to parents
            foreach (var source in m_sources)
            {
                SourceBase parent = null;
                // Parents are linked only after every source exists, so cache order does not
                // matter. A source whose parent is missing keeps Parent null, and
                // AddSourceMaintenance then treats it as a root.
                if (m_sources.TryGetValue(source.Value.ParentId, out parent) == true)
                {
                    source.Value.Parent = parent;
                }
            }
        }
        #endregion

        #region Helper methods

        private void Reinitialize()
        {
            // Sources are rebuilt first, so the forced maintenance refresh on its next call walks
            // the new source tree.
            CreateSources();
            m_lastMaintenanceUpdate = DateTimeOffset.MinValue;
            ReinitializeSendingSummaryEmail();
        }

        #endregion

        #region Alerting

        /// <summary>
        /// Clears the email schedule, picks the earliest due action again and runs one check at
        /// once. The cleared try time lets that check pass the one-second throttle.
        /// </summary>
        public void ReinitializeSendingSummaryEmail()
        {
            m_lastEmailTryTime = DateTimeOffset.MinValue;
            m_nextEmailSendTime = DateTimeOffset.MinValue;
            m_nextEmailAlertAction = Guid.Empty;
            SetNextSendEmailTime();
            SendDelayedAlertEmail();
        }

        /// <summary>
        /// Polled by the scheduler. It checks at most once per second, sends the summary for the
        /// scheduled action once its time has come, and then schedules the next one.
        /// </summary>
        public void SendDelayedAlertEmail()
        {
            try
            {
                // Example: a call 400 ms after the previous check returns here without touching
                // the cache.
                if ((DateTimeOffset.Now - m_lastEmailTryTime).TotalMilliseconds < EMAIL_SENDER_INTERVAL) return;
                m_lastEmailTryTime = DateTimeOffset.Now;

                var emailAlertAction = MonitorCache.Cache.AlertActions.GetById(m_nextEmailAlertAction);
                // Nothing is sent while no action is scheduled or the scheduled action is no
                // longer in the cache.
                if (emailAlertAction == null || m_nextEmailSendTime == DateTimeOffset.MinValue) return;

                // A positive number of milliseconds left means the send time is still in the
                // future.
                if ((int)(m_nextEmailSendTime - DateTimeOffset.Now).TotalMilliseconds > 0) return;

                SendDelayedAlertEmail(emailAlertAction);
                SetNextSendEmailTime();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Stores the action with the earliest NextSendEmailTime and that time. When there is no
        /// such action, or its time is MinValue, the previous schedule stays as it was; errors are
        /// logged, not thrown.
        /// </summary>
        public void SetNextSendEmailTime()
        {
            try
            {
                var emailActionWithTheClosestSendTime = GetEmailActionWithClosestSendTime();
                if (emailActionWithTheClosestSendTime == null)
                    return;

                var nextSendTime = emailActionWithTheClosestSendTime.NextSendEmailTime;
                if (nextSendTime == DateTimeOffset.MinValue)
                    return;

                m_nextEmailAlertAction = emailActionWithTheClosestSendTime.Id;
                // Logs only when the send time actually changes, so repeated polls do not fill the
                // log.
                if (m_nextEmailSendTime != nextSendTime)
                {
                    Logger.Info("Next email send time is {0} for alert action id: {1}.", nextSendTime, emailActionWithTheClosestSendTime.Id);
                    m_nextEmailSendTime = nextSendTime;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred while calculating next scheduled alert email: {0}", e.Message);
            }
        }

        /// <summary>
        /// Among actions used by cached configs with the DelayedEmail frequency, returns the one
        /// with the earliest NextSendEmailTime, or null if there are none. Repeats are removed by
        /// the type's default equality.
        /// </summary>
        public MonitorAlertAction GetEmailActionWithClosestSendTime()
        {
            var configs = MonitorCache.Cache.ConfigData.Values;
            if (configs.Any() == false) return null;

            var emailAlertActions = configs.Where(i => i.AlertAction.EmailFrequencyType == EmailFrequencyType.DelayedEmail)
                .Select(i => i.AlertAction).Distinct().ToList();
            if (emailAlertActions.Any() == false)
                return null;

            // Aggregate keeps the earlier of each pair, and on a tie the one seen first. Example:
            // times T+5, T+1, T+3 give the T+1 action.
            return emailAlertActions.Aggregate((emailAlertAction, x) => emailAlertAction == null || x.NextSendEmailTime < emailAlertAction.NextSendEmailTime ? x : emailAlertAction);
        }

        /// <summary>
        /// Builds the summary for one action. It collects the (source, measurement) pairs of that
        /// action's configs whose Config.Config flag is false, and reads the alerts recorded since
        /// LastEmailScheduledTime. It sends only when there is at least one alert.
        /// </summary>
        private void SendDelayedAlertEmail(MonitorAlertAction emailAlertAction)
        {
            try
            {
                var configs = MonitorCache.Cache.ConfigData.Values;
                var configWithoutConfigServer = configs.Where(c => c.Config.Config == false &&
                                                                   c.AlertAction.EmailFrequencyType == EmailFrequencyType.DelayedEmail &&
                                                                   c.AlertAction.Id == emailAlertAction.Id)
                    .Select(v => new Tuple<Guid, Guid>(v.Config.SourceId, v.Config.MeasurementId)).ToList();

                // The email profile is taken from the first config that uses this action; a
                // missing profile aborts sending through the catch below.
                var emailProfile = configs.FirstOrDefault(i => i.AlertAction.Id == emailAlertAction.Id).EmailProfile;
                if (emailProfile == null)
                {
                    throw new Exception($"No email profile is found for alert action id: {emailAlertAction.Id}");
                }

                var delayedAlertsData = MonitorDataManager.GetLatestAlertsData(emailAlertAction.LastEmailScheduledTime, configWithoutConfigServer);

                if (delayedAlertsData != null && delayedAlertsData.Count() > 0)
                {
                    var smtpSettings = MonitorCache.Cache.SMTPSettings.Values.FirstOrDefault(i => i.Id == emailProfile.SmtpSettingsId);
                    if (smtpSettings == null)
                    {
                        throw new Exception("No SMTP settings are found for email profile: " + emailProfile.Name);
                    }

                    var emailSender = new EmailSender(smtpSettings);
                    var mailBody = emailSender.GenerateDelayedMailBody(delayedAlertsData, emailAlertAction.LastEmailScheduledTime);
                    // The mail is sent on a background task that is not awaited, so errors inside
                    // SendMail are not caught by this method's catch.
                    Task.Run(() => emailSender.SendMail(emailProfile.ToAddress, emailProfile.CcAddress,
                        "SelsaRen Monitor alert summary", mailBody, null));
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error appeared while sending alert summary email: {0}", e.Message);
            }
            
            // Runs whether or not sending succeeded, so the next summary's window always starts
            // from this moment.
            try
            {
                emailAlertAction.LastEmailScheduledTime = DateTimeOffset.Now;
                MonitorCache.Cache.AlertActions.Update(emailAlertAction);

                MonitorCache.Cache.AlertActions.GetById(emailAlertAction.Id).LastEmailScheduledTime = emailAlertAction.LastEmailScheduledTime;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        #endregion

        #region Maintenance periods

        public bool IsServerUnderMaintenance(Guid serverId)
        {
            // Refreshes the maintenance sets (throttled) and treats either kind of maintenance as
            // the server being under maintenance.
            UpdateMaintenancePeriods();
            return m_activeMonitoringMaintenance.Contains(serverId) || m_activeAlertingMaintenance.Contains(serverId);
        }

        /// <summary>
        /// Determines if the monitoring of the source/measurement is enabled or that measurement should be skipped based on settings
        /// </summary>
        /// <param name="source"></param>
        /// <param name="alertingEnabled"></param>
        /// <returns></returns>
        public bool MonitoringEnabled(SourceBase source, out bool alertingEnabled)
        {
            // alertingEnabled starts false so every early false return also reports alerting as
            // off.
            UpdateMaintenancePeriods();
            alertingEnabled = false;

            // An availability database whose replica is enabled follows its parent's maintenance
            // state. With a disabled replica it falls through to the generic checks below.
            if (source.Type == SourceType.AvailabilityDatabase)
            {
                var dbSource = MonitorCache.Cache.AvailabilityDatabases.GetById(source.Id);
                var replica =
                    MonitorCache.Cache.AvailabilityReplicas.Values.First(x => x.ReplicaId == dbSource.ReplicaId);

                if (replica.Enabled)
                {
                    alertingEnabled = !m_activeAlertingMaintenance.Contains(source.ParentId);
                    return !m_activeMonitoringMaintenance.Contains(source.ParentId);
                }
            }

            // For a machine or its WMI child, monitoring stays on only while at least one enabled
            // SQL server on that machine is outside monitoring maintenance. Alerting stays on
            // unless all of those servers are under alerting maintenance.
            if (source.Type == SourceType.WindowsMachine || source.Type == SourceType.WMI)
            {
                var machineId = source.Id;
                if (source.Type == SourceType.WMI)
                    machineId = source.ParentId;

                var machine = MonitorCache.Cache.Machines.GetById(machineId);
                var sqlServers =
                    MonitorCache.Cache.Servers.GetAllEnabled()
                        .Where(
                            s =>
                                s.ParentId == machineId &&
                                !m_activeMonitoringMaintenance.Contains(s.Id)).ToList();

                // For a cluster node the server list is replaced by the enabled servers that
                // ServerClusterNodes maps to this machine, not those parented to it.
                if (SharedHelpers.IsClusterNode(machine.Id))
                {
                    sqlServers =
                        MonitorCache.Cache.Servers.GetAllEnabled()
                            .Where(
                                s =>
                                    MonitorCache.Cache.ServerClusterNodes.Values.Where(i => i.MachineId == machine.Id).Select(i => i.ServerId).Contains(s.Id) &&
                                    !m_activeMonitoringMaintenance.Contains(s.Id)).ToList();
                }

                if (sqlServers.Count == 0) return false;
                // Example: servers A and B, with A under monitoring maintenance, leave only B. If
                // B is under alerting maintenance, alerting is off but monitoring still returns
                // true.
                alertingEnabled = !sqlServers.All(i => m_activeAlertingMaintenance.Contains(i.Id));

                return true;
            }
            // Failover-cluster servers skip the EnabledWithParent check and depend only on their
            // own maintenance entries.
            if (source.Type == SourceType.Server && SharedHelpers.IsFailoverCluster(MonitorCache.Cache.Servers.GetById(source.Id).IsClustered))
            {
                alertingEnabled = !m_activeAlertingMaintenance.Contains(source.Id);
                return !m_activeMonitoringMaintenance.Contains(source.Id);
            }
            
            // Any other source is off when it or an ancestor is disabled; otherwise its own
            // entries in the two sets decide.
            if (!source.EnabledWithParent()) return false;
            
            alertingEnabled = !m_activeAlertingMaintenance.Contains(source.Id);
            return !m_activeMonitoringMaintenance.Contains(source.Id);
        }

        /// <summary>
        /// Adds a source and all it's ancestors to the maintenance list if not already carried away by maintenance period on parent resource
        /// </summary>
        /// <param name="source"></param>
        /// <param name="activeMaintenanceList"></param>
        /// <returns></returns>
        private bool AddSourceMaintenance(SourceBase source, HashSet<Guid> activeMaintenanceList)
        {
            if (activeMaintenanceList.Contains(source.Id)) return true;
            if (source.Parent == null) return false; //This should never happen
            if (AddSourceMaintenance(source.Parent, activeMaintenanceList) == false) return false;

            activeMaintenanceList.Add(source.Id);
            return true;
        }

        /// <summary>
        /// Rebuilds both sets from the cached maintenance periods, at most once per second. It
        /// clears them, adds the SourceId of each enabled, currently active period, and then
        /// spreads membership down the source tree.
        /// </summary>
        private void UpdateMaintenancePeriods()
        {
            var timestamp = DateTimeOffset.Now;
            if ((timestamp - m_lastMaintenanceUpdate).TotalMilliseconds < MAINTENANCE_UPDATE_INTERVAL) return;

            m_activeMonitoringMaintenance.Clear();
            m_activeAlertingMaintenance.Clear();
            m_lastMaintenanceUpdate = timestamp;

            foreach (var maintenancePeriod in MonitorCache.Cache.Maintanance.Values)
            {
                // Periods that disable neither monitoring nor alerting have no effect and are not
                // logged.
                if (maintenancePeriod.IsMonitoringDisabled || maintenancePeriod.IsAlertingDisabled)
                {
                    if (maintenancePeriod.IsCurrentlyActive())
                    {
                        //If it's running but it's disabled now
                        if (!maintenancePeriod.Enabled)
                        {
                            if (maintenancePeriod.IsMonitoringDisabled &&
                                m_activeMonitoringMaintenance.Contains(maintenancePeriod.Id))
                            {

                                Logger.Info("Maintenance period {0} for server {1} has been disabled. Maintenance period details: {2}",
                                        maintenancePeriod.MaintenancePeriodName,
                                        maintenancePeriod.SourceId, maintenancePeriod.Description);

                                m_activeMonitoringMaintenance.Remove(maintenancePeriod.Id);
                            }
                            if (maintenancePeriod.IsAlertingDisabled &&
                                m_activeAlertingMaintenance.Contains(maintenancePeriod.Id))
                            {
                                Logger.Info("Maintenance period {0} for server {1} has been disabled. Maintenance period details: {2}",
                                           maintenancePeriod.MaintenancePeriodName,
                                           maintenancePeriod.SourceId, maintenancePeriod.Description);
                                
                                m_activeAlertingMaintenance.Remove(maintenancePeriod.Id);
                            }
                        }
                        else
                        {
                            // If maintenance period is running and it's enabled
                            if (maintenancePeriod.IsMonitoringDisabled)
                                m_activeMonitoringMaintenance.Add(maintenancePeriod.SourceId);
                            // A period that disables both adds its source to both sets.
                            if (maintenancePeriod.IsAlertingDisabled)
                                m_activeAlertingMaintenance.Add(maintenancePeriod.SourceId);

                            // Logs the start only on the first refresh that sees the period
                            // active; the id stays recorded until the period stops being active.
                            if (!m_previouslyActiveMaintenance.Contains(maintenancePeriod.Id))
                            {
                                Logger.Info("Maintenance period {0} for server {1} is active. Maintenance period details: {2}",
                                            maintenancePeriod.MaintenancePeriodName,
                                            maintenancePeriod.SourceId, maintenancePeriod.Description);

                                m_previouslyActiveMaintenance.Add(maintenancePeriod.Id);
                            }
                        }
                    }
                    else
                    {
                        // A period that is no longer active is logged as finished once, and its id
                        // is forgotten so a later activation is logged again.
                        if (m_previouslyActiveMaintenance.Contains(maintenancePeriod.Id))
                        {
                            Logger.Info("Maintenance period {0} for server {1} has finished. Maintenance period details: {2}",
                                       maintenancePeriod.MaintenancePeriodName,
                                       maintenancePeriod.SourceId, maintenancePeriod.Description);

                            m_previouslyActiveMaintenance.Remove(maintenancePeriod.Id);
                        }
                    }
                }
            }

            // Runs after all periods are applied so every source can inherit maintenance from any
            // ancestor, whatever order the cache lists the periods in.
            foreach (var source in m_sources.Values.ToList())
            {
                AddSourceMaintenance(source, m_activeMonitoringMaintenance);
                AddSourceMaintenance(source, m_activeAlertingMaintenance);
            }
        }
        #endregion
        #endregion
    }
}
