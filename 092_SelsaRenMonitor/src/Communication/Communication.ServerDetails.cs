using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Transactions;

namespace SelsaRen.Monitor.Communication
{
    /// <summary>
    /// Main communcation class for all incoming requests, it is used by communication projects
    /// </summary>
	public partial class Communication
    {
        /// <summary>
        /// Gets for a given machine all devices found in the system (local or remote clustered)
        /// Optionlly it adds missing devices that are present in the machine but not found in config
        /// </summary>
        /// <param name="machineId"></param>
        /// <param name="addMissing"></param>
        /// <returns></returns>
        public IEnumerable<MonitorDevices> GetDevicesMachine(Guid machineId, bool addMissing = false)
        {
            try
            {
                var machine = MonitorCache.Cache.Machines.GetById(machineId);
                var nodes = SharedHelpers.GetAllClusterNodesByMachine(machineId);

                // A machine with no cluster nodes is scanned on its own; otherwise every node is
                // scanned.
                var machines = nodes.IsNullOrEmpty() ? new[] { machine } : nodes;

                var currentDevices = machines.ToList();

                if (addMissing)
                {
                    var missingDevices = new List<MonitorDevices>();
                    var existingMissingDevices = new List<MonitorDevices>();

                    foreach (var mach in currentDevices.ToList())
                    {
                        var allDevices = SharedHelpers.QueryMachineDevice(mach).ToList();

                        //Get all that are present in the config
                        var existing = MonitorCache.Cache.Devices.GetAllByParent(mach.Id).ToList();

                        //Find all here but not in system, those will be added
                        missingDevices.AddRange(allDevices.Where(d => !existing.Any(e => (e.DeviceType == d.DeviceType && e.DeviceName == d.DeviceName))).ToList());

                        //Find all in the config but no longer in the system, those will be removed
                        existingMissingDevices.AddRange(existing.Where(d => !allDevices.Any(e => (e.DeviceType == d.DeviceType && e.DeviceName == d.DeviceName))).ToList());
                    }
                    if (missingDevices.Count() > 0)
                    {
                        // Newly found devices always enter the config disabled.
                        missingDevices.ForEach(i => { i.Enabled = false; });
                        MonitorCache.Cache.Devices.InsertInto(missingDevices);
                    }
                    if (existingMissingDevices.Count > 0)
                    {
                        MonitorCache.Cache.Devices.Delete(existingMissingDevices);
                        // Each removed device is also passed to DeleteSource after it leaves the
                        // device cache.
                        existingMissingDevices.ToList().ForEach(device => DeleteSource(device.Id));
                    }

                    if (missingDevices.Count > 0 || existingMissingDevices.Count > 0)
                    {
                        //there is no way to refresh since the reload can not allow to contain new devices, so, just reload the cache from server for the devices
                        //and return the general list
                        MonitorCache.Cache.ReloadDirty();
                        MonitorCache.Cache.Servers.Values.First(i => i.ParentId == machine.Id);
                    }
                }

                var ret = new List<MonitorDevices>();

                foreach (var mach in currentDevices.ToList())
                {
                    ret.AddRange(MonitorCache.Cache.Devices.GetAllByParent(mach.Id));
                }
                   
                return ret;
            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving devices: {0}", e.Message);

                // On failure the whole device cache is returned, not only this machine's devices.
                return MonitorCache.Cache.Devices.Values;
            }
        }

