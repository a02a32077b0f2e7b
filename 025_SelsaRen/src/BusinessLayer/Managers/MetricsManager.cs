/*
 * Turns monitoring data fetched through Communication.Invoke into presentation view models, and
 * writes edited view models back as measurement, device, database, index, query, baseline,
 * wait-type and deadlock settings. Nearly every public method follows one pattern: check the
 * input, load what it needs from the hub, map or change it, and return. On an exception it logs
 * through Logger.Error and returns an empty model, an empty list, null, false or an error
 * HubActionResult, depending on the method. The class keeps no fields. Each call works only on
 * what it loads and is independent of the others. The private helpers are shared:
 * MonitorMeasurementConfigToMetricsViewModel feeds both the metric list and the sub-metric rows,
 * GetMeasurementsThatSupportBaselines feeds both the baseline list and the baseline calculation,
 * and GetNewBaselineValue clones a single global baseline value into hourly rows on read and into
 * new values on save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using DotNetExtensions = SelsaRen.Monitor.Shared.DotNet.Extensions;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.WaitTypes;
using SelsaRen.Common.Logging;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Metrics manager class
    /// </summary>
    public class MetricsManager : IMetricsManager
    {
        /// <summary>
        /// Gets all metrics
        /// </summary>
        /// <returns>Metrics view models</returns>
        public IEnumerable<MetricsViewModel> GetAllMetrics()
        {
            try
            {
                // Each supported measurement becomes one view model with IsValid set to true. The
                // Select is not turned into a list here, so each view model is built only when the
                // caller enumerates the result.
                return Communication.Invoke.GetAllSupportedMeasurements().Select(x => new MetricsViewModel
                {
                    Group = x.Group.ToString(),
                    Name = x.Name,
                    TriggersAlert = x.TriggersAlert,
                    AlertEnabled = x.AlertEnabled,
                    AlertOperator = x.AlertOperator,
                    AlertThresholdCounter = x.AlertThresholdCounter,
                    AlertThresholdValueLow = x.AlertThresholdValueLow,
                    AlertThresholdValueMedium = x.AlertThresholdValueMedium,
                    AlertThresholdValueHigh = x.AlertThresholdValueHigh,
                    DefaultPeriod = x.DefaultPeriod,
                    IsCustom = x.IsCustom,
                    UsePercentScale = x.UsePercentScale,
                    AlertUsingBaselines = x.AlertUsingBaselines,
                    IsValid = true
                });
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller receives an empty list rather
                // than null, so a page can still bind to it.
                Logger.Error("Error while getting all metrics: {0}", ex.Message);
                return new List<MetricsViewModel>();
            }
        }

        /// <summary>
        /// Get all email profiles for metric
        /// </summary>
        public EmailProfileViewModel GetAllEmailProfiles()
        {
            try
            {
                // Only each profile's id and name are carried into the view model, and the id is
                // turned into a string.
                var profiles = Communication.Invoke.GetAllEmailProfiles();
                return new EmailProfileViewModel
                {
                    EmailProfileList = profiles.Select(x => new EmailProfileModel
                    {
                        Id = x.Id.ToString(),
                        Name = x.Name,
                    }).ToList()
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all email profiles for metric: {0}", ex.Message);
                // Unlike the metric list methods, a failure here returns null, so callers must
                // check for it.
                return null;
            }
        }

        /// <summary>
        /// Update metric configs
        /// </summary>
        /// <param name="metrics">Metrics view model</param>
        /// <returns>True if config is successfully updated</returns>
        public HubActionResult UpdateMeasurementConfigs(MetricsUserPermissions metrics)
        {
            try
            {
                List<MonitorMeasurementConfig> measurementConfigs = new List<MonitorMeasurementConfig>();
                // Every stored config named in the update list is fetched in a single call by its
                // ConfigId. Each row is then matched against this list in memory, instead of
                // making one call per row.
                List<MonitorMeasurementConfig> configs = Communication.Invoke.GetMonitorMeasurementConfigsByIds(metrics.MetricsUpdateList.Select(x => x.ConfigId).ToList()).ToList();

                foreach (MetricsViewModel metric in metrics.MetricsUpdateList)
                {
                    // Takes the first stored config with the row's ConfigId. If the same ConfigId
                    // is posted twice, each row produces its own config in the outgoing list.
                    MonitorMeasurementConfig currentConfig = configs.FirstOrDefault(x => x.Id == metric.ConfigId);

                    // If any row's ConfigId is not among the stored configs, the whole update
                    // stops before anything is sent. The catch then turns the exception into an
                    // error result.
                    if (currentConfig == null)
                    {
                        throw new Exception("Cannot find config");
                    }

                    // Id, SourceId, MeasurementId, Config and AlertOperator come from the stored
                    // config, so any values the row carries for them are ignored. The alert,
                    // enable and period fields come from the posted row: EditingEnabled becomes
                    // Enabled and DefaultPeriod becomes Period.
                    MonitorMeasurementConfig config = new MonitorMeasurementConfig
                    {
                        Id = currentConfig.Id,
                        SourceId = currentConfig.SourceId,
                        MeasurementId = currentConfig.MeasurementId,
                        Config = currentConfig.Config,
                        AlertOperator = currentConfig.AlertOperator,

                        AlertActionProfileId = metric.AlertActionProfileId,
                        AlertEnabled = metric.AlertEnabled,
                        AlertThresholdCounter = metric.AlertThresholdCounter,
                        AlertThresholdValueHigh = metric.AlertThresholdValueHigh,
                        AlertThresholdValueLow = metric.AlertThresholdValueLow,
                        AlertThresholdValueMedium = metric.AlertThresholdValueMedium,
                        AlertUsingBaselines = metric.AlertUsingBaselines,
                        Enabled = metric.EditingEnabled,
                        Period = metric.DefaultPeriod
                    };

                    measurementConfigs.Add(config);
                }

                // All edited configs go to the hub in one call, together with the user id.
                HubActionResult result = Communication.Invoke.UpdateMonitorMeasurementConfigs(measurementConfigs, metrics.UserId, true);

                // A non-success result is passed back unchanged. Only a successful result goes
                // through IfStatusOkAddSuccess; the other update methods in this class follow the
                // same pattern.
                if (result.ResultCode != HubActionResultCode.Success)
                {
                    return result;
                }

                return result.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating measurement configs: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Gets all measurement configs for server
        /// </summary>
        /// <param name="query">Query parameters</param>
        /// <returns>Metrics view models</returns>
        public IEnumerable<MetricsViewModel> GetAllMeasurementConfigsByServer(MetricsQueryViewModel query)
        {
            try
            {
                // ServerId is nullable, so .Value throws when it has no value. The catch then
                // returns an empty list.
                Guid serverId = query.ServerId.Value;
                MonitorServer server = Communication.Invoke.GetServerById(serverId);

                if (server == null)
                {
                    throw new Exception($"Monitor server with id {serverId} does not exist!");
                }

                // A null group together with the server asks for that server's configs, filtered
                // by the selected metric category.
                IEnumerable<MonitorMeasurementConfig> monitorMeasurementConfigs = Communication.Invoke.GetGroupOrServerMonitorMeasurementConfigs(null, server, query.SelectedConfigMetricCategory);
                // The mapping drops configs whose measurement is unknown, and fills in names and
                // sub-metric flags.
                return GenerateMetricsViewModels(monitorMeasurementConfigs);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting measurement configs for server: {0}", ex.Message);
                return new List<MetricsViewModel>();
            }
        }

        /// <summary>
        /// Gets all measurements configs for groups
        /// </summary>
        /// <param name="query">Query parameters</param>
        /// <returns>Metrics view models</returns>
        public IEnumerable<MetricsViewModel> GetAllMeasurementConfigsByGroup(MetricsQueryViewModel query)
        {
            try
            {
                // GroupId is nullable, so .Value throws when it is unset, and the caller gets an
                // empty list.
                Guid groupId = query.GroupId.Value;
                MonitorGroup group = Communication.Invoke.GetGroupById(groupId);

                if (group == null)
                {
                    throw new Exception($"Monitor group with id {groupId} does not exist!");
                }

                List<MonitorMeasurementConfig> monitorMeasurementConfigs = new List<MonitorMeasurementConfig>();
                // The mirror of the server call: the group is passed and the server is null.
                monitorMeasurementConfigs.AddRange(Communication.Invoke.GetGroupOrServerMonitorMeasurementConfigs(group, null, query.SelectedConfigMetricCategory).ToList());

                return GenerateMetricsViewModels(monitorMeasurementConfigs);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all measurements configs for group: {0}", ex.Message);
                return new List<MetricsViewModel>();
            }
        }

        /// <summary>
        /// Get all sub measurement configs
        /// </summary>
        /// <param name="measurmentConfigId">Measurement config id</param>
        /// <returns>List of metrics</returns>
        public IEnumerable<MetricsViewModel> GetAllSubMeasurmentConfigs(Guid measurmentConfigId)
        {
            // Declared before the try so the catch can return it. The list is filled by a single
            // AddRange, so a failure before that point returns it empty.
            List<MetricsViewModel> metricsTemp = new List<MetricsViewModel>();

            try
            {
                // The parent config, its measurement and the full list of sources are loaded up
                // front. The sources are then handed to every sub-row so each row does not fetch
                // them again.
                MonitorMeasurementConfig measurmentConfig = Communication.Invoke.GetMonitorMeasurementConfigById(measurmentConfigId);
                MonitorMeasurement measurment = Communication.Invoke.GetMeasurmentById(measurmentConfig.MeasurementId);
                IEnumerable<MonitorSourceDesc> sources = Communication.Invoke.GetAllObjects();

                if (measurment == null)
                {
                    throw new Exception($"measurmentConfig with id = {measurmentConfigId} not exist");
                }

                // Sub-configs are found by the parent's measurement id together with the parent's
                // source id.
                List<MonitorMeasurementConfig> configs =
                    Communication.Invoke.GetAllSubCategoriesConfigsForMetric(measurmentConfig.MeasurementId, measurmentConfig.SourceId)
                    .ToList();

                // Rows that fail to build come back as null and are left out of the list.
                metricsTemp.AddRange(configs.Select(x => GenerateSubMetricsViewModel(x, measurmentConfigId, sources)).Where(m => m != null));

                // Rows are sorted by the display name that GenerateSubMetricsViewModel built for
                // each one.
                return metricsTemp.OrderBy(i => i.Name).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all sub measurement configs: {0}", ex.Message);
                return metricsTemp;
            }
        }

        #region Private methods

        /// <summary>
        /// Copies a stored config's alert, enable and period fields into a new view model: Enabled
        /// becomes EditingEnabled, Period becomes DefaultPeriod, Id becomes ConfigId and
        /// MeasurementId becomes MetricId. Name, group, custom and scale fields are left for the
        /// caller, which fills them in from the measurement.
        /// </summary>
        private MetricsViewModel MonitorMeasurementConfigToMetricsViewModel(MonitorMeasurementConfig config)
        {
            return new MetricsViewModel
            {
                AlertEnabled = config.AlertEnabled,
                AlertOperator = config.AlertOperator,
                AlertThresholdCounter = config.AlertThresholdCounter,
                AlertThresholdValueHigh = config.AlertThresholdValueHigh,
                AlertThresholdValueLow = config.AlertThresholdValueLow,
                AlertThresholdValueMedium = config.AlertThresholdValueMedium,
                AlertUsingBaselines = config.AlertUsingBaselines,
                DefaultPeriod = config.Period,
                EditingEnabled = config.Enabled,
                AlertActionProfileId = config.AlertActionProfileId,
                ConfigId = config.Id,
                MetricId = config.MeasurementId,
                IsValid = true
            };
        }

        /// <summary>
        /// Generate sub metric view model for configuration
        /// </summary>
        /// <param name="config">Measurement config</param>
        /// <param name="parentConfigId">Parent measurement config id</param>
        /// <param name="sources">List of sources</param>
        /// <returns>Sub metric model</returns>
        private MetricsViewModel GenerateSubMetricsViewModel(MonitorMeasurementConfig config, Guid parentConfigId, IEnumerable<MonitorSourceDesc> sources)
        {
            try
            {
                MetricsViewModel result = MonitorMeasurementConfigToMetricsViewModel(config);

                // SingleOrDefault returns null when no source has the config's SourceId. It throws
                // when two sources share the id, and the catch then turns the row into null so it
                // is skipped.
                MonitorSourceDesc source = sources.SingleOrDefault(i => i.Id == config.SourceId);

                MonitorMeasurement measurement = Communication.Invoke.GetMeasurmentById(config.MeasurementId);
                // A sub-config whose measurement cannot be found yields null, and
                // GetAllSubMeasurmentConfigs filters that row out.
                if (measurement == null)
                {
                    return null;
                }

                // The machine is only looked up when a source was found. The source's ParentId is
                // used as the machine id.
                MonitorMachine machine = source == null ? null : Communication.Invoke.GetMachineById(source.ParentId);

                // Picks the display name by measurement type. A logical disk on a cluster node
                // gets "MachineName: Name", for example "NODE1: C:". Other logical disks and
                // devices get just the source name. Databases and tables get "AgName: Name". Any
                // other type keeps the name left by the mapper.
                if (measurement.Type == MeasurementType.LogicalDisk && machine != null && SharedHelpers.IsClusterNode(machine.Id))
                {
                    result.Name = source?.MachineName + ": " + source?.Name;
                }
                else if (measurement.Type == MeasurementType.LogicalDisk || measurement.Type == MeasurementType.Device)
                {
                    // With no source, the name is null.
                    result.Name = source?.Name;
                }
                else if (measurement.Type == MeasurementType.Database || measurement.Type == MeasurementType.Table)
                {
                    // String concatenation turns a null part into an empty string, so with no
                    // AgName the name starts with ": ".
                    result.Name = source?.AgName + ": " + source?.Name;
                }

                // Sub-rows never report sub-metrics of their own. ParentId links each row back to
                // the parent config it was requested for.
                result.HasSubMetrics = false;
                result.ParentId = parentConfigId;
                result.IsCustom = measurement.IsCustom;
                result.UsePercentScale = measurement.UsePercentScale;
                result.Group = measurement.Type.ToString();
                // Group is the type's name, and GroupId is the type's value as returned by
                // Helper.GetIntValue.
                result.GroupId = Helper.GetIntValue(measurement.Type);

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while generating sub metrics view model: {0}", ex.Message);
                // The error is logged for this row only. Returning null lets the other rows still
                // be built.
                return null;
            }
        }

        /// <summary>
        /// Generate MetricsViewModels for measurement configs
        /// </summary>
        /// <param name="configs">MonitorMeasurementConfigs</param>
        /// <returns>IEnumerable<MetricsViewModel></returns>
        private IEnumerable<MetricsViewModel> GenerateMetricsViewModels(IEnumerable<MonitorMeasurementConfig> configs)
        {
            // The whole measurement catalogue is loaded once and searched in memory for each
            // config, rather than fetching each measurement separately.
            List<MonitorMeasurement> measurements = Communication.Invoke.GetAllSupportedMeasurements().ToList();
            List<MetricsViewModel> metrics = new List<MetricsViewModel>();

            foreach (MonitorMeasurementConfig currentConfig in configs)
            {
                // Query wait stats configs are skipped here and never appear in the metric list.
                if (currentConfig.MeasurementId == MeasurementGuid.QueryWaitStats)
                {
                    continue;
                }

                MetricsViewModel model = MonitorMeasurementConfigToMetricsViewModel(currentConfig);

                // A config whose measurement is not in the supported list is dropped without a
                // row. SingleOrDefault throws if the catalogue holds the id twice. This method has
                // no catch, so the public caller's catch handles that.
                MonitorMeasurement measurement = measurements.SingleOrDefault(j => j.Id == currentConfig.MeasurementId);
                if (measurement != null)
                {
                    // The display name comes from MeasurementHelpers.GetMeasurementName rather
                    // than straight from a measurement field.
                    model.Name = MeasurementHelpers.GetMeasurementName(measurement);
                    model.IsCustom = measurement.IsCustom;
                    model.UsePercentScale = measurement.UsePercentScale;

                    model.Group = measurement.Type.ToString();
                    model.GroupId = Helper.GetIntValue(measurement.Type);
                    model.HasSubMetrics = false;

                    // Only for these four types does the code make an extra hub call per config to
                    // look for per-instance sub-configs.
                    if (measurement.Type == MeasurementType.LogicalDisk ||
                        measurement.Type == MeasurementType.Device
                        || measurement.Type == MeasurementType.Database
                        || measurement.Type == MeasurementType.Table
                        )
                    {
                        //Check if measurement config has submetrics
                        List<MonitorMeasurementConfig> subConfigs = Communication.Invoke.GetAllSubCategoriesConfigsForMetric(currentConfig.MeasurementId, currentConfig.SourceId).ToList();

                        // HasSubMetrics is true when at least one sub-config exists.
                        model.HasSubMetrics = subConfigs.Any();
                        if (model.HasSubMetrics)
                        {
                            // IsOverridden is only computed when sub-configs exist; otherwise it
                            // keeps the view model's default.
                            model.IsOverridden = IsParentOverridden(currentConfig, subConfigs);
                        }
                    }

                    metrics.Add(model);
                }
            }

            return metrics;
        }

        /// <summary>
        /// Returns true when any sub-config differs from the parent in at least one of nine fields:
        /// Enabled, AlertEnabled, AlertUsingBaselines, the low, medium and high thresholds,
        /// AlertThresholdCounter, Period and AlertActionProfileId. AlertOperator and Config are not
        /// compared. For example, a parent with period 5 and one child with period 10 gives true.
        /// An empty list gives false.
        /// </summary>
        private bool IsParentOverridden(MonitorMeasurementConfig parentConfig, List<MonitorMeasurementConfig> subConfigs)
        {
            return subConfigs.Any
            (i =>
                !(i.Enabled == parentConfig.Enabled
                && i.AlertEnabled == parentConfig.AlertEnabled
                && i.AlertUsingBaselines == parentConfig.AlertUsingBaselines
                && i.AlertThresholdValueLow == parentConfig.AlertThresholdValueLow
                && i.AlertThresholdValueMedium == parentConfig.AlertThresholdValueMedium
                && i.AlertThresholdValueHigh == parentConfig.AlertThresholdValueHigh
                && i.AlertThresholdCounter == parentConfig.AlertThresholdCounter
                && i.Period == parentConfig.Period
                && i.AlertActionProfileId == parentConfig.AlertActionProfileId)
            );
        }
        #endregion //Private methods

        /// <summary>
        /// Restore default configuration for server or group
        /// </summary>
        public HubActionResult RestoreDefaults(Guid? groupId, Guid? serverId)
        {
            // At most one of these is set and passed on to the restore call; the other stays null.
            MonitorServer server = null;
            MonitorGroup group = null;

            try
            {
                // A server id takes priority, and the group id is only used when serverId is null.
                // If both are null, groupId.Value throws and the catch returns a failure.
                if (serverId.HasValue)
                {
                    server = Communication.Invoke.GetServerById(serverId.Value);

                    if (server == null)
                    {
                        throw new Exception($"Monitor server with id {serverId} does not exist!");
                    }
                }
                else
                {
                    group = Communication.Invoke.GetGroupById(groupId.Value);

                    if (group == null)
                    {
                        throw new Exception($"Monitor group with id {groupId} does not exist!");
                    }
                }

                // Only the hub decides what the defaults are. The result is passed through
                // IfStatusOkAddSuccess.
                return Communication.Invoke.RestoreDefaultConfiguration(group, server).IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured when trying to restore default configuration: {0}", ex.Message);
                // Unlike most update methods here, a failure builds the result directly with the
                // Failure code and the exception message.
                return new HubActionResult(HubActionResultCode.Failure, ex.Message);
            }
        }

        /// <summary>
        /// Gets all devices for server 
        /// </summary>
        /// <param name="selectedServer">Selected server</param>
        /// <param name="addMissing">Specify if the missing devices should be added if any cannot be found</param>
        /// <returns>Devices view model</returns>
        public DevicesViewModel GetAllDevicesByServer(Guid selectedServer, bool addMissing)
        {
            // Created before the try, so a failure returns an empty model without SelectedServer.
            // Devices is only assigned further down, when the hub returns any.
            DevicesViewModel model = new DevicesViewModel();

            try
            {
                if (selectedServer == Guid.Empty)
                {
                    throw new Exception("Server id cannot be empty");
                }

                MonitorServer server = Communication.Invoke.GetServerById(selectedServer);
                // Devices are fetched by the server's ParentId, so an empty ParentId stops the
                // method here.
                if (server.ParentId == Guid.Empty)
                {
                    throw new Exception("Parent id for server " + server.Name + " cannot be empty");
                }

                // addMissing is passed straight to the hub, which decides whether missing devices
                // are added.
                List<MonitorDevices> monitorDevices = Communication.Invoke.GetDevicesMachine(server.ParentId, addMissing).ToList();

                List<DeviceModel> deviceModelList = new List<DeviceModel>();
                if (!monitorDevices.IsNullOrEmpty())
                {
                    monitorDevices.ForEach(delegate (MonitorDevices device)
                    {
                        var deviceName = device.DeviceName;
                        // On failover clusters, each device name is prefixed with the name of the
                        // cluster node whose id equals the device's ParentId. For example, node
                        // "N1" and device "D" give "N1: D". The node list is fetched again for
                        // every device. A device with no matching node keeps its plain name.
                        if (SharedHelpers.IsFailoverCluster(server.IsClustered))
                        {
                            var clusterNode = SharedHelpers.GetAllClusterNodesByServer(server.Id).FirstOrDefault(i => i.Id == device.ParentId);
                            if (clusterNode != null)
                            {
                                deviceName = clusterNode.Name + ": " + deviceName;
                            }
                        }
                        deviceModelList.Add(new DeviceModel
                        {
                            Id = device.Id,
                            DeviceName = deviceName,
                            DeviceType = device.DeviceType,
                            Enabled = device.Enabled,
                            ParentId = device.ParentId
                        });

                    });
                    // Sorting uses the final display name, so on clusters the devices are grouped
                    // by node.
                    model.Devices = deviceModelList.OrderBy(i => i.DeviceName).ToList();
                }

                // SelectedServer is set even when no devices were found, so the page still knows
                // which server it shows.
                model.SelectedServer = selectedServer;
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all devices for server: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Update devices model
        /// </summary>
        /// <param name="devicesViewModel">DevicesViewModel</param>
        /// <returns>How update goes</returns>
        public HubActionResult UpdateDevicesModel(DevicesViewModel devicesViewModel)
        {
            try
            {
                // A null model or an empty server id is rejected, and the catch turns it into an
                // error result.
                if (devicesViewModel == null)
                {
                    throw new Exception("Model is null");
                }

                if (devicesViewModel.SelectedServer.Equals(Guid.Empty))
                {
                    throw new Exception("Server id is empty");
                }

                MonitorServer server = Communication.Invoke.GetServerById(devicesViewModel.SelectedServer);
                if (server.ParentId == Guid.Empty)
                {
                    throw new Exception("Parent id for server " + server.Name + " is empty");
                }

                // The current device list is reloaded without adding missing devices. Only the
                // Enabled flag is taken from the posted model; every other posted field is
                // ignored.
                List<MonitorDevices> monitorDevices = Communication.Invoke.GetDevicesMachine(server.ParentId, false).ToList();

                devicesViewModel.Devices.ForEach(delegate (DeviceModel device)
                {
                    // A posted device with no matching stored id changes nothing. A stored device
                    // missing from the post keeps its stored Enabled value.
                    monitorDevices.Where(monitorDevice => monitorDevice.Id == device.Id).ToList().ForEach(delegate (MonitorDevices item)
                    {
                        item.Enabled = device.Enabled;
                    });
                });

                // The whole reloaded list is sent back, keyed by the server's ParentId.
                HubActionResult hubActionResult = Communication.Invoke.UpdateDevices(server.ParentId, monitorDevices);

                if (hubActionResult.ResultCode != HubActionResultCode.Success)
                {
                    return hubActionResult;
                }

                return hubActionResult.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating devices model: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Gets all databases for server
        /// </summary>
        /// <param name="selectedServer">Selected server</param>
        /// <param name="addMissing">Specify if the missing databases should be added if any cannot be found</param>
        /// <returns>DatabaseViewModel</returns>
        public DatabaseViewModel GetAllDatabasesByServer(Guid selectedServer, bool addMissing)
        {
            DatabaseViewModel model = new DatabaseViewModel();

            try
            {
                // Validation failures are thrown, so the caller still receives the empty model
                // built above.
                if (selectedServer == Guid.Empty)
                {
                    throw new Exception("Server id is empty");
                }

                MonitorServer server = Communication.Invoke.GetServerById(selectedServer);
                if (server.ParentId == Guid.Empty)
                {
                    throw new Exception("Parent id is empty for derver " + server.Name);
                }

                // addMissing is passed on, as in the device lookup. Here the whole server object
                // is sent, not its ParentId.
                List<MonitorDatabase> monitorDatabases = Communication.Invoke.GetExistingDatabasesForServer(server, addMissing).ToList();

                if (!monitorDatabases.IsNullOrEmpty())
                {
                    // System databases are listed first and the databases flagged
                    // IsNotSystemDatabase after them, each set ordered by name.
                    List<MonitorDatabase> systemDatabases = monitorDatabases.Where(p => p.IsSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                    List<MonitorDatabase> nonSystemDatabases = monitorDatabases.Where(p => p.IsNotSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                    systemDatabases.Concat(nonSystemDatabases).ToList().ForEach(delegate(MonitorDatabase database)
                    {
                        model.Databases.Add(new DatabaseModel
                        {
                            Id = database.Id,
                            DatabaseId = database.DatabaseId,
                            DatabaseName = database.DatabaseName,
                            Enabled = database.Enabled,
                            ParentId = database.ParentId,
                            IsSystemDatabase = database.IsSystemDatabase
                        });
                    });
                }

                model.SelectedServer = selectedServer;
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all databases for server: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Update database model
        /// </summary>
        /// <param name="databaseViewModel">Database view model</param>
        /// <returns>How update goes</returns>
        public HubActionResult UpdateDatabasesModel(DatabaseViewModel databaseViewModel)
        {
            try
            {
                if (databaseViewModel == null)
                {
                    throw new Exception("Model is null");
                }

                if (databaseViewModel.SelectedServer.Equals(Guid.Empty))
                {
                    throw new Exception("Server id is empty");
                }

                MonitorServer server = Communication.Invoke.GetServerById(databaseViewModel.SelectedServer);
                if (server.ParentId == Guid.Empty)
                {
                    throw new Exception("Parent id for server " + server.Name + " empty");
                }

                // Reloads the stored databases without adding missing ones, then copies only the
                // Enabled flag of posted rows whose id matches.
                List<MonitorDatabase> monitorDatabases = Communication.Invoke.GetExistingDatabasesForServer(server, false).ToList();

                databaseViewModel.Databases.ForEach(delegate (DatabaseModel database)
                {
                    monitorDatabases.Where(monitorDatabase => monitorDatabase.Id == database.Id).ToList().ForEach(delegate (MonitorDatabase item)
                    {
                        item.Enabled = database.Enabled;
                    });
                });

                // Unlike the device update, this call is keyed by server.Id rather than ParentId.
                HubActionResult hubActionResult = Communication.Invoke.UpdateDatabases(server.Id, monitorDatabases);

                if (hubActionResult.ResultCode != HubActionResultCode.Success)
                {
                    return hubActionResult;
                }

                return hubActionResult.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating database model: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Gets minimum indexes size for server
        /// </summary>
        /// <param name="selectedServer">Selected server</param>
        /// <returns>IndexesMinSizeModel</returns>
        public IndexesMinSizeModel GetIndexesMinSizeByServer(Guid selectedServer)
        {
            var model = new IndexesMinSizeModel();

            try
            {
                // An empty id, or a loaded server whose Id is empty, returns null instead of the
                // model. Only a failure after this point returns the model.
                if (selectedServer == Guid.Empty)
                {
                    return null;
                }
                MonitorServer server = Communication.Invoke.GetServerById(selectedServer);

                if (server.Id == Guid.Empty)
                {
                    return null;
                }

                MonitorIndexSettings monitorIndexSettings = Communication.Invoke.GetIndexSettingsForServer(server.Id);
                // With no stored settings, the defaults are a minimum size of 5 with index
                // monitoring off.
                if (monitorIndexSettings == null)
                {
                    model.MinimumIndexSize = 5;
                    model.EnableIndexMonitoring = false;
                    model.SelectedServer = selectedServer;
                    return model;
                }

                // The explicit int cast drops any fractional part of the stored size.
                model.MinimumIndexSize = (int)monitorIndexSettings.MinimumIndexSize;
                model.EnableIndexMonitoring = monitorIndexSettings.IndexMonitoringEnabled;
                model.SelectedServer = selectedServer;

                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting indexes minimum size: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Get the indexes update progress for server
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <returns>If the index update process is already running</returns>
        public bool GetIndexUpdateProgressForServer(Guid serverId)
        {
            try
            {
                // A failure is reported as false, which means "not in progress".
                return Communication.Invoke.GetIndexUpdateProgressForServer(serverId);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting is index update in progress: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Update indexes minimum size
        /// </summary>
        /// <param name="indexesMinSizeModel">IndexesMinSizeModel</param>
        /// <returns>how update goes</returns>
        public HubActionResult UpdateIndexesMinSizeModel(IndexesMinSizeModel indexesMinSizeModel)
        {
            try
            {
                if (indexesMinSizeModel == null)
                {
                    throw new Exception("Model is null");
                }

                if (indexesMinSizeModel.SelectedServer.Equals(Guid.Empty))
                {
                    throw new Exception("Server id is empty");
                }

                // A minimum size is only required when monitoring is being turned on. Turning
                // monitoring off ignores the size.
                if (indexesMinSizeModel.EnableIndexMonitoring)
                {
                    if (indexesMinSizeModel.MinimumIndexSize == null)
                    {
                        throw new Exception("Minimum index size must be specified");
                    }
                }

                MonitorServer server = Communication.Invoke.GetServerById(indexesMinSizeModel.SelectedServer);
                if (server == null)
                {
                    throw new Exception("Server is null");
                }

                // When monitoring is on, indexes are added and enabled using the size as a double.
                // When it is off, index monitoring for the server is removed and disabled.
                if (indexesMinSizeModel.EnableIndexMonitoring)
                {
                    HubActionResult hubActionResult = Communication.Invoke.AddAndEnableIndexesForServer(server.Id, (double)indexesMinSizeModel.MinimumIndexSize);

                    if (hubActionResult.ResultCode != HubActionResultCode.Success)
                    {
                        return hubActionResult;
                    }

                    return hubActionResult.IfStatusOkAddSuccess();
                }

                HubActionResult removeResult = Communication.Invoke.RemoveAndDisableIndexesForServer(server.Id);

                if (removeResult.ResultCode != HubActionResultCode.Success)
                {
                    return removeResult;
                }

                return removeResult.IfStatusOkAddSuccess();
            }

            catch (Exception ex)
            {

                Logger.Error("Error while updating index minimum size: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Builds a fallback query label: "Q#" followed by the absolute value of the handle
        /// string's hash code. For example, a hash of -123 gives "Q#123".
        /// </summary>
        private static string CalculateHashCode(string handle)
        {
            return $"Q#{Math.Abs(handle.GetHashCode()).ToString()}";
        }
        /// <summary>
        /// Gets excluded queries for server
        /// </summary>
        /// <param name="m_serverId">Server id</param>
        /// <returns>IEnumerable</returns>
        public IEnumerable<QueryTextViewModel> GetExcludedQueries(Guid m_serverId)
        {
            string queryName = null;
            List<QueryTextViewModel> queriesTextGridList = new List<QueryTextViewModel>();

            string sqlHandle = null;
            // This method has no try/catch, so a failure reaches the caller. GetQueriesByServer
            // catches it there.
            foreach (MonitorQueryText queries in Communication.Invoke.GetExcludedQueries(m_serverId))
            {
                // The raw handle is turned into text by Helper.SQLHandleToString, and that text is
                // both shown and used for the fallback label.
                sqlHandle = Helper.SQLHandleToString(queries.SqlHandle, true);
                // A query without a stored name gets the hash-based label, so every row has a name
                // to show.
                queryName = (queries.QueryName == null) ? CalculateHashCode(sqlHandle) : queries.QueryName;

                queriesTextGridList.Add(new QueryTextViewModel
                {
                    Id = queries.Id,
                    SQLHandle = sqlHandle,
                    SQLText = queries.SqlText,
                    QueryName = queryName
                });
            }

            return queriesTextGridList.ToList();
        }

        /// <summary>
        /// Gets queries settings by server
        /// </summary>
        /// <param name="selectedServer">Selected server</param>
        /// <returns>QueriesViewModel</returns>
        public QueriesViewModel GetQueriesByServer(Guid selectedServer)
        {
            var model = new QueriesViewModel();

            try
            {
                // An empty id or an unknown server is thrown and caught, so the caller receives
                // the empty model.
                if (selectedServer == Guid.Empty)
                {
                    throw new Exception("Server id is empty");
                }
                MonitorServer server = Communication.Invoke.GetServerById(selectedServer);
                if (server == null)
                {
                    throw new Exception("Server is null");
                }

                MonitorMeasurementConfig monitorMeasurementConfig = Communication.Invoke.GetQuerySettingsForSource(server.Id);
                // With no query settings, defaults are returned: thresholds 0, monitoring and
                // alerts off, a minimum wait time of 1, and no excluded-query grid.
                if (monitorMeasurementConfig == null)
                {
                    model.AlertThresholdValueHigh = 0;
                    model.AlertThresholdValueLow = 0;
                    model.AlertThresholdValueMedium = 0;
                    model.EnableQueryMonitoring = false;
                    model.EnableTriggerAlerts = false;
                    model.MinimumQueryWaitTime = 1;
                    model.SelectedServer = selectedServer;
                    model.QueriesTextGridList = null;
                    return model;
                }

                // A null threshold leaves the model's default in place. A non-null one is cast to
                // int?, dropping any fractional part.
                if (monitorMeasurementConfig.AlertThresholdValueHigh != null)
                {
                    model.AlertThresholdValueHigh = (int?)monitorMeasurementConfig.AlertThresholdValueHigh;
                }
                if (monitorMeasurementConfig.AlertThresholdValueLow != null)
                {
                    model.AlertThresholdValueLow = (int?)monitorMeasurementConfig.AlertThresholdValueLow;
                }
                if (monitorMeasurementConfig.AlertThresholdValueMedium != null)
                {
                    model.AlertThresholdValueMedium = (int?)monitorMeasurementConfig.AlertThresholdValueMedium;
                }
                model.EnableQueryMonitoring = monitorMeasurementConfig.Enabled;
                model.EnableTriggerAlerts = monitorMeasurementConfig.AlertEnabled;
                // The minimum query wait time is stored in the config's AlertThresholdCounter.
                model.MinimumQueryWaitTime = monitorMeasurementConfig.AlertThresholdCounter;
                model.SelectedServer = selectedServer;
                // Excluded queries are only loaded when settings exist. Because GetExcludedQueries
                // has no catch, a failure there returns the partly filled model through the catch
                // below.
                model.QueriesTextGridList = GetExcludedQueries(selectedServer);
                model.AlertActionProfileId = monitorMeasurementConfig.AlertActionProfileId;
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting query settings for server: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Updates queries model
        /// </summary>
        /// <param name="queriesViewModel">QueriesViewModel</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult UpdateQueriesModel(QueriesViewModel queriesViewModel)
        {
            try
            {
                if (queriesViewModel == null)
                {
                    throw new Exception("Model is null");
                }

                // Collects the sources to update: either the single selected server, or every
                // group and server id under the selected group.
                List<Guid> sourceIds = new List<Guid>();

                // A non-empty SelectedServer wins. If that server no longer exists, the list stays
                // empty, nothing is updated, and success is returned.
                if (!queriesViewModel.SelectedServer.Equals(Guid.Empty))
                {
                    //Add server to the list
                    MonitorServer server = Communication.Invoke.GetServerById(queriesViewModel.SelectedServer);

                    if (server != null)
                    {
                        sourceIds.Add(server.Id);
                    }
                }
                else
                {
                    // groupAllIds starts empty and is passed to GetGroupsAndServersIds together
                    // with the group.
                    List<Guid> groupAllIds = new List<Guid>();

                    MonitorGroup monitorGroup = Communication.Invoke.GetGroupById(queriesViewModel.SelectedGroup);
                    // The user's permission list holds the server ids the user may change. A null
                    // or empty list means no filtering is applied.
                    List<Guid> permissions = Communication.Invoke.GetUserById(queriesViewModel.UserId).Permissions<List<Guid>>();

                    if (monitorGroup != null)
                    {
                        sourceIds = Communication.Invoke.GetGroupsAndServersIds(monitorGroup, groupAllIds).ToList();

                        if (!permissions.IsNullOrEmpty())
                        {
                            // Servers in the group that are not in the permission list are removed
                            // from the targets. For example, with group servers S1 and S2 and
                            // permissions [S1], S2 is removed. Group ids themselves are never
                            // removed.
                            var servers = Communication.Invoke.GetServersByGroupRecursively(monitorGroup.Id, false).ToList();
                            List<Guid> serversId = servers.Select(s => s.Id).ToList();
                            serversId.RemoveAll((Guid p) => permissions.Contains(p));
                            sourceIds.RemoveAll((Guid s) => serversId.Contains(s));
                        }
                    }
                }

                // Starts as success, so an empty source list ends in a success result.
                HubActionResult hubActionResult = new HubActionResult(HubActionResultCode.Success);

                // Checks and updates run once per source. The first failure, whether thrown or
                // returned, stops the loop, and sources already updated keep their changes.
                foreach (Guid sourceId in sourceIds)
                {
                    // MinimumQueryWaitTime must be present and at least 1, but only when
                    // monitoring is enabled. For example, 0 is rejected.
                    if (queriesViewModel.EnableQueryMonitoring)
                    {
                        if (queriesViewModel.MinimumQueryWaitTime == null)
                        {
                            throw new Exception("Minimum query wait time must be specified");
                        }
                    }

                    if (queriesViewModel.EnableQueryMonitoring)
                    {
                        if (queriesViewModel.MinimumQueryWaitTime < 1)
                        {
                            throw new Exception("Minimum query wait time must be larger than 0");
                        }
                    }

                    // Each source's own stored query config is loaded and edited in place. A
                    // missing config aborts the whole update.
                    MonitorMeasurementConfig monitorMeasurementConfig = Communication.Invoke.GetQuerySettingsForSource(sourceId);
                    List<MonitorQueryText> queriesRemovedGridList = new List<MonitorQueryText>();

                    if (monitorMeasurementConfig == null)
                    {
                        throw new Exception("Query settings are not found");
                    }

                    // AlertEnabled always follows the posted flag. The thresholds and action
                    // profile are only overwritten when alerts are on, so turning alerts off keeps
                    // the old thresholds.
                    monitorMeasurementConfig.AlertEnabled = queriesViewModel.EnableTriggerAlerts;
                    if (queriesViewModel.EnableTriggerAlerts)
                    {
                        monitorMeasurementConfig.AlertThresholdValueLow = (double?)queriesViewModel.AlertThresholdValueLow;
                        monitorMeasurementConfig.AlertThresholdValueMedium = (double?)queriesViewModel.AlertThresholdValueMedium;
                        monitorMeasurementConfig.AlertThresholdValueHigh = (double?)queriesViewModel.AlertThresholdValueHigh;
                        monitorMeasurementConfig.AlertActionProfileId = queriesViewModel.AlertActionProfileId;
                    }

                    monitorMeasurementConfig.Enabled = queriesViewModel.EnableQueryMonitoring;

                    // The wait-time counter is only written when monitoring is on. The
                    // AlertEnabled assignment inside repeats the value set above.
                    if (queriesViewModel.EnableQueryMonitoring)
                    {
                        monitorMeasurementConfig.AlertEnabled = queriesViewModel.EnableTriggerAlerts;
                        monitorMeasurementConfig.AlertThresholdCounter = queriesViewModel.MinimumQueryWaitTime.Value;
                    }

                    // Every row in the posted grid is sent by id to IncludeQuery. This happens
                    // inside the loop, so the same ids are sent once per source.
                    if (queriesViewModel.QueriesTextGridList != null)
                    {
                        foreach (QueryTextViewModel queryTextGridRow in queriesViewModel.QueriesTextGridList)
                        {
                            queriesRemovedGridList.Add(new MonitorQueryText
                            {
                                Id = queryTextGridRow.Id
                            });
                        }

                        Communication.Invoke.IncludeQuery(queriesRemovedGridList);
                    }

                    // The per-source result replaces the running result. The last successful one
                    // is what gets returned.
                    hubActionResult = Communication.Invoke.UpdateConfiguration(monitorMeasurementConfig);

                    if (hubActionResult.ResultCode != HubActionResultCode.Success)
                    {
                        return hubActionResult;
                    }
                }

                if (hubActionResult.ResultCode != HubActionResultCode.Success)
                {
                    return hubActionResult;
                }

                return hubActionResult.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating queries model: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Gets base lines by server
        /// </summary>
        /// <param name="selectedServer">Selected server</param>
        /// <returns>BaseLinesViewModel</returns>
        public BaseLinesViewModel GetBaseLinesByServer(Guid selectedServer)
        {
            BaseLinesViewModel model = new BaseLinesViewModel();

            try
            {
                MonitorServer monitorServer = Communication.Invoke.GetServerById(selectedServer);

                if (monitorServer == null)
                {
                    throw new Exception($"Server with id {selectedServer} does not exist.");
                }

                // Only measurements that can have baselines on this server, given its cluster
                // type, are listed.
                List<MonitorMeasurement> measurements = GetMeasurementsThatSupportBaselines(monitorServer).ToList();

                // Baseline configs stored for the server and for its parent are merged with Union,
                // which removes entries that compare equal.
                List<MonitorBaselineConfig> monitorBaselineConfigs = Communication.Invoke.GetBaselineConfigsForServer(monitorServer.Id).Union(Communication.Invoke.GetBaselineConfigsForServer(monitorServer.ParentId)).ToList();

                measurements.ForEach(delegate (MonitorMeasurement monitorMeasurement)
                {
                    // For each measurement, the first matching config, if any, supplies the id and
                    // date range. Calculated is true only when such a config exists, and
                    // BaselineEnabled always starts false.
                    MonitorBaselineConfig monitorBaselineConfig = monitorBaselineConfigs.FirstOrDefault(x => x.MeasurementId == monitorMeasurement.Id);

                    model.BaseLines.Add(new BaseLineModel
                    {
                        Id = monitorBaselineConfig?.Id ?? Guid.Empty,
                        MeasurementId = monitorMeasurement.Id,
                        GroupId = (int)monitorMeasurement.Type,
                        BaselineEnabled = false,
                        Calculated = monitorBaselineConfig != null,
                        From = monitorBaselineConfig?.FromDate,
                        To = monitorBaselineConfig?.ToDate,
                        Name = monitorMeasurement.Caption
                    });
                });

                // The suggested range is the last 7 days up to the server's current time. The time
                // is fetched twice, once for the start and once for the end.
                model.BaseLineDateStart = Communication.Invoke.GetCurrentServerDateTime().AddDays(-7);
                model.BaseLineDateEnd = Communication.Invoke.GetCurrentServerDateTime();
                model.SelectedServer = selectedServer;

                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating measurement configs: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Keeps supported measurements whose type is up to Device in the enum's order, or is
        /// Alert, Database or Table, and whose id is not in MeasurementGuid.StatusMetrics. With a
        /// server, the measurement group must also suit its cluster type. Non-clustered servers
        /// drop the Instance, Agent and Performance groups. AlwaysOn-clustered servers drop
        /// Performance. Failover clusters drop Instance and Agent. A measurement passes if any one
        /// of these clauses holds. Without a server, only the type and status filters apply.
        /// </summary>
        private List<MonitorMeasurement> GetMeasurementsThatSupportBaselines(MonitorServer server = null)
        {
            IEnumerable<MonitorMeasurement> monitorMeasurements = Communication.Invoke.GetAllSupportedMeasurements();

            if (server == null)
            {
                return monitorMeasurements.Where(i =>
                    (i.Type <= MeasurementType.Device
                    || i.Type == MeasurementType.Alert
                    || i.Type == MeasurementType.Database
                    || i.Type == MeasurementType.Table) &&
                    !MeasurementGuid.StatusMetrics.Contains(i.Id)
                ).ToList();
            }

            // Get all measurements for server that are simple number counters
            return monitorMeasurements.Where(i =>
                (
                    i.Type <= MeasurementType.Device
                    || i.Type == MeasurementType.Alert
                    || i.Type == MeasurementType.Database
                    || i.Type == MeasurementType.Table
                ) &&
                !MeasurementGuid.StatusMetrics.Contains(i.Id) &&
                (
                    (server.IsClustered == ClusterType.NoCluster
                     && i.Group != MeasurementGroup.Instance
                     && i.Group != MeasurementGroup.Agent && i.Group != MeasurementGroup.Performance)
                    || (SharedHelpers.IsAlwaysOnClustered(server.IsClustered) && i.Group != MeasurementGroup.Performance)
                    || (SharedHelpers.IsFailoverCluster(server.IsClustered) && i.Group != MeasurementGroup.Instance && i.Group != MeasurementGroup.Agent)
                )
            ).ToList();
        }

        /// <summary>
        /// Determines if the baselines are already being calculated for selected server
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <returns>Are the baselines being  calculated</returns>
        public bool GetBaselinesUpdateProgressForServer(Guid serverId)
        {
            try
            {
                // A failure is reported as false, which means "not being calculated".
                return Communication.Invoke.GetBaselinesUpdateProgressForServer(serverId);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting is update baselines in progress: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Update base lines model
        /// </summary>
        /// <param name="baseLineCalculateModel">BaseLinesViewModel</param>
        /// <returns>How update goes</returns>
        public HubActionResult UpdateBaseLinesModel(BaseLineCalculateModel baseLineCalculateModel)
        {
            try
            {
                MonitorServer monitorServer = Communication.Invoke.GetServerById(baseLineCalculateModel.ServerId);

                if (monitorServer == null)
                {
                    throw new Exception($"Server with id {baseLineCalculateModel.ServerId} does not exist.");
                }

                // Both bounds are converted with ToServiceDateTimeOffset before they go into the
                // DateFilter.
                DateTimeOffset dateFrom = baseLineCalculateModel.From.ToServiceDateTimeOffset();
                DateTimeOffset dateTo = baseLineCalculateModel.To.ToServiceDateTimeOffset();

                //check whether at least 7 days of data is collected for the server
                if (!ValidateIfEnoughDataIsCollected(baseLineCalculateModel.ServerId))
                {
                    // Too little data returns a dedicated result code and message, and no
                    // calculation is started.
                    return new HubActionResult(HubActionResultCode.NotEnoughDataForBaselines, GuiStrings.AtLeast7DaysOfDataIsRequiredForCalculatingTheBaselines);
                }

                //Get all measurements that given server supports
                List<MonitorMeasurement> measurements = GetMeasurementsThatSupportBaselines(monitorServer).ToList();

                // Keeps only measurements that both support baselines on this server and are
                // ticked in CalculateItems. A ticked id that the server does not support is
                // dropped. The list of ticked ids is rebuilt for every measurement checked.
                List<MonitorMeasurement> measurementsThatSupportBaselinesForServerAndChecked = measurements.Where(i => baseLineCalculateModel.CalculateItems.Where(x => x.BaselineEnabled).Select(x => x.MeasurementId).Contains(i.Id)).ToList();

                // One call calculates baselines for all kept measurements over the requested date
                // range.
                HubActionResult hubActionResult = Communication.Invoke.CalculateBaselineForServer(baseLineCalculateModel.ServerId, measurementsThatSupportBaselinesForServerAndChecked, new DateFilter(dateFrom, dateTo));

                if (hubActionResult.ResultCode != HubActionResultCode.Success)
                {
                    return hubActionResult;
                }

                return hubActionResult.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating baselines model: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        //Check whether there is atleast a week of collected content for given server
        private bool ValidateIfEnoughDataIsCollected(Guid serverId)
        {
            // The service options can allow baselines to be calculated at any time, which skips
            // the data check.
            var serviceOptions = Communication.Invoke.GetServiceOptions();

            if (serviceOptions.CanAlwaysCalculateBaselines)
            {
                return true;
            }

            Tuple<DateTimeOffset, DateTimeOffset> firstAndLastMeasuredDateForServer = Communication.Invoke.GetFirstAndLastMeasuredDateForServer(serverId);

            // Needs at least 7 whole days between the first and the last measurement.
            // TimeSpan.Days truncates, so 6 days and 23 hours fails. Having no dates at all also
            // fails.
            if (firstAndLastMeasuredDateForServer == null || (firstAndLastMeasuredDateForServer.Item2 - firstAndLastMeasuredDateForServer.Item1).Days < 7)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets measurement type for baseline config id
        /// </summary>
        /// <param name="configId">Config id</param>
        /// <returns>Measurement type</returns>
        public MetricsTypeModel GetMeasurementByBaseLineConfigId(Guid configId)
        {
            // This method has no try/catch, so hub failures reach the caller.
            MonitorBaselineConfig monitorBaselineConfig = Communication.Invoke.GetMonitorBaselineConfigById(configId);

            if (monitorBaselineConfig == null)
            {
                Logger.Error("Baseline config is not found {0}", configId);
                return null;
            }

            // The measurement type is cast by its numeric value to SubsystemEnum, so the two enums
            // must keep matching values.
            MonitorMeasurement monitorMeasurement = Communication.Invoke.GetMeasurmentById(monitorBaselineConfig.MeasurementId);

            return new MetricsTypeModel
            {
                MeasurementType = (SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem.SubsystemEnum)monitorMeasurement.Type,
                HasMultipleInstances = monitorMeasurement.HasMultipleInstances
            };
        }

        /// <summary>
        /// Gets metric config by source and metric id
        /// </summary>
        /// <param name="sourceId">Server or device id</param>
        /// <param name="metricId">Metric id</param>
        /// <returns>PresentationModel of metric configs</returns>
        public MetricConfigModel GetMetricConfigBySourceAndMetricId(Guid sourceId, Guid metricId)
        {
            try
            {
                MonitorMeasurementConfig config = Communication.Invoke.GetConfigBySourceAndMetricId(sourceId, metricId);

                if (config == null)
                {
                    return null;
                }

                // Only the alert and enable fields are mapped; period and action profile are not
                // included.
                MetricConfigModel metricConfigModel =
                    new MetricConfigModel()
                    {
                        AlertEnabled = config.AlertEnabled,
                        AlertOperator = config.AlertOperator,
                        AlertThresholdCounter = config.AlertThresholdCounter,
                        AlertThresholdValueHigh = config.AlertThresholdValueHigh,
                        AlertThresholdValueLow = config.AlertThresholdValueLow,
                        AlertThresholdValueMedium = config.AlertThresholdValueMedium,
                        AlertUsingBaselines = config.AlertUsingBaselines,
                        MonitoringEnabled = config.Enabled,
                        ConfigId = config.Id,
                        MetricId = config.MeasurementId
                    };

                // The source is found among all objects by the config's SourceId.
                MonitorSourceDesc source = Communication.Invoke.GetAllObjects().SingleOrDefault(i => i.Id == config.SourceId);

                MonitorMeasurement measurement = Communication.Invoke.GetMeasurmentById(config.MeasurementId);

                // When the measurement is unknown, the model is returned without SourceName.
                if (measurement == null)
                {
                    return metricConfigModel;
                }

                // ResolveSourceName is called with false and true.
                metricConfigModel.SourceName = source.ResolveSourceName(false, true);

                return metricConfigModel;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while generating metric configuration model: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets all cluster nodes or physical devices for server for baseline measurement in Baselines chart
        /// </summary>
        /// <param name="configId">Baseline configuration id</param>
        /// <param name="serverId">Server id</param>
        /// <returns>Monitor objects</returns>
        public List<MonitorObject> GeDevicesForServerAndMeasurement(Guid configId, Guid serverId)
        {
            try
            {
                MonitorBaselineConfig baselineConfig = Communication.Invoke.GetMonitorBaselineConfigById(configId);

                if (baselineConfig == null)
                {
                    // An unknown baseline config gives an empty list, while a failure further down
                    // gives null.
                    return new List<MonitorObject>();
                }

                MonitorMeasurement measurment = Communication.Invoke.GetMeasurmentById(baselineConfig.MeasurementId);
                List<MonitorObject> monitorObjects = new List<MonitorObject>();

                // Only measurements with multiple instances list devices; any other measurement
                // returns an empty list.
                if (measurment.HasMultipleInstances)
                {
                    // The device type is derived from the measurement's Tag.
                    MonitorDeviceType deviceType = SharedHelpers.GetDeviceType(measurment.Tag);
                    MonitorServer server = Communication.Invoke.GetServerById(serverId);

                    // Devices come from the in-memory MonitorCache, not the hub. They are filtered
                    // to the derived type (never None) and to the server's ParentId, and returned
                    // as id/name pairs sorted by name.
                    monitorObjects =
                        MonitorCache.Cache.Devices.Values.Where(i => i.DeviceType != MonitorDeviceType.None
                            && i.DeviceType == deviceType
                            && i.ParentId == server.ParentId
                            )
                            .Select(i => new MonitorObject(i.Id, i.DeviceName))
                            .OrderBy(i => i.Name).ToList();
                }

                return monitorObjects;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting measurement devices: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get all wait stats for baseline measurement in Baselines chart for server
        /// </summary>
        /// <param name="configId">Baseline configuration id</param>
        /// <param name="serverId">Server id</param>
        /// <returns>Monitor objects</returns>
        public List<MonitorObject> GetWaitStatsForServerWithBaselines(Guid configId, Guid serverId)
        {
            try
            {
                MonitorBaselineConfig baselineConfig = Communication.Invoke.GetMonitorBaselineConfigById(configId);

                if (baselineConfig == null)
                {
                    return new List<MonitorObject>();
                }

                // The wait types that occur in the stored baseline values decide which of the
                // server's supported wait types are listed. A null WaitTypeId can be among these
                // ids.
                List<MonitorBaselineValue> baselineValues = Communication.Invoke.GetMonitorBaselineValuesByMonitorBaselineConfigId(configId).ToList();
                List<Guid?> usedWaitTypesIds = baselineValues.Select(i => i.WaitTypeId).Distinct().ToList();

                return
                    Communication.Invoke.GetAllSupportedWaitTypes(serverId).Where(i => usedWaitTypesIds.Contains(i.Id))
                        .Select(i => new MonitorObject(i.Id, i.WaitTypeName))
                        .OrderBy(i => i.Name)
                        .ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting wait stats: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets baseline configuration by measurement id and server id
        /// </summary>
        /// <param name="configId">Configuration id</param>
        /// <param name="sourceId">Server or device id</param>
        /// <returns>BaseLineConfigViewModel</returns>
        public BaseLineConfigViewModel GetBaseLineConfigValuesById(Guid configId, Guid? sourceId)
        {
            try
            {
                // An empty id is thrown and caught, so the caller receives null.
                if (configId == Guid.Empty)
                {
                    throw new Exception("Config id is empty");
                }

                BaseLineConfigViewModel model = new BaseLineConfigViewModel
                {
                    Id = configId
                };

                MonitorBaselineConfig monitorBaselineConfig = Communication.Invoke.GetMonitorBaselineConfigById(configId);

                // A missing config returns a model that carries only the id.
                if (monitorBaselineConfig == null)
                {
                    return model;
                }

                MonitorMeasurement monitorMeasurement = Communication.Invoke.GetMeasurmentById(monitorBaselineConfig.MeasurementId);

                model.MeasurementId = monitorMeasurement.Id;
                model.Name = MeasurementHelpers.GetMeasurementName(monitorMeasurement);
                model.MeasurementType = (SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem.SubsystemEnum)monitorMeasurement.Type;

                // The stored date bounds are read with .Value and shown in local time.
                model.DateFrom = monitorBaselineConfig.FromDate.Value.LocalDateTime;
                model.DateTo = monitorBaselineConfig.ToDate.Value.LocalDateTime;

                // Without a source id, the baseline config's own server is used, both for the
                // thresholds and for the values.
                if (!sourceId.HasValue)
                {
                    sourceId = monitorBaselineConfig.ServerId;
                }

                //Get the threshold values
                MonitorMeasurementConfig monitorMeasurementConfig = Communication.Invoke.GetMonitorMeasurementConfig(sourceId.Value, monitorMeasurement.Id);
                // A logarithmic axis is chosen for measurements that alert on '<' and are not
                // status metrics.
                model.IsLogarithmicAxis = monitorMeasurement.AlertOperator == '<' && !MeasurementGuid.StatusMetrics.Contains(monitorMeasurement.Id);
                model.UsePercentScale = monitorMeasurement.UsePercentScale;
                // The high threshold is hidden (null) for status metrics or when the source has no
                // measurement config.
                model.HighThresholdValue = monitorMeasurementConfig == null || monitorMeasurement.IsStatusMetric ? (double?)null : monitorMeasurementConfig.AlertThresholdValueHigh;

                var values = Communication.Invoke.GetMonitorBaselineValuesByConfigAndSourceId(configId, sourceId.Value).ToList();

                // With no values, the model has no bounds and no chart rows.
                if (values.Count == 0)
                {
                    return model;
                }

                // The largest average, worked out by ChartHelpers, is fed into the upper bound.
                double maxAverageValue = ChartHelpers.CalculateBaselineMaxValueForLessOperator(monitorMeasurement, values.Select(i => i.Average).ToList(), values);

                // Min is derived from the lowest-average value and Max from the highest-average
                // value. GetBaselineThreshold receives 3 and the flags as given.
                model.Min = ChartHelpers.GetBaselineThreshold(monitorMeasurement, values.OrderBy(i => i.Average).First(), 3, true, 0);
                model.Max = ChartHelpers.GetBaselineThreshold(monitorMeasurement, values.OrderByDescending(i => i.Average).First(), 3, false, maxAverageValue);

                //If the values are from global config, create a value for each hour of the day
                if (values.Count == 1)
                {
                    // The single value is removed and replaced by 24 copies with HourOfDay 0 to
                    // 23, each with a new id. GetNewBaselineValue copies the fields, so the same
                    // object can be reused with only its HourOfDay changed.
                    var value = values.First();
                    values.Remove(value);

                    for (int i = 0; i < 24; i++)
                    {
                        value.HourOfDay = i;
                        values.Add(GetNewBaselineValue(value));
                    }
                }

                // Rows are ordered by day, then by hour.
                values = values.OrderBy(d => d.DayOfWeek).ThenBy(d => d.HourOfDay).ToList();

                values.ForEach(delegate (MonitorBaselineValue baselineValue)
                {
                    // The server's time is fetched again for every value.
                    DateTime now = Communication.Invoke.GetCurrentServerDateTime();
                    DateTime lineDateTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0);

                    // Moves the hour-truncated "now" back to the Monday of the current week:
                    // DayOfWeek is 0 for Sunday, so a Wednesday (3) goes back 2 days and a
                    // Sunday goes back 6 days.
                    lineDateTime = lineDateTime.AddDays(-(((int)now.DayOfWeek + 6) % 7));

                    // DayOfWeek is added as an offset in days from Monday: 0 keeps Monday and 2
                    // gives Wednesday.
                    if (baselineValue.DayOfWeek != null)
                    {
                        lineDateTime = lineDateTime.AddDays(baselineValue.DayOfWeek.Value);
                    }

                    // Resets the time to midnight and then adds HourOfDay. For example, now
                    // Wednesday 14:37 with DayOfWeek 1 and HourOfDay 9 goes to Wednesday 14:00,
                    // then Monday 14:00, then Tuesday 14:00, then Tuesday 00:00, ending at Tuesday
                    // 09:00.
                    lineDateTime = lineDateTime.AddHours(-lineDateTime.Hour);

                    if (baselineValue.HourOfDay != null)
                    {
                        lineDateTime = lineDateTime.AddHours(baselineValue.HourOfDay.Value);
                    }

                    // The day name uses the current culture's full weekday name.
                    string dayOfWeekName = lineDateTime.ToString("dddd");

                    // Average and StdDeviation are rounded to 0 decimals by RoundValue; Min and
                    // Max are passed through unrounded.
                    model.ConfigValues.Add(new BaseLineConfigValueModel
                    {
                        Id = baselineValue.Id,
                        SourceId = baselineValue.SourceId,
                        Average = DotNetExtensions.RoundValue(baselineValue.Average, 0),
                        Max = baselineValue.Max,
                        Min = baselineValue.Min,
                        StdDeviation = DotNetExtensions.RoundValue(baselineValue.StdDeviation, 0),
                        DayOfWeek = baselineValue.DayOfWeek,
                        HourOfDay = baselineValue.HourOfDay,
                        LineDate = lineDateTime,
                        DayOfWeekName = dayOfWeekName
                    });
                });

                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting baseline config values: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Copies the source, measurement, wait type, statistics, hour and day of a baseline value
        /// into a new object with a fresh Id. Changing the copy therefore leaves the original
        /// untouched.
        /// </summary>
        private MonitorBaselineValue GetNewBaselineValue(MonitorBaselineValue baselineValue)
        {
            MonitorBaselineValue newValue = new MonitorBaselineValue();
            newValue.Id = Guid.NewGuid();
            newValue.SourceId = baselineValue.SourceId;
            newValue.MeasurementId = baselineValue.MeasurementId;
            newValue.WaitTypeId = baselineValue.WaitTypeId;
            newValue.Average = baselineValue.Average;
            newValue.StdDeviation = baselineValue.StdDeviation;
            newValue.Min = baselineValue.Min;
            newValue.Max = baselineValue.Max;
            newValue.HourOfDay = baselineValue.HourOfDay;
            newValue.DayOfWeek = baselineValue.DayOfWeek;

            return newValue;
        }

        /// <summary>
        /// Update baseline config values model
        /// </summary>
        /// <param name="baseLineConfigViewModel">BaseLineConfigViewModel</param>
        /// <returns>How update goes</returns>
        public HubActionResult UpdateBaseLineConfigValuesModel(BaseLineConfigViewModel baseLineConfigViewModel)
        {
            try
            {
                if (baseLineConfigViewModel == null)
                {
                    throw new Exception("Model is null");
                }

                // Metric config changes are saved first. If that fails, the baseline values are
                // left untouched.
                HubActionResult result = UpdateMetricConfiguration(baseLineConfigViewModel.MetricConfig);

                if (result.ResultCode != HubActionResultCode.Success)
                {
                    return result;
                }

                // The stored values are reloaded by the baseline config id, so the posted rows are
                // matched against current data.
                List<MonitorBaselineValue> monitorBaselineValues = Communication.Invoke.GetMonitorBaselineValuesByMonitorBaselineConfigId(baseLineConfigViewModel.Id).ToList();
                List<MonitorBaselineValue> updatedBaselineValues = new List<MonitorBaselineValue>();

                if (monitorBaselineValues.Count == 1) //Global baselines only have one value in the database
                {
                    // In this case the posted rows become new values, such as the 24 hourly rows
                    // built on read, each cloned from the single stored value.
                    updatedBaselineValues = CreateNewBaselines(baseLineConfigViewModel.ConfigValues, monitorBaselineValues);
                }
                else
                {
                    // Otherwise only Average and StdDeviation of stored values with a matching id
                    // are changed. Posted rows with no match are ignored.
                    baseLineConfigViewModel.ConfigValues.ForEach(delegate (BaseLineConfigValueModel updatedValue)
                    {
                        MonitorBaselineValue monitorBaselineValue = monitorBaselineValues.FirstOrDefault(x => x.Id == updatedValue.Id);

                        if (monitorBaselineValue != null)
                        {
                            monitorBaselineValue.Average = updatedValue.Average;
                            monitorBaselineValue.StdDeviation = updatedValue.StdDeviation;

                            updatedBaselineValues.Add(monitorBaselineValue);
                        }
                    });
                }

                // Only the changed or newly built values are sent to the hub.
                result = Communication.Invoke.UpdateBaselineValues(updatedBaselineValues);

                if (result.ResultCode != HubActionResultCode.Success)
                {
                    return result;
                }

                return result.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating baseline config values model: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Clones the single stored value once per posted row. Each clone is made from the previous
        /// one, gets a new id, and takes HourOfDay, Average and StdDeviation from its row, while
        /// DayOfWeek is carried over. The parameter is pointed at a new list, so the caller's list
        /// is not modified.
        /// </summary>
        private List<MonitorBaselineValue> CreateNewBaselines(List<BaseLineConfigValueModel> baselineConfigValues, List<MonitorBaselineValue> monitorBaselineValues)
        {
            MonitorBaselineValue baselineValue = monitorBaselineValues.First();
            monitorBaselineValues = new List<MonitorBaselineValue>();

            baselineConfigValues.ForEach(delegate (BaseLineConfigValueModel updatedValue)
            {
                baselineValue = GetNewBaselineValue(baselineValue);
                baselineValue.HourOfDay = updatedValue.HourOfDay;
                baselineValue.Average = updatedValue.Average;
                baselineValue.StdDeviation = updatedValue.StdDeviation;
                monitorBaselineValues.Add(baselineValue);
            });

            return monitorBaselineValues;
        }

        private HubActionResult UpdateMetricConfiguration(MetricConfigModel metricConfigModel)
        {
            // A null metric config counts as success, so the baseline values can still be saved.
            if (metricConfigModel == null)
            {
                return new HubActionResult(HubActionResultCode.Success);
            }

            // Only the enable, alert and baseline flags and the three thresholds are written.
            // Counter, period and action profile keep their stored values.
            MonitorMeasurementConfig measurementConfig = Communication.Invoke.GetMonitorMeasurementConfigById(metricConfigModel.ConfigId);

            measurementConfig.Enabled = metricConfigModel.MonitoringEnabled;
            measurementConfig.AlertEnabled = metricConfigModel.AlertEnabled;
            measurementConfig.AlertUsingBaselines = metricConfigModel.AlertUsingBaselines;
            measurementConfig.AlertThresholdValueHigh = metricConfigModel.AlertThresholdValueHigh;
            measurementConfig.AlertThresholdValueMedium = metricConfigModel.AlertThresholdValueMedium;
            measurementConfig.AlertThresholdValueLow = metricConfigModel.AlertThresholdValueLow;

            return Communication.Invoke.UpdateConfiguration(measurementConfig);
        }

        /// <summary>
        /// Gets all metric types
        /// </summary>
        /// <returns>MetricTypesViewModel</returns>
        public MetricTypesViewModel GetCounters()
        {
            MetricTypesViewModel model = new MetricTypesViewModel();

            try
            {
                var types = Communication.Invoke.GetCounters();

                // Each key/value pair from the hub becomes one type name with its metric list.
                model.TypeList = types.Select(x => new MetricTypeModel { TypeName = x.Key, MetricList = x.Value }).ToList();

                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting counters: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Updates wait types
        /// </summary>
        /// <param name="waitTypeData">Wait types data</param>
        /// <returns>how update goes</returns>
        public HubActionResult UpdateWaitTypes(List<ConfigWaitTypesGridData> waitTypeData)
        {
            try
            {
                List<MonitorWaitType> monitorWaitTypes = new List<MonitorWaitType>();
                // Existing wait types are loaded once. First throws when a posted id is not found,
                // which turns the whole update into an error before anything is sent.
                IEnumerable<MonitorWaitType> existingWaitTypes = Communication.Invoke.GetAllWaitTypes();

                foreach (ConfigWaitTypesGridData waitType in waitTypeData)
                {
                    MonitorWaitType monitorWaitType = existingWaitTypes.First(i => i.Id == waitType.WaitTypeId);

                    // The grid's IsSelected is the inverse of the stored Excluded flag.
                    monitorWaitType.Excluded = !waitType.IsSelected;
                    monitorWaitTypes.Add(monitorWaitType);
                }

                HubActionResult hubActionResult = Communication.Invoke.UpdateWaitTypes(monitorWaitTypes);

                // The result goes straight to IfStatusOkAddSuccess, without the separate failure
                // check used in the other update methods.
                return hubActionResult.IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating wait type configs: {0}", ex.Message);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Restore wait types defaults
        /// </summary>
        /// <returns>If restore was successful or not</returns>
        public HubActionResult RestoreWaitTypeDefaults()
        {
            try
            {
                // Failures here are reported with the Failure code and the exception message, like
                // RestoreDefaults.
                return Communication.Invoke.RestoreWaitTypesDefaults().IfStatusOkAddSuccess();
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured when trying to restore default wait types configuration: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.Failure, ex.Message);
            }
        }

        /// <summary>
        /// Gets all wait stats
        /// </summary>
        /// <returns>Wait types data</returns>
        public List<ConfigWaitTypesGridData> GetAllWaitTypes()
        {
            try
            {
                List<MonitorWaitType> monitorWaitTypes = Communication.Invoke.GetAllWaitTypes().ToList();
                List<ConfigWaitTypesGridData> waitTypeList = new List<ConfigWaitTypesGridData>();

                foreach (MonitorWaitType waitType in monitorWaitTypes)
                {
                    // Each wait type name is checked for tooltip help, so the grid can show a help
                    // marker.
                    bool hasHelpContent = ToolTipHelpers.HasHelp(waitType.WaitTypeName);

                    // The category id is cast to WaitCategory before it is turned into display
                    // text, and IsSelected is the inverse of Excluded.
                    ConfigWaitTypesGridData configWaitTypesGridData = new ConfigWaitTypesGridData
                    {
                        WaitTypeId = waitType.Id,
                        IsSelected = !waitType.Excluded,
                        WaitTypeName = waitType.WaitTypeName,
                        CategoryName = Helper.ConvertCategoryEnumToString((WaitCategory)waitType.WaitCategoryId),
                        IsImportant = waitType.IsImportant,
                        HasHelpContent = hasHelpContent
                    };

                    waitTypeList.Add(configWaitTypesGridData);
                }

                return waitTypeList;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting wait stats: {0}", ex.Message);
                // A failure returns null rather than an empty list.
                return null;
            }
        }

        /// <summary>
        /// Gets deadlock config
        /// </summary>
        /// <param name="serverId">Server ID</param>
        /// <returns>DeadlockViewModel</returns>
        public DeadlocksViewModel GetDeadlockConfigByServer(Guid serverId)
        {
            try
            {
                if (serverId == Guid.Empty)
                {
                    throw new Exception("Server ID is empty");
                }

                // The server is fetched once to check that it exists and a second time to load it.
                if (Communication.Invoke.GetServerById(serverId) == null)
                {
                    throw new Exception("Server does not exist");
                }

                MonitorServer monitorServer = Communication.Invoke.GetServerById(serverId);
                // The period and the configured event are cast to int. The event comes from the
                // config's DeadlockConfigOptions.
                MonitorMeasurementConfig monitorMeasurementConfig = Communication.Invoke.GetDeadlockMeasurementConfig(serverId);
                DeadlocksViewModel model = new DeadlocksViewModel
                {
                    SelectedServer = serverId,
                    EnableDeadlockMonitoring = monitorMeasurementConfig.Enabled,
                    DeadlockCounterPeriod = (int)monitorMeasurementConfig.Period,
                    DeadlockEvent = (int)monitorMeasurementConfig.Options<DeadlockConfigOptions>().Event,
                    EnableTriggerAlerts = monitorMeasurementConfig.AlertEnabled
                };

                // The thresholds are cast to int?, dropping any fractional part.
                model.DeadlockThresholdValueLow =
                    (int?)monitorMeasurementConfig.AlertThresholdValueLow;

                model.DeadlockThresholdValueMedium =
                    (int?)monitorMeasurementConfig.AlertThresholdValueMedium;

                model.DeadlockThresholdValueHigh =
                    (int?)monitorMeasurementConfig.AlertThresholdValueHigh;
                model.AlertActionProfileId = monitorMeasurementConfig.AlertActionProfileId;

                return model;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting deadlock settings for server: " + exception.Message);
                // A failure returns an empty model, so SelectedServer is not set.
                return new DeadlocksViewModel();
            }
        }

        /// <summary>
        /// Updates deadlock model
        /// </summary>
        /// <param name="model">Deadlock view model</param>
        /// <returns>HubActionResult</returns>
        public HubActionResult UpdateDeadlocksModel(DeadlocksViewModel model)
        {
            try
            {
                if (model == null)
                {
                    throw new Exception("Deadlocks model is not valid");
                }

                // Error text from each server is appended here. An empty string at the end means
                // every targeted server succeeded.
                string result = string.Empty;

                List<MonitorServer> monitorServers = new List<MonitorServer>();
                List<Guid> permissions = Communication.Invoke.GetUserById(model.UserId).Permissions<List<Guid>>();

                // A selected server targets just that server; otherwise every server under the
                // selected group is targeted, recursively.
                if (!model.SelectedServer.Equals(Guid.Empty))
                {
                    monitorServers.Add(Communication.Invoke.GetServerById(model.SelectedServer));
                }
                else
                {
                    monitorServers = Communication.Invoke.GetServersByGroupRecursively(model.SelectedGroup, false).ToList();
                }

                foreach (MonitorServer monitorServer in monitorServers)
                {
                    // Azure SQL Database and SQL 2005 servers are skipped, as are servers missing
                    // from a non-empty permission list. For example, permissions [S1] with group
                    // servers S1 and S2 updates only S1.
                    if (!monitorServer.IsAzureSqlDatabase && !monitorServer.IsSql2005 &&
                        (permissions.IsNullOrEmpty() || permissions.Contains(monitorServer.Id)))
                    {
                        result += UpdateConfigByServer(model, monitorServer);
                    }
                }

                // Success is returned when no errors were collected; otherwise the joined error
                // lines are returned.
                return HubActionResult.SuccessOrError(string.IsNullOrEmpty(result), result);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while updating deadlocks measurement configuration: " + exception.Message);
                // Only a generic message is returned; the details go to the log.
                return HubActionResultHelper.ErrorAction("Error while updating deadlocks settings");
            }
        }

        /// <summary>
        /// Applies the deadlock settings to one server. Returns one line ending in a newline for
        /// each step that failed, or an empty string. Alerts are only switched on when monitoring
        /// is also on.
        /// </summary>
        private string UpdateConfigByServer(DeadlocksViewModel model, MonitorServer server)
        {
            MonitorMeasurementConfig config = Communication.Invoke.GetDeadlockMeasurementConfig(server.Id);
            string errors = string.Empty;

            config.Enabled = model.EnableDeadlockMonitoring;
            config.AlertEnabled = model.EnableDeadlockMonitoring && model.EnableTriggerAlerts;
            config.AlertActionProfileId = model.AlertActionProfileId;

            // The chosen event is written into the config's DeadlockConfigOptions before the
            // config is saved.
            config.Options<DeadlockConfigOptions>().Event = (DeadlockMeasurementEvent)model.DeadlockEvent;

            // The extended event is always deleted and created again. Create is told whether the
            // custom event was chosen. Start is told whether the server is enabled, monitoring is
            // on and the custom event is chosen. Every step runs even when an earlier one failed,
            // and the config is saved last.
            bool deleteSelsaRenDeadlockEvent = Communication.Invoke.DeleteSelsaRenDeadlockEvent(server);
            bool createSelsaRenDeadlockEvent = Communication.Invoke.CreateSelsaRenDeadlockEvent(server, model.DeadlockEvent == (int)DeadlockMeasurementEvent.CustomEvent);
            bool startSelsaRenDeadlockEvent = Communication.Invoke.StartSelsaRenDeadlockEvent(server, server.Enabled && model.EnableDeadlockMonitoring && model.DeadlockEvent == (int)DeadlockMeasurementEvent.CustomEvent);
            bool updateConfiguration = Communication.Invoke.UpdateConfiguration(config).ResultCode == HubActionResultCode.Success;

            // Each failed step adds its own line naming the server by its full name.
            errors += (deleteSelsaRenDeadlockEvent ? string.Empty : "Failed to delete SelsaRenDeadlock extended event on " + server.GetServerFullName() + " " + Environment.NewLine);
            errors += (createSelsaRenDeadlockEvent ? string.Empty : "Failed to create SelsaRenDeadlock extended event on " + server.GetServerFullName() + " " + Environment.NewLine);
            errors += (startSelsaRenDeadlockEvent ? string.Empty : "Failed to start SelsaRenDeadlock extended event on " + server.GetServerFullName() + " " + Environment.NewLine);
            errors += (updateConfiguration ? string.Empty : "Failed to update measurement config on " + server.GetServerFullName() + " " + Environment.NewLine);

            return errors;
        }
    }
}
