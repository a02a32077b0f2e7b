/*
 * Handles server administration requests from the web layer: manual and automatic purge settings,
 * repository row counts, credentials and connection options, deletion, enabling and first/last
 * measured dates. Most methods resolve an incoming id by trying it as a server through Invoke
 * first and, when that yields null, treating it as a group. Purge-related methods expand a group
 * with GetServersFromGroupsForPurging, which walks the group list and filters by the user's
 * permissions; credential and connection methods expand a group only through its availability
 * group. Every public method catches exceptions, logs them through Logger and returns an error
 * result or a fallback value instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Web.Model.PresentationModel.PurgeData;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Shared;
using SelsaRen.Common.Logging;
using static SelsaRen.Monitor.Communication.Communication;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Business layer manager for servers
    /// </summary>
    public partial class ServersManager : IServersManager
    {
        #region Server purge

        /// <summary>
        /// Deletes data from database
        /// </summary>
        /// <param name="model">Model that will be deleted</param>
        /// <returns>Function result</returns>
        public HubActionResult PurgeDataFromDatabase(PurgeDataViewModel model)
        {
            // Any exception from the lookups or the purge calls below lands in the catch, which
            // logs the message and turns it into an error result for the hub caller.
            try
            {
                // A null model is reported as a general error rather than thrown, so the caller
                // gets a result object.
                if (model == null)
                {
                    return new HubActionResult(HubActionResultCode.GeneralError, "Model is null");
                }
                // At least one of the four table flags must be set; with all four off there is
                // nothing to purge, so a selection error is returned before any server lookup.
                if (!model.AlertsPeriodOn && !model.DeadlocksPeriodOn && !model.MeasuredValuesPeriodOn && !model.QueryWaitsPeriodOn)
                {
                    return new HubActionResult(HubActionResultCode.SelectionError, "Please select some table for manual purging");
                }

                // SourceId can name either a single server or a group; the list starts with the
                // server lookup result, which is a null element when the id is not a server.
                List<MonitorServer> servers = new List<MonitorServer>(); 
                servers.Add(Invoke.GetServerById(model.SourceId));
                // check if server is group
                if(servers[0] == null)
                    // get all servers per group recursivly
                    servers = GetServersFromGroupsForPurging(model.SourceId,model.UserId);
                
                // Each resolved server gets its own purge request built from the same model; for a
                // group with three permitted servers three requests run one after another, and an
                // exception on the second stops the third and returns an error.
                servers.ForEach(s =>
                    {
                        // Id is Guid.Empty because a manual purge is not tied to a stored purge
                        // setting; the flags and period values are copied unchanged from the
                        // model.
                        MonitorPurgingTime purgeInfo = new MonitorPurgingTime{
                            Id = Guid.Empty,
                            SourceId = s.Id,
                            AutomatedPurgingOn = model.AutomaticPurgingIsSelected,
                            AlertsPeriodOn = model.AlertsPeriodOn,
                            DeadlocksPeriodOn = model.DeadlocksPeriodOn,
                            MeasuredValuesPeriodOn = model.MeasuredValuesPeriodOn,
                            QueryWaitsPeriodOn = model.QueryWaitsPeriodOn,
                            AlertsPeriodValue = model.AlertsPeriodValue,
                            DeadlocksPeriodValue = model.DeadlocksPeriodValue,
                            MeasuredValuesPeriodValue = model.MeasuredValuesPeriodValue,
                            QueryWaitsPeriodValue = model.QueryWaitsPeriodValue
                        };
                        // The purge itself is delegated to MonitorDataManager, one call per
                        // server.
                        MonitorDataManager.QueryPurgeDataForDatabase(purgeInfo);
                    }
                );
                // Success is reported only after every server in the list has been processed
                // without an exception.
                return HubActionResult.Success("Success");
            }
            catch (Exception e)
            {
                Logger.Error("Error while prurging data from database: {0}",e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Gets purge info for automatic purging
        /// </summary>
        /// <returns>Model with purging info</returns>
        public PurgeDataViewModel GetPurgeDataInfo()
        {
            // The model is created before the try so the catch can still return it, with default
            // values, when reading service options fails.
            PurgeDataViewModel model = new PurgeDataViewModel();
            try
            {
                // The automatic purge flag is derived from DateOfLastPurging: any value other than
                // the fixed DateTime built in the comparison below marks automatic purging as
                // selected, and an exactly equal value leaves it unselected.
                ServiceOptions options = Invoke.GetServiceOptions();
                // check if service options has purge info
                if (options.DateOfLastPurging != new DateTime(1,1,1,1,0,0))
                    model.AutomaticPurgingIsSelected = true;
                else
                    model.AutomaticPurgingIsSelected = false;
                // The automatic purge day count comes from the service options, while the manual
                // SelectedDay is set separately on the next line.
                model.SelectedDayAutomatic = options.AmountOfDaysToPurgeAutomatic;
                model.SelectedDay = 30; // this is because modal is always opened with 30 days preselect
                return model;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting purge data info: {0}", e.Message);
                // On failure the caller gets a model with default property values, not null.
                return model;
            }
        }

        /// <summary>
        /// Gets purge data for server
        /// </summary>
        /// <param name="idServer">Id of server</param>
        /// <returns>Purge info</returns>
        public PurgeDataViewModel GetPurgeDataOfServer(Guid idServer)
        {
            // Created outside the try so the catch returns it with default values.
            PurgeDataViewModel model = new PurgeDataViewModel();
            try
            {
                // Starting from a new instance lets the Id check below run even when no server is
                // found for the id.
                MonitorPurgingTime info = new MonitorPurgingTime();
                // Unlike the purge and save methods, this lookup has no group fallback: a group id
                // finds no server and ends in the else branch.
                MonitorServer server = Invoke.GetServerById(idServer);
                if(server != null)
                    info = Invoke.GetPurgeInfoForServer(server);
                // A non-empty Id means a stored purge setting exists, and all of its fields are
                // copied into the view model.
                if (info.Id != Guid.Empty)
                {
                    model.Id = info.Id;
                    model.SourceId = info.SourceId;
                    model.AutomaticPurgingIsSelected = info.AutomatedPurgingOn;
                    model.AlertsPeriodOn = info.AlertsPeriodOn;
                    model.DeadlocksPeriodOn = info.DeadlocksPeriodOn;
                    model.MeasuredValuesPeriodOn = info.MeasuredValuesPeriodOn;
                    model.QueryWaitsPeriodOn = info.QueryWaitsPeriodOn;
                    model.AlertsPeriodValue = info.AlertsPeriodValue;
                    model.DeadlocksPeriodValue = info.DeadlocksPeriodValue;
                    model.MeasuredValuesPeriodValue = info.MeasuredValuesPeriodValue;
                    model.QueryWaitsPeriodValue = info.QueryWaitsPeriodValue;
                }
                else
                {
                    // Without a stored setting the model carries an empty Id and the requested id
                    // as SourceId, other fields keeping their defaults; SavePurgeDataInfo later
                    // passes this Id through unchanged.
                    model.Id = Guid.Empty;
                    model.SourceId = idServer;
                }
                return model;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting purge data info: {0}", e.Message);
                return model;
            }
        }

        /// <summary>
        /// Saves purge setting for server
        /// </summary>
        /// <param name="model">Model with setting</param>
        /// <returns>Function result</returns>
        public HubActionResult SavePurgeDataInfo(PurgeDataViewModel model)
        {
            try
            {
                if (model == null)
                {
                    return new HubActionResult(HubActionResultCode.GeneralError, "Model is null");
                }

                // Same server-or-group resolution as in PurgeDataFromDatabase, here using First()
                // instead of an index.
                List<MonitorServer> servers = new List<MonitorServer>{Invoke.GetServerById(model.SourceId)}; 
                // check if server is group
                if(servers.First() == null)
                    // get all servers per group recursivly
                    servers = GetServersFromGroupsForPurging(model.SourceId,model.UserId);
                // Every resolved server receives the same settings, and model.Id is reused for
                // each, so for a group all entries carry the single Id from the model.
                foreach (var s in servers)
                {
                    MonitorPurgingTime purgeInfo = new MonitorPurgingTime{
                        Id = model.Id,
                        SourceId = s.Id,
                        AutomatedPurgingOn = model.AutomaticPurgingIsSelected,
                        AlertsPeriodOn = model.AlertsPeriodOn,
                        DeadlocksPeriodOn = model.DeadlocksPeriodOn,
                        MeasuredValuesPeriodOn = model.MeasuredValuesPeriodOn,
                        QueryWaitsPeriodOn = model.QueryWaitsPeriodOn,
                        AlertsPeriodValue = model.AlertsPeriodValue,
                        DeadlocksPeriodValue = model.DeadlocksPeriodValue,
                        MeasuredValuesPeriodValue = model.MeasuredValuesPeriodValue,
                        QueryWaitsPeriodValue = model.QueryWaitsPeriodValue
                    };
                    // Each server's setting is persisted individually; only an exception makes
                    // this method return an error.
                    Invoke.SetPurgeInfoForServer(purgeInfo);
                }
                return new HubActionResult(HubActionResultCode.Success,"Success");
            }
            catch (Exception e)
            {
                Logger.Error("Error saving purge data info: {0}",e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Expands a group id into the servers used for purging. For each group returned by
        /// GetGroupWithChildrenGroups, servers come either from its availability group or from its
        /// direct membership. When the user has a permission list, the accumulated list is filtered
        /// to servers whose Id appears in it; a null list means no filtering. The result is empty
        /// when no groups are found or the user holds no matching permissions.
        /// </summary>
        private List<MonitorServer> GetServersFromGroupsForPurging(Guid serverId, Guid userId)
        {
            // Permissions are read as a list of server Guids; a null list disables the filtering
            // below.
            var permissions = Invoke.GetUserById(userId).Permissions<List<Guid>>();
            List<MonitorServer> servers = new List<MonitorServer>();
            GroupHelpers groupHelpers = new GroupHelpers();
            List<MonitorGroup> allGroups = groupHelpers.GetGroupWithChildrenGroups(serverId);
            foreach(MonitorGroup group in allGroups)
            {
                // if group contain availability group we need a list of all servers
                if(group.AvailabilityGroupId != null)
                {
                    // Groups tied to an availability group take their servers from it rather than
                    // from direct membership; the filter runs over the whole accumulated list each
                    // time, which has the same effect as filtering each batch.
                    if (permissions != null)
                        servers = servers.Concat(Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value).ToList())
                            .Where(x => permissions.Contains(x.Id)).ToList();

                    else
                        servers = servers.Concat(Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value).ToList())
                            .ToList();
                }
                else
                {
                    // Other groups contribute their servers from GetServersByGroupId with false as
                    // the second argument, filtered the same way.
                    if (permissions != null)
                        servers = servers.Concat(Invoke.GetServersByGroupId(group.Id, false).ToList())
                            .Where(x => permissions.Contains(x.Id)).ToList();
                    else
                        servers = servers.Concat(Invoke.GetServersByGroupId(group.Id,false).ToList()).ToList();
                }
            }
            // Servers appear in the order of the group list returned above.
            return servers;
        }

        /// <summary>
        /// Gets all rows counts from server for 4 tables
        /// </summary>
        /// <param name="serverId">The server id</param>
        /// <returns>Array with four consecutive values for table</returns>
        public int[] getServerSizeInfo(string serverId, Guid userId)
        {
            try
            {
                // Guid.Parse throws on a malformed id, which ends in the catch and an empty array.
                Guid serverGuid = Guid.Parse(serverId);
                List<MonitorServer> servers = new List<MonitorServer>();
                servers.Add(Invoke.GetServerById(serverGuid));
                // check if server is group
                if(servers[0] == null)
                    // get all servers per group recursivly
                    servers = GetServersFromGroupsForPurging(serverGuid,userId);
                // The four counters line up with the four values returned per server, which are
                // added position by position.
                List<int> totalUsage = new List<int>{0,0,0,0};
                servers.ForEach(s =>
                    {
                        // ind restarts at zero for every server so its first value goes to
                        // totalUsage[0]; for example, servers returning {10,2,5,1} and {3,0,4,2}
                        // sum to {13,2,9,3}.
                        int ind = 0;
                        MonitorDataManager.CalculateDataUsageForPurging(s.Id).ForEach(i => totalUsage[ind++] += i);
                    }
                );
                // For a single server the array holds just that server's counts; for a group that
                // resolves to no servers it is four zeros.
                return totalUsage.ToArray();
            }
            catch (Exception e)
            {		
                Logger.Error("Error while trying to get repository size: {0}",e.Message);
                // Failure yields an empty array, which differs in length from the four-element
                // success result.
                return new int[]{};
            }
        }

        #endregion

        #region Server credentials

        /// <summary>
        /// Updates server credentials for multiple servers
        /// </summary>
        /// <param name="serverCredentials">Multiple servers credentials</param>
        /// <returns>Function result</returns>
        public HubActionResult UpdateServerCredentials(GroupServerCredentialsViewModel serverCredentials)
        {
            try
            {
                // Starts as success, so an empty Items list returns success without any update.
                var result = new HubActionResult(HubActionResultCode.Success) { Result = PublicConsts.Success };
                // Servers are handled in list order; the first missing server or incomplete SQL
                // credentials returns an error at once, after earlier servers in the list have
                // already been saved.
                foreach (var sc in serverCredentials.Items)
                {
                    var oldServerCredentials = Invoke.GetServerById(Guid.Parse(sc.ServerId));
                    if (oldServerCredentials == null)
                        return HubActionResultHelper.ErrorAction($"server with id {sc.ServerId} not exist.");

                    // SQL authentication requires both user name and password; other
                    // authentication types accept empty values.
                    if (sc.AuthenticationType == (int)ServerAuthenticationType.SqlAuth)
                    {
                        if (string.IsNullOrEmpty(sc.UserName) || string.IsNullOrEmpty(sc.Password))
                            return HubActionResultHelper.ErrorAction(GuiStrings.SqlServerAuthTypeUserAndPassError);
                    }
                   
                    // The stored server record is changed in place and then written back through
                    // EditServerAccount.
                    oldServerCredentials.AuthenticationType = (ServerAuthenticationType) sc.AuthenticationType;
                    //update username and password
                    oldServerCredentials.Username = sc.UserName;
                    // An empty password clears the stored value to null; any other value is stored
                    // through EncryptPassword.
                    oldServerCredentials.Password = sc.Password == "" ? null : sc.Password.EncryptPassword();
                   
                    // result is overwritten on each pass, so the method returns the last
                    // EditServerAccount result; a failed edit earlier in the list does not stop
                    // the loop.
                    result = Invoke.EditServerAccount(oldServerCredentials);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error("Error when updating server credentials: {0}", e.Message);
                // Besides the message, the full exception is logged.
                Logger.Exception(e);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Updates server connection options
        /// </summary>
        /// <param name="serverCredentials">Server credentials with connection options</param>
        /// <returns>Function result</returns>
        public HubActionResult UpdateServerConnectionOptions(ServerCredentialsViewModel serverCredentials)
        {
            try
            {
                // This initial success result is what a group whose availability group has no
                // servers returns.
                HubActionResult result = new HubActionResult(HubActionResultCode.Success) { Result = PublicConsts.Success };

                // Guid.TryParse sets the out value to Guid.Empty when parsing fails, so the
                // NewGuid value does not survive; an unparsable id is looked up as Guid.Empty.
                Guid serverOrGroupId = Guid.NewGuid();
                Guid.TryParse(serverCredentials.ServerId, out serverOrGroupId);

                // The id is tried as a server first and only then as a group.
                var monitorServer = Invoke.GetServerById(serverOrGroupId);
                if (monitorServer == null)
                {
                    var monitorGroup = Invoke.GetGroupById(serverOrGroupId);
                    if (monitorGroup != null)
                    {
                        // For a group, the options go to every server of its availability group;
                        // direct group membership is not consulted here.
                        foreach (var avgServer in Invoke.GetServersByAvailabilityGroupId((Guid)monitorGroup.AvailabilityGroupId))
                        {
                            avgServer.ConnectionTimeout = serverCredentials.ConnectionTimeout;
                            avgServer.ExecutionTimeout = serverCredentials.ExecutionTimeout;
                            avgServer.Encrypted = serverCredentials.EncryptedConnection;
                            // Each UpdateServer call replaces result, so the last server's result
                            // is returned.
                            result = Invoke.UpdateServer(avgServer);
                        }
                    }
                    else
                    {
                        // An id that is neither a server nor a group yields null rather than an
                        // error result.
                        return null;
                    }
                   
                }
                else
                {
                    monitorServer.ConnectionTimeout = serverCredentials.ConnectionTimeout;
                    monitorServer.ExecutionTimeout = serverCredentials.ExecutionTimeout;
                    monitorServer.Encrypted = serverCredentials.EncryptedConnection;
                    result = Invoke.UpdateServer(monitorServer);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error("Error when update connection options {0}", e.Message);
                Logger.Exception(e);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        /// <summary>
        /// Gets date time picker configuration
        /// </summary>
        /// <returns>The date time picker configuration</returns>
        public object GetDatePickerConfiguration()
        {
            try
            {
                // The earliest selectable date is one year before the monitor server's current
                // time.
                DateTime minSelectedDate = Invoke.GetCurrentServerDateTime();
                minSelectedDate = minSelectedDate.AddYears(-1);

                // Returned as an anonymous object with a single config property.
                object picker = new
                {
                    config = minSelectedDate
                };
                return picker;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting date picker configuration: {0}", e.Message);
                // On failure the local machine time is used, without the one-year shift.
                object picker = new
                {
                    config = DateTime.Now
                };
                return picker;
            }
        }

        /// <summary>
        /// Gets current DateTime on monitor app server
        /// </summary>
        /// <returns>Function result</returns>
        public DateTime GetCurrentServerDateTime()
        {
            try
            {
                return Invoke.GetCurrentServerDateTime();
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting current date time: {0}", e.Message);
                // Falls back to the web server's local clock, which may differ from the monitor
                // server's.
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Gets server credentials for specified server
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <returns>Server credentials model</returns>
        public GroupServerCredentialsViewModel GetServerCredentials(Guid serverId)
        {
            try
            {
                // Items is initialized up front so an availability group with no servers returns
                // an empty list rather than null.
                var model = new GroupServerCredentialsViewModel { Items = new List<ServerCredentialsViewModel>() };
                var server = Invoke.GetServerById(serverId);
                // The id is tried as a server first, then as a group.
                if (server == null)
                {
                    var monitorGroup = Invoke.GetGroupById(serverId);
                    if (monitorGroup != null)
                    {
                        // A group yields one entry per availability-group server; passwords are
                        // not copied into the model in either branch.
                        foreach (var avgServer in Invoke.GetServersByAvailabilityGroupId((Guid)monitorGroup.AvailabilityGroupId))
                        {
                            model.Items.Add(new ServerCredentialsViewModel
                            {
                                ServerId = avgServer.Id.ToString(),
                                AuthenticationType = (int)avgServer.AuthenticationType,
                                UserName = avgServer.Username,
                                ServerName = avgServer.GetServerFullName(),
                                EncryptedConnection = avgServer.Encrypted,
                                ConnectionTimeout = avgServer.ConnectionTimeout,
                                ExecutionTimeout = avgServer.ExecutionTimeout
                            });
                        }
                    }
                    else
                    {
                        // Null is returned for an unknown id, and also from the catch below.
                        return null;
                    }
                }
                else
                {
                    // ServerId echoes the requested id as a string.
                    model.Items.Add(new ServerCredentialsViewModel
                    {
                        ServerId = serverId.ToString(),
                        AuthenticationType = (int)server.AuthenticationType,
                        UserName = server.Username,
                        ServerName = server.GetServerFullName(),
                        EncryptedConnection = server.Encrypted,
                        ConnectionTimeout = server.ConnectionTimeout,
                        ExecutionTimeout = server.ExecutionTimeout
                    });
                }
                return model;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting server credentials: {0}", e.Message);
                return null;
            }
        }

        #endregion

        #region Subsystem

        /// <summary>
        /// Gets all databases for server
        /// </summary>
        /// <param name="server">Monitor server</param>
        /// <param name="subsystemType">Current subsystem</param>
        /// <returns>Collection with databases</returns>
        private List<Database> GetAllDatabasesForServer(MonitorServer server, SubsystemEnum subsystemType)
        {
            // Any subsystem other than Database returns an empty list.
            var serverDatabases = new List<Database>();
            switch (subsystemType)
            {
                case SubsystemEnum.Database:
                    // Repository records are projected onto Database items holding only id, name
                    // and the system-database flag.
                    serverDatabases = Invoke.GetAllDatabasesForServer(server)
                        .Select(x => new Database
                        {
                            Id = x.Id,
                            Name = x.Name,
                            IsSystemDatabase = x.IsSystemDatabase
                        })
                        .ToList();
                    break;
              }
            return serverDatabases;
        }
        #endregion

        #region Delete via Delete server action

        /// <summary>
        /// Delete the server
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <param name="isAlwaysOn">Indicates whether to delete always on group</param>
        /// <returns>Function result</returns>
        public HubActionResult DeleteServer(Guid serverId, bool isAlwaysOn)
        {
            try
            {
                // An empty id is rejected before any lookup.
                if (serverId == Guid.Empty)
                {
                    return HubActionResultHelper.ErrorAction(GuiStrings.NoServerIsSelected); 
                }
                List<Guid> serverIds = new List<Guid>();
                Guid? availabilityGroupId = null;
                //first check if group exists
                MonitorGroup group = Invoke.GetGroupById(serverId);
                // Here the id is checked as a group first, the reverse of the other methods; any
                // id that is not a group is passed on as a single server id without checking that
                // the server exists.
                if (group != null)
                {
                    //always on group
                    if (isAlwaysOn)
                    {
                        //delete all servers for group
                        serverIds = Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value)
                            .Select(x => x.Id).ToList();
                        // availabilityGroupId receives the group id itself, not the group's
                        // AvailabilityGroupId value; only this branch passes a non-null value to
                        // DeleteServer.
                        availabilityGroupId = serverId;
                    }
                    else //not always on group
                    {
                        // For other groups, servers are gathered recursively with true as the
                        // second argument.
                        serverIds = Invoke.GetServersByGroupRecursively(serverId, true).Select(x => x.Id).ToList();
                    }
                }
                else
                {
                    serverIds.Add(serverId);
                }
                // A single call removes all collected servers.
                return Invoke.DeleteServer(serverIds,availabilityGroupId);
            }
            catch (Exception e)
            {
                Logger.Error("Error while deleting server: {0}", e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
            
        }
        #endregion

        #region Modify server
        /// <summary>
        /// Modifies server, all servers in availability group or one server
        /// </summary>
        /// <param name="model">Server to be modified</param>
        /// <returns>Function result</returns>
        public HubActionResult ModifyServer(ServerModifyViewModel model)
        {
            try
            {
                // This default success result is also what comes back when no server matches the
                // id in the non-always-on branch.
                HubActionResult result = new HubActionResult(HubActionResultCode.Success);
                if (model.Id == Guid.Empty)
                {
                    return HubActionResultHelper.ErrorAction("Server id is empty"); 
                }

                if (model.IsAlwaysOn)
                {
                    // For an always-on group, enabling or disabling is delegated by id to
                    // ModifyAvailabilityGroup without loading any server.
                    result = Invoke.ModifyAvailabilityGroup(model.Id,model.Enabled);
                }
                else
                {
                    MonitorServer server = Invoke.GetServerById(model.Id);
                    if (server != null)
                    {
                        server.Enabled = model.Enabled;
                        // Only Enabled is changed on the loaded record before ModifyServer is
                        // called with false as its second argument.
                        result = Invoke.ModifyServer(server,false);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                Logger.Error("Error while updating server: {0}",e.Message);
                return HubActionResultHelper.ErrorAction(e.Message);
            }
        }

        #endregion

        #region First and last measured date
        /// <summary>
        /// Get first and last measured date for source
        /// </summary>
        /// <param name="sourceId">Server id or group id</param>
        /// <returns>FirstAndLastMeasuredDateModel with first and last measured date from SQL Monitor</returns>
        public FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredDateForSource(Guid sourceId)
        {
            try
            {
                // Item1 and Item2 of the returned pair are read as the first and last dates
                // through their DateTime property.
                var firstAndLastDate = Invoke.GetFirstAndLastMeasuredDateForServer(sourceId);

                return new FirstAndLastMeasuredDateModel
                {
                    FirstDateTime = firstAndLastDate.Item1.DateTime,
                    LastDateTime = firstAndLastDate.Item2.DateTime
                };
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting first and last measured date for source: {0}",e.Message);
                // On failure the range runs from DateTime.MinValue to the local current time.
                return new FirstAndLastMeasuredDateModel{FirstDateTime = DateTime.MinValue, LastDateTime = DateTime.Now};
            }
        }

        /// <summary>
        /// Get first and last measured date for group
        /// </summary>
        /// <param name="groupId">The group id</param>
        /// <returns>FirstAndLastMeasuredDateModel with first and last measured date from SQL Monitor</returns>
        public FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredDateForGroup(Guid? groupId)
        {
            try
            {
                // groupId may be null and is passed on unchanged.
                var firstAndLastDate = Invoke.GetFirstAndLastMeasuredDateForGroup(groupId);

                return new FirstAndLastMeasuredDateModel
                {
                    FirstDateTime = firstAndLastDate.Item1.DateTime,
                    LastDateTime = firstAndLastDate.Item2.DateTime
                };
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting first and last measured date for group: {0}",e.Message);
                return new FirstAndLastMeasuredDateModel{FirstDateTime = DateTime.MinValue, LastDateTime = DateTime.Now};
            }
        }
        
        /// <summary>
        /// Get first measured date for server
        /// </summary>
        /// <param name="sourceId">Server id or group id</param>
        /// <returns>FirstAndLastMeasuredDateModel with first and last measured date from SQL Monitor</returns>
        public FirstAndLastMeasuredDateModel GetFirstMeasuredQueryDate(Guid sourceId)
        {
            try
            {
                var firstAndLastDate = Invoke.GetFirstMeasuredQueryDateForServer(sourceId);

                // Only the first date comes from the repository; LastDateTime is the local current
                // time.
                return new FirstAndLastMeasuredDateModel
                {
                    FirstDateTime = firstAndLastDate.DateTime,
                    LastDateTime = DateTime.Now
                };
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting first measured query date: {0}",e.Message);
                return new FirstAndLastMeasuredDateModel { FirstDateTime = DateTime.MinValue, LastDateTime = DateTime.Now };
            }
        }
        #endregion
    }
}