        /// <summary>
        /// Gets for a given server existing databases
        /// Optionally it adds missing databases in found on server but not in cache
        /// </summary>
        /// <param name="server"></param>
        /// <param name="addMissing"></param>
        /// <returns></returns>
        public IEnumerable<MonitorDatabase> GetExistingDatabasesForServer(MonitorServer server, bool addMissing = false)
        {
            try
            {

                if (addMissing)
                {
                    var existingDb = MonitorCache.Cache.Databases.GetAllByParent(server.Id);
                    var databases = new List<MonitorDatabase>();

                    //first is that server online
                    using (var connection = SharedHelpers.GetOpenServerConnection(server, null, false, 0, true))
                    {
                        // When the server cannot be reached, the cached list is returned unchanged
                        // and no sync takes place.
                        if (connection == null)
                            return MonitorCache.Cache.Databases.GetAllByParent(server.Id);


                        // ServerVersion is queried only when unset, and before
                        // QuerySystemDatabases is given the version number.
                        if (server.ServerVersion == null) server.ServerVersion = MonitorDataManager.QueryServerVersion(connection);

                        databases = MonitorDataManager.QuerySystemDatabases(connection, server.ServerVersionNumber).ToList();

                        // Filtering happens before the differences are computed, so on Azure SQL
                        // Database only the default database takes part in the comparison with the
                        // cached list.
                        if (server.IsAzureSqlDatabase)
                            databases = databases.Where(d => d.DatabaseName == server.DefaultDatabase).ToList();
                    }
                    
                    // The flag selects the direction: true gives databases on the server but not
                    // cached, false gives cached ones no longer on the server.
                    var newDatabases = MonitorDataManager.QueryDatabasesDifference(server, existingDb, databases, true);
                    var nonexistingDatabases = MonitorDataManager.QueryDatabasesDifference(server, existingDb, databases, false);

                    // Matches cached and live databases by Name where the DatabaseId differs, and
                    // copies the live DatabaseId onto the cached entry; only those entries are
                    // passed to Update below.
                    var updatedDbs = existingDb
                        .JoinEx(databases, (ex, db) => ex.Name == db.Name && !(ex.DatabaseId == db.DatabaseId), (ex, db) => { ex.DatabaseId = db.DatabaseId; })
                        .SplitEx();

                    // Complete is reached only when every delete, insert and update succeeded; an
                    // exception leaves the scope uncompleted, which rolls back any work enlisted
                    // in it.
                    using (var writeTransaction = new TransactionScope())
                    {
                        
                        //first remove what does not exist
                        nonexistingDatabases.ToList().ForEach(db => Logger.Info("Database removed :{0}", db.Name));
                        
                        nonexistingDatabases.ToList().ForEach(db => DeleteSource(db.Id));

                        newDatabases.ToList().ForEach(db => Logger.Info("Database added: {0}", db.Name));
                    
                       
                        MonitorCache.Cache.Databases.InsertInto(newDatabases);
                        MonitorCache.Cache.Databases.Update(updatedDbs);
                        writeTransaction.Complete();
                    }

                    // The cache is refreshed only when databases were added or removed; DatabaseId
                    // changes alone do not trigger a refresh.
                    if (!newDatabases.IsNullOrEmpty() || !nonexistingDatabases.IsNullOrEmpty()) 
                    {
                        Logger.Info("Databases changes for the server: {0}", server.Id);
                        RefreshCache(Dirty.Databases);
                    }

                }

                // The result is always read back from the cache, so after a sync it reflects the
                // inserts and deletes above.
                return MonitorCache.Cache.Databases.GetAllByParent(server.Id);

            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Returns null on error, whereas GetNewDatabasesForServer returns an empty list.
                return null;
            }

        }

        /// <summary>
        /// Gets all databases currently found on a server
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public IEnumerable<MonitorDatabase> GetNewDatabasesForServer(MonitorServer server)
        {
            // Starts as an empty list, so a failed connection or an exception yields an empty
            // result and never null.
            IEnumerable<MonitorDatabase> databases = new List<MonitorDatabase>();
            try
            {
                using (var connection = SharedHelpers.OpenNewServerConnection(server, true))
                {
                    if (connection == null)
                        return databases;

                    // An empty ServerVersion counts as unset here, as well as null.
                    if (server.ServerVersion.IsNullOrEmpty()) server.ServerVersion = MonitorDataManager.QueryServerVersion(connection);
                    
                    databases = MonitorDataManager.QuerySystemDatabases(connection, server.ServerVersionNumber).ToList();
                }
                return databases;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting new databases for server: {0}", e.Message);

                return databases;
            }

        }

        /// <summary>
        /// Gets info about failover node
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public IEnumerable<string> GetFailoverInfo(MonitorServer server)
        {
            var ret = new List<string>();

            ret.AddRange(MonitorDataManager.GetFailoverNodeInfo(server));

            return ret;
        }

        /// <summary>
        /// Gets for a given server monitoring configs by measurement
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="measurementId"></param>
        /// <returns></returns>
        public MonitorMeasurementConfig GetMonitorMeasurementConfig(Guid sourceId, Guid measurementId)
        {
            try
            {

                // If several configs match, the first one is returned; null if none match.
                return MonitorCache.Cache.Configs.Values.Where(x => x.MeasurementId == measurementId && x.SourceId == sourceId).FirstOrDefault();

            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving monitor measurement configs for specific server: {0}", e.Message);

                return null;


            }
        }


