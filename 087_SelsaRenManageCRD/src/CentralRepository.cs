/*
 * Stores and reads the central repository's data through an Entity Framework model: servers, jobs,
 * alerts, activities, health checks, the email configuration and the application version. The
 * constructor builds an entity connection string once. Each public method then opens its own
 * short-lived model container from it, so entities are never tracked from one call to the next.
 * Server, job, health check and email records keep their payload as an encrypted serialized blob
 * beside a few plain lookup columns, and reads decrypt the blob and copy the row id back over it.
 * Alerts are mapped field by field, filtered reads compose ExpressionBuilder predicates through
 * LinqKit, and the Log*Activity helpers build a Started activity and pass it to AddActivity.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Filters;
using SelsaRen.Manage.Shared.ViewModels;
using LinqKit;
using LinqKit.Core;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Aliases;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.EntityFilters;
using ActivityViewModel = SelsaRen.Manage.Shared.Activities.Activity;
using SelsaRen.Manage.Shared.Info.Utils;

namespace SelsaRen.Manage.CRD
{
    /// <summary>
    /// Represents interface for CRD methods.
    /// </summary>
    public class CentralRepository
    {
        /// <summary>
        /// CRD constructor.
        /// </summary>
        /// <param name="connectionInfo">Central repository connection info.</param>
        public CentralRepository(SqlConnectionInfo connectionInfo)
        {
            // Kept public and settable, and read again by AddOrUpdateJobInfo for the machine and
            // instance columns, so changing it later affects job rows written afterwards but not
            // the already built ConnectionString.
            this.ConnectionInfo = connectionInfo;

            var entityConnectionBuilder = new EntityConnectionStringBuilder();
            entityConnectionBuilder.Metadata = "res://*/CentralRepositoryModel.csdl|res://*/CentralRepositoryModel.ssdl|res://*/CentralRepositoryModel.msl";
            entityConnectionBuilder.Provider = "System.Data.SqlClient";
            
            entityConnectionBuilder.ProviderConnectionString = Shared.Classes.DatabaseConnection.GetConnectionString(this.ConnectionInfo, false);

            // Every container in this class is created from this string, so it must be complete
            // before any other member runs.
            this.ConnectionString = entityConnectionBuilder.ToString();
            // A container is created and disposed at once; no query is issued, so this does not by
            // itself prove that the server can be reached.
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
            }
        }

        #region Properties

        /// <summary>
        /// Central repository connection info.
        /// </summary>
        public SqlConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// Central repository connection string.
        /// </summary>
        private string ConnectionString { get; }

        /// <summary>
        /// Flag which determines connection to CRD.
        /// </summary>
        public bool IsServerAvailable
        {
            // Each read makes a real round trip, opening and closing a fresh connection, so it can
            // block for the provider's connect timeout when the server is down.
            get
            {
                try
                {
                    using (var container = new CentralRepositoryModelContainer(ConnectionString))
                    {
                        container.Database.Connection.Open();
                        container.Database.Connection.Close();

                        return true;
                    }
                }
                catch (Exception)
                {
                    // Any failure, whether network, login or configuration, is reported as
                    // unavailable, and the exception is dropped.
                    return false;
                }
            }
        }

        #endregion
        
        #region Public Methods


        /// <summary>
        /// Adds alert to CRD.
        /// </summary>
        /// <param name="alert">Alert to be added</param>
        public void AddAlert(Alert alert)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                // Failures are logged and swallowed, so callers get no signal that the alert was
                // not stored.
                try
                {
                    // Alerts are keyed by job: at most one row per job id is kept, and a newer
                    // alert for the same job overwrites it instead of adding history.
                    var existingAlert = container.alertSQLs.FirstOrDefault(x => x.job_info_id == alert.JobId);

                    if (existingAlert == null)
                    {
                        container.alertSQLs.Add(this.ConvertFromViewModel(alert));
                    }
                    else
                    {
                        // Only result, time, duration and message are refreshed; action and
                        // server_instance keep the values from the first alert for that job.
                        existingAlert.result = (int)alert.Result;
                        existingAlert.time = alert.Time;
                        
                        // Duration is stored as whole seconds; the cast truncates, so 90.7 s is
                        // saved as 90.
                        existingAlert.duration = alert.Duration.HasValue 
                            ? (int?) alert.Duration.Value.TotalSeconds 
                            : null;
                        existingAlert.message = alert.Message;
                    }

                    container.SaveChanges();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Adds activity to CRD.
        /// </summary>
        /// <param name="activity">Activity to be added</param>
        public void AddActivity(ActivityViewModel activity)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                try
                {
                    container.activitiesSQLs.Add(EntityMapper.ConvertFromViewModel(activity));
                    container.SaveChanges();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Adds health check object to central repository
        /// </summary>
        /// <param name="healthCheck">Health Check object to be added</param>
        public void AddHealthCheck(HealthCheckViewModel healthCheck)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                // One health check row is kept per server id; a later check for the same server
                // replaces the stored blob.
                var existingHealthCheck =  container.health_checkSQL.Where(c=> c.server_id == healthCheck.ServerId).FirstOrDefault();

                if (existingHealthCheck == null)
                {
                    var healthCheckRow = ConvertHealthCheckFromViewModel(healthCheck);

                    container.health_checkSQL.Add(healthCheckRow);
                }
                else
                {
                    var healthCheckRow = ConvertHealthCheckFromViewModel(healthCheck);

                    // Only the encrypted payload is copied across; the freshly converted row
                    // serves only as a carrier and is never attached to the context.
                    existingHealthCheck.@object = healthCheckRow.@object;
                }

                // Unlike AddAlert there is no catch here, so database and serialization errors
                // reach the caller.
                container.SaveChanges();
            }
        }

        /// <summary>
        /// Adds or updates an email notification configuration to central repository
        /// </summary>
        /// <param name="configuration">Email notification configuration to be added or updated</param>
        public void AddOrUpdateEmailConfiguration(EmailConfiguration configuration)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                // The table is used as a single-row store: the first row found is overwritten and
                // no second row is ever added by this method.
                var email = container.emailconfigurationSQLs.FirstOrDefault();
                if (email == null)
                {
                    email = new emailconfigurationSQL()
                    {
                        @object = EncryptedSerializer<EmailConfiguration>.ToEncryptedByteArray(configuration)
                    };

                    container.emailconfigurationSQLs.Add(email);
                }
                else
                {
                    email.@object = EncryptedSerializer<EmailConfiguration>.ToEncryptedByteArray(configuration);
                }

                container.SaveChanges();
            }
        }

        /// <summary>
        /// Adds or updates SqlServer instance to central repository.
        /// </summary>
        /// <param name="instance">Instance to be addded or updated.</param>
        public SqlServerInfo AddOrUpdateInstance(SqlServerInfo instance)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Find looks up by primary key, so an Id of 0, or one that no longer exists, falls
                // through to an insert.
                var server = container.serverSQLs.Find(instance.Id);

                if (server == null)
                {
                    // The blob is encrypted before the database assigns a key, so for a new server
                    // it holds the incoming Id; readers overwrite Id from the row column, which
                    // keeps this harmless.
                    server = new serverSQL()
                    {
                        @object = EncryptedSerializer<SqlServerInfo>.ToEncryptedByteArray(instance)
                    };

                    server = container.serverSQLs.Add(server);
                }
                else
                {
                    server.@object = EncryptedSerializer<SqlServerInfo>.ToEncryptedByteArray(instance);
                }
                // The identity value is only filled in on the entity after SaveChanges, which is
                // why the Id is copied back on the next line and not earlier.
                container.SaveChanges();

                instance.Id = server.id;
                return instance;
            }
        }

        /// <summary>
        /// Adds or updates job to central repository.
        /// </summary>
        /// <param name="jobInfo">Job info to be addded or updated.</param>
        public JobInfo AddOrUpdateJobInfo(JobInfo jobInfo)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Same upsert pattern as AddOrUpdateInstance: lookup by primary key, insert when
                // absent, and the generated Id is copied back after saving.
                var job = container.job_infoSQL.Find(jobInfo.Id);
                if (job == null)
                {
                    // Machine and instance columns come from this repository's ConnectionInfo, not
                    // from the job, and GetJobsBySqlInstance filters on exactly these two columns.
                    job = new job_infoSQL()
                    {
                        sql_server_instance = ConnectionInfo.InstanceAddress.InstanceName,
                        machine_address = ConnectionInfo.InstanceAddress.MachineAddress,
                        @object = EncryptedSerializer<JobInfo>.ToEncryptedByteArray(jobInfo)
                    };

                    job = container.job_infoSQL.Add(job);
                }
                else
                {
                    job.sql_server_instance = ConnectionInfo.InstanceAddress.InstanceName;
                    job.machine_address = ConnectionInfo.InstanceAddress.MachineAddress;
                    job.@object = EncryptedSerializer<JobInfo>.ToEncryptedByteArray(jobInfo);
                }
                container.SaveChanges();

                jobInfo.Id = job.Id;

                return jobInfo;
            }
        }

        /// <summary>
        /// Checks connection to CRD.
        /// </summary>
        public void CheckConnectionToCRD(string machineAddress)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Any() forces a query against the version table, so an unreachable server or
                // missing schema surfaces as an exception to the caller.
                if (container.versionSQLs.Any())
                {
                }
                container.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes servers from central repository.
        /// </summary>
        /// <param name="list">List of servers that are to be deleted.</param>
        public void DeleteServers(List<ServerInstance> list)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Each server is removed and saved on its own, so deletions done before a failing
                // item stay committed.
                foreach (var ins in list)
                {
                    // Matching is on the server row id through ParameterID, the same key
                    // AddOrUpdateInstance returns as SqlServerInfo.Id.
                    var serverToDelete = container.serverSQLs.Where(
                        serverSQL =>serverSQL.id == ins.ParameterID).FirstOrDefault();

                    container.serverSQLs.Remove(serverToDelete);
                    container.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Gets user activities from CRD.
        /// </summary>
        /// <param name="filter">Filter the activities must match</param>
        /// <returns>Returns list of loaded activities.</returns>
        public List<ActivityViewModel> GetActivities(ActivityFilter filter)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                List<ActivityViewModel> list = new List<ActivityViewModel>();

                // The filter is turned into an expression tree so that the whole condition is
                // translated to SQL instead of being run in memory.
                Expression<Func<activitiesSQL, bool>> predicate =
                    ExpressionBuilder.BuildActivityFilterExpression(filter);

                // AsExpandable lets LinqKit expand composed or invoked sub-expressions inside the
                // predicate before Entity Framework translates it; without it such predicates can
                // fail to translate.
                var queryActivities = container.activitiesSQLs.AsExpandable()
                    .Where(predicate);

                // The query runs while this loop enumerates it, so conversion must finish before
                // the container is disposed at the end of the using block.
                foreach (var activity in queryActivities)
                {
                    list.Add(EntityMapper.ConvertToViewModel(activity));
                }

                return list;
            }
        }

        /// <summary>
        /// Removes given user activities from CRD.
        /// </summary>
        /// <param name="listToRemove">Activities that will be removed</param>
        public void RemoveActivities(List<ActivityViewModel> listToRemove)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                List<activitiesSQL> listToDelete = new List<activitiesSQL>();

                foreach (var activity in listToRemove)
                {
                    try
                    {
                        // Find returns null for an id with no row; such nulls are filtered out
                        // before removal, and exceptions from a single lookup are ignored so the
                        // other ids are still processed.
                        listToDelete.Add(container.activitiesSQLs.Find(activity.Id));
                    }
                    catch
                    {
                    }

                }

                // All removals are committed in one SaveChanges, so either every found activity is
                // deleted or none is.
                container.activitiesSQLs.RemoveRange(listToDelete.Where(x => x != null));
                container.SaveChanges();
            }
        }


        /// <summary>
        /// Gets alerts from CRD.
        /// </summary>
        /// <returns>Returns list of loaded alerts.</returns>
        public List<Alert> GetAlerts(AlertFilter filter)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                List<Alert> list = new List<Alert>();

                // Built the same way as the activity filter, and it needs AsExpandable for the
                // same reason.
                Expression<Func<alertSQL, bool>> predicate = ExpressionBuilder.BuildAlertsFilterExpression(filter);

                var queryAlerts = container.alertSQLs.AsExpandable()
                    .Where(predicate);

                foreach (var alert in queryAlerts)
                {
                    list.Add(this.ConvertToViewModel(alert));
                }

                return list;
            }
        }

        /// <summary>
        /// Gets all jobs from CRD.
        /// </summary>
        /// <returns>Returns list of all jobs.</returns>
        public List<JobInfo> GetAllJobs()
        {
            List<JobInfo> listOfJobs = new List<JobInfo>();
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Every stored job is decrypted; a row whose blob cannot be decrypted makes the
                // whole call throw.
                foreach (var jobSQL in container.job_infoSQL)
                {
                    if (jobSQL != null)
                    {
                        var jobInfo = EncryptedSerializer<JobInfo>.FromEncryptedByteArray(jobSQL.@object);
                        // The id column is authoritative; it replaces whatever Id was serialized
                        // inside the blob.
                        jobInfo.Id = jobSQL.Id;

                        listOfJobs.Add(jobInfo);
                    }
                }
            }
            return listOfJobs;
        }

        /// <summary>
        /// Gets all servers from CRD.
        /// </summary>
        /// <returns>Returns list of all servers.</returns>
        public List<SqlServerInfo> GetAllServers()
        {
            List<SqlServerInfo> listOfLoadedServers = new List<SqlServerInfo>();
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Returns every stored server with no filtering; snapshots are not stored here and
                // come from GetAllSnapshots instead.
                foreach (var serverSQL in container.serverSQLs)
                {
                    if (serverSQL != null)
                    {
                        var serverInfo = EncryptedSerializer<SqlServerInfo>.FromEncryptedByteArray(serverSQL.@object);
                        serverInfo.Id = serverSQL.id;

                        listOfLoadedServers.Add(serverInfo);
                    }
                }
            }

            return listOfLoadedServers;
        }

        /// <summary>
        /// Gets all snapshots from folder.
        /// </summary>
        /// <returns>Returns list of all snapshots.</returns>
        public List<SqlServerInfo> GetAllSnapshots()
        {
            // Snapshots are read from XML files on disk, not from the database, so this works
            // without a reachable server.
            var di = new DirectoryInfo(Utils.SnapshotsFolder);
            var snapshots = di.GetFiles("*.xml");

            // Each file becomes a placeholder SqlServerInfo carrying only snapshot markers and a
            // name; it has no connection or discovery details.
            return snapshots
                .Select(snapshot => new SqlServerInfo
                {
                    Folder = new FolderInfo("Snapshots") {IsSnapShot = true},
                    IsSnapshot = true,
                    SnapshotName = snapshot.Name.Remove(snapshot.Name.Length - 4)
                })
                .ToList();
        }

        /// <summary>
        /// Gets name of machine where Console is installed.
        /// </summary>
        /// <returns>Returns name of machine.</returns>
        public string GetConsoleAdress()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Gets email notification configuration from central repository
        /// </summary>
        /// <returns>Returns requested email configuration</returns>
        public EmailConfiguration GetEmailConfiguration()
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                // Reads the same single row that AddOrUpdateEmailConfiguration writes.
                var emailServer = container.emailconfigurationSQLs.FirstOrDefault();
                if (emailServer != null)
                {
                    return EncryptedSerializer<EmailConfiguration>.FromEncryptedByteArray(emailServer.@object);
                }

                // Returns null when nothing has been saved yet, so callers must handle a missing
                // configuration.
                return null;
            }
        }

        /// <summary>
        /// Finds the health check stored for one server id and returns it decrypted, or null when
        /// that server has none; should several rows match, only the first one converted is
        /// returned, though all of them are decrypted.
        /// </summary>
        public HealthCheckViewModel GetHealthChecks(int serverID)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {

                List<HealthCheckViewModel> listOfLoadedServers = new List<HealthCheckViewModel>();

                var healthChecks = container.health_checkSQL.Where(i => i.server_id == serverID);

                foreach (var ins in healthChecks)
                {
                    listOfLoadedServers.Add(ConvertHealthCheckToViewModel(ins));
                }

                return listOfLoadedServers.FirstOrDefault();

            }
        }

        /// <summary>
        /// Gets all finished health checks from CRD.
        /// </summary>
        /// <returns>Returns list of all finished health checks.</returns>
        public List<HealthCheckViewModel> GetHealthChecks()
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                List<HealthCheckViewModel> _tempHealthCheck = new List<HealthCheckViewModel>();
                // Enumerating the set loads every health check row and decrypts each blob, with no
                // filter applied.
                var health_checks = container.health_checkSQL;
                foreach (var health_check in health_checks)
                {
                    _tempHealthCheck.Add(ConvertHealthCheckToViewModel(health_check));
                }

                return _tempHealthCheck;
            }
        }

        /// <summary>
        /// Gets all finished health checks from CRD by specified filter.
        /// </summary>
        /// <param name="filter">The instance that contains the filters options.</param>
        /// <returns>Returns list of finished health checks.</returns>
        public List<HealthCheckViewModel> GetHealthChecks(HealthCheckFilter filter)
        {
            using (var container = new CentralRepositoryModelContainer(this.ConnectionString))
            {
                List<HealthCheckViewModel> list = new List<HealthCheckViewModel>();

                // Built the same way as the activity filter, and it needs AsExpandable for the
                // same reason.
                Expression<Func<health_checkSQL, bool>> predicate = ExpressionBuilder.BuildFilterExpression(filter);

                var queryJobs = container.health_checkSQL.AsExpandable()
                    .Where(predicate);

                foreach (var job in queryJobs)
                {
                    list.Add(ConvertHealthCheckToViewModel(job));
                }

                return list;
            }
        }

        /// <summary>
        /// Gets job from central repository which has given Id.
        /// </summary>
        /// <param name="id">Id of job.</param>
        /// <returns>Returns info for requested job.</returns>
        public JobInfo GetJob(int id)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // A missing id yields null rather than an exception.
                var job = container.job_infoSQL.Find(id);

                if (job == null)
                {
                    return null;
                }

                var jobInfo = EncryptedSerializer<JobInfo>.FromEncryptedByteArray(job.@object);
                jobInfo.Id = job.Id;

                return jobInfo;
            }
        }

        /// <summary>
        /// Gets job startup from CRD that are saved from SingleCrdWPF.
        /// </summary>
        /// <returns>Returns list of Jobinfo's.</returns>
        public List<JobInfo> GetJobsByFromSingleCrd()
        {
            List<JobInfo> listOfJobs = new List<JobInfo>();

            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // No filter is applied, so this returns the same set as GetAllJobs.
                foreach (var jobSQL in container.job_infoSQL)
                {
                    if (jobSQL != null)
                    {
                        var jobInfo = EncryptedSerializer<JobInfo>.FromEncryptedByteArray(jobSQL.@object);
                        jobInfo.Id = jobSQL.Id;

                        listOfJobs.Add(jobInfo);
                    }
                }
            }
            return listOfJobs;
        }

        /// <summary>
        /// Gets job startup info from CRD which matches given sql instance.
        /// </summary>
        /// <param name="instanceAddress">Target sql instance.</param>
        /// <returns>Returns list of JobInfo.</returns>
        public List<JobInfo> GetJobsBySqlInstance(SqlInstanceAddressInfo instanceAddress)
        {
            List<JobInfo> listOfJobsForInstance = new List<JobInfo>();

            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // The caller's MachineAddress is overwritten with the local machine name, so the
                // lookup always targets this machine, and the caller sees the change after the
                // call returns.
                instanceAddress.MachineAddress = Environment.MachineName;

                // Both conditions must match the values AddOrUpdateJobInfo wrote from
                // ConnectionInfo, e.g. machine "SRV1" and instance "SQL01".
                foreach (var jobSQL in container.job_infoSQL.Where(c =>
                    c.machine_address == instanceAddress.MachineAddress &&
                    c.sql_server_instance == instanceAddress.InstanceName))
                {
                    if (jobSQL != null)
                    {
                        var jobInfo = EncryptedSerializer<JobInfo>.FromEncryptedByteArray(jobSQL.@object);
                        jobInfo.Id = jobSQL.Id;

                        listOfJobsForInstance.Add(jobInfo);
                    }
                }
            }

            return listOfJobsForInstance;
        }

        /// <summary>
        /// Gets version of application.
        /// </summary>
        /// <returns>Returns version of application.</returns>
        public int GetVersion()
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // The version table is treated as a single row; when it is empty, version 1 is
                // assumed.
                if (container.versionSQLs.Count() > 0)
                {
                    return container.versionSQLs.First().app_version;
                }

                return 1;
            }
        }

        /// <summary>
        /// Clears alert history from central repository.
        /// </summary>
        public void PurgeAlertHistory(int olderThanDays)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // With a positive day count the cut-off is midnight that many days ago, for
                // example olderThanDays 7 on the 10th removes alerts before 00:00 on the 3rd; zero
                // or negative removes every alert timed before now.
                var cutOffDate = olderThanDays > 0 ? DateTime.Today.AddDays(-1 * olderThanDays) : DateTime.Now;

                var query = container.alertSQLs
                    .Where(a => a.time < cutOffDate);

                // RemoveRange enumerates the query, loading every matching alert into the context,
                // and the deletes are sent when SaveChanges runs.
                container.alertSQLs.RemoveRange(query);
                container.SaveChanges();
            }
        }

        /// <summary>
        /// Clears alert history from central repository.
        /// </summary>
        public void PurgeAlertHistory(int[] ids)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                List<alertSQL> listToDelete = new List<alertSQL>();

                // Same pattern as RemoveActivities: missing ids give null, lookup errors are
                // skipped, and all removals are saved together.
                foreach (int id in ids)
                {
                    try
                    {
                        listToDelete.Add(container.alertSQLs.Find(id));
                    }
                    catch
                    {
                    }
                }

                container.alertSQLs.RemoveRange(listToDelete.Where(x => x != null));
                container.SaveChanges();
            }
        }


        /// <summary>
        /// Updates server list from to instance information from CRD
        /// </summary>
        /// <param name="listOfServers">List of servers to update</param>
        public List<SqlServerInfo> RefreshServerInfos(List<SqlServerInfo> listOfServers)
        {
            // A null list returns null rather than an empty list, so callers must check for both.
            if (listOfServers == null)
            {
                return null;
            }

            // The result holds the stored copies that were found, not the input items; snapshots
            // and servers with no stored match are left out.
            var loadedInstances = new List<SqlServerInfo>();

            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                foreach (var item in listOfServers)
                {
                    // Snapshots are never stored in the database, so they cannot be refreshed and
                    // are skipped.
                    if (item.IsSnapshot)
                    {
                        continue;
                    }

                    try
                    {
                        // Each iteration reloads and decrypts the full server list through
                        // GetAllServers, which opens its own container.
                        var listOfAllServers = GetAllServers();
                        // Matching is by server name with ordinal, case-sensitive equality, for
                        // example "SRV1" does not match "srv1"; the first stored match wins.
                        var tempServer = listOfAllServers.FirstOrDefault(x =>
                            x.DiscoveryParams.ServerInstance.ServerName.Equals(item.DiscoveryParams.ServerInstance
                                .ServerName));

                        if (tempServer != null)
                        {
                            loadedInstances.Add(tempServer);
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }

            return loadedInstances;
        }

        /// <summary>
        /// This method delete health check from database
        /// </summary>
        /// <param name="ID">Id of health check that will be deleted</param>
        public void RemoveHealthCheck(List<int> ID)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // The ids are server ids, not health check row ids; for each one only the first
                // matching row is removed.
                foreach (int id in ID)
                {
                    var healthCheck = container.health_checkSQL.Where(i => i.server_id == id);

                    // Count and FirstOrDefault each send a query, so every id costs two round
                    // trips before the single save at the end.
                    if (healthCheck.Count() != 0)
                    {
                        container.health_checkSQL.Remove(healthCheck.FirstOrDefault());
                    }
                }
              
                container.SaveChanges();
            }
        }

        /// <summary>
        /// Removes selected job from central repository.
        /// </summary>
        /// <param name="id">Id of job to remove.</param>
        public int RemoveJob(int id)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // The job is deleted and saved before the alert lookup, so the job stays deleted
                // even if removing its alert fails.
                var job = container.job_infoSQL.Find(id);
                if (job != null)
                {
                    container.job_infoSQL.Remove(job);
                    container.SaveChanges();
                }

                // Only one alert per job is expected, matching AddAlert, which keeps a single
                // alert row per job id.
                var alert = container.alertSQLs.FirstOrDefault(x => x.job_info_id == id);
                if (alert != null)
                {
                    container.alertSQLs.Remove(alert);
                    container.SaveChanges();
                }
            }

            // Returns 1 whether or not a job or alert existed.
            return 1;
        }

        /// <summary>
        /// Sets version of application.
        /// </summary>
        /// <param name="appVersion">Version of application.</param>
        public void SetVersion(int appVersion)
        {
            using (var container = new CentralRepositoryModelContainer(ConnectionString))
            {
                // Single-row version store: the row is inserted when the table is empty, otherwise
                // the first row is updated in place.
                if (container.versionSQLs.Count() == 0)
                {
                    var version = new versionSQL();
                    version.app_version = appVersion;

                    container.versionSQLs.Add(version);
                }
                else
                {
                    container.versionSQLs.First().app_version = appVersion;
                }
                container.SaveChanges();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Maps information from view model alert to CRD entity.
        /// </summary>
        /// <param name="alert">Alert view model.</param>
        /// <returns>Returns alert CRD entity.</returns>
        private alertSQL ConvertFromViewModel(Alert alert)
        {
            // Id is copied from the view model, and duration is stored as whole seconds truncated
            // by the cast, the same rule AddAlert uses on update.
            return new alertSQL()
            {
                Id = alert.Id,
                result = (int)alert.Result,
                action = alert.Action,
                server_instance = alert.ServerInstance,
                time = alert.Time,
                duration = alert.Duration.HasValue ? (int?)alert.Duration.Value.TotalSeconds : null,
                message = alert.Message,
                job_info_id = alert.JobId
            };
        }

        /// <summary>
        /// Maps health check from view model entity to CRD entity
        /// </summary>
        /// <param name="healthCheck">Health check which needs mapping</param>
        /// <returns>Returns health check CRD entity</returns>
        private health_checkSQL ConvertHealthCheckFromViewModel(HealthCheckViewModel healthCheck)
        {
            // server_id is kept as a plain column beside the encrypted blob so that lookups by
            // server can run in SQL without decrypting.
            return new health_checkSQL()
            {
                server_id = healthCheck.ServerId,
                @object = EncryptedSerializer<HealthCheckViewModel>.ToEncryptedByteArray(healthCheck)
            };
        }

        /// <summary>
        /// Maps health check from CRD entity to view model entity
        /// </summary>
        /// <param name="healthCheck">Health check which needs mapping</param>
        /// <returns>Returns health check view model entity</returns>
        private HealthCheckViewModel ConvertHealthCheckToViewModel(health_checkSQL healthCheck)
        {
            // The blob carries the whole view model, so nothing from the row's plain columns is
            // merged back in.
            var healthCheckViewModel = EncryptedSerializer<HealthCheckViewModel>.FromEncryptedByteArray(healthCheck.@object);

            return healthCheckViewModel;

        }

        /// <summary>
        /// Maps information from CRD entity to alert view model.
        /// </summary>
        /// <param name="alert">Alert CRD entity.</param>
        /// <returns>Returns alert view model.</returns>
        private Alert ConvertToViewModel(alertSQL alert)
        {
            // The stored integer is cast back to JobResultEnum, and whole seconds become a
            // TimeSpan again, so 90 becomes 00:01:30 and fractions lost on save stay lost.
            return new Alert()
            {
                Id = alert.Id,
                Result = (JobResultEnum)alert.result,
                Action = alert.action,
                ServerInstance = alert.server_instance,
                Time = alert.time,
                Duration = alert.duration.HasValue ? (TimeSpan?)TimeSpan.FromSeconds(alert.duration.Value) : null,
                Message = alert.message,
                JobId = alert.job_info_id.Value
            };
        }

        #endregion
        /// <summary>
        /// Logs start Discovery activity.
        /// </summary>
        /// <param name="domainScanEnabled">Whether domain scan is used instead of IP scan.</param>
        public void LogDiscoveryActivity(bool domainScanEnabled, InitializationType initializationType = InitializationType.Manual)
        {
            // The only argument recorded is the scan kind, "Domain scan" or "Ip scan"; no
            // instances are known when discovery starts.
            var filterList = new List<string>() { domainScanEnabled ? $"Domain scan" : $"Ip scan" };

            // Goes through AddActivity, so storage failures are logged and not thrown to the
            // caller.
            this.AddActivity(new ActivityViewModel()
            {
                Action = ActionType.ServerDiscovery,
                Instances = new List<string>(),
                Status = StatusType.Started,
                DateStarted = DateTime.Now,
                Arguments = filterList,
                Initialization = initializationType,
                Message = string.Empty
            });
        }

        /// <summary>
        /// Logs start Comparison activity.
        /// </summary>
        /// <param name="source">Source server.</param>
        /// <param name="destination">Target server.</param>
        /// <param name="filtersList">Comparison filter.</param>
        /// <param name="initializationType"></param>
        public void LogComparisonActivity(SqlServerInfo source, SqlServerInfo destination, List<string> filtersList,
            InitializationType initializationType = InitializationType.Manual)
        {
            // Instances are stored as display strings from ToString in source-then-destination
            // order, not as references to server rows.
            var instances = new List<string>()
            {
                source.ToString(),
                destination.ToString()
            };
            
            this.AddActivity(new ActivityViewModel()
            {
                Action = ActionType.Comparison,
                Instances = instances,
                Status = StatusType.Started,
                DateStarted = DateTime.Now,
                Arguments = filtersList,
                Initialization = initializationType,
                Message = string.Empty
            });
        }

        /// <summary>
        /// Logs start of health check activity.
        /// </summary>
        /// <param name="instances">Instances.</param>
        /// <param name="listOfRules">Rules.</param>
        /// <param name="initializationType"></param>
        public void LogHealthcheckActivity(List<SqlServerInfo> instances, List<string> listOfRules,
            InitializationType initializationType = InitializationType.Manual)
        {
            var realiableListOfRules = new List<string>();
            
            // Copies the rule names into a new list, so later changes to the caller's list do not
            // affect the activity.
            realiableListOfRules.AddRange(listOfRules.Select(rule => rule.ToString()));

            this.AddActivity(new ActivityViewModel()
            {
                Action = ActionType.HealthCheck,
                Instances = instances.Select(x => x.ToString()).ToList(),
                Status = StatusType.Started,
                DateStarted = DateTime.Now,
                Arguments = realiableListOfRules,
                Initialization = initializationType,
                Message = string.Empty
            });
        }

        /// <summary>
        /// Logs start of snapshot activity.
        /// </summary>
        /// <param name="instances">Instances.</param>
        /// <param name="filters">Filters.</param>
        /// <param name="initializationType"></param>
        public void LogSnapshotActivity(string instances, List<string> filters, InitializationType initializationType =InitializationType.Manual)
        {
            var realibleList = new List<string>();
            realibleList.AddRange(filters);

            this.AddActivity(new ActivityViewModel()
            {
                Action = ActionType.Snapshot,
                Instances = instances.Split(',').ToList(),
                Status = StatusType.Started,
                DateStarted = DateTime.Now,
                Arguments = realibleList,
                Initialization = initializationType,
                Message = string.Empty
            });
        }

        /// <summary>
        /// Logs documentation.
        /// </summary>
        /// <param name="instances">Instances.</param>
        /// <param name="filters">Filters.</param>
        /// <param name="initializationType">Type of initalization.</param>
        public void LogDocumentationActivity(List<SqlServerInfo> instances, DocumentationFilters filters,
            string exportType, InitializationType initializationType =InitializationType.Manual)
        {
            var listOfInstances = instances.Select(x => x.ToString()).ToList();
            
            var arguments = new List<string>()
            {
                filters.GetFiltersList().Aggregate((a,b)=>a + ", "+b),
                exportType
            };

            // The recorded arguments are always two entries: the joined filters, then the export
            // type.
            this.AddActivity(new ActivityViewModel()
            {
                Action = ActionType.Documentation,
                Instances = listOfInstances,
                Status = StatusType.Started,
                DateStarted = DateTime.Now,
                Arguments = arguments,
                Initialization = initializationType,
                Message = string.Empty
            });
        }
    }
}
