/*
 * Classifies SQL Server wait type names, removes or reconfigures monitored sources in the shared
 * MonitorCache, describes the host operating system, resolves machine names and answers hub
 * requests for SNMP, performance counter and wait statistics data. GetMissingWaitTypes combines
 * GetWaitTypeCategory and CheckIfWaitTypeIsImportant to build records for wait type names the
 * cache does not yet hold. DeleteSource, UpdateDatabaseConfigs and UpdateDeviceConfigs change the
 * cache's configs, indexes and source collections in place. Several hub methods catch exceptions
 * and return null or an empty list instead of throwing, so callers must handle those values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        #region Private methods
        /// <summary>
        /// Returns true only for an exact, case-sensitive match against the fixed list, which is
        /// rebuilt on each call; any other name, including one that differs only in case, gives
        /// false.
        /// </summary>
        bool CheckIfWaitTypeIsImportant(string waitType)
        {
            if (new List<string>() { "ASYNC_IO_COMPLETION", "ASYNC_NETWORK_IO", "BACKUPBUFFER", "BACKUPIO", "BACKUPTHREAD", "CXPACKET", "DAC_INIT", "DBMIRROR_DBM_MUTEX", "DBMIRRORING_CMD", "DBMIRROR_SEND",
                                "DTC", "EXECSYNC", "HADR_DATABASE_FLOW_CONTROL", "HADR_SYNC_COMMIT", "HADR_SYNCHRONIZING_THROTTLE", "HADR_WORK_QUEUE", "IO_COMPLETION", "LATCH_DT", "LATCH_EX", "LATCH_KP",
                                "LATCH_NL", "LATCH_SH", "LATCH_UP", "LCK_M_BU", "LCK_M_IS", "LCK_M_IU", "LCK_M_IX", "LCK_M_RIn_NL", "LCK_M_RIn_S", "LCK_M_RIn_U",
                                "LCK_M_RIn_X", "LCK_M_RS_S", "LCK_M_RS_U", "LCK_M_RX_S", "LCK_M_RX_U", "LCK_M_RX_X", "LCK_M_S", "LCK_M_SCH_M", "LCK_M_SCH_S", "LCK_M_SIU",
                                "LCK_M_SIX", "LCK_M_U", "LCK_M_UIX", "LCK_M_X", "MSQL_DQ", "MSQL_XP", "MSSEARCH", "OLEDB", "PAGEIOLATCH_DT", "PAGEIOLATCH_EX",
                                "PAGEIOLATCH_KP", "PAGEIOLATCH_NL", "PAGEIOLATCH_SH", "PAGEIOLATCH_UP", "PAGELATCH_DT", "PAGELATCH_EX", "PAGELATCH_KP", "PAGELATCH_NL", "PAGELATCH_SH", "PAGELATCH_UP",
                                "PREEMPTIVE_OS_ENCRYPTMESSAGE", "RESOURCE_SEMAPHORE", "RESOURCE_SEMAPHORE_QUERY_COMPILE", "SOS_SCHEDULER_YIELD", "THREADPOOL", "WAITFOR", "WRITE_COMPLETION", "WRITELOG" }.Contains(waitType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes a source and the records that hang off it: alerts, baseline values and configs
        /// always, then an index entry and one kind of source record chosen from the parents tuple.
        /// </summary>
        private void DeleteSource(Guid sourceId)
        {
            try
            {
                // The parents tuple is read before anything is deleted, and it alone decides which
                // collections are touched below.
                var parents = MonitorCache.Cache.GetAllParents(sourceId);
                MonitorDataManager.DeleteAlertsBySource(sourceId);
                MonitorCache.Cache.BaselineValues.DeleteBySource(sourceId);             
                MonitorCache.Cache.Configs.Delete(MonitorCache.Cache.Configs.GetAllBySourceId(sourceId));
                // This check is independent of the else-if chain below, so an index entry can be
                // deleted in addition to one source record.
                if (parents.Item5 != null)
                {
                    MonitorCache.Cache.Indexes.Delete(sourceId);
                }
                // Only the first non-null of Item3, Item2, Item4 and Item1, in that order, is
                // acted on; if both Item3 and Item2 are set, only the database branch runs and
                // Servers is left untouched.
                if (parents.Item3 != null)
                {
                    // Indexes whose parent is this source are deleted before the database record
                    // itself.
                    MonitorCache.Cache.Indexes.Delete(MonitorCache.Cache.Indexes.GetAllByParent(sourceId));
                    MonitorCache.Cache.Databases.Delete(sourceId);
                }
                else if (parents.Item2 != null)
                {
                    // Maintenance entries for the source are removed before the server record.
                    MonitorCache.Cache.Maintanance.Delete(MonitorCache.Cache.Maintanance.GetAllBySourceId(sourceId));
                    MonitorCache.Cache.Servers.Delete(sourceId);
                }
                else if (parents.Item4 != null)
                {
                    MonitorCache.Cache.Devices.Delete(sourceId);
                }
                else if (parents.Item1 != null)
                {
                    MonitorCache.Cache.Machines.Delete(sourceId);
                }
            }
            catch (Exception e)
            {
                // Logs and rethrows so callers still see the failure; deletions completed before
                // the exception are not undone here.
                Logger.Exception(e);
                throw;
            }
        }

        /// <summary>
        /// Builds records only for names absent from the cache. Except compares case-sensitively
        /// and also drops duplicate input names, so each missing name yields one record with a
        /// fresh Guid. Example: "CXPACKET" gets category 18, IsImportant true and Excluded false,
        /// while "SLEEP_TASK" gets category 14, IsImportant false and Excluded true.
        /// </summary>
        IEnumerable<MonitorWaitType> GetMissingWaitTypes(IEnumerable<string> allWaitTypes)
        {
            var missingWaitTypes = allWaitTypes.Except(MonitorCache.Cache.WaitTypes.Values.Select(i => i.WaitTypeName));

            var waitTypes = new List<MonitorWaitType>();
            foreach (var waitType in missingWaitTypes)
            {
                var cat = GetWaitTypeCategory(waitType);
                var isImportant = CheckIfWaitTypeIsImportant(waitType);
                waitTypes.Add(new MonitorWaitType()
                {
                    Id = Guid.NewGuid(),
                    WaitTypeName = waitType,
                    WaitCategoryId = cat,
                    IsImportant = isImportant,
                    Excluded = isImportant == false
                });
            }
            return waitTypes;
        }

        /// <summary>
        /// Maps only Win32NT and WinCE to specific names; every other PlatformID, Unix included,
        /// falls to the generic "Windows".
        /// </summary>
        private string GetPlatformName()
        {
            string platformName = string.Empty;
            var id = Environment.OSVersion.Platform;
            switch (id)
            {
                case PlatformID.Win32NT:
                    platformName = "Windows NT";
                    break;
                case PlatformID.WinCE:
                    platformName = "Windows CE";
                    break;
                default:
                    platformName = "Windows";
                    break;
            }
            return platformName;
        }

        /// <summary>
        /// Reads the Version property of the first Win32_OperatingSystem object from WMI and
        /// reformats its dotted parts, appending an "&lt;x64&gt;" tag on 64-bit systems.
        /// </summary>
        private string GetVersionArchitecureAndBuild()
        {
            var osName = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>()
                                                                           .Select(x => x.GetPropertyValue("Version")).FirstOrDefault().ToString();

            // On a 32-bit system the tag is empty, so "10.0.19045" becomes "10.0  (Build 19045)"
            // with a doubled space.
            var versionAndArchitecture = Environment.Is64BitOperatingSystem ? "<x64>" : string.Empty;
            if (osName != null)
            {
                // Split returns at least one element, so the final else is reached only for four
                // or more parts, where the version text is replaced by the architecture tag alone.
                var split = osName.Split('.');
                if (split.Count() == 3)
                {
                    // Example on 64-bit: "10.0.19045" splits into three parts and becomes "10.0
                    // <x64> (Build 19045)".
                    osName = $"{split[0]}.{split[1]} {versionAndArchitecture} (Build {split[2]})";
                }
                else if (split.Count() == 2)
                {
                    osName = $"{split[0]}.{split[1]} {versionAndArchitecture}";
                }
                else if (split.Count() == 1)
                {
                    osName = $"{split[0]} {versionAndArchitecture}";
                }
                else
                {
                    osName = versionAndArchitecture;
                }
            }
            return osName;
        }
        #endregion
        #region Hubs

        /// <summary>
        /// Tests run in order and the first match wins, which shapes several results:
        /// "RESOURCE_SEMAPHORE_QUERY_COMPILE" hits the prefix test and gets 10, while plain
        /// "RESOURCE_SEMAPHORE" lacks the trailing underscore and reaches the memory list for 3.
        /// "BROKER_RECEIVE_WAITFOR" is taken by the BROKER_ prefix (16) before the user list, and
        /// "LOGMGR_QUEUE" is taken by the idle list (14) before the logging list. A null name
        /// passes the two equality checks and then throws at the first StartsWith.
        /// </summary>
        public int GetWaitTypeCategory(string waitType)
        {
            int cat;
            if (waitType == "SOS_SCHEDULER_YIELD")
            {
                cat = 4;// "CPU";
            }
            else if (waitType == "THREADPOOL")
            {
                cat = 5; // "Worker Thread";
            }
            else if (waitType.StartsWith("LCK_M_"))
            {
                cat = 6; // "Lock";
            }
            else if (waitType.StartsWith("LATCH_"))
            {
                cat = 7; // "Latch";
            }
            else if (waitType.StartsWith("PAGELATCH_"))
            {
                cat = 8; // "Buffer Latch";
            }
            else if (waitType.StartsWith("PAGEIOLATCH_"))
            {
                cat = 9; // "Buffer IO";
            }
            else if (waitType.StartsWith("RESOURCE_SEMAPHORE_"))
            {
                cat = 10; // "Compilation";
            }
            else if (waitType.StartsWith("CLR_") || waitType.StartsWith("SQLCLR"))
            {
                cat = 11; // "SQL CLR";
            }
            else if (waitType.StartsWith("DBMIRROR") || waitType == "MIRROR_SEND_MESSAGE")
            {
                cat = 12; //  "Mirroring";
            }
            else if (waitType.StartsWith("XACT") || waitType.StartsWith("DTC_") || waitType.StartsWith("TRAN_MARKLATCH_") || waitType.StartsWith("MSQL_XACT_") || waitType == "TRANSACTION_MUTEX")
            {
                cat = 13; // "Transaction";
            }
            else if (waitType.StartsWith("SLEEP_") || new List<string>() { "LAZYWRITER_SLEEP", "SQLTRACE_BUFFER_FLUSH", "SQLTRACE_INCREMENTAL_FLUSH_SLEEP", "SQLTRACE_WAIT_ENTRIES",
                                "FT_IFTS_SCHEDULER_IDLE_WAIT", "XE_DISPATCHER_WAIT", "REQUEST_FOR_DEADLOCK_SEARCH", "SLEEP_TASK", "LOGMGR_QUEUE", "ONDEMAND_TASK_QUEUE", "CHECKPOINT_QUEUE", "XE_TIMER_EVENT"}.Contains(waitType))
            {
                cat = 14; // "Idle";
            }
            else if (waitType.StartsWith("PREEMPTIVE_"))
            {
                cat = 15; // "Preemptive";
            }
            else if (waitType.StartsWith("BROKER_"))
            {
                cat = 16; // "Queues";
            }
            else if (new List<string>() { "LOGMGR", "LOGBUFFER", "LOGMGR_RESERVE_APPEND", "LOGMGR_FLUSH", "WRITELOG" }.Contains(waitType))
            {
                cat = 17; // "Logging";
            }
            else if (new List<string>() { "ASYNC_NETWORK_IO", "NET_WAITFOR_PACKET" }.Contains(waitType))
            {
                cat = 2; //"Client";
            }
            else if (new List<string>() { "CXPACKET", "EXCHANGE" }.Contains(waitType))
            {
                cat = 18; //"Parallelism";
            }
            else if (new List<string>() { "RESOURCE_SEMAPHORE", "CMEMTHREAD", "SOS_RESERVEDMEMBLOCKLIST" }.Contains(waitType))
            {
                cat = 3; //"Memory";
            }
            else if (new List<string>() { "WAITFOR", "WAIT_FOR_RESULTS", "BROKER_RECEIVE_WAITFOR" }.Contains(waitType))
            {
                cat = 19; // "User";
            }
            else if (new List<string>() { "TRACEWRITE", "SQLTRACE_LOCK", "SQLTRACE_FILE_BUFFER", "SQLTRACE_FILE_WRITE_IO_COMPLETION" }.Contains(waitType))
            {
                cat = 20; //"Tracing ";
            }
            else if (new List<string>() { "FT_RESTART_CRAWL", "FULLTEXT GATHERER", "MSSEARCH" }.Contains(waitType))
            {
                cat = 21; // "FullText Search";
            }
            else if (new List<string>() { "ASYNC_IO_COMPLETION", "IO_COMPLETION", "BACKUPIO", "WRITE_COMPLETION" }.Contains(waitType))
            {
                cat = 1; // "IO";
            }
            else
            {
                // Fallback category for any name that no earlier test matched.
                cat = 22;
            }
            return cat;
        }
        public string GetWaitTypeCategoryById(int id)
        {
            // Resolves a category id to its name through the data manager; no lookup is done here.
            return MonitorDataManager.GetWaitTypeCategoryById(id);
        }
        /// <summary>
        /// Asks the SQL Server instance for SERVERPROPERTY('MachineName') first and falls back to
        /// DNS only if that throws. The first path returns true even when the query yields no row,
        /// leaving machineName null. False, with an empty name, is returned only when the DNS
        /// fallback throws as well.
        /// </summary>
        private bool ResolveMachineName(MonitorServer server, string ipAddress, out string machineName)
        {
            try
            {
                using (var c = SharedHelpers.OpenNewServerConnection(server))
                {
                    if (c == null)
                    {
                        // A null connection is turned into an exception so that it goes through
                        // the same logging and DNS fallback as a failed query.
                        throw new InvalidOperationException("the connection could not be established");
                    }
                    machineName = c.Query<string>("SELECT SERVERPROPERTY('MachineName')").FirstOrDefault();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to retrieve machine name for server {0}: {1}", SharedHelpers.GetServerFullName(server), ex.Message);
                try
                {
                    // When the address refers to the local host, the local host name is used
                    // without any DNS lookup.
                    if (IsLocalhost(ipAddress, Dns.GetHostName()))
                        machineName = Dns.GetHostName();
                    else
                    {
                        var entry = Dns.GetHostEntry(ipAddress);
                        // A reverse lookup can return the address itself as HostName; then it is
                        // kept whole, otherwise only the first label is taken, so
                        // "host1.example.com" becomes "host1".
                        if (IPAddress.TryParse(entry.HostName, out IPAddress parsedAddress))
                            machineName = entry.HostName;
                        else
                            machineName = entry.HostName.Split('.')[0];
                    }
                    return true;
                }
                catch (Exception exc)
                {
                    Logger.Error("Failed to retrieve machine name for server {0}: {1}", SharedHelpers.GetServerFullName(server), exc.Message);
                    machineName = string.Empty;
                    return false;
                }                          
            }
        }

        /// <summary>
        /// Splits the databases by their Enabled flag: enabled ones get missing configs inserted
        /// and their indexes enabled or added, disabled ones lose their configs and have their
        /// cached indexes disabled rather than deleted.
        /// </summary>
        private void UpdateDatabaseConfigs(IEnumerable<MonitorDatabase> databases, List<MonitorIndex> dbIndexes)
        {
            var addedDatabases = databases.Where(i => i.Enabled == true).ToList();
            var removedDatabases = databases.Where(i => i.Enabled == false).ToList();

            if (!addedDatabases.IsNullOrEmpty())
            {
                foreach (var db in addedDatabases)
                {
                    // Adds only the configs the cache reports as missing for each enabled
                    // database.
                    MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForSource(db.Id, MeasurementType.Database, true, false, default(ClusterType), null, false, false));
                }

                //set index state
                if (dbIndexes.Count() > 0)
                {
                    // Flags are set in place on the cached index objects and then passed to
                    // Update.
                    var existingIndexes = MonitorCache.Cache.Indexes.Values.Where(i => addedDatabases.Select(j => j.Id).Contains(i.ParentId)).ToList();
                    existingIndexes.ForEach(i => i.Enabled = true);
                    // An incoming index is new when no cached index of an enabled database matches
                    // it on DatabaseId, TableId and IndexId together; new ones are enabled and
                    // bulk inserted.
                    var notExistingIndexes = dbIndexes.Where(i => !existingIndexes.Any(e => e.DatabaseId == i.DatabaseId && e.TableId == i.TableId && e.IndexId == i.IndexId)).ToList();
                    notExistingIndexes.ForEach(i => i.Enabled = true);
                    MonitorCache.Cache.Indexes.Update(existingIndexes);
                    Logger.Info("Added {0} missing index(es) for added databas(es)", notExistingIndexes.Count());
                    MonitorCache.Cache.Indexes.BulkInsert(notExistingIndexes);
                }
            }

            if (!removedDatabases.IsNullOrEmpty())
            {
                foreach (var db in removedDatabases)
                {
                    MonitorCache.Cache.Configs.Delete(MonitorCache.Cache.Configs.GetAllBySourceId(db.Id));
                    // The parameter is reassigned to a fresh query per removed database; only this
                    // method's local reference changes, not the caller's list.
                    dbIndexes = MonitorCache.Cache.Indexes.Values.Where(i => i.ParentId == db.Id && i.Enabled == true).ToList();
                    dbIndexes.ForEach(i => i.Enabled = false);
                    MonitorCache.Cache.Indexes.Update(dbIndexes);
                }
            }
        }

        /// <summary>
        /// Follows the same enabled/disabled split as UpdateDatabaseConfigs, but for devices and
        /// with no index handling.
        /// </summary>
        private void UpdateDeviceConfigs(List<MonitorDevices> devices)
        {
            var addedDevices = devices.Where(i => i.Enabled == true).ToList();
            var removedDevices = devices.Where(i => i.Enabled == false).ToList();

            if (!addedDevices.IsNullOrEmpty())
            {
                foreach (var d in addedDevices)
                {
                    MonitorCache.Cache.Configs.InsertInto(MonitorCache.Cache.GetMissingConfigForSource(d.Id, MeasurementType.Device, true, true, default(ClusterType), null, false, false));
                }
            }
            if (!removedDevices.IsNullOrEmpty())
            {
                foreach (var device in removedDevices)
                {
                    MonitorCache.Cache.Configs.Delete(MonitorCache.Cache.Configs.GetAllBySourceId(device.Id));
                }
            }
        }

        /// <summary>
        /// Maps the scheduler's result to a HubActionResult: true gives Successfull, false gives an
        /// Error naming the settings, and an exception gives an Error carrying the exception
        /// message.
        /// </summary>
        public HubActionResult TestSnmpTrap(MonitorSnmpSettings snmpSettings)
        {
            try
            {
                var isSent = m_schedular.TestSnmpTrap(snmpSettings);
                if (isSent)
                    return new HubActionResult(HubActionResultCode.Successfull, null);
                else
                    return new HubActionResult(HubActionResultCode.Error, $"An error occurred while testing the snmp trap: {snmpSettings.Name}");

            }
            catch (Exception e)
            {
                return new HubActionResult(HubActionResultCode.Error, $"An error occurred while testing the alert action: {e.Message}");
            }
        }

        /// <summary>
        /// Returns the cache's collection as it is; null stands for a failure, not for an empty set
        /// of settings.
        /// </summary>
        public IEnumerable<MonitorSnmpSettings> GetAllSnmpSettings()
        {
            try
            {
                return MonitorCache.Cache.SnmpSettings.Values;
            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving all snmp settings SnmpSettings hub: {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists counter names for a fixed set of Windows performance counter categories, keyed by
        /// category name; categories absent on the machine are skipped.
        /// </summary>
        public Dictionary<string, List<string>> GetCounters()
        {
            try
            {
                var categoryCounters = new Dictionary<string, List<string>>();
                var categories = new List<string> { "Browser", "Cache", "Memory", "Objects", "Offline files", "Redirector",  "Server", "System", "PhysicalDisk", "LogicalDisk",  "Processor", "Network Interface", "Paging File" };
               var filteredCategories = PerformanceCounterCategory.GetCategories().Where(i => categories.Contains(i.CategoryName)).ToList();

                var instanceNames = new List<string>();
                foreach (var category in filteredCategories)
                {
                    PerformanceCounterCategory cat = new PerformanceCounterCategory(category.CategoryName);
                    instanceNames = cat.GetInstanceNames().ToList();
                    // Categories without instances are read directly; for the others, counter
                    // names are taken from the first instance only.
                    if (instanceNames.Count == 0)
                    {
                        categoryCounters.Add(cat.CategoryName, cat.GetCounters().Select(it => it.CounterName).ToList());
                    }
                    else
                    {
                        categoryCounters.Add(cat.CategoryName, cat.GetCounters(instanceNames.ElementAt(0)).Select(it => it.CounterName).ToList());
                    }

                }
                return categoryCounters;                                
            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving performance counters: {0}", e.Message);
                // Any failure discards everything collected so far and returns null.
                return null;
            }
        }

        /// <summary>
        /// Unlike the other hub getters here, a failure yields an empty list instead of null, so
        /// callers can enumerate the result without a null check.
        /// </summary>
        public IEnumerable<MonitorWaitsStatsData> GetTop10WaitStatsDataForGroup(Guid groupId)
        {
            try
            {
                return MonitorDataManager.GetTop10WaitStatsDataForGroup(groupId);
            }
            catch (Exception e)
            {
                Logger.Error("Problem retrieving GetTop10WaitStatsDataForGroup : {0}", e.Message);
                return new List<MonitorWaitsStatsData>();
            }
        }

        #endregion

    }
}
