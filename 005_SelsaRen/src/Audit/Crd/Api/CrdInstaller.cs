/*
 * Creates, upgrades and archives the central repository database (SelsaRenCrd), and records the
 * auditing instances that use it. DeployNewCrdOrUpgrade is the entry point. It calls
 * IsCrdInstalled, which tries to open a connection. If that fails, InstallCrd builds the database
 * through master and then writes the central instance rows, proxy views and system settings. If
 * the database exists, UpgradeDatabase reads the stored version, upgrades every archive data
 * source, and applies each version step the database is below in ascending order. If the in-place
 * upgrade throws, or archiving is forced, the database is archived by renaming and the archives
 * are upgraded. Separate helpers replay database permissions and role memberships from an archived
 * database into SelsaRenCrd.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Dom;
using SelsaRen.Audit.Shared.Dom.Entities;
using SelsaRen.Audit.Shared.Filter;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Mapping;
using SelsaRen.Audit.Shared.Settings;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.Shared.Trace;
using SelsaRen.Audit.Shared.Trace.TraceFilter;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Crd.Api.FluentApi;
using SelsaRen.Audit.Crd.Api.ProxyView;
using SelsaRen.Comply.Crd.Api.Properties;

namespace SelsaRen.Audit.Crd.Api
{

  public static class CrdInstaller
  {
    /// <summary>
    /// Result of DeployNewCrdOrUpgrade, telling the caller which of its four paths ran.
    /// </summary>
    public enum CrdInstallationStatus
    {
      /// <summary>
      /// Returned when no connection to SelsaRenCrd could be opened and a fresh database was
      /// installed.
      /// </summary>
      NewInstallation,
      /// <summary>
      /// Returned when UpgradeDatabase ran no schema step, even if it rewrote the stored version
      /// string.
      /// </summary>
      LatestVersion,
      /// <summary>
      /// Returned when at least one schema upgrade step ran without throwing.
      /// </summary>
      UpgradedInPlace,
      /// <summary>
      /// Returned after the existing database is renamed, either because forceArchive was set or
      /// because the in-place upgrade threw.
      /// </summary>
      Archived,
    }

    /// <summary>
    /// Passed as argument {3} to CrdSchemas.CreateDatabase. The order of the format arguments
    /// differs from the order these constants are declared in.
    /// </summary>
    const string DATA_FILE_GROWTH = "512MB";
    /// <summary>
    /// Passed as argument {5} to CrdSchemas.CreateDatabase.
    /// </summary>
    const string INITIAL_DATA_FILE_SIZE = "5GB";
    /// <summary>
    /// Passed as argument {4} to CrdSchemas.CreateDatabase.
    /// </summary>
    const string LOG_FILE_GROWTH = "20%";

    #region Fields

    /// <summary>
    /// Upgrade thresholds checked by UpgradeDatabase, each with a strict less-than. For example, a
    /// stored "2016.1.1256" equals s_Version2016 and so skips the 2016 step, but it runs both later
    /// steps. Because an unset build number compares as lower, a stored "2017.1" is still below
    /// 2017.1.1345.
    /// </summary>
    static readonly System.Version s_Version2016 = new System.Version(2016, 1, 1256);
    static readonly System.Version s_Version2017 = new System.Version(2017, 1);


    //Changes to schema after 2017.1 release
    static readonly System.Version s_Version2017_01_1345 = new System.Version(2017, 1, 1345);

    #endregion // Fields

    #region Methods

    /// <summary>
    /// Adds a non-central instance record to an existing repository. It takes the first stored
    /// encryption key, so it relies on CreateCentralInstance having stored one.
    /// </summary>
    public static void CreateAuditingInstance(string connectionStringCrd, InstanceData data, Configuration config)
    {
      if (data.Instance.IsCentral)
      {
        throw new System.Exception("Incorrect instance data: must have isCentral = false");
      }
      
      DatabaseManager manager = new DatabaseManager(connectionStringCrd);

      ComplyInstanceEntity instance = new ComplyInstanceEntity();
      instance.Id = Guid.NewGuid();
      instance.SetConfiguration(config);
      instance.IsCentralInstance = false;
      instance.ServerName = Misc.ConfigureServerName(data.Instance.Name.FullName);
      instance.IsCluster = data.Instance.Name.IsCluster;
      instance.ClusterName = data.Instance.Name.ClusterName;
      instance.EncryptionKeyID = manager.EncryptionKeys.FirstOrDefault().Id;
      manager.ComplyInstances.Add(instance);
      manager.Save();
    }

    /// <summary>
    /// Exceptions from the in-place upgrade are only logged, and they send control to the archive
    /// path. Exceptions from archiving itself are not caught.
    /// </summary>
    public static CrdInstallationStatus DeployNewCrdOrUpgrade(String connectionString, String crdLocation, Boolean forceArchive)
    {
      if (IsCrdInstalled(connectionString))
      {
        if (!forceArchive)
        {
          try
          {
            // allowPre2016Upgrade is true here, so even very old databases are upgraded rather
            // than rejected. A true result means a version step ran.
            if (UpgradeDatabase(connectionString, true))
            {
              try
              {
                // A failure while upgrading archives is logged only, so the status still reports
                // UpgradedInPlace.
                UpgradeAllArchives(connectionString);
              }
              catch (Exception ex)
              {
                Logger.Exception(ex);
              }
              return CrdInstallationStatus.UpgradedInPlace;
            }
            else
            {
              //We can try upgrading archives even if CRD is up to date.  If a user attempts to upgrade CRD
              //while at the latest version we can assume that some archives are not upgraded.
              try
              {
                UpgradeAllArchives(connectionString);
              }
              catch (Exception ex)
              {
                Logger.Exception(ex);
              }

              return CrdInstallationStatus.LatestVersion;
            }
          }
          catch (Exception ex)
          {
            // Logging without rethrowing lets execution continue to the rename-and-archive step
            // below.
            Logger.Exception(ex);
            //Fall threw to archive below
          }
        }

        //Archive
        CrdArchive.ArchiveDatabaseByRenaming(connectionString);
        // This call is not wrapped in a try block, so an archive upgrade failure here reaches the
        // caller and no status is returned.
        UpgradeAllArchives(connectionString);

        return CrdInstallationStatus.Archived;
      }
      else
      {
        // Reached only when IsCrdInstalled could not open SelsaRenCrd, for any reason.
        InstallCrd(connectionString, crdLocation);

        return CrdInstallationStatus.NewInstallation;
      }
    }

    /// <summary>
    /// Iterates every stored data source, including the "Current CRD" record, and upgrades each one
    /// in archive mode. Archive mode means no nested archive loop and no proxy view rebuild.
    /// </summary>
    static void UpgradeAllArchives(String connectionString)
    {
        DatabaseManager newCrdManager = new DatabaseManager(connectionString);

        foreach (DataSourceEntity ds in newCrdManager.DataSources)
        {
          UpgradeArchive(ds.GetDataSourceData());
        }
      
    }

    /// <summary>
    /// Permissions are read from the archived database and then replayed against SelsaRenCrd. Users
    /// are created first because GRANT and DENY need an existing principal. Any failure is only
    /// logged, so a partial copy can be left behind.
    /// </summary>
    public static void CopyDbPermissionsFromCrdToArchive(string connectionString, string archivedDbName)
    {
      try
      {
        // Reads five string columns per permission row by prefixing the query with USE of the
        // archived database. The name is inserted without brackets.
        var dbPermissions = SqlHelper.GetData(connectionString,
                                              string.Format("USE {0}; {1}", archivedDbName,
                                                            CrdSchemas.GetDatabasePermissions),
                                              p => new
                                                     {UserName = p.GetString(0), PermissionState = p.GetString(1),
                                                       PermissionType = p.GetString(2), SecurableClass = p.GetString(3),
                                                       Securable = p.GetString(4)});
        // With no permission rows, the method returns early and role memberships are not copied
        // either.
        if (!dbPermissions.Any())
        {
          return;
        }

        var users = dbPermissions.Select(p => p.UserName).Distinct();
        SqlHelper.ExecuteQuery(connectionString, string.Format("USE {0}", "SelsaRenCrd"));
        foreach (var user in users)
        {
          // Each distinct principal is created as a user bound to a login of the same name.
          // Doubling "]" keeps the bracketed identifier intact, so the name a]b becomes [a]]b].
          SqlHelper.ExecuteQuery(connectionString, string.Format("CREATE USER[{0}] FOR LOGIN[{1}]", user.Replace("]", "]]"), user.Replace("]", "]]")));
        }

        string permissionState = string.Empty;
        string grantOptions = string.Empty;

        foreach (var permission in dbPermissions)
        {
          // The value GRANT_WITH_GRANT_OPTION becomes "GRANT WITH GRANT OPTION", which is split
          // once into "GRANT" and "WITH GRANT OPTION". The second part is then appended after the
          // grantee.
          if (permission.PermissionState.Contains("GRANT_WITH_GRANT_OPTION"))
          {
            var parsedPermission = permission.PermissionState.Replace('_', ' ').Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries); // GRANT_WITH_GRANT_OPTION
            grantOptions = parsedPermission[0];
            permissionState = parsedPermission[1];
          }
          else
          {
            // Other states such as GRANT or DENY are used directly as the statement verb, with no
            // suffix.
            grantOptions = permission.PermissionState;
            permissionState = string.Empty;
          }

          // Produces statements such as "DENY DELETE TO [bob] " or "GRANT SELECT TO [bob] WITH
          // GRANT OPTION".
          SqlHelper.ExecuteQuery(connectionString, string.Format("{0} {1} TO [{2}] {3}", grantOptions, permission.PermissionType, permission.UserName.Replace("]", "]]"),
            string.IsNullOrEmpty(permissionState) ? string.Empty : permissionState));
        }

        // Called only after the users above exist, because ALTER ROLE ADD MEMBER needs an existing
        // user. Any earlier exception skips this call.
        CopyDBRoleMembersFromCrdToArchive(connectionString, archivedDbName);
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
      }
    }

    /// <summary>
    /// Reads role/user pairs from the archived database and adds each user to its role in
    /// SelsaRenCrd. Any failure is logged and stops the remaining additions.
    /// </summary>
    public static void CopyDBRoleMembersFromCrdToArchive(string connectionString, string archivedDbName)
    {
      try
      {
        var dbRoleMembers = SqlHelper.GetData(connectionString,
                                              string.Format("USE {0}; {1}", archivedDbName,
                                                             CrdSchemas.GetDatabaseRoleMembers),
                                              p => new
                                                     {
                                                       DatabaseRoleName = p.GetString(0),
                                                       DatabaseUserName = p.GetString(1)
                                                     });
        // Returns early when the archived database has no role memberships.
        if (!dbRoleMembers.Any())
        {
          return;
        }

        SqlHelper.ExecuteQuery(connectionString, string.Format("USE {0}", "SelsaRenCrd"));
        foreach (var dbRoleMember in dbRoleMembers)
        {
            // Role and user names are bracket-escaped the same way as in
            // CopyDbPermissionsFromCrdToArchive.
            SqlHelper.ExecuteQuery(connectionString, string.Format("ALTER ROLE[{0}] ADD MEMBER[{1}]", dbRoleMember.DatabaseRoleName.Replace("]", "]]"), dbRoleMember.DatabaseUserName.Replace("]", "]]")));
        }
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
      }
    }

    /// <summary>
    /// Installs central repository database.
    /// Uses connection string that has initial catalog set to database to be created.
    /// </summary>
    /// <param name="connectionString"></param>
    public static Version InstallCentralRepositoryDatabase(String connectionString, String databasePath = null, string overrideDBName = null)
    {
      try
      {
          var defaultPaths = Sql.DefaultSqlServerPaths.GetDefaultSqlServerPaths(connectionString);
          // The database is first created under a name with a date suffix. It gets its final name
          // only in the RenameDatabase call below.
          var dbName = $"{"SelsaRenCrd"}_{SqlHelper.GetCurrentDateFormated()}";
          string defaultDataPath = defaultPaths.DefaultData;
          string defaultLogPath = defaultPaths.DefaultLog;

          // A non-empty databasePath replaces both the data and the log folder, so both files land
          // in the same directory.
          if (!String.IsNullOrEmpty(databasePath))
          {
              defaultDataPath = databasePath;
              defaultLogPath = databasePath; 
          }

          string defaultDataFilePath = Path.Combine(defaultDataPath, $"{dbName}.mdf");
          string defaultLogPathFilePath = Path.Combine(defaultLogPath, $"{dbName}_log.ldf"); ;

          // Placeholders map as follows: {0} name, {1} mdf path, {2} ldf path, {3} data growth,
          // {4} log growth, {5} initial data size.
          string createDbStatement = string.Format(CrdSchemas.CreateDatabase, dbName, defaultDataFilePath, defaultLogPathFilePath, DATA_FILE_GROWTH, LOG_FILE_GROWTH, INITIAL_DATA_FILE_SIZE);
        // The schema script is the 2017_01 version and receives the encryption key value as {0}.
        string schemaStatement = string.Format(CrdSchemas.CrdSchema_2017_01, ManagerContext.EncryptionkeyValue);
        string postCreate = string.Format(CrdSchemas.PostCreate, dbName);

        List<string> queries = new List<string>();
        // Each script is split on GO separators and queued in the order create, schema,
        // post-create, because the later batches need the database the first one creates.
        queries.AddRange(SqlHelper.SplitQueryByGo(createDbStatement));
        queries.AddRange(SqlHelper.SplitQueryByGo(schemaStatement));
        queries.AddRange(SqlHelper.SplitQueryByGo(postCreate));

        // Runs against master, since the target database does not exist before the first batch.
        connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);
        SqlHelper.ExecuteQueries(connectionString, queries);

        // The dated database is renamed to overrideDBName, or to SelsaRenCrd when none is given.
        RenameDatabase(connectionString, dbName, overrideDBName ?? "SelsaRenCrd");

        // Returns the fixed 2017.1 version whatever Constants.Version is.
        return s_Version2017;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        // The exception is logged and rethrown, so callers such as InstallCrd stop before writing
        // any rows.
        throw;
      }
      finally
      {
        // Clearing every pool closes pooled connections that may still point at the renamed
        // database.
        SqlConnection.ClearAllPools();
      }
    }

    /// <summary>
    /// Checks whether CRD database exists or not.
    /// </summary>
    /// <param name="connectionString">Connection string to server that is going to be checked.</param>
    /// <returns>True if CRD is installed or false in any other case.</returns>
    [System.Diagnostics.DebuggerHidden]
    public static bool IsCrdInstalled(String connectionString)
    {
      SqlConnectionStringBuilder sqlconstr = new SqlConnectionStringBuilder(connectionString);
      // The catalog is forced to SelsaRenCrd, whatever catalog the given connection string names.
      sqlconstr.InitialCatalog = "SelsaRenCrd";          
      try
      {
        using (var conn = new SqlConnection(sqlconstr.ToString()))
        {
          conn.Open();
        }
        return true;
      }
      catch
      {
        // Any failure, including a login or network error, is reported as not installed.
        // DeployNewCrdOrUpgrade then takes the fresh-install path.
        return false;
      }
      finally
      {
        SqlConnection.ClearAllPools();
      }
    }

    public static void InstallCrd(String connectionString, String crdLocation=null)
    {
      var builder = new SqlConnectionStringBuilder(connectionString);
      var instance = new InstanceData(new InstanceName(builder.DataSource, null), true, AuditFileSystem.DefaultFolder);

      // crdLocation becomes databasePath. No override name is passed, so the database ends up
      // named SelsaRenCrd.
      InstallCentralRepositoryDatabase(SqlHelper.SetInitialCatalog(connectionString, "master"), crdLocation);
      // Writes the encryption key, repository version, central instance and default data source in
      // a single save.
      CreateCentralInstance(connectionString, instance);

      // Proxy views are rebuilt against SelsaRenCrd after the instance rows exist.
      ProxyViewGenerator.RecreateProxyViews(SqlHelper.SetInitialCatalog(connectionString, "SelsaRenCrd"), instance.Instance.Name);
      CreateSystemSettings(connectionString);
    }

    /// <summary>
    /// Renames central repository database
    /// </summary>
    /// <param name="connectionString"></param>
    /// <param name="oldName"></param>
    /// <param name="newName"></param>
    public static void RenameDatabase(String connectionString, String oldName, String newName)
    {
      connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);

      // ROLLBACK AFTER 5 SECONDS gives other sessions five seconds, then rolls back their open
      // transactions so the rename can take exclusive access.
      string setSingleUser = String.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK AFTER 5 SECONDS", oldName);
      string rename = String.Format("ALTER DATABASE {0} MODIFY NAME = {1}", oldName, newName);
      // Refers to newName, because it runs after the rename.
      string userMulti = String.Format("ALTER DATABASE {0} SET MULTI_USER", newName);

      // The three statements must run in this order. The names are inserted unquoted.
      SqlHelper.ExecuteQueries(connectionString, new List<String>() { setSingleUser, rename, userMulti });
    }

    public static void SetLatestVersion(DatabaseManager manager)
    {
      Logger.Info(String.Format("Setting latest database version to: {0}", Constants.VersionString));
      // Updates only the first repository row, then saves.
      manager.CentralRepositories.FirstOrDefault().Version = Constants.VersionString;
      manager.Save();
    }

    /// <summary>
    /// Attempts to uninstall CRD database.
    /// </summary>
    /// <param name="connectionString">Connection string to server that is going to be checked.</param>
    /// <returns>True if uninstall was successfull or false in any other case including exceptions.</returns>
    public static bool TryUninstallCentralRepositoryDatabase(String connectionString)
    {
      try
      {
        connectionString = SqlHelper.SetInitialCatalogMaster(connectionString);
        // Runs the drop script from master. Any exception turns into a false return.
        SqlHelper.ExecuteQuery(connectionString, CrdSchemas.DropDatabase);
        return true;
      }
      catch (Exception ex)
      {
        Logger.Exception(ex);
        return false;
      }
      finally
      {
        SqlConnection.ClearAllPools();
      }
    }

    public static void UpgradeArchive(DataSource dataSource)
    {
      // Archive mode skips both the nested archive loop and the proxy view rebuild.
      UpgradeDatabase(dataSource.ConnectionString, true, true);
    }

    #endregion // Methods


    #region Internal

    /// <summary>
    /// The default source always points at SelsaRenCrd on the central instance using integrated
    /// security. Its name "Current CRD" is how the upgrade loop recognises and skips it.
    /// </summary>
    static void AddDefaultDataSourceRecord(DatabaseManager manager, InstanceName fullInstanceName)
    {
      Logger.Info("Adding default data source record for: {0}", fullInstanceName);
      DataSource defaultDataSource = new DataSource();
      defaultDataSource.Id = Guid.NewGuid();
      defaultDataSource.Name = "Current CRD";

      SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
      connectionString.DataSource = fullInstanceName.AccessName;
      connectionString.InitialCatalog = "SelsaRenCrd";
      connectionString.IntegratedSecurity = true;
      // The connection string uses integrated security and the instance's AccessName, so it
      // carries no stored credentials.
      defaultDataSource.ConnectionString = connectionString.ConnectionString;

      DataSourceEntity ds = new DataSourceEntity();
      ds.Id = defaultDataSource.Id;
      ds.Name = defaultDataSource.Name;
      // The DataSource object is stored inside the entity through SetDataSourceData. Id and Name
      // are also copied onto the entity's own columns.
      ds.SetDataSourceData(defaultDataSource);

      // Only added here. The caller's Save persists it together with the other new rows.
      manager.DataSources.Add(ds);
    }


    static void CreateCentralInstance(String connectionStringCrd, InstanceData data)
    {
      if (!data.Instance.IsCentral)
      {
        throw new Exception("Incorrect instance data: must have isCentral = true");
      }

      var sqlConStr = new SqlConnectionStringBuilder(connectionStringCrd);
      // The server name from the connection string must equal the name in the instance data,
      // otherwise an exception is thrown before anything is written.
      var instanceName = new InstanceName(Misc.ConfigureServerName(sqlConStr.DataSource), null);  // don't pass the Cluster node name on the constructor
      if (instanceName != data.Instance.Name)
      {
        throw new Exception("Invalid instance data: instance name must match server name in connection string");
      }

      var manager = new DatabaseManager(connectionStringCrd);

      Logger.Info("Adding instance and configuration records for central instance: {0}", instanceName);
      EncryptionKeyEntity ek = new EncryptionKeyEntity();
      ek.Id = Guid.NewGuid();
      ek.Name = "EncryptiontEntity";
      ek.BelongTo = "EncryptionEntity";
      // The key material is the 16 bytes of a new random Guid.
      ek.Key = Guid.NewGuid().ToByteArray();
      manager.EncryptionKeys.Add(ek);

      var crEntry = new CentralRepositoryEntity();
      crEntry.Name = "CRD";
      // A fresh repository records Constants.VersionString as its version.
      crEntry.Version = Constants.VersionString;
      manager.CentralRepositories.Add(crEntry);

      var instanceEntry = new ComplyInstanceEntity();
      instanceEntry.Id = Guid.NewGuid();
      instanceEntry.IsCentralInstance = true;
      instanceEntry.ServerName = Misc.ConfigureServerName(sqlConStr.DataSource);
      instanceEntry.EncryptionKeyID = ek.Id;
      // The default configuration is built for this instance's own id, so it must come after the
      // Id is assigned.
      instanceEntry.SetConfiguration(Configuration.CreateDefaultConfiguration(instanceEntry.AsInstanceId()));                     

      manager.ComplyInstances.Add(instanceEntry);

      AddDefaultDataSourceRecord(manager, instanceName);

      // One Save persists the key, the repository entry, the instance and the data source
      // together.
      manager.Save();
    }

    static void CreateSystemSettings(string connectionStringCrd)
    {
      Logger.Info("Creating SystemSettings record.");
      var manager = new DatabaseManager(connectionStringCrd);

      // Adds the default settings row and saves it immediately.
      manager.SystemSettings.Add(SystemSettingsEntity.CreateDefaultRecord());
      manager.Save();
    }

    /// <summary>
    /// Upgrads database.
    /// Uses connection string that has initial catalog set to database to be created.
    /// </summary>
    public static bool UpgradeDatabase(String connectionString, bool allowPre2016Upgrade, bool isArchiveUpgrade = false)
    {
      bool hasUpgrade = false;
      var builder = new SqlConnectionStringBuilder(connectionString);
      Logger.Info("Checking database {0} on {1}", builder.InitialCatalog, builder.DataSource);

      DatabaseManager manager = new DatabaseManager(connectionString, false);

      // Expects at least one repository row, because its Version is read without a null check.
      var repository = manager.CentralRepositories.FirstOrDefault();
      Logger.Info("Database version: {0}", repository.Version);
      var currentVersion = new Version(repository.Version);

      // In a main upgrade, each archive is upgraded first in archive mode, so the recursion goes
      // only one level deep. Entries that cannot be read and the "Current CRD" entry are skipped.
      // An exception from an archive stops the main upgrade.
      if (!isArchiveUpgrade)
      {
          DataSource ds;
          foreach (var archive in manager.DataSources)
          {
              ds = archive.GetDataSourceData();
              if (ds == null)
              {
                  continue;
              }

              if (ds.Name.Equals("Current CRD"))
              {
                  continue;
              }

            UpgradeDatabase(ds.ConnectionString, true, true); //archive
          }
      }

      // The steps are cumulative. A database at 2015.x runs the 2016, 2017 and 1345 steps in that
      // order, each on the schema left by the previous one.
      if (currentVersion < s_Version2016)
      {
        if (!allowPre2016Upgrade)
        {
          // Thrown only when the caller disallows pre-2016 upgrades. Every caller here passes
          // true.
          throw new Exception("Central repository database cannot be upgraded (versions prior to 2016 are not supported)");
        }

        UpgradeTo2016(connectionString);
        hasUpgrade = true;
      }

      if (currentVersion < s_Version2017)
      {
        UpgradeTo2017(connectionString);
        hasUpgrade = true;
      }

      if (currentVersion < s_Version2017_01_1345)
      {
        UpgradeTo2017_01_1345(connectionString);
        hasUpgrade = true;
      }

      // The version stamp is rewritten whenever the stored version is below Constants.Version,
      // even if no step ran. hasUpgrade still stays false in that case.
      if (currentVersion < Constants.Version)
      {
        SetLatestVersion(manager);
      }

      if (!isArchiveUpgrade)
      {
        // Proxy views are rebuilt only for the main database, not for archives.
        RecreateProxyViews(connectionString);
      }

      return hasUpgrade;
    }

    static void UpgradeTo2016(String connectionString)
    {
      Logger.Info("Upgrading database to version: 2016.01");
      var queries = SqlHelper.SplitQueryByGo(CrdSchemas.DatabaseUpgrade_2016_01);
      SqlHelper.ExecuteQueries(connectionString, queries);
    }

    static void UpgradeTo2017(String connectionString)
    {
      Logger.Info("Upgrading database to version: 2017.01");

      //Drop constraint and check for success
      var queries = SqlHelper.SplitQueryByGo(CrdSchemas.DatabaseUpgradeCheckForTable);
      // The steps run in a fixed order: a check script, adding the before-data column, a batched
      // copy, the after-copy script, and then configuration conversion.
      SqlHelper.ExecuteQueries(connectionString, queries);

      Logger.Info("Check for success");

      //Create before_data column and check for success
      queries = SqlHelper.SplitQueryByGo(string.Format(CrdSchemas.DatabaseUpgradeTo2017_01_BeforeCopyBAData, ManagerContext.EncryptionkeyValue));
      SqlHelper.ExecuteQueries(connectionString, queries);

      Logger.Info("Updgrade to database 2017 - Before copy B/A data success");

      //Copy B/A data
      using (SqlConnection conn = new SqlConnection(connectionString))
      {
        int totalRowsUpdate;
        conn.Open();

        // Each run of the copy script receives the key value and a page size of 200000. The same
        // command is executed repeatedly.
        SqlCommand command = new SqlCommand
        {
          Connection = conn,
          CommandText = string.Format(CrdSchemas.DatabaseUpgradeTo2017_01_CopyBAData, ManagerContext.EncryptionkeyValue, 200000)
        };
        int numRowsAffected = command.ExecuteNonQuery();

        totalRowsUpdate = numRowsAffected;

        // Keep updating until the last page is done.
        while (numRowsAffected > 0)
        {
          // For example, 450000 rows with at most 200000 updated per run gives 200000, 200000,
          // 50000 and then 0. That is three data runs plus the final run that ends the loop, for a
          // total of 450000.
          numRowsAffected = command.ExecuteNonQuery();
          totalRowsUpdate += numRowsAffected;
        }

        Logger.Info(string.Format("Upgrade to database 2017 - Copy B/A data success: Updated {0} rows", totalRowsUpdate.ToString()));
      }

      //Copy B/A data - end

      //Create after_data column and check for success
      queries = SqlHelper.SplitQueryByGo(CrdSchemas.DatabaseUpgradeTo2017_01_AfterCopyBAData);
      SqlHelper.ExecuteQueries(connectionString, queries);

      Logger.Info("Updgrade to database 2017 - After copy B/A data success");

      // Configuration conversion runs only after the schema changes above have succeeded.
      UpdateRootConfiguration(connectionString);
    }

    public static void RecreateProxyViews(String connectionString)
    {
      var builder = new SqlConnectionStringBuilder(connectionString);
      // The instance name is taken from the DataSource of the connection string being upgraded.
      var instance = new InstanceData(new InstanceName(builder.DataSource, null), true, AuditFileSystem.DefaultFolder);

      ProxyViewGenerator.RecreateProxyViews(connectionString, instance.Instance.Name);
    }

    static void UpgradeTo2017_01_1345(String connectionString)
    {
      Logger.Info("Upgrading database to version: 2017.01.1345");
      var queries = SqlHelper.SplitQueryByGo(
        string.Format(CrdSchemas.DatabaseUpgrade_2017_01_1345, ManagerContext.EncryptionkeyValue));
      SqlHelper.ExecuteQueries(connectionString, queries);
    }

    static void UpdateRootConfiguration(string connectionString)
    {
      var dbManager = new DatabaseManager(connectionString, false);

      // Both updates share one manager: system settings are saved first, then instance
      // configurations.
      UpdateSystemSettings(dbManager);
      UpdateRootConfigurationInInstances(dbManager);
    }

    public static void UpdateSystemSettings(DatabaseManager dbManager)
    {
      SystemSettingsEntity sysSettings = dbManager.SystemSettings.FirstOrDefault();

      // When no settings row exists, a default SystemSettings is serialized and added.
      if (sysSettings == null)
      {
        sysSettings = new SystemSettingsEntity();
        sysSettings.Id = Guid.NewGuid();
        sysSettings.Data = Serialization.ToXmlString(new SystemSettings());
        dbManager.SystemSettings.Add(sysSettings);
      }
      else
      {
        // An existing row is read back and serialized again, so its XML is rewritten in the
        // current SystemSettings form.
        var settings = Serialization.FromXmlString<SystemSettings>(sysSettings.Data);
        sysSettings.Data = Serialization.ToXmlString(settings);
      }

      dbManager.Save();
    }

    static void UpdateRootConfigurationInInstances(DatabaseManager dbManager)
    {
      // Converts each instance's legacy 2016 configuration into the current Configuration shape.
      foreach (var instance in dbManager.ComplyInstances)
      {
        Configuration2016 cfg2016 = instance.GetLegacy2016Configuration();

        // Instances set to NoAuditing are skipped and keep their stored configuration unchanged.
        if (cfg2016.Data.CurrentAuditType == AuditType2016.NoAuditing)
        {
          continue;
        }

        Audit.Shared.Configuration cfg = new Audit.Shared.Configuration();
        cfg.AlertingConfiguration = UpgradeAlertingConfiguration(cfg2016.AlertingConfiguration, instance.AsInstanceId());
        cfg.BeforeAfterConfiguration = cfg2016.BeforeAfterConfiguration;
        cfg.IsActivated = cfg2016.IsActivated;
        cfg.IsStopped = cfg2016.IsStopped;

        switch (cfg2016.Data.CurrentAuditType)
        {
          case AuditType2016.Simple:
            cfg.CurrentAuditType = AuditType.Simple;
            cfg.AuditingConfiguration = cfg2016.Data.SimpleAuditingConfiguration;
            break;
          case AuditType2016.Advanced:
            cfg.CurrentAuditType = AuditType.Advanced;
            cfg.AuditingConfiguration = cfg2016.Data.AdvancedAuditingConfiguration;
            break;
          // Root auditing has no separate current type. It maps to Advanced and carries the root
          // auditing configuration.
          case AuditType2016.Root:
            cfg.CurrentAuditType = AuditType.Advanced;
            cfg.AuditingConfiguration = cfg2016.Data.RootAuditingConfiguration;
            break;
        }
        
        // Any audit type not handled above leaves CurrentAuditType and AuditingConfiguration
        // unassigned.
        instance.SetConfiguration(cfg);
      }

      // All converted instances are persisted in a single save.
      dbManager.Save();
    }

    static AlertingConfiguration UpgradeAlertingConfiguration(AlertingConfiguration oldCfg, InstanceId instanceId)
    {
      // Mutates the alerts in place: each alert's server list is replaced by this instance alone.
      // The same object is then returned.
      foreach (var alert in oldCfg.Alerts)
      {
        alert.Servers.Clear();
        alert.Servers.Add(instanceId);
      }

      return oldCfg;
    }

    #endregion
  }
}