        /// <summary>
        /// Gets for a given server monitoring configs by measurement
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="measurmentsIds"></param>
        /// <returns></returns>
        public IEnumerable<MonitorMeasurementConfig> GetMonitorMeasurementConfigs(Guid sourceId, IEnumerable<Guid> measurmentsIds)
        {
            try
            {
                // Where is deferred, so the filter runs when the caller enumerates the result,
                // outside this try/catch; measurmentsIds is also scanned once per config then.
                return MonitorCache.Cache.Configs.Values.Where(x => measurmentsIds.Any(y => y == x.MeasurementId) && x.SourceId == sourceId);

            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving monitor measurement configs for specific server: {0}", e.Message);

                return null;


            }
        }

        /// <summary>
        /// Get for a given server measured values for a given measurement and given filter
        /// </summary>
        /// <param name="mmc"></param>
        /// <param name="filter"></param>
        /// <param name="isAlertChart"></param>
        /// <returns></returns>
        public IEnumerable<MonitorMeasuredValue> GetMultipleMeasuredValuesByFilter(IEnumerable <MonitorMeasurementConfig> mmc, DateFilter filter, bool isAlertChart = false)
        {


            try
            {
                return MonitorDataManager.QueryMultipleMeasuredValuesByFilter(mmc, filter, isAlertChart);


            }
            catch (Exception e)
            {
                Logger.Exception(e);

                return null;


            }

        }

        /// <summary>
        /// Gets for a given measurement detail a given source
        /// </summary>
        /// <param name="server"></param>
        /// <param name="measurementId"></param>
        /// <returns></returns>
        public string GetServerDetails(MonitorServer server, Guid measurementId)
        {

            try
            {

                // The OS version comes from the machine running this service, whatever server is
                // passed, and is answered before the cluster check.
                if (measurementId == MeasurementGuid.OsVersion)
                    return GetServerOSVersion();

                // For a CrdInCluster server every other measurement yields null.
                if (server.IsClustered == ClusterType.CrdInCluster)
                    return null;

                var measurementNeeded = MonitorCache.Cache.Measurments.GetById(measurementId);

                return MonitorDataManager.QueryServerDetails(server, measurementNeeded);


            }
            catch (Exception e)
            {
                Logger.Exception(e);

                return null;


            }


        }

        /// <summary>
        /// Gets all source details ( databases / devices ) for a given server and measurements
        /// </summary>
        /// <param name="server"></param>
        /// <param name="measurementIds"></param>
        /// <returns></returns>
        public Dictionary<Guid, object> GetAllSourceDetails(MonitorServer server, List<Guid> measurementIds)
        {

            try
            {


                // For a CrdInCluster server no source details are returned.
                if (server.IsClustered == ClusterType.CrdInCluster)
                    return null;

                return MonitorDataManager.QueryAllSourceDetails(server, measurementIds);


            }
            catch (Exception e)
            {
                Logger.Exception(e);

                return null;


            }
        }

