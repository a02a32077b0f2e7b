using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitoring.Dapper;
using static SelsaRen.Monitor.Crd.Api.MonitorCache;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// Gets user by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>MonitorUser</returns>
        public MonitorUser GetUserById(Guid id)
        {
            // Returns null when no user has this id. The first match wins if ids repeat.
            return Cache.Users.Values.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Gets machine by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>MonitorMachine</returns>
        public MonitorMachine GetMachineById(Guid id)
        {
            return Cache.Machines.Values.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Gets group by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>MonitorGroup</returns>
        public MonitorGroup GetGroupById(Guid id)
        {
            return Cache.Groups.Values.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Sends app logs to admin
        /// </summary>
        /// <param name="fromAddress">Sender address</param>
        /// <param name="message">Message</param>
        /// <returns>Send result</returns>
        public HubActionResult SendLogsByEmailProfile(string fromAddress, string message)
        {
            try
            {
                var logFiles = GetServerLogFiles();
                // The constructor argument is passed as null, and Initialize must run before
                // SendLogs.
                LogsSender logsSender = new LogsSender(null);
                logsSender.Initialize();
                // Only the first server log file is sent. If there are none, null is passed to
                // SendLogs.
                if (!logsSender.SendLogs(logFiles.FirstOrDefault(), fromAddress, message))
                    return HubActionResult.Error(SelsaRen.Monitor.Shared.Properties.GuiStrings.SendLogsMessageFailed);
                return
                    HubActionResult.SendingSuccess(SelsaRen.Monitor.Shared.Properties.GuiStrings.SendLogsMessageSuccess);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the caller gets the generic failure text.
                Logger.Error("Problem with sending logs: {0}", ex.Message);
                return HubActionResult.Error(SelsaRen.Monitor.Shared.Properties.GuiStrings.SendLogsMessageFailed);
            }
        }

        /// <summary>
        /// Sends reports to mail
        /// </summary>
        /// <param name="emailProfileId">Email profile id</param>
        /// <param name="reportNames">Reports to send</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <returns>Action result</returns>
        public HubActionResult SendReportsToMail(Guid emailProfileId, List<string> reportNames, string subject, string body)
        {
            try
            {
                // An unknown profile id, or SMTP settings missing for the profile, ends in the
                // catch. The caller then sees only the generic error.
                var emailProfile = Cache.EmailProfiles.GetById(emailProfileId);
                var mailSender = new EmailSender(Cache.SMTPSettings.GetById(emailProfile.SmtpSettingsId));
                // The mail goes to the profile's To and Cc addresses. reportNames is passed
                // through unchanged.
                mailSender.SendMail(emailProfile.ToAddress, emailProfile.CcAddress, subject, body, reportNames);

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem with sending reports to email profile: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.Error, "Error while sending report");
            }
        }

        /// <summary>
        /// Gets monitor database by id
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns>MonitorDatabase instance</returns>
        public MonitorDatabase GetMonitorDatabaseById(Guid id)
        {
            try
            {
                // Returns null when no database has this id.
                return Cache.Databases.Values.FirstOrDefault(database => database.Id.Equals(id));
            }
            catch (Exception ex)
            {
                Logger.Error("Problem getting MonitorDatabase by id", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns measurements by measurement group
        /// </summary>
        /// <param name="measurementGroups">Measurement groups</param>
        public IEnumerable<MonitorMeasurement> GetMeasurementsByGroup(IEnumerable<MeasurementGroup> measurementGroups)
        {
            try
            {
                // Where is deferred, so the cache is read when the caller enumerates the result.
                // An exception thrown at that point is not caught by this block. Measurements
                // match by their Group being present in measurementGroups.
                return Cache.Measurments.Values.Where(x => measurementGroups.Contains(x.Group));
            }
            catch (Exception ex)
            {
                Logger.Error("Problem getting measurments by group", ex);
                return null;
            }
        }

        public IEnumerable<MonitorMeasurement> GetMeasurementsByType(MeasurementType type, bool forceTypes = false)
        {
            try
            {
                // With forceTypes set and type Virtualized, Numeric measurements also match. For
                // any other type, forceTypes has no effect.
                return Cache.Measurments.Values.Where(x =>
                    x.Type == type || 
                    (forceTypes && type == MeasurementType.Virtualized && x.Type == MeasurementType.Numeric));
            }
            catch (Exception ex)
            {
                Logger.Error("Problem getting measurments by type", ex);
                return null;
            }
        }

        /// <summary>
        /// Gets measurment by id
        /// </summary>
        /// <param name="measurmentId">Measurement id</param>
        /// <returns>MonitorMeasurement</returns>
        public MonitorMeasurement GetMeasurmentById(Guid measurmentId)
        {
            try
            {
                // The log text says "by group" although this is a lookup by id.
                return Cache.Measurments.GetById(measurmentId);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem getting measurments by group", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns servers by availability group id
        /// </summary>
        /// <param name="availabilityGroupId">Availability group id</param>
        public IEnumerable<MonitorServer> GetServersByAvailabilityGroupId(Guid availabilityGroupId)
        {
            try
            {
                var servers = new List<MonitorServer>();
                var replicas = Cache.AvailabilityReplicas.Values.Where(x => x.AvailabilityGroupId == availabilityGroupId);
                // Only servers flagged as AlwaysOn clustered can be returned. A replica whose
                // parent is not such a server is skipped.
                var clusderedServers = Cache.Servers.Values.Where(s => s.IsClustered.IsAlwaysOnClustered()).ToList();
                foreach (var replica in replicas)
                {
                    // Servers come back in replica order. One server is added once per replica it
                    // parents, so duplicates are possible.
                    var server = clusderedServers.FirstOrDefault(x => x.Id == replica.ParentId);
                    if (server != null)
                    {
                        servers.Add(server);
                    }
                }

                return servers;
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting servers by availabilityGroupId", ex);
                return null;
            }
        }

        /// <summary>
        /// Gets all servers by given group id
        /// </summary>
        /// <param name="groupId">Group id</param>
        /// <returns>List of servers</returns>
        public IEnumerable<MonitorServer> GetServersByGroupId(Guid groupId, bool includeAlwaysOn = false)
        {
            try
            {
                var servers = new List<MonitorServer>();
                // Without includeAlwaysOn, AlwaysOn-clustered servers are excluded. Only direct
                // members of the group are returned, not members of subgroups.
                foreach (var server in includeAlwaysOn 
                    ? Cache.Servers.Values.Where(s => s.GroupId == groupId) 
                    : Cache.Servers.Values.Where(s => ! s.IsClustered.IsAlwaysOnClustered() && s.GroupId == groupId))
                {
                    servers.Add(server);
                }

                return servers;
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting servers by groupId", ex);
                return null;
            }
        }

        /// <summary>
        /// Gets all servers by given group id
        /// </summary>
        /// <param name="groupId">Group id</param>
        /// <returns>List of servers</returns>
        public IEnumerable<MonitorServer> GetServersByGroupRecursively(Guid groupId, bool includeAlwaysOn = false)
        {
            try
            {
                var servers = new List<MonitorServer>();
                // Child groups are those whose GroupId points at groupId. Each child is descended
                // depth-first, so servers of the group come before the servers of its descendants.
                var groups = GetAllGroups().Where(g => g.GroupId == groupId);

                // Servers by groupId
                var groupServers = includeAlwaysOn
                    ? Cache.Servers.Values.Where(s => s.GroupId == groupId)
                    : Cache.Servers.Values.Where(s => !s.IsClustered.IsAlwaysOnClustered() && s.GroupId == groupId);
                servers.AddRange(groupServers);

                // Child servers
                foreach (var group in groups)
                {
                    // A null from a failing child call makes ToList throw. The whole call then
                    // returns null rather than a partial list.
                    servers.AddRange(GetServersByGroupRecursively(group.Id, includeAlwaysOn).ToList());
                }

                return servers;
            }
            catch (Exception ex)
            {
                Logger.Error("Error getting servers by groupId", ex);
                return null;
            }
        }

        /// <summary>
        /// Gets help text from entities attribute
        /// </summary>
        /// <param name="name">Enum element name</param>
        public string GetHelpText(string name)
        {
            try
            {
                var metricId = Guid.Empty;
                // A name that parses as a Guid is first looked up as a measurement id and then as
                // a wait type id. On a hit, the help text comes from that entity's name. Any other
                // input, or a Guid with no match, is passed to the helper as it stands.
                if (Guid.TryParse(name, out metricId))
                {
                    var measurement = Cache.Measurments.Values.FirstOrDefault(x => x.Id == metricId);
                    if (measurement != null)
                    {
                        return ToolTipHelpers.GetHelpText(measurement.Name);
                    }

                    var waitType = Cache.WaitTypes.Values.FirstOrDefault(x => x.Id == metricId);
                    if (waitType != null)
                    {
                        return ToolTipHelpers.GetHelpText(waitType.WaitTypeName);
                    }

                }
                return ToolTipHelpers.GetHelpText(name);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // On any error the caller receives "N/A" rather than null.
                return "N/A";
            }
        }

        /// <summary>
        /// Gets the sources names for the given MonitorSourceDesc Ids
        /// </summary>
        /// <param name="sourcesIds">The sources ids.</param>
        /// <param name="fullname">if set to <c>true</c> use full source name.</param>
        /// <param name="showServerName">if set to <c>true</c> show the server name in the source name.</param>
        public IDictionary<Guid, string> GetSourcesNames(List<Guid> sourcesIds, bool fullname, bool showServerName)
        {
            try
            {
                var sourceNamesOutput = new Dictionary<Guid, string>();
                // A null sourcesIds also ends in the catch and yields an empty dictionary.
                foreach (Guid sourceId in sourcesIds)
                {
                    // A duplicate id in sourcesIds makes Add throw. An id not in the cache likely
                    // fails at GetById or in the call below. Either way, the whole result
                    // collapses to an empty dictionary, not a partial one.
                    MonitorSourceDesc sourceDesc = Cache.SourceDescs.GetById(sourceId);
                    string sourceName = sourceDesc.ResolveSourceName(fullname, showServerName);
                    sourceNamesOutput.Add(sourceDesc.Id, sourceName);
                }
                return sourceNamesOutput;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return new Dictionary<Guid, string>();
            }
        }

        /// <summary>
        /// Gets the groups by group id.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        public IEnumerable<MonitorGroup> GetGroupsByGroupId(Guid groupId)
	    {
	        try
	        {
	            // ToList makes the query run here, so cache errors are caught by this block.
	            return Cache.Groups.Values.Where(group => 
                    group.GroupId == groupId).ToList();
	        }
	        catch (Exception ex)
	        {
	            Logger.Error("Problem with retrieving group by id from group hub: {0}", ex.Message);
                return null;
	        }
	    }

        /// <summary>
        /// Gets the query by id.
        /// </summary>
        /// <param name="queryId">The query id.</param>
        public MonitorQueryWaits GetQueryById(Guid queryId)
        {
            try
            {
                // Reads through the data manager, not the in-memory cache. Any failure returns
                // null with only the message logged.
                return MonitorDataManager.QueryQueryWaits(queryId);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem with retrieving query by ID: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the query by id with local id.
        /// </summary>
        /// <param name="queryId">The query id.</param>
        public MonitorQueryWaits GetQueryByIdWithLocalId(Guid queryId)
        {
            try
            {
                // Same as GetQueryById, but uses the variant that also loads the local id.
                return MonitorDataManager.QueryQueryWaitsWithLocalId(queryId);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem with retrieving query by ID with Local ID: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the measurements by group by measurement id.
        /// </summary>
        /// <param name="sourceId">The source id.</param>
        /// <param name="measurementId">The measurement id.</param>
        public IEnumerable<MonitorMeasurement> GetMeasurementsByGroupByMeasurementId(Guid sourceId, Guid measurementId)
        {
            try
            {
                // Several configs can match the source and measurement; the first period is taken.
                // With no match, configPeriod is 0, and measurements whose DefaultPeriod is 0 are
                // returned.
                long configPeriod = Cache.Configs.Values.Where(x => x.MeasurementId == measurementId && x.SourceId == sourceId)
                    .Select(s => s.Period).FirstOrDefault();

                // This returns every measurement sharing that period, not just the measurement
                // with measurementId.
                return Cache.Measurments.Values.Where(x => x.DefaultPeriod == configPeriod);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem with retrieving MonitorMeasurements : {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the group or server monitor measurement configs.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="server">The server.</param>
        /// <param name="configCategory">The config metric category.</param>
        public IEnumerable<MonitorMeasurementConfig> GetGroupOrServerMonitorMeasurementConfigs(MonitorGroup group, MonitorServer server, ConfigMetricCategory configCategory)
        {
            try
            {
                // source can be MonitorGroup or a MonitorServer
                Guid? sourceId = server != null ? server.Id : group.Id;
                // For a group source the parent is Guid.Empty, so only configs whose SourceId is
                // Guid.Empty match as parent-level configs.
                Guid? parentId = server != null ? server.ParentId : Guid.Empty;

                // resolve if target server is clustered
                IEnumerable<MonitorMachine> nodes = sourceId.Value.GetAllClusterNodesByServer();

                // A config is kept when it belongs to the source itself, or is a non-effective
                // config on the parent, or is an effective Virtualized config on the parent. When
                // the target is clustered, effective Virtualized configs of disabled nodes are
                // also kept. Single throws if a config's MeasurementId matches zero or several
                // supported measurements, and that lands in the catch below.
                var configs = GetAllMonitorMeasurementConfigs();

                // resolve type config
                List<MeasurementType> category = ConfigCategories[configCategory];
                var measurements = GetAllSupportedMeasurements();

                //resolve configs so that only ones needed are returned
                var configsList = configs.ToList().Where(i => i.SourceId == sourceId // search source level (MonitorGroup or MonitorServer)
                                                                        || (!i.Config && i.SourceId == parentId) // or some parent level (not effective metric value)
                                                                        || (i.Config && i.SourceId == parentId // or some parent effective metric (MonitorGroup)
                                                                           && measurements.Single(j => j.Id == i.MeasurementId).Type == MeasurementType.Virtualized)

                                                                           // or, if target server is clustered and there are nodes, an effective metric of a disabled node
                                                                           || (!nodes.IsNullOrEmpty() && (i.Config && nodes.Any(j => j.Enabled == false && j.Id == i.SourceId)
                                                                                                                    && measurements.Single(j => j.Id == i.MeasurementId).Type == MeasurementType.Virtualized))).ToList();


                // The category filter runs after the source filter. A config passes only if its
                // measurement's type is in the list mapped from configCategory. A configCategory
                // missing from ConfigCategories throws KeyNotFoundException, which is caught
                // above.
                var categoryids = measurements.Where(x => category.Contains(x.Type)).Select(x => x.Id).ToList();
                // The result is deferred. categoryids is already a list, so only the Contains
                // filter runs when the caller enumerates.
                return configsList.Where(x => categoryids.Contains(x.MeasurementId));
            }
            catch (Exception ex)
            {
                Logger.Error("Problem with retrieving all measurements config for server or group: {0}", ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Gets the monitor measurement configs by ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        public IEnumerable<MonitorMeasurementConfig> GetMonitorMeasurementConfigsByIds(List<Guid> ids)
        {
            try
            {
                // Deferred like the other Where queries here, so ids is read during enumeration. A
                // config is returned at most once even if its id appears several times in ids.
                return Cache.Configs.Values.Where(x => ids.Contains(x.Id));
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving monitor measurement configs: {0}", ex.Message);

                return null;
            }
        }
    }
}
