/*
 * Keeps one process-wide set of monitoring collections, each a Guid-keyed ConcurrentDictionary
 * stored in m_cacheCollections under its own Dirty flag, plus separate dictionaries of first, last
 * and instant measured values keyed by source and measurement. Most collections are filled on
 * first read through GetCollection, while EnabledConfigs and ConfigData are built by
 * GetCollectionFromSource from other cached collections. Callers mark a collection stale with
 * CollectionDirty, ReloadDirty widens that set to dependent collections and has Refresh drop them,
 * and the next property read rebuilds them. Initialize must run before the first- and
 * last-measured-value methods because it creates their dictionaries. The remaining helpers walk
 * parent chains and generate missing measurement configs from a parent's configs.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Crd.Api

{
    /// <remarks>
    /// IMPORTANT NOTE:
    /// When new properties are added, serialization needs to be taken into consideation
    /// </remarks>
    [Serializable]
    public class MonitorCache
    {
        /// <summary>
        /// Count of cache hits in GetCollection; it is only read by the debug log written when a
        /// collection is rebuilt, and being static it is shared by every instance.
        /// </summary>
        private static int s_cacheUsed = 0;

        /// <summary>
        /// Holds cached collections from database
        /// lazy collections are created on demand
        /// when collection is deleted or updated Reload(Binary dirty) method need to be called to remove cached values
        /// </summary>
        private ConcurrentDictionary<Dirty, object> m_cacheCollections = new ConcurrentDictionary<Dirty, object>();

        /// <summary>
        /// Flags of collections marked stale by CollectionDirty; only the keys matter, the stored
        /// bool is always true. ReloadDirty reads the keys and then clears the dictionary.
        /// </summary>
        private ConcurrentDictionary<Dirty, bool> m_dirtyCollections = new ConcurrentDictionary<Dirty, bool>();

        /// <summary>
        /// Lock taken when a collection is built and by both ReloadDirty overloads, so a rebuild
        /// and an eviction cannot overlap. Reads that hit the cache do not take it.
        /// </summary>
        private object m_monitor = new object();

        /// <summary>
        /// Lazy builds the instance on the first read of Cache with its default thread-safe mode,
        /// so every caller of Cache gets the same instance.
        /// </summary>
        private static readonly Lazy<MonitorCache> s_instance = new Lazy<MonitorCache>(() => new MonitorCache());

        /// <summary>
        /// Latest instant value per source and measurement with its timestamp; unlike the other
        /// measurement dictionaries it exists from construction and Initialize does not replace it.
        /// </summary>
        private ConcurrentDictionary<MeasureKey, Tuple<DateTimeOffset, object>> m_instantMeasurements = new ConcurrentDictionary<MeasureKey, Tuple<DateTimeOffset, object>>();

        /// <summary>
        /// Instance accessed by singleton
        /// </summary>
        public static MonitorCache Cache => s_instance.Value;

        /// <summary>
        /// Each collection property looks up its Dirty key on every read, so a dictionary reference
        /// held across a Refresh keeps the old data while the next read of the property returns a
        /// rebuilt one.
        /// </summary>
        public ConcurrentDictionary<Guid, MonitorAlertActionProfile> AlertActionProfiles =>
            GetCollection<MonitorAlertActionProfile>(Dirty.AlertActionProfile);

        public ConcurrentDictionary<Guid, MonitorAlertAction> AlertActions =>
            GetCollection<MonitorAlertAction>(Dirty.AlertAction);

        public ConcurrentDictionary<Guid, MonitorBaselineConfig> BaselineConfigs =>
            GetCollection<MonitorBaselineConfig>(Dirty.BaselineConfig);

        public ConcurrentDictionary<Guid, MonitorBaselineValue> BaselineValues =>
            GetCollection<MonitorBaselineValue>(Dirty.BaselineValue);

        /// <summary>
        /// ConfigData depends on EnabledConfigs, which depends on Configs, so one read can build up
        /// to three collections. Arguments are evaluated before GetCollectionFromSource checks its
        /// cache, so GetCombinedConfigs runs on every read of this property, while only the first
        /// result after an eviction is stored.
        /// </summary>
        public ConcurrentDictionary<Guid, MonitorConfigData> ConfigData => GetCollectionFromSource(Dirty.ConfigData,
                GetCombinedConfigs(EnabledConfigs.Values).Values);

        public ConcurrentDictionary<Guid, MonitorMeasurementConfig> Configs => GetCollection<MonitorMeasurementConfig>(Dirty.Config);

        public ConcurrentDictionary<Guid, MonitorDatabase> Databases => GetCollection<MonitorDatabase>(Dirty.Database);

        public ConcurrentDictionary<Guid, MonitorIndex> Indexes => GetCollection<MonitorIndex>(Dirty.Indexes);

        public ConcurrentDictionary<Guid, MonitorIndexSettings> IndexSettings =>
            GetCollection<MonitorIndexSettings>(Dirty.IndexSettings);

        public ConcurrentDictionary<Guid, MonitorDevices> Devices => GetCollection<MonitorDevices>(Dirty.Devices);

        public ConcurrentDictionary<Guid, MonitorEmailProfile> EmailProfiles => GetCollection<MonitorEmailProfile>(Dirty.EmailProfile);

        /// <summary>
        /// Holds configs with Config false and Enabled true, taken from Configs when the collection
        /// is first built; later changes to Configs show up here only after the EnabledConfig flag
        /// is evicted, which ReloadDirty does whenever Config is marked.
        /// </summary>
        public ConcurrentDictionary<Guid, MonitorMeasurementConfig> EnabledConfigs => GetCollectionFromSource(
                unchecked(Dirty.EnabledConfig),
                Configs.Values.Where(x => x.Config == false && x.Enabled));

        /// <summary>
        /// Null until Initialize runs; AddOrUpdateFirstMeasuredValue and GetFirstMeasuredValue use
        /// it without a null check.
        /// </summary>
        public ConcurrentDictionary<MeasureKey, DateTimeOffset> FirstMeasuredValue { get; set; }

        public ConcurrentDictionary<Guid, MonitorGroup> Groups => GetCollection<MonitorGroup>(Dirty.Group);

        /// <summary>
        /// Null until Initialize runs; GetLastMeasuredValue then returns null, and
        /// AddOrUpdateLastMeasuredValue hits an exception that its catch block only logs.
        /// </summary>
        public ConcurrentDictionary<MeasureKey, MonitorMeasuredValue> LastMeasuredValue { get; set; }

        public ConcurrentDictionary<Guid, MonitorMachine> Machines => GetCollection<MonitorMachine>(Dirty.Machine);

        public ConcurrentDictionary<Guid, MonitorServerClusterNodes> ServerClusterNodes => GetCollection<MonitorServerClusterNodes>(Dirty.ServerClusterNodes);

        public ConcurrentDictionary<Guid, MonitorMaintenancePeriod> Maintanance => GetCollection<MonitorMaintenancePeriod>(Dirty.Maintenance);

        public ConcurrentDictionary<Guid, MonitorMeasurement> Measurments => GetCollection<MonitorMeasurement>(Dirty.Measurement);

        public ConcurrentDictionary<Guid, MonitorCustomReportsTypes> CustomReportMetrics =>
            GetCollection<MonitorCustomReportsTypes>(Dirty.CustomReportsMetrics);

        public ConcurrentDictionary<Guid, MonitorSources> MonitorSources => GetCollection<MonitorSources>(Dirty.MonitorSources);

        public ConcurrentDictionary<Guid, MonitorReportCategory> ReportCategory => GetCollection<MonitorReportCategory>(Dirty.ReportCategory);

        public ConcurrentDictionary<Guid, MonitorReport> Reports => GetCollection<MonitorReport>(Dirty.Report);

        public ConcurrentDictionary<Guid, MonitorServer> Servers => GetCollection<MonitorServer>(Dirty.Server);

        public ConcurrentDictionary<Guid, MonitorPurgingTime> PurgingTime => GetCollection<MonitorPurgingTime>(Dirty.PurgingSetting);

        public ConcurrentDictionary<Guid, MonitorSmtpSettings> SMTPSettings => GetCollection<MonitorSmtpSettings>(Dirty.SMTPSetting);

        public ConcurrentDictionary<Guid, MonitorSnmpSettings> SnmpSettings => GetCollection<MonitorSnmpSettings>(Dirty.SnmpSettings);

        public ConcurrentDictionary<Guid, MonitorSourceDesc> SourceDescs => GetCollection<MonitorSourceDesc>(Dirty.SourceDesc);

        public ConcurrentDictionary<Guid, MonitorUser> Users => GetCollection<MonitorUser>(Dirty.User);

        public ConcurrentDictionary<Guid, MonitorWaitType> WaitTypes => GetCollection<MonitorWaitType>(Dirty.WaitType);

        public ConcurrentDictionary<Guid, MonitorScheduler> Schedulers =>
            GetCollection<MonitorScheduler>(Dirty.Scheduler);

        /// <summary>
        /// Small instant measurement cache of values
        /// This cache isn't saved
        /// </summary>
        public ConcurrentDictionary<MeasureKey, Tuple<DateTimeOffset, object>> InstantMeasurements => m_instantMeasurements;

        public ConcurrentDictionary<Guid, MonitorWsfcCluster> WsfcClusters =>
            GetCollection<MonitorWsfcCluster>(Dirty.WsfcCluster);

        public ConcurrentDictionary<Guid, MonitorWsfcNode> WsfcNodes =>
            GetCollection<MonitorWsfcNode>(Dirty.WsfcNodes);

        public ConcurrentDictionary<Guid, MonitorAvailabilityGroup> AvailabilityGroups =>
            GetCollection<MonitorAvailabilityGroup>(Dirty.AvailabilityGroups);

        public ConcurrentDictionary<Guid, MonitorAvailabilityListener> AvailabilityListeners =>
            GetCollection<MonitorAvailabilityListener>(Dirty.AvailabilityListeners);

        public ConcurrentDictionary<Guid, MonitorAvailabilityReplica> AvailabilityReplicas =>
            GetCollection<MonitorAvailabilityReplica>(Dirty.AvailabilityReplicas);

        public ConcurrentDictionary<Guid, MonitorAvailabilityDatabase> AvailabilityDatabases =>
            GetCollection<MonitorAvailabilityDatabase>(Dirty.AvailabilityDatabases);

        public void AddOrUpdateFirstMeasuredValue(Guid sourceId, Guid measurmentId, DateTimeOffset mv)
        {
            var key = new MeasureKey { SourceId = sourceId, MeasurmentId = measurmentId };

            // Keeps the earlier timestamp: with 10:00 stored, a new 09:00 replaces it, while 11:00
            // leaves 10:00 in place. A missing key simply stores mv.
            FirstMeasuredValue.AddOrUpdate(key,
                mv,
                (k, v) => v < mv ? v : mv);
        }

        /// <summary>
        /// Merges a batch of readings into LastMeasuredValue so that each source and measurement
        /// pair keeps its newest reading; null items are skipped.
        /// </summary>
        public void AddOrUpdateLastMeasuredValue(IEnumerable<MonitorMeasuredValue> mv)
        {
            try
            {
                foreach (var measuredValue in mv)
                {
                    if (measuredValue != null)
                    {
                        var key = new MeasureKey
                        {
                            SourceId = measuredValue.SourceId,
                            MeasurmentId = measuredValue.MeasurementId
                        };
                        // On add, the incoming instance itself becomes the stored value. On
                        // update, the stored instance is changed in place rather than replaced, so
                        // a caller holding it from GetLastMeasuredValue sees the new MeasuredAt,
                        // Value and Id. ConcurrentDictionary may run this delegate more than once
                        // under contention.
                        LastMeasuredValue.AddOrUpdate(key, measuredValue, (k, v) =>
                        {
                            // Only a strictly newer stored reading wins; equal timestamps fall
                            // through and overwrite. Example: stored 10:05 and incoming 10:00
                            // keeps 10:05, while incoming 10:05 copies the incoming Value and Id.
                            if (v.MeasuredAt > measuredValue.MeasuredAt)
                            {
                                return v;
                            }

                            v.MeasuredAt = measuredValue.MeasuredAt;
                            v.Value = measuredValue.Value;
                            v.Id = measuredValue.Id;
                            return v;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the batch at that item: earlier items stay applied, later ones
                // are dropped, and the caller receives no error.
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// On CRD side when we load objects from DB we need to set that object in dirty state
        /// so service can deiced on CheckPoint what is dirty and remove that cached item from lazy cache
        /// also transfer changes to collector
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        public void CollectionDirty<T>(ConcurrentDictionary<Guid, T> collection)
        {
            // Compares by reference, so only the instance currently cached under a flag matches; a
            // dictionary obtained before the last eviction, or one not taken from this cache,
            // marks nothing.
            foreach (var c in m_cacheCollections)
            {
                if (c.Value == collection)
                {
                    // Only records the flag; the cached data stays in use until ReloadDirty evicts
                    // it.
                    m_dirtyCollections.AddOrUpdate(c.Key, true, (k, v) => true);
                }
            }
        }

        /// <summary>
        /// Resolves the source's description and then each parent it points to. When the
        /// description lookup returns null all five items are null; otherwise each item is whatever
        /// its own lookup returns, so some can be null.
        /// </summary>
        public Tuple<MonitorMachine, MonitorServer, MonitorDatabase, MonitorDevices, MonitorIndex>
            GetAllParents(Guid sourceId)
        {
            // Reading SourceDescs may build that collection on first use, as may each collection
            // read below.
            var sourceDesc = SourceDescs.GetById(sourceId);

            if (sourceDesc == null)
            {
                return new Tuple<MonitorMachine, MonitorServer, MonitorDatabase, MonitorDevices, MonitorIndex>(null,
                    null, null, null, null);
            }

            var index = Indexes.GetById(sourceDesc.IndexId);
            var devices = Devices.GetById(sourceDesc.DeviceId);
            var database = Databases.GetById(sourceDesc.DatabaseId);
            var server = Servers.GetById(sourceDesc.ServerId);
            var machine = Machines.GetById(sourceDesc.MachineId);

            // Item order is machine, server, database, device, index; GetParentId and
            // GetParentsNames rely on it.
            return new Tuple<MonitorMachine, MonitorServer, MonitorDatabase, MonitorDevices, MonitorIndex>(machine,
                server, database, devices, index);
        }

        /// <summary>
        /// Returns the dictionary cached under the flag, or builds it with SelectAll under
        /// m_monitor and stores it. The flag must be one whose collection holds T, because the
        /// cached object is cast to ConcurrentDictionary&lt;Guid, T&gt; and a mismatch throws
        /// InvalidCastException.
        /// </summary>
        public ConcurrentDictionary<Guid, T> GetCollection<T>(Dirty id) where T : MonitorPoco<T>
        {
            object val = null;
            // Fast path without the lock; an entry holding null counts as missing.
            if (m_cacheCollections.TryGetValue(id, out val) && val != null)
            {
                s_cacheUsed += 1;
                return (ConcurrentDictionary<Guid, T>)val;
            }

            // Building runs under m_monitor, so it cannot overlap an eviction done by ReloadDirty.
            lock (m_monitor)
            {
                var cache = new ConcurrentDictionary<Guid, T>().SelectAll<T>();

                // AddOrUpdate overwrites any entry stored in the meantime, so the flag maps to the
                // dictionary returned here.
                m_cacheCollections.AddOrUpdate(id, cache, (k, v) => cache);
                Logger.Debug("Cache updated Type:{0} Numobjects:{1} Reused Total:{2}", typeof(T).ToString(), cache.Count,
                    s_cacheUsed);
                return cache;
            }
        }

        /// <summary>
        /// Same caching as GetCollection, but the contents come from source instead of SelectAll,
        /// which lets derived collections such as EnabledConfigs and ConfigData be cached under
        /// their own flags. A cached entry is returned even when it is null, and source is
        /// enumerated only on a miss.
        /// </summary>
        public ConcurrentDictionary<Guid, T> GetCollectionFromSource<T>(Dirty id, IEnumerable<T> source) where T : MonitorPoco<T>
        {
            object val = null;
            if (m_cacheCollections.TryGetValue(id, out val))
            {
                return (ConcurrentDictionary<Guid, T>)val;
            }

            lock (m_monitor)
            {
                // ToDictionary throws ArgumentException if two items share an Id; the exception
                // leaves the lock without storing anything.
                var cache = new ConcurrentDictionary<Guid, T>(source.ToDictionary(key => key.Id, value => value));

                m_cacheCollections.AddOrUpdate(id, cache, (k, v) => cache);
                return cache;
            }
        }

        /// <summary>
        /// Builds one MonitorConfigData per config that has an alert action profile and alerts
        /// enabled, pairing it with a SendEmail action of that profile plus the action's email
        /// profile and SMTP settings. Configs without such an action are left out, so the result
        /// can be smaller than the input.
        /// </summary>
        public ConcurrentDictionary<Guid, MonitorConfigData> GetCombinedConfigs(IEnumerable<MonitorMeasurementConfig> configs)
        {
            var dataConfigs = new ConcurrentDictionary<Guid, MonitorConfigData>();
            foreach (var config in configs)
            {
                if (config.AlertActionProfileId.HasValue && config.AlertEnabled)
                {
                    //Email
                    var alertActions = AlertActions.Values.Where(i => i.ProfileId == config.AlertActionProfileId &&
                        i.ActionType == AlertActionType.SendEmail).ToList();
                    if (alertActions.Any())
                    {
                        // The try wraps the whole action loop of one config, so an exception in a
                        // lookup, such as reading Value on a null EmailProfileId, is logged and
                        // abandons only that config's remaining actions; later configs are still
                        // processed.
                        try
                        {
                            foreach (var alertAction in alertActions)
                            {

                                var emailProfile = EmailProfiles.GetById(alertAction.EmailProfileId.Value);
                                var smtpSettings = SMTPSettings.GetById(emailProfile.SmtpSettingsId);
                                var mcd =
                                    new MonitorConfigData
                                    {
                                        Id = config.Id,
                                        Config = config,
                                        AlertAction = alertAction,
                                        EmailProfile = emailProfile,
                                        SmtpSettings = smtpSettings,
                                    };
                                // Keyed by config Id, so when a profile has several SendEmail
                                // actions only the first one added stays; TryAdd returns false for
                                // the others.
                                dataConfigs.TryAdd(mcd.Config.Id, mcd);
                            }

                        }
                        catch (Exception e)
                        {
                            Logger.Exception(e);
                        }
                    }
                }
            }
            return dataConfigs;
        }


        /// <summary>
        /// Lists the device instances a measurement is collected for. Null means no split by
        /// device, which covers measurements that are not of Device type and single-instance ones.
        /// Logical disk measurements map to disk devices, one network measurement maps to network
        /// interfaces, and any other multi-instance Device measurement gets a single entry named
        /// _Total.
        /// </summary>
        public MeasurmentDevices[] GetDevices(MonitorMeasurement mm, IEnumerable<MonitorDevices> devices)
        {
            if (mm.Type != MeasurementType.Device)
            {
                return null;
            }

            if (!mm.HasMultipleInstances)
            {
                return null;
            }

            if (mm.Group == MeasurementGroup.LogicalDisk)
            {
                // Percentage free space uses enabled Volume devices, while other LogicalDisk
                // measurements take every LogicalDisk device regardless of Enabled.
                if (mm.Id == MeasurementGuid.PcLogicalDiskPercentageFreeSpace)
                {
                    return devices.Where(p => p.DeviceType == MonitorDeviceType.Volume && p.Enabled).Select(x => new MeasurmentDevices(x.Id, x.DeviceName)).ToArray();
                }

                // These filtered arrays are empty when no device of the matching type is passed
                // in; callers test the result with IsNullOrEmpty.
                return devices.Where(p => p.DeviceType == MonitorDeviceType.LogicalDisk).Select(x => new MeasurmentDevices(x.Id, x.DeviceName)).ToArray();
            }

            if (mm.Id == MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec)
            {
                return
                    devices.Where(p => p.DeviceType == MonitorDeviceType.NetworkInterface)
                        .Select(x => new MeasurmentDevices(x.Id, x.DeviceName))
                        .ToArray();
            }

            return new MeasurmentDevices[1] { new MeasurmentDevices("_Total") };
        }

        /// <summary>
        /// Returns default(DateTimeOffset), which equals DateTimeOffset.MinValue, when nothing is
        /// stored, so callers cannot tell a missing entry from a stored MinValue.
        /// </summary>
        public DateTimeOffset GetFirstMeasuredValue(Guid sourceId, Guid measurementId)
        {
            DateTimeOffset val;

            var key = new MeasureKey
            {
                SourceId = sourceId,
                MeasurmentId = measurementId
            };

            // No null check here, so calling before Initialize throws NullReferenceException.
            FirstMeasuredValue.TryGetValue(key, out val);
            return val;
        }

        /// <summary>
        /// Returns the stored instance itself, which AddOrUpdateLastMeasuredValue keeps changing in
        /// place, or null when there is no entry or Initialize has not run.
        /// </summary>
        public MonitorMeasuredValue GetLastMeasuredValue(Guid sourceId, Guid measurmentId)
        {
            MonitorMeasuredValue val = null;

            var key = new MeasureKey
            {
                SourceId = sourceId,
                MeasurmentId = measurmentId
            };

            if (LastMeasuredValue != null)
            {
                LastMeasuredValue.TryGetValue(key, out val);
            }

            return val;
        }
        /// <summary>
        /// Generates configs for a new measurement on existing sources. It picks candidate sources
        /// by type, finds one existing config per source among configs of comparable measurements,
        /// and clones each into a config for the new measurement using the measurement's own alert
        /// defaults.
        /// </summary>
        public IEnumerable<MonitorMeasurementConfig> GetMissingConfigForNewMeasurement(MonitorMeasurement measurement,
            List<Guid> sourceIds)
        {
            // Compares two different enum types by their integer values, so a source qualifies
            // when its MonitoredObjectType value is at or below the measurement's MeasurementType
            // value, or is NotSet. SourceDescs and Devices are read through the singleton Cache,
            // while Configs and Measurments below come from this instance.
            var sources = Cache.SourceDescs.Values.Where(s => (int)s.Type <= (int)measurement.Type || s.Type == MonitoredObjectType.NotSet).ToList();
            var deviceType = MonitorDeviceType.None;
            if (measurement.HasMultipleInstances)
            {
                // When the tag yields None, the source list stays as selected above.
                deviceType = measurement.Tag.GetDeviceType();
                // create all devices for every machine
                if (deviceType != MonitorDeviceType.None)
                {
                    var availableDevices = Cache.Devices.Values.Where(i => i.DeviceType == deviceType)
                        .Select(i => i.Id)
                        .ToList();
                    // Adds device sources of the matching device type, only for Device
                    // measurements; a source may now appear twice, which does no harm because
                    // sources is only used in a Contains test.
                    sources.AddRange(Cache.SourceDescs.Values.Where(s => measurement.Type == MeasurementType.Device && s.Type == MonitoredObjectType.Device && availableDevices.Contains(s.DeviceId.Value)));
                }
            }

            // Keeps configs whose measurement has the same type and multi-instance flag. For
            // multi-instance Device measurements it also splits by tag: with no device type only
            // Processor and Paging File measurements count, otherwise every multi-instance
            // measurement except those two. The inner query over Measurments runs once per config.
            var availableSources = Configs.Values
                .Where(i => Measurments.Values
                    .Where(j => j.Type == measurement.Type &&
                                j.HasMultipleInstances == measurement.HasMultipleInstances &&
                                (measurement.Type == MeasurementType.Device && measurement.HasMultipleInstances
                                    ? (deviceType == MonitorDeviceType.None
                                        ? j.Tag == "Processor" || j.Tag == "Paging File"
                                        : j.HasMultipleInstances && j.Tag != "Processor" && j.Tag != "Paging File")
                                    : true))
                    .Select(j => j.Id)
                    .Contains(i.MeasurementId))
                .ToList();
            // One template per source, the first found in Configs order; its Config flag is copied
            // into the new config. Sources with no comparable config get nothing.
            var existing = availableSources
                .Where(i => sources.Select(j => j.Id).Contains(i.SourceId))
                .GroupBy(i => i.SourceId)
                .Select(x => x.First())
                .ToList();

            var add = new List<MonitorMeasurementConfig>();
            foreach (var e in existing)
            {
                // Example: with sources A and B both having templates and sourceIds holding only
                // A, two configs are returned, A enabled and B disabled.
                var enabled = sourceIds.Contains(e.SourceId);
                add.Add(new MonitorMeasurementConfig
                {
                    Id = Guid.NewGuid(),
                    SourceId = e.SourceId,
                    AlertEnabled = measurement.AlertEnabled,
                    AlertOperator = measurement.AlertOperator,
                    AlertThresholdCounter = measurement.AlertThresholdCounter,
                    AlertThresholdValueHigh = measurement.AlertThresholdValueHigh,
                    AlertThresholdValueLow = measurement.AlertThresholdValueLow,
                    AlertThresholdValueMedium = measurement.AlertThresholdValueMedium,
                    Enabled = enabled,
                    MeasurementId = measurement.Id,
                    Period = measurement.DefaultPeriod,
                    Config = e.Config,
                    AlertActionProfileId = null,
                    AlertUsingBaselines = measurement.AlertUsingBaselines
                });
            }
            return add;
        }
        /// <summary>
        /// Forwards to the full overload as a non-device, non-group request with appliesTo as the
        /// cluster type, then, when changeEnabled is set, overwrites Enabled on every returned
        /// config with enabled.
        /// </summary>
        public IEnumerable<MonitorMeasurementConfig> GetMissingConfigForSource(Guid sourceId, MeasurementType type,
            ClusterType appliesTo = ClusterType.NoCluster, bool changeEnabled = false, bool enabled = true)
        {
            // The bool literals make this call bind to the overload below, passing false for
            // forceEnabled and isDeviceConfig.
            var configs = GetMissingConfigForSource(sourceId, type, false, false, appliesTo).ToList();
            if (changeEnabled)
            {
                configs.ForEach(c => c.Enabled = enabled);
            }
            return configs;
        }

        /// <summary>
        /// Builds configs for measurements a source does not yet have, copying settings from the
        /// config its parent holds for the same measurement. Measurements are chosen by type and
        /// cluster kind, already configured ones are removed, and each remaining one yields either
        /// a single config for a device source or a source config plus configs for the source's
        /// child devices.
        /// </summary>
        public IEnumerable<MonitorMeasurementConfig> GetMissingConfigForSource(Guid sourceId, MeasurementType type,
            bool forceEnabled,
            bool isDeviceConfig = false, ClusterType isClustered = ClusterType.NoCluster,
            IEnumerable<MonitorDevices> devices = null, bool isGroupConfig = false, bool isAzure = false)
        {
            // With skipMachineId true, a source with a server and machine but no index or database
            // takes its defaults from the machine's ParentId rather than the server's.
            var parentId = GetParentId(sourceId, true);
            var exisiting = Configs.GetAllBySourceId(sourceId);
            var measurments = new List<MonitorMeasurement>();

            if (!isGroupConfig)
            {
                // The bool passed to GetMeasurmentsByType is false for Processor, Partition,
                // LogicalDisk and Availability types and true otherwise. The filter then keeps,
                // for unclustered sources, measurements outside the AvailabilityGroup,
                // AvailabilityGroupListener and FailoverCluster groups; for AlwaysOn clusters
                // everything but FailoverCluster; for failover clusters everything but the two
                // availability groups.
                measurments = Cache.Measurments.GetMeasurmentsByType(type, (MeasurementType.Processor != type && MeasurementType.Partition != type && MeasurementType.LogicalDisk != type && MeasurementType.Availability != type), isClustered)
                    .Where(i => !(isClustered != ClusterType.NoCluster ||
                                  i.Group == MeasurementGroup.AvailabilityGroup ||
                                  i.Group == MeasurementGroup.AvailabilityGroupListener ||
                                  i.Group == MeasurementGroup.FailoverCluster) ||
                                (isClustered.IsAlwaysOnClustered() && i.Group != MeasurementGroup.FailoverCluster) ||
                                (isClustered.IsFailoverCluster() &&
                                 i.Group != MeasurementGroup.AvailabilityGroup &&
                                 i.Group != MeasurementGroup.AvailabilityGroupListener)).ToList();
            }
            else
            {
                // Group configs always pass true and skip the cluster group filter.
                measurments = Cache.Measurments.GetMeasurmentsByType(type, true, isClustered).ToList();
            }

            if (measurments.IsNullOrEmpty() && isAzure)
            {
                // Azure sources retry with false when the first query returned nothing.
                measurments = Cache.Measurments.GetMeasurmentsByType(type, false, isClustered).ToList();
            }

            if (!exisiting.IsNullOrEmpty())
            {
                // Drops measurements the source already has a config for, so repeating the call
                // adds nothing for them.
                measurments =
                    measurments.Where(x => !exisiting.Any(y => y.MeasurementId == x.Id)).ToList();
            }

            var add = new List<MonitorMeasurementConfig>();

            if (measurments.IsNullOrEmpty())
            {
                Logger.Info("Missing configuration not found");
                return add;
            }

            // Templates come from the parent's configs; a measurement without a parent config is
            // skipped unless the source is Azure.
            var defaultConfigs = Configs.GetAllBySourceId(parentId).ToList();


            Logger.Info("Processing measurements");
            foreach (var measurment in measurments)
            {
                var config = defaultConfigs.Where(x => x.MeasurementId == measurment.Id).FirstOrDefault();
                if (config == null)
                {
                    // For Azure a config built from the measurement's own defaults is added and
                    // enabled, and the error below is still logged before moving on.
                    if (isAzure)
                    {
                        add.Add(new MonitorMeasurementConfig
                        {
                            Id = Guid.NewGuid(),
                            SourceId = sourceId,
                            AlertEnabled = measurment.AlertEnabled,
                            AlertOperator = measurment.AlertOperator,
                            AlertThresholdCounter = measurment.AlertThresholdCounter,
                            AlertThresholdValueHigh = measurment.AlertThresholdValueHigh,
                            AlertThresholdValueLow = measurment.AlertThresholdValueLow,
                            AlertThresholdValueMedium = measurment.AlertThresholdValueMedium,
                            Enabled = true,
                            MeasurementId = measurment.Id,
                            Period = measurment.DefaultPeriod,
                            Config = false,
                            AlertActionProfileId = null,
                            AlertUsingBaselines = measurment.AlertUsingBaselines
                        });
                    }
                    Logger.Error("Config not found! :{0}", measurment.Caption);
                    continue;
                }

                if (isDeviceConfig)
                {
                    // The device is looked up by sourceId itself, since the source being
                    // configured is the device, and is wrapped in a one-item list so GetDevices
                    // decides whether the measurement applies to it.
                    var device = devices == null
                        ? Cache.Devices.GetById(sourceId)
                        : devices.SingleOrDefault(x => x.Id == sourceId);

                    var mds = GetDevices(measurment, new List<MonitorDevices> { device });

                    if (!mds.IsNullOrEmpty() && measurment.HasMultipleInstances)
                    {
                        // Only the first entry is considered, and the config is added for sourceId
                        // rather than the entry's DeviceId; an entry without DeviceId adds
                        // nothing.
                        var deviceId = mds.First().DeviceId;
                        if (deviceId.HasValue)
                        {
                            add.Add(new MonitorMeasurementConfig
                            {
                                Id = Guid.NewGuid(),
                                SourceId = sourceId,
                                AlertEnabled = config.AlertEnabled,
                                AlertOperator = config.AlertOperator,
                                AlertThresholdCounter = config.AlertThresholdCounter,
                                AlertThresholdValueHigh = config.AlertThresholdValueHigh,
                                AlertThresholdValueLow = config.AlertThresholdValueLow,
                                AlertThresholdValueMedium = config.AlertThresholdValueMedium,
                                Enabled = config.Enabled,
                                MeasurementId = config.MeasurementId,
                                Period = config.Period,
                                Config = false,
                                AlertActionProfileId = config.AlertActionProfileId,
                                AlertUsingBaselines = config.AlertUsingBaselines,
                                JsonOptions = config.JsonOptions
                            });
                        }
                    }
                }
                else
                {
                    // Reassigns the devices parameter, so after the first measurement later
                    // iterations filter this same set by ParentId again instead of reading the
                    // cache.
                    devices = devices != null
                        ? devices.Where(x => x.ParentId == sourceId)
                        : Cache.Devices.GetAllByParent(sourceId);

                    var mds = GetDevices(measurment, devices);

                    // True only when GetDevices returned entries for a multi-instance measurement.
                    var hasDevices = !mds.IsNullOrEmpty() && measurment.HasMultipleInstances;
                    if (hasDevices)
                    {
                        foreach (var m in mds)
                        {
                            // An entry without a DeviceId stops the loop and clears hasDevices,
                            // but configs already added for earlier entries remain in the result.
                            if (!m.DeviceId.HasValue)
                            {
                                hasDevices = false;
                                break;
                            }

                            // Per-device configs use the device Id as SourceId and always have
                            // Config false.
                            add.Add(new MonitorMeasurementConfig
                            {
                                Id = Guid.NewGuid(),
                                SourceId = m.DeviceId.Value,
                                AlertEnabled = config.AlertEnabled,
                                AlertOperator = config.AlertOperator,
                                AlertThresholdCounter = config.AlertThresholdCounter,
                                AlertThresholdValueHigh = config.AlertThresholdValueHigh,
                                AlertThresholdValueLow = config.AlertThresholdValueLow,
                                AlertThresholdValueMedium = config.AlertThresholdValueMedium,
                                Enabled = config.Enabled,
                                MeasurementId = config.MeasurementId,
                                Period = config.Period,
                                Config = false,
                                AlertActionProfileId = config.AlertActionProfileId,
                                AlertUsingBaselines = config.AlertUsingBaselines,
                                JsonOptions = config.JsonOptions,
                            });
                        }
                    }

                    // Added for every measurement that has a template, so a source with two
                    // network interfaces yields three configs for that measurement: one per
                    // interface and this one. Enabled is forced false for Azure when the
                    // measurement is marked IsNotAzure. Config is true when the measurement's type
                    // differs from the requested type, when device configs were generated, or for
                    // Device type on a failover cluster.
                    add.Add(new MonitorMeasurementConfig
                    {
                        Id = Guid.NewGuid(),
                        SourceId = sourceId,
                        AlertEnabled = config.AlertEnabled,
                        AlertOperator = config.AlertOperator,
                        AlertThresholdCounter = config.AlertThresholdCounter,
                        AlertThresholdValueHigh = config.AlertThresholdValueHigh,
                        AlertThresholdValueLow = config.AlertThresholdValueLow,
                        AlertThresholdValueMedium = config.AlertThresholdValueMedium,
                        Enabled = isAzure && measurment.IsNotAzure ? false : config.Enabled,
                        MeasurementId = config.MeasurementId,
                        Period = config.Period,
                        Config = (measurment.Type != type) || hasDevices || (isClustered.IsFailoverCluster() && type == MeasurementType.Device),
                        AlertActionProfileId = config.AlertActionProfileId,
                        AlertUsingBaselines = config.AlertUsingBaselines,
                        JsonOptions = config.JsonOptions
                    });
                }
            }

            return add;

        }
        /// <summary>
        /// Finds root parent Id for specific source
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="skipMachineId"></param>
        /// <returns></returns>
        public Guid GetParentId(Guid sourceId, bool skipMachineId = false)
        {
            // Picks the closest parent in the order index, database, server, machine and returns
            // that object's ParentId; the device item is not consulted. Example: a source with
            // only a server and machine returns the server's ParentId, or the machine's when
            // skipMachineId is true. With no parent at all the default group's Id is returned.
            var parents = GetAllParents(sourceId);

            if (parents.Item5 != null)
            {
                return parents.Item5.ParentId;
            }

            if (parents.Item3 != null)
            {
                return parents.Item3.ParentId;
            }

            if (parents.Item2 != null && !skipMachineId)
            {
                return parents.Item2.ParentId;
            }

            if (parents.Item1 != null)
            {
                return parents.Item1.ParentId;
            }

            // First throws InvalidOperationException when no group has IsDefault set.
            var group =
                Groups.Values.Where(x => x.IsDefault).First();

            return group.Id;
        }

        /// <summary>
        /// Finds names of all parents for specific source
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public Tuple<string, string, string, string, string, string> GetParentsNames(Guid sourceId)
        {
            // Missing parents give empty strings; the index supplies two items, table name and
            // index name, so five parents produce six strings.
            var parents = GetAllParents(sourceId);

            return new Tuple<string, string, string, string, string, string>(
                parents.Item1 != null ? parents.Item1.MachineName : string.Empty,
                parents.Item2 != null ? parents.Item2.ServerName : string.Empty,
                parents.Item3 != null ? parents.Item3.DatabaseName : string.Empty,
                parents.Item4 != null ? parents.Item4.DeviceName : string.Empty,
                parents.Item5 != null ? parents.Item5.TableName : string.Empty,
                parents.Item5 != null ? parents.Item5.IndexName : string.Empty);
        }

        /// <summary>
        /// creates CRD cache and last measured values cache
        /// </summary>
        public void Initialize()
        {
            // Evicts the collections whose bits are set in AllDirty so they reload on next read,
            // then replaces both measured-value dictionaries with empty ones, discarding any
            // values they held.
            Refresh(Dirty.AllDirty);

            FirstMeasuredValue = new ConcurrentDictionary<MeasureKey, DateTimeOffset>();
            LastMeasuredValue = new ConcurrentDictionary<MeasureKey, MonitorMeasuredValue>();
        }

        /// <summary>
        /// Over lazy collections we need to refresh those that are dirty
        /// and actually fetching data from database
        /// </summary>
        public void ReloadDirty()
        {
            // Turns marks from CollectionDirty into evictions, using the same lock as collection
            // building so a rebuild cannot interleave with them.
            lock (m_monitor)
            {
                // Copies the keys so dependent flags can be appended below without changing
                // m_dirtyCollections; flags added twice are harmless because all are ORed
                // together.
                var dirtyCol = new List<Dirty>(m_dirtyCollections.Keys);

                if (dirtyCol.Count == 0)
                {
                    return;
                }

                //update related objects
                if (dirtyCol.Contains(Dirty.Config))
                {
                    dirtyCol.Add(Dirty.Devices);   // for filtering generated ony for Config from Devices
                    dirtyCol.Add(Dirty.EnabledConfig); // depends on this table
                    dirtyCol.Add(Dirty.ConfigData); // filtered collection by cnfig when config is changed, i.e config is not default event profile removed
                }

                if (dirtyCol.Contains(Dirty.AlertActionProfile) ||
                    dirtyCol.Contains(Dirty.AlertAction) ||
                    dirtyCol.Contains(Dirty.EmailProfile) ||
                    dirtyCol.Contains(Dirty.SMTPSetting))
                {
                    // ConfigData also pairs configs with actions, email profiles and SMTP
                    // settings, so any of those going stale evicts it too.
                    dirtyCol.Add(Dirty.ConfigData);
                }

                if (dirtyCol.Contains(Dirty.Group))
                {
                    // Group is tested before the server rule, so a marked Group cascades through
                    // Server to SourceDesc and the others there; a marked Server adds Group later,
                    // and that Group does not add Server again because each rule is tested once.
                    dirtyCol.Add(Dirty.Server);
                }

                if (dirtyCol.Contains(Dirty.Server) ||
                    dirtyCol.Contains(Dirty.Machine) ||
                    dirtyCol.Contains(Dirty.Database) ||
                    dirtyCol.Contains(Dirty.Indexes))
                {
                    dirtyCol.Add(Dirty.SourceDesc);
                    dirtyCol.Add(Dirty.Devices);
                    dirtyCol.Add(Dirty.Group);

                    dirtyCol.Add(Dirty.MonitorSources);
                    dirtyCol.Add(Dirty.ServerClusterNodes);
                    dirtyCol.Add(Dirty.PurgingSetting);
                }

                // Example: Config marked alone becomes Config | Devices | EnabledConfig |
                // ConfigData before Refresh.
                var unifiedFlag = Dirty.NotSet;

                dirtyCol.ForEach(x => unifiedFlag |= x);

                Refresh(unifiedFlag);

                // Marks are cleared only after the evictions have been made.
                m_dirtyCollections.Clear();
            }
        }

        /// <summary>
        /// Evicts exactly the given flags, without the dependency expansion above and without
        /// clearing marks left by CollectionDirty.
        /// </summary>
        public void ReloadDirty(Dirty dirty)
        {
            lock (m_monitor)
            {
                Refresh(dirty);
            }
        }

        /// <summary>
        /// For each Dirty value that passes IsPowerOfTwo, except NotSet, removes the cached entry
        /// when that bit is set in dirty, so a combined value is handled bit by bit. Nothing is
        /// reloaded here; each property rebuilds its collection on its next read.
        /// </summary>
        private void Refresh(Dirty dirty)
        {
            foreach (var d in
                Enum.GetValues(typeof(Dirty)).Cast<Dirty>().Where(x => x.IsPowerOfTwo() && x != Dirty.NotSet))
            {
                // Example: dirty equal to Config | Devices removes the entries keyed Config and
                // Devices and leaves the rest cached.
                if ((dirty & d) > 0)
                {
                    object val;
                    m_cacheCollections.TryRemove(d, out val);
                }
            }
        }      
    }
}