        /// <summary>
        /// Gets a list of all archived service logs
        /// </summary>
        /// <returns></returns>
        public List<string> GetServerLogFiles()
        {
            List<string> logslist = new List<string>();
            try
            {

                byte[] data1 = null;

                string filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SERVICE_LOG");
                // The folder is deleted and recreated on each call, because ZipArchiveMode.Create
                // cannot open a zip file that already exists.
                FileSystem.DeletePath(filepath);
                FileSystem.CreateFolder(filepath);

                string localfilename = System.IO.Path.Combine(filepath, "SelsaRenMonitorServerLogs.zip");

                //get the log files to archive 
                var files = Directory.GetFiles(FileSystem.MonitorLogFolder, "*.log*");
                if (files.Length > 0)
                {
                    //create a zip file for all service logs
                    using (var zip = ZipFile.Open(localfilename, ZipArchiveMode.Create))
                    {
                        //foreach log file in the log folder
                        foreach (var file in files)
                        {
                            // add log file to the archive, archived file with the original file name
                            zip.CreateEntryFromFile(file, Path.GetFileName(file));
                        }

                    }
                }
                if (FileSystem.Exists(localfilename))
                {
                    // FileShare.ReadWrite lets the file be read while another handle still has it
                    // open for writing.
                    using (System.IO.FileStream fs = new System.IO.FileStream(localfilename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {

                        data1 = new byte[fs.Length];
                        fs.Read(data1, 0, Convert.ToInt32(data1.Length));
                    }
                }

                logslist.Add(localfilename);

                return logslist;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while creating log files archive: " + ex.Message);
                // Returns null on any failure, unlike the list returned on success.
                return null;
            }
        }

        /// <summary>
        /// Gets OS version and build number of the current OS
        /// </summary>
        /// <returns></returns>
        public string GetServerOSVersion()
        {
            try
            {
                string platform = GetPlatformName();
                string architectureandversion = GetVersionArchitecureAndBuild();
                string spack = Environment.OSVersion.ServicePack;

                // Parts are joined by single spaces; with an empty service pack the result ends in
                // a trailing space.
                return string.Format("{0} {1} {2}", platform, architectureandversion, spack);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets service options
        /// </summary>
        /// <returns></returns>
        public ServiceOptions GetServiceOptions()
        {
            return ServiceOptions.Instance;
        }

        /// <summary>
        /// Gets purge info for a given server
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public MonitorPurgingTime GetPurgeInfoForServer(MonitorServer server)
        {

            try
            {

                // The purge times are loaded only when the cache holds none at all.
                if(MonitorCache.Cache.PurgingTime.Count == 0)
                {
                    RefreshCache(Dirty.PurgingTime);
                }

                 // Returns the first entry for this server, or null when it has none.
                 return MonitorCache.Cache.PurgingTime.GetAllBySourceId(server.Id).FirstOrDefault();

            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Sets purge info for a given server
        /// </summary>
        /// <param name="purgingTime"></param>
        public void SetPurgeInfoForServer(MonitorPurgingTime purgingTime)
        {
            try
            {
                // A caller-supplied Id is stored as given.
                if (purgingTime.Id != Guid.Empty)
                {
                    MonitorCache.Cache.PurgingTime.AddOrUpdate(purgingTime);
                }
                else
                {
                    // Without an Id, an existing entry for the same SourceId is reused, keeping
                    // one entry per source; a new Id is made only when none exists.
                    var existing = MonitorCache.Cache.PurgingTime.GetAllBySourceId(purgingTime.SourceId).FirstOrDefault();
                    if (existing != null)
                    {
                        purgingTime.Id = existing.Id;
                    }
                    else
                    {
                        purgingTime.Id = Guid.NewGuid();
                    }
                    MonitorCache.Cache.PurgingTime.AddOrUpdate(purgingTime);
                }


                // The cache is refreshed after every save, whichever branch ran.
                RefreshCache(Dirty.PurgingTime);

            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

        }

        /// <summary>
        /// Checks if given server name belongs to localhost by retrieving loopback addresses or using DNS info
        /// </summary>
        /// <param name="hostNameOrAddress"></param>
        /// <param name="localhostName"></param>
        /// <returns></returns>
        public bool IsLocalhost(string hostNameOrAddress, string localhostName)
        {


            // A null or empty name is never treated as local, and no DNS lookup is made.
            if (string.IsNullOrEmpty(hostNameOrAddress))
                return false;

            // "." and "(local)" are SQL Server aliases for the local server, so they are accepted
            // without a lookup.
            if (hostNameOrAddress == "." || hostNameOrAddress == "(local)")
                return true;



            try
            {
                // Either lookup throws for a name that cannot be resolved; that ends in the catch
                // below and returns false.
                System.Net.IPAddress[] hostIPs = System.Net.Dns.GetHostAddresses(hostNameOrAddress);
                System.Net.IPAddress[] localIPs = System.Net.Dns.GetHostAddresses(localhostName);

                return hostIPs.Any(hostIP => System.Net.IPAddress.IsLoopback(hostIP) || localIPs.Contains(hostIP));

            }
            catch (Exception e)
            {
                Logger.Error("Problem getting host addresses: {0}", e.Message);
                Logger.Exception(e);

                return false;
            }


        }

        /// <summary>
        /// Checks if devices of a given server are under maintenance
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public bool IsServerMaintenancePeriodActive(Guid serverId)
        {
            try
            {
                // Any exception counts as not under maintenance.
                return m_schedular.IsServerUnderMaintenance(serverId);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return false;
        }
    }
}
