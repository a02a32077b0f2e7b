/*
 * Runs the monitor as a Windows service when started with no arguments, and otherwise acts as a
 * command-line setup tool. RunInteractive maps the first argument to a handler and returns that
 * handler's ReturnCodes value, or in a few cases a plain count, as the int from Process. The
 * handlers install, start, stop and uninstall the service, create or upgrade the SQL Server
 * database from DatabaseSql scripts, check SQL versions, permissions and the admin password, test
 * ports, and register netsh HTTP and firewall entries. Many commands fall back to the server and
 * database names in the shared ExternalInfo.Instance when arguments are missing. The number
 * returned by GetDatabaseVersion decides what happens: 0 leads Setup to create the database, a
 * negative value is refused, and a value newer than CrdVersion.Version stops with
 * NewerVersionDatabase.
 */
using SelsaRen.Monitor.Communication;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Crd.Api.Properties;
using SelsaRen.Monitor.Scheduler;
using SelsaRen.Monitor.Service.NtService;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using Extensions = SelsaRen.Monitor.Shared.DotNet.Extensions;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using static SelsaRen.Monitor.Service.Controller.MonitorServiceController;

namespace SelsaRen.Monitor.Service.Controller
{
    using Communication = SelsaRen.Monitor.Communication.Communication;

    class MonitorServiceController
    {
        #region Variables

        /// <summary>
        /// Size in megabytes. GetDatabaseSize writes it into the CREATE DATABASE script as "SIZE =
        /// 1000MB," only when the 'model' database is smaller than this.
        /// </summary>
        public const double DEFAULT_CRD_SIZE = 1000.0;
        /// <summary>
        /// Besides naming the service's firewall rule, this text is used as the service's display
        /// name in every install, start, stop and uninstall log line.
        /// </summary>
        public const string FIREWALL_RULE = "SelsaRen Monitor Service";
        public const string WEB_FIREWALL_RULE = "SelsaRen Monitor web service";

        /// <summary>
        /// Process returns these values as its int result. Failures are negative and NoError is 0.
        /// ExternalInfoPresent is the only positive code, and only IsUpgrade returns it.
        /// ConnectionFailed has the same value, -1, as the bare -1 that RunInteractive returns for
        /// a missing first argument or a missing install account.
        /// </summary>
        public enum ReturnCodes
        {
            NoError = 0,
            ConnectionFailed = -1,
            DatabaseIsNotCrd = -2,
            DatabaseCreationError = -3,
            CannotSaveDatFile = -4,
            CannotUpgrade = -5,
            NewerVersionDatabase = -6,
            DatabaseNotExist = -7,
            /// <summary>
            /// Only IsUpgrade returns this code. It means the settings file exists and its database
            /// is at a version this build can upgrade, or is already at this build's version.
            /// </summary>
            ExternalInfoPresent = 1,
            NoPermissions = -8,
            UninstallServiceError = -9,
            InstallServiceError = -10,
            ServiceStartTimeout = -11,
            ServiceStartError = -12,
            ServiceStopError = -13,
            SqlVersionNotValid = -14,
            UnauthorizedAccess = -15,
            NotEnoughPrivileges = -16,
            NoPermissionsToCreateDb = -17,
            NoPermissionsToDropDb = -18,
            InsufficientArguments = -19,
            UserCredentialsWrong = -20,
            PortIsInUse = -21,
            PortIsUnsafe = -22,
            HttpPortIsUnsafeConfirm = -23,
            HttpsPortIsUnsafeConfirm = -24,
            SqlVersionNotSuppored = -25,
            FailToToDropDatabase = -26,

            UnknownError = -1000
        };
        #endregion

        /// <summary>
        /// With no arguments the process becomes the Windows service. Any argument selects a
        /// one-shot command. Logging is set up first so that even argument errors are logged.
        /// </summary>
        public static int Process(string[] args)
        {
            InitializeLogging(args);
            // Registered before any command runs, so an exception that escapes every handler is
            // still logged before the process ends.
            AppDomain.CurrentDomain.UnhandledException += ExceptionHandler;

            if (args.Length != 0)
            {
                return RunInteractive(args);
            }

            // ServiceBase.Run blocks until the service stops. The 0 below is returned only after
            // that.
            ServiceBase.Run(new NtService.MonitorService());
            return 0;
        }

        /// <summary>
        /// Passes the Dirty flags to the shared MonitorCache, which reloads the parts they mark.
        /// </summary>
        public static void RefreshCache(Dirty dirty)
        {
            MonitorCache.Cache.ReloadDirty(dirty);
        }

        private static void ExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Logger.Exception((Exception)args.ExceptionObject);
        }

        /// <summary>
        /// Picks the log file from the command. Plain service mode and "--run" write to the service
        /// log, and every other command writes to the installer log. Only "--run" also echoes each
        /// message to the console.
        /// </summary>
        private static void InitializeLogging(string[] args)
        {
            var logFile = "SelsaRenMonitorService.log";
            if (args.Length != 0 && args[0] != "--run")
                logFile = "SelsaRenMonitorInstaller.log";

            FileSystem.InitLogging(logFile);

            if (args.Length != 0 && args[0] == "--run")
                Logger.MessageLogged += Logger_MessageLogged;
        }

        /// <summary>
        /// Console sink for "--run" debugging. It prints the message text and ignores the level.
        /// </summary>
        private static void Logger_MessageLogged(LoggingLevel level, string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Reinstalls the service if it is already present, then installs it through the .NET
        /// installer under the given account and starts it. A failure during uninstall or install
        /// gives InstallServiceError. The start step reports its own codes.
        /// </summary>
        static ReturnCodes InstallAndStartService(string username, string password = null)
        {
            try
            {
                // An installed copy is removed first, which also deletes its firewall rules and
                // custom extended events, so the install below always starts from a clean
                // registration.
                if (IsServiceInstalled())
                {
                    Logger.Info("Uninstalling previous version of {0}", FIREWALL_RULE);
                    UninstallService();
                }

                Logger.Info("Installing {0} {1}.{2}.{3}", FIREWALL_RULE, Assembly.GetExecutingAssembly().GetName().Version.Major,
                    Assembly.GetExecutingAssembly().GetName().Version.Minor,
                    Assembly.GetExecutingAssembly().GetName().Version.Build);

                // Arguments for ManagedInstallerClass.InstallHelper in InstallUtil's /Name=value
                // form. The last entry is the path of this assembly, which holds the installer
                // classes.
                var args = new List<string>();
                args.Add("/Username=" + username);
                // "--install" passes an empty string when no password is given. IsNullOrWhiteSpace
                // then leaves /Password out entirely, so no empty password reaches the installer.
                if (!String.IsNullOrWhiteSpace(password))
                    args.Add("/Password=" + password);

                // An empty /LogFile= and LogToConsole=false keep the installer from writing its
                // own log file and console output. Progress goes only to this program's logger.
                args.Add("/LogFile=");
                args.Add("/LogToConsole=false");
                args.Add(Assembly.GetExecutingAssembly().Location);
                ManagedInstallerClass.InstallHelper(args.ToArray());

                Logger.Info("{0} installed successfully.", FIREWALL_RULE);

                // The install result is not reported on its own. A successful install returns
                // whatever StartService returns, such as ServiceStartTimeout.
                return StartService();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.InstallServiceError;
            }
        }

        /// <summary>
        /// Reading Status makes ServiceController look up the service, and that throws when no
        /// service of that name exists. Any exception is treated as not installed.
        /// </summary>
        static bool IsServiceInstalled()
        {
            try
            {
                using (ServiceController svc = new ServiceController("SelsaRenMonitor"))
                {
                    var status = svc.Status;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any state other than Stopped counts as started, including StartPending and StopPending.
        /// It throws when the service is not installed, so callers check IsServiceInstalled first
        /// or catch the exception.
        /// </summary>
        static bool IsServiceStarted()
        {
            using (ServiceController svc = new ServiceController("SelsaRenMonitor"))
            {
                return (svc.Status != ServiceControllerStatus.Stopped);
            }
        }

        /// <summary>
        /// Dispatches one command. A missing positional argument throws IndexOutOfRangeException
        /// and becomes InsufficientArguments. Any other exception becomes UnknownError. An unknown
        /// command is logged and returns 0.
        /// </summary>
        static int RunInteractive(string[] args)
        {
            if (args.Length == 0)
            {
                Logger.Info("No arguments");
                return -1;
            }

            try
            {
                var argument = args[0];

                // Commands are matched by exact, case-sensitive text, so "--Install" falls to the
                // default branch.
                switch (argument)
                {
                    case "--install":
                        if (args.Length < 2)
                        {
                            Logger.Info("Missing service account name");
                            return -1;
                        }

                        string username = args[1];
                        // args[2] is optional. When it is absent an empty string is passed, and
                        // InstallAndStartService then installs without /Password.
                        string password = args.Length > 2 ? args[2] : string.Empty;
                        return (int)InstallAndStartService(username, password);
                    case "--uninstall":
                        return (int)UninstallService();
                    case "--start":
                        return (int)StartService();
                    case "--stop":
                        return (int)StopService();
                    case "--check":
                        return (int)IsUpgrade();
                    case "--upgrade":
                        return (int)Upgrade(args);
                    case "--setup":
                        Logger.Info("Setup details:");
                        // "--setup" needs six arguments: server, database, MDF path, LDF path and
                        // admin password. With fewer, the first missing index throws and the catch
                        // below returns -19.
                        Logger.Info("Server: {0}", args[1]);
                        Logger.Info("Database: {0}", args[2]);
                        Logger.Info("MDF path: {0}", args[3]);
                        Logger.Info("LDF path: {0}", args[4]);
                        return (int)Setup(args[1], args[2], args[3], args[4], args[5]);
                    case "--run":
                        // Debug run in the console. args[1] replaces the stored server name, and
                        // args[2] is registered as a default password for that server before
                        // DebugStart runs the service code in-process.
                        if (args.Length >= 2)
                            ExternalInfo.Instance.MonitorServerName = args[1];
                        if (args.Length >= 3)
                            MonitorService.AddDefaultPassword(ExternalInfo.Instance.MonitorServerName, args[2]);
                        return MonitorService.DebugStart();
                    case "--checkDatabaseExists":
                        Logger.Info("Check if database exists details:");
                        Logger.Info("Server: {0}", args[1]);
                        Logger.Info("Database: {0}", args[2]);
                        return (int)CheckDatabaseExists(args[1], args[2]);
                    case "--isSqlVersionValid":
                        // The installer's version check uses a 3-second connection timeout instead
                        // of the default 15, and returnError true, so each failure is reported
                        // rather than hidden as NoError.
                        return (int)IsSqlVersionValid(args[1], true, 3);
                    case "--checkSqlPermissions":
                        return (int) CheckSqlPermissionsWithArgs(args);
                    case "--addPrivilege":
                        Logger.Info("Add privilege details:");
                        Logger.Info("Username: {0}", args[1]);
                        return (int)AddPrivileges(args[1], args[2]);
                    case "--createSqlLogin":
                        Logger.Info("Create SQL login details:");
                        Logger.Info("Server: {0}", args[1]);
                        Logger.Info("Username: {0}", args[2]);
                        Logger.Info("Database: {0}", args[3]);
                        return (int)CreateSqlLogin(args[1], args[2], args[3]);
                    case "--dropDatabase":
                        return (int)DropDatabase();
                    case "--testUser":
                        return (int)TestUser(args);
                    case "--testPort":
                        return (int)TestPort(args[1], args[2]);
                    case "--testHttpsPort":
                        return (int)TestHttpsPort(args);
                    case "--openWebServicePort":
                        return (int)OpenWebServicePort(args[1], args[2]);
                    case "--openHttpsPort":
                        return (int)OpenHttpsPort(args);
                    case "--saveExternalInfo":
                        return (int)SaveExternalInfo(args);
                    case "--checkIfAdminExists":
                        // Returns the admin count from CheckIfAdminExists, not a ReturnCodes
                        // value.
                        return CheckIfAdminExists(args, 3);
                    case "--findSSLCertificates":
                        return FindSSLCertificates(args);
                    case "--logTestInfo":
                        // The fourth flag is optional. With exactly five arguments it comes from
                        // args[4]. With any other count it defaults to true. Example:
                        // "--logTestInfo true false msg" logs with showTestResult true.
                        bool showTestResult = args.Length == 5 ? bool.Parse(args[4]) : true;
                        return LogTestInfo(bool.Parse(args[1]), bool.Parse(args[2]), args[3], showTestResult);
                    default:
                        Logger.Info("Invalid argument: {0}", args[0]);
                        break;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                // Reached when a command reads an argument index the caller did not supply. The
                // command name is logged so the failing command can be identified.
                Logger.Error("Exception occurrs in {0} method:", args[0]);
                Logger.Exception(ex);
                return (int)ReturnCodes.InsufficientArguments;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return (int)ReturnCodes.UnknownError;
            }
            // Only the unknown-command path reaches this, so an invalid argument reports success
            // (0).
            return 0;
        }

        /// <summary>
        /// Reads the monitor schema version through a Windows-authenticated connection to master,
        /// so it works even when the target database does not exist. FirstOrDefault gives 0 when
        /// the query returns no row. Callers treat 0 as no database, a negative value as not a
        /// monitor database, and a positive value as the schema version. Any exception returns -2.
        /// </summary>
        static double GetDatabaseVersion(string serverName, string databaseName)
        {
            try
            {
                using (var conn = new SqlServerConnection(new SqlConnectionParams(serverName, String.Empty, String.Empty, ServerAuthenticationType.NtAuth, "master")))
                {
                    // The database name is substituted into the GetCrdVersion text by plain string
                    // replacement, so the query runs in master while referring to the named
                    // database.
                    var dbVersionSql = DatabaseSql.GetCrdVersion.Replace("@DatabaseName", databaseName);
                    var dbVersion = conn.Query<double>(dbVersionSql).FirstOrDefault();
                    Logger.Info("Database schema version: {0}", dbVersion);
                    return dbVersion;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error: {0}", ex.Message);
                Logger.Exception(ex);
                return -2;
            }
        }

        /// <summary>
        /// Used by "--check" before an install. Without a settings file it is a fresh install and
        /// returns NoError. A stored database with version 0 or less also returns NoError. A newer
        /// schema returns NewerVersionDatabase (-6). Any other version, equal or older, returns
        /// ExternalInfoPresent (1).
        /// </summary>
        static ReturnCodes IsUpgrade()
        {
            bool monitorServiceExist = ExternalInfo.IsExternalInfoFileExists();
            if (monitorServiceExist)
            {
                var dbVersion = GetDatabaseVersion(ExternalInfo.Instance.MonitorServerName, ExternalInfo.Instance.MonitorDatabaseName);
                if (dbVersion <= 0)
                    return ReturnCodes.NoError;
                // Both versions are compared after ConvertToIntTwoDecimalsPrecision, the same
                // comparison that Upgrade, UpgradeDatabase and Setup use.
                if (dbVersion.ConvertToIntTwoDecimalsPrecision() > CrdVersion.Version.ConvertToIntTwoDecimalsPrecision())
                    return ReturnCodes.NewerVersionDatabase;

                return ReturnCodes.ExternalInfoPresent;
            }
            return ReturnCodes.NoError;
        }

        /// <summary>
        /// Upgrades the database named in the stored settings. It refuses a version of 0 or less
        /// and a schema newer than this build. args[1], when present, resets the admin password
        /// after a successful schema upgrade.
        /// </summary>
        static ReturnCodes Upgrade(string[] args)
        {
            var dbVersion = GetDatabaseVersion(ExternalInfo.Instance.MonitorServerName, ExternalInfo.Instance.MonitorDatabaseName);
            if (dbVersion <= 0)
            {
                Logger.Info("Repository version is less than zero");
                return ReturnCodes.CannotUpgrade;
            }

            if (dbVersion.ConvertToIntTwoDecimalsPrecision() > CrdVersion.Version.ConvertToIntTwoDecimalsPrecision())
            {
                Logger.Info($"Newer repository version found Installing:{dbVersion} Present:{CrdVersion.Version} ");
                return ReturnCodes.NewerVersionDatabase;
            }
            // This connection targets the monitor database itself, not master, because the upgrade
            // scripts run against its objects. It passes 150 as the second constructor argument,
            // the position where IsSqlVersionValid passes its timeout.
            using (var conn = new SqlServerConnection(new SqlConnectionParams(ExternalInfo.Instance.MonitorServerName, String.Empty,
                    String.Empty, ServerAuthenticationType.NtAuth, ExternalInfo.Instance.MonitorDatabaseName), 150))
            {
                var result = UpgradeDatabase(conn, dbVersion);
                if (result != ReturnCodes.NoError)
                    return result;
                // The admin password is applied only after the schema upgrade succeeds. A failed
                // script returns early and leaves the admin user unchanged.
                if (args.Length > 1)
                {
                    result = AddUser(conn, args[1]);
                    if (result != ReturnCodes.NoError)
                        return result;
                }
            }
            return ReturnCodes.NoError;
        }

        /// <summary>
        /// Builds the ordered script list and runs it: numbered "UpgradeN" resources from just past
        /// the current version until the first missing one, then the functions DDL, reports
        /// functions DDL, reports DDL and the version-stamp script. The first script that returns
        /// nonzero stops the run with DatabaseCreationError, and the scripts already run stay
        /// applied. An equal version does nothing.
        /// </summary>
        static ReturnCodes UpgradeDatabase(SqlServerConnection conn, double dbVersion)
        {
            List<string> sqlList = new List<string>();
            if (dbVersion.ConvertToIntTwoDecimalsPrecision() == CrdVersion.Version.ConvertToIntTwoDecimalsPrecision())
                return ReturnCodes.NoError;

            // Only the integer part of the version selects scripts. For example, 12.75 gives 12.
            int i = Convert.ToInt16(Math.Floor(dbVersion));
            Logger.Info("Converted db version: {0}", dbVersion);

            // Versions 16 and above are lowered by one before the start index is worked out.
            // Traced: 15.3 gives 15, then start 16; 16.0 gives 15, then start 16; 17.2 gives 16,
            // then start 17.
            if (i >= 16) i--;

            // The initializer increments i and starts j at the new value. From 12 the loop reads
            // Upgrade13, Upgrade14 and so on. ResourceManager.GetString returns null for a missing
            // name, which ends the loop, and any exception also ends it.
            for (int j = i += 1;; j++)
            {
                try
                {
                    var s = DatabaseSql.ResourceManager.GetString("Upgrade" + j);
                    if (s == null)
                        break;
                    sqlList.Add(s);
                }
                catch
                {
                    break;
                }
            }

            // The function, report and version scripts are always re-run after the numbered
            // upgrades, so those objects are recreated and the stored version is set to the
            // current one.
            sqlList.Add(DatabaseSql.FunctionsDDL);
            sqlList.Add(DatabaseSql.ReportsFunctionsDDL);
            sqlList.Add(DatabaseSql.ReportsDDL);
            sqlList.Add(DatabaseSql.DatabaseVersion);

            foreach(string eachScript in sqlList)
            {
                if (conn.ExecuteScript(eachScript, null, true) != 0)
                    return ReturnCodes.DatabaseCreationError;
            }
            return ReturnCodes.NoError;
        }

        /// <summary>
        /// Full install against a server. It checks the SQL version, reads the schema version,
        /// creates and populates the database when the version is 0, upgrades it when older, and
        /// finally sets the admin password. A negative version (DatabaseIsNotCrd) or a newer one
        /// (NewerVersionDatabase) stops before anything is changed. Any exception gives
        /// UnknownError.
        /// </summary>
        static ReturnCodes Setup(string serverName, string databaseName, string mdfFullPath, string ldfFullPath, string adminPassword)
        {
            try
            {
                var connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                        ServerAuthenticationType.NtAuth, "master");

                // Runs before any database work with returnError true, so an unreachable server,
                // an unsupported release or a version below the threshold stops setup with its own
                // code.
                var sqlVersionResult = IsSqlVersionValid(serverName, true);
                if (sqlVersionResult != ReturnCodes.NoError)
                {
                    return sqlVersionResult;
                }

                double dbVersion;
                using (var conn = new SqlServerConnection(connParams))
                {
                    // GetDatabaseVersion opens its own master connection. The conn opened above is
                    // used only for creating and populating a new database.
                    dbVersion = GetDatabaseVersion(serverName, databaseName);
                    if (dbVersion < 0)
                        return ReturnCodes.DatabaseIsNotCrd;
                    if (dbVersion.ConvertToIntTwoDecimalsPrecision() > CrdVersion.Version.ConvertToIntTwoDecimalsPrecision())
                        return ReturnCodes.NewerVersionDatabase;
                    // A version of 0 means no monitor database is there yet. It is created from
                    // the CREATE DATABASE template, and then the full schema, functions, reports
                    // and version stamp are run in that order.
                    if (dbVersion == 0)
                    {
                        var result = CreateDatabase(conn, databaseName, mdfFullPath, ldfFullPath);
                        if (result != ReturnCodes.NoError)
                            return result;

                        var dbFullDdl = DatabaseSql.FullDdl;
                        var funcDdl = DatabaseSql.FunctionsDDL;
                        var reportsFunctionsDdl = DatabaseSql.ReportsFunctionsDDL;
                        var reportsDDL = DatabaseSql.ReportsDDL;
                        var dbVersionSql = DatabaseSql.DatabaseVersion;

                        List<string> sqlList = new List<string>();
                        sqlList.Add(dbFullDdl);
                        sqlList.Add(funcDdl);
                        sqlList.Add(reportsFunctionsDdl);
                        sqlList.Add(reportsDDL);
                        sqlList.Add(dbVersionSql);
                        
                        // Switches this master connection to the new database so the DDL scripts
                        // create their objects there. Doubling "]" keeps a name containing "]"
                        // inside the brackets.
                        conn.Execute($"USE [{databaseName?.Replace("]", "]]")}]");
                        foreach (string eachScript in sqlList)
                        {
                            if (conn.ExecuteScript(eachScript, null, false) != 0)
                                return ReturnCodes.DatabaseCreationError;
                        }
                    }
                }
                // From here on connections open directly on the monitor database, which exists by
                // now, either created above or found with a positive version.
                connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                                ServerAuthenticationType.NtAuth, databaseName);
                // dbVersion still holds the value read before creation. For a newly created
                // database it is 0, so this branch also runs, and UpgradeDatabase starts at
                // Upgrade1 and re-applies the function, report and version scripts.
                if (dbVersion.ConvertToIntTwoDecimalsPrecision() < CrdVersion.Version.ConvertToIntTwoDecimalsPrecision())
                {
                    using (var conn = new SqlServerConnection(connParams, 150))
                    {
                        var result = UpgradeDatabase(conn, dbVersion);
                        if (result != ReturnCodes.NoError)
                            return result;
                    }
                }

                // The admin password is set on a separate connection after any upgrade, so AddUser
                // sees the final MonitorUsers table.
                using (var conn = new SqlServerConnection(connParams))
                {
                    var result = AddUser(conn, adminPassword);
                    if (result != ReturnCodes.NoError)
                        return result;
                }

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Fills the CREATE DATABASE template. The raw database name goes into %databaseName%. A
        /// file-system-safe copy goes into %databaseFileName%. The MDF and LDF paths are inserted
        /// as given. %dataSize% gets an optional SIZE clause. Any nonzero script result becomes
        /// DatabaseCreationError.
        /// </summary>
        static ReturnCodes CreateDatabase(SqlServerConnection conn, string databaseName, string mdfFullPath, string ldfFullPath)
        {
            var sql =  DatabaseSql.CreateDatabase;
            var dataSize = GetDatabaseSize(conn);
            var databaseFileName = ReplaceSpecialCharsInFileName(databaseName);

            sql = sql.Replace("%databaseName%", databaseName).
                Replace("%fullDataPath%", mdfFullPath).
                Replace("%fullLogPath%", ldfFullPath).
                Replace("%dataSize%", dataSize).
                Replace("%databaseFileName%", databaseFileName);

            
            return conn.ExecuteScript(sql, null, false) == 0 ? ReturnCodes.NoError : ReturnCodes.DatabaseCreationError;
        }

        /// <summary>
        /// Reads the 'model' database's data file size from SQL Server performance counters. The
        /// value is in KB, so dividing by 1024 gives MB. When no counter row is found,
        /// FirstOrDefault gives 0.
        /// </summary>
        static string GetDatabaseSize(SqlServerConnection conn)
        {
            const string dataSizeSql = @"SELECT CAST(cntr_value AS FLOAT) / CAST(1024 AS FLOAT) as Value
FROM sys.dm_os_performance_counters
WHERE LTRIM(RTRIM(OBJECT_NAME)) LIKE '%:Databases'
AND counter_name = 'Data File(s) Size (KB)'
AND instance_name = 'model'";
            var dataSize = conn.Query<double>(dataSizeSql).FirstOrDefault();
            Logger.Info("'model' size: {0}", dataSize);
            // Example: model at 8 MB gives "SIZE = 1000MB,", and model at 1200 MB gives an empty
            // string. So a size clause is added only when 1000 MB is larger than model's size.
            return dataSize >= DEFAULT_CRD_SIZE ? String.Empty : $"SIZE = {DEFAULT_CRD_SIZE}MB,";
        }

        /// <summary>
        /// Replaces each character that Windows forbids in file names with "_". For example,
        /// "Mon:itor?db" becomes "Mon_itor_db". Other characters, including spaces, are kept.
        /// </summary>
        static string ReplaceSpecialCharsInFileName(string databaseName)
        {
            var specialChars = new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' };
            var fileName = specialChars.Aggregate(databaseName, (c1, c2) => c1.Replace(c2, '_'));
            Logger.Info("Database file name is {0}", fileName);
            return fileName;
        }

        /// <summary>
        /// Starts the service and waits up to 10 seconds for Running. A service that is already in
        /// any non-stopped state returns NoError without a start call. When the service is not
        /// installed, IsServiceStarted throws and the general catch returns ServiceStartError.
        /// </summary>
        static ReturnCodes StartService()
        {
            try
            {
                if(IsServiceStarted())
                {
                    Logger.Info("{0} is already running.", FIREWALL_RULE);
                    return ReturnCodes.NoError;
                }

                Logger.Info("Starting {0} {1}.{2}.{3}", FIREWALL_RULE, Assembly.GetExecutingAssembly().GetName().Version.Major,
                    Assembly.GetExecutingAssembly().GetName().Version.Minor,
                    Assembly.GetExecutingAssembly().GetName().Version.Build);
                using (ServiceController svc = new ServiceController("SelsaRenMonitor"))
                {
                    if (svc.Status == ServiceControllerStatus.Stopped)
                    {
                        svc.Start();
                        // WaitForStatus throws System.ServiceProcess.TimeoutException after 10
                        // seconds without reaching Running. That is caught below as
                        // ServiceStartTimeout, and the service may still finish starting later.
                        svc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                    }
                }

                Logger.Info("{0} started successfully.", FIREWALL_RULE);

                return ReturnCodes.NoError;
            }
            catch (System.ServiceProcess.TimeoutException ex)
            {
                Logger.Info("{0} didn't start in timely manner.", FIREWALL_RULE);
                return ReturnCodes.ServiceStartTimeout;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.ServiceStartError;
            }
        }

        /// <summary>
        /// Stops the service and waits for Stopped. A missing or already stopped service counts as
        /// success. WaitForStatus is called without a timeout, so this blocks for as long as the
        /// service takes to stop.
        /// </summary>
        static ReturnCodes StopService()
        {
            Logger.Info("Stopping {0}", FIREWALL_RULE);
            if (!IsServiceInstalled())
            {
                Logger.Info("{0} is not installed.", FIREWALL_RULE);
                return ReturnCodes.NoError;
            }
            if(!IsServiceStarted())
            {
                Logger.Info("{0} is not running.", FIREWALL_RULE);
                return ReturnCodes.NoError;
            }

            try
            {
                using (ServiceController svc = new ServiceController("SelsaRenMonitor"))
                {
                    if (svc.Status != ServiceControllerStatus.Stopped)
                    {
                        Logger.Info("Trying to stop {0}.", FIREWALL_RULE);

                        svc.Stop();
                        // The status is read again inside the using, so a service that stopped
                        // between the check above and here is not sent a Stop call.
                        svc.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }

                Logger.Info("{0} has stopped.", FIREWALL_RULE);

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.ServiceStopError;
            }
        }

        /// <summary>
        /// Uninstalls in order: initialize the connection factory, return early if the service is
        /// not installed, remove both firewall rules, remove custom extended events, then run the
        /// .NET installer with /u. Failures in the firewall and event steps are only logged and do
        /// not stop the uninstall.
        /// </summary>
        static ReturnCodes UninstallService()
        {
            Logger.Info("Initialize connection factory ");
            // Initialized before the early return, so even a run that finds no installed service
            // has called ConnectionFactory.Initialize(false).
            ConnectionFactory.Initialize(false);

            if (!IsServiceInstalled())
            {
                Logger.Info("{0} not installed.", FIREWALL_RULE);
                return ReturnCodes.NoError;
            }

            Logger.Info("Removing firewall rules.");
            DeleteFirewallRule(FIREWALL_RULE);
            DeleteFirewallRule(WEB_FIREWALL_RULE);

            Logger.Info("Removing custom extended events.");
            DeleteCustomExtendedEvents();
            
            Logger.Info("Uninstalling {0}.", FIREWALL_RULE);
            try
            {
                // "/u" tells InstallHelper to uninstall the installer classes in this assembly.
                // Empty /LogFile= and LogToConsole=false keep the installer's own output silent,
                // as in the install path.
                ManagedInstallerClass.InstallHelper(new[] { "/u", "/LogFile=","/LogToConsole=false", Assembly.GetExecutingAssembly().Location });

                Logger.Info("{0} uninstalled successfully.", FIREWALL_RULE);

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UninstallServiceError;
            }
        }

        /// <summary>
        /// Checks that the server answers within the timeout, then classifies the database by
        /// version. A negative version gives DatabaseIsNotCrd. A version of 0 gives
        /// DatabaseNotExist only when includeEmptyDb is false, and otherwise NoError. A positive
        /// version gives NoError.
        /// </summary>
        public static ReturnCodes CheckDatabaseExists(string serverName, string databaseName, bool includeEmptyDb = true, int timeout = 15)
        {
            try
            {
                Logger.Info($"Check {databaseName} database existence");
                var connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                        ServerAuthenticationType.NtAuth, "master");
                if (!SqlServerConnection.TestConnectionWithTimeout(connParams, timeout))
                {
                    Logger.Info("Connection failed while retrieving database info.");
                    return ReturnCodes.ConnectionFailed;
                }

                using (var conn = new SqlServerConnection(connParams))
                {
                    var dbVersion = GetDatabaseVersion(serverName, databaseName);
                    // Callers that need an existing populated database pass includeEmptyDb false.
                    // These are CheckSqlPermissions, CheckIfAdminExists and TestUser.
                    if (!includeEmptyDb && dbVersion == 0)
                        return ReturnCodes.DatabaseNotExist;

                    return dbVersion < 0 ? ReturnCodes.DatabaseIsNotCrd : ReturnCodes.NoError;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Validates the server's SQL Server release. A non-empty answer from QuerySupportedVersion
        /// marks the release as unsupported, and a numeric Version below 100 is not valid. With
        /// returnError false, an unreachable server or a failed check returns NoError. An exception
        /// returns UnknownError in both modes.
        /// </summary>
        public static ReturnCodes IsSqlVersionValid(string serverName, bool returnError, int timeout = 15)
        {
            try
            {
                var connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                                                            ServerAuthenticationType.NtAuth, "master");
                if (!SqlServerConnection.TestConnectionWithTimeout(connParams, timeout))
                {
                    Logger.Info($"Server {serverName} is not available!");
                    return returnError ? ReturnCodes.ConnectionFailed : ReturnCodes.NoError;
                }

                using (var conn = new SqlServerConnection(connParams, timeout))
                {
                    var sqlVersion = MonitorDataManager.QuerySqlServerVersion(null, conn);
                    // The unsupported-release check runs before the numeric threshold, so a
                    // release that fails both reports SqlVersionNotSuppored.
                    if (!string.IsNullOrEmpty(MonitorDataManager.QuerySupportedVersion(null, conn)))
                    {
                        Logger.Info("SQL Server " + sqlVersion.Name + " is not supported!");
                        return returnError ? ReturnCodes.SqlVersionNotSuppored : ReturnCodes.NoError;
                    }

                    if (sqlVersion.Version < 100)
                    {
                        Logger.Info($"Server version for {serverName} is not valid!");
                        return returnError ? ReturnCodes.SqlVersionNotValid : ReturnCodes.NoError;
                    }
                }

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// args[1] is the create-database flag, parsed by Convert.ToBoolean, so it must be "true"
        /// or "false". With fewer than four arguments, the server and database come from the stored
        /// settings. Otherwise they come from args[2] and args[3].
        /// </summary>
        private static ReturnCodes CheckSqlPermissionsWithArgs(string[] args)
        {
            string serverName;
            string databaseName;
            var createDatabase = Convert.ToBoolean(args[1]);
            if (args.Length < 4)
            {
                serverName = ExternalInfo.Instance.MonitorServerName;
                databaseName = ExternalInfo.Instance.MonitorDatabaseName;
            }
            else
            {
                Logger.Info("Check SQL permissions details:");
                Logger.Info("Server: {0}", args[2]);
                Logger.Info("Database: {0}", args[3]);
                serverName = args[2];
                databaseName = args[3];
            }

            return CheckSqlPermissions(createDatabase, serverName, databaseName);
        }

        /// <summary>
        /// Checks permissions on a master connection with a 3-second reachability test. An
        /// unreachable server returns NoError, so this check does not block on connectivity.
        /// </summary>
        public static ReturnCodes CheckSqlPermissions(bool createDatabase, string serverName, string databaseName)
        {
            try
            {
                var connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                                                            ServerAuthenticationType.NtAuth, "master");
                if (!SqlServerConnection.TestConnectionWithTimeout(connParams, 3))
                {
                    Logger.Info($"Server {serverName} is not available!");
                    return ReturnCodes.NoError;
                }

                using (var conn = new SqlServerConnection(connParams))
                {
                    Logger.Info("Check SQL permissions. Create database " + createDatabase);
                    var databaseExists = CheckDatabaseExists(serverName, databaseName, includeEmptyDb: false) == ReturnCodes.NoError;

                    // Outcomes by case. Missing database with createDatabase true requires the
                    // CREATE ANY DATABASE permission. An existing database with createDatabase
                    // false requires sysadmin, dbcreator or db_owner. An existing database with
                    // createDatabase true passes. A missing database with createDatabase false
                    // returns NoPermissionsToDropDb.
                    if (!databaseExists && createDatabase)
                    {
                        var permCreateDb = "SELECT has_perms_by_name(null, null, 'CREATE ANY DATABASE');";
                        // has_perms_by_name returns 1 when the login holds the permission and 0
                        // when it does not, and a 0 result means creation is refused.
                        var result = conn.Query<int>(permCreateDb).FirstOrDefault();
                        if (result == 0)
                        {
                            return ReturnCodes.NoPermissionsToCreateDb;
                        }

                        return ReturnCodes.NoError;
                    }

                    if (databaseExists)
                    {
                        if (!createDatabase)
                        {
                            //Reference: http://msdn.microsoft.com/en-us/library/ms186329.aspx
                            //Member of the db_owner, dbcreator or sysadmin role can drop database
                            var permDropDb =  @"if (IS_SRVROLEMEMBER('sysadmin')=1) OR (IS_SRVROLEMEMBER('dbcreator')=1) OR IS_MEMBER('db_owner') = 1 SELECT 1 ELSE SELECT 0;";
                            var result = conn.Query<int>(permDropDb).FirstOrDefault();
                            if (result == 0)
                            {
                                return ReturnCodes.NoPermissionsToDropDb;
                            }
                        }

                        return ReturnCodes.NoError;
                    }

                    // Reached only when the database does not exist and creation was not
                    // requested.
                    return ReturnCodes.NoPermissionsToDropDb;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Grants a Windows account right through LsaWrapper, disposed by the using. A denied call
        /// gives UnauthorizedAccess (-15), and any other failure gives NotEnoughPrivileges (-16).
        /// </summary>
        public static ReturnCodes AddPrivileges(string account, string privilege)
        {
            try
            {
                using (var lsaWrapper = new LsaWrapper())
                {
                    lsaWrapper.AddPrivileges(account, privilege);
                    return ReturnCodes.NoError;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnauthorizedAccess;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.NotEnoughPrivileges;
            }
        }

        /// <summary>
        /// Makes sure a Windows login exists on the server and is in db_owner. When the login is
        /// missing, it is created and added to the role in the given database. When it exists, it
        /// is added to db_owner only if IS_ROLEMEMBER says it is not a member yet.
        /// </summary>
        public static ReturnCodes CreateSqlLogin(string serverName, string username, string databaseName)
        {
            try
            {
                var connParams = new SqlConnectionParams(serverName, String.Empty, String.Empty,
                        ServerAuthenticationType.NtAuth, "master");

                using (var conn = new SqlServerConnection(connParams))
                {
                    var createLoginSql = @"
                            IF NOT EXISTS (SELECT name FROM master.sys.server_principals WHERE name = '@@LoginName')
                            BEGIN
	                            CREATE LOGIN [@@LoginName] FROM WINDOWS 
		
								USE [@@DatabaseName] 
								EXEC sp_addrolemember N'db_owner', N'@@LoginName'
                            END
							ELSE
							BEGIN
								IF IS_ROLEMEMBER(N'db_owner', N'@@LoginName') = 0
									BEGIN
										EXEC sp_addrolemember N'db_owner', N'@@LoginName'
									END
							END";

                    // The replacement order matters. "[@@LoginName]" is replaced first with the
                    // bracket-escaped name, and the remaining @@LoginName occurrences, all inside
                    // quotes, get the quote-escaped form. For example, DOM\a'b gives [DOM\a'b] in
                    // CREATE LOGIN and N'DOM\a''b' in the quoted literals.
                    conn.Execute(createLoginSql.Replace("[@@LoginName]", "[" + username?.Replace("]", "]]") + "]").Replace("@@LoginName", username?.Replace("'", "''")).Replace("@@DatabaseName", databaseName?.Replace("]", "]]")));

                    return ReturnCodes.NoError;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Drops the database named in the stored settings through a master connection. A server
        /// that fails TestConnection returns ConnectionFailed before any SQL runs.
        /// </summary>
        public static ReturnCodes DropDatabase()
        {
            try
            {
                var databaseServerName = ExternalInfo.Instance.MonitorServerName;
                var databaseName = ExternalInfo.Instance.MonitorDatabaseName;
                var connParams = new SqlConnectionParams(databaseServerName, String.Empty, String.Empty,
                                                            ServerAuthenticationType.NtAuth, "master");

                if (!SqlServerConnection.TestConnection(connParams))
                    return ReturnCodes.ConnectionFailed;

                using (var conn = new SqlServerConnection(connParams))
                {
                    return DropMonitorDatabase(conn, databaseName);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }
        /// <summary>
        /// Drops the database in two statements and returns FailToToDropDatabase on any exception.
        /// </summary>
        public static ReturnCodes DropMonitorDatabase(SqlServerConnection conn, string databaseName)
        {
            try
            {
                // SINGLE_USER WITH ROLLBACK IMMEDIATE rolls back and disconnects other sessions
                // first, so DROP DATABASE is not blocked by open connections.
                var dropSql = "alter database [" + databaseName?.Replace("]", "]]") + "] set single_user with rollback immediate";
                conn.Query<int>(dropSql).FirstOrDefault();

                // The existence test uses the quote-escaped name in a string literal, and the DROP
                // uses the bracket-escaped name, so the same name is escaped correctly in each
                // context.
                dropSql = "IF EXISTS (SELECT name FROM sys.databases WHERE name = '" + databaseName?.Replace("'", "''") + "') DROP DATABASE [" + databaseName?.Replace("]", "]]") + "]";
                conn.Query<int>(dropSql).FirstOrDefault();

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.FailToToDropDatabase;
            }
        }
        /// <summary>
        /// Returns the number of administrator rows with a non-empty password, not a ReturnCodes
        /// value. It returns 0 when the database is missing, empty or not a monitor database, and 0
        /// on any exception. An empty server or database argument switches both names to the stored
        /// settings.
        /// </summary>
        public static int CheckIfAdminExists(string[] args, int timeout = 15)
        {
            try
            {
                int adminExists = 0;
                Logger.Info("Check if admin exists. Arguments count: " + args.Length );
                string MonitorServerName = args[1];
                string MonitorDatabaeName = args[2];
                // Both names are replaced together even when only one is empty, so a stored server
                // is never paired with a database name from the arguments.
                if (Extensions.IsNullOrEmpty(MonitorServerName) || Extensions.IsNullOrEmpty(MonitorDatabaeName))
                {
                    MonitorServerName = ExternalInfo.Instance.MonitorServerName;
                    MonitorDatabaeName = ExternalInfo.Instance.MonitorDatabaseName;
                }

                if (CheckDatabaseExists(MonitorServerName, MonitorDatabaeName, includeEmptyDb: false) ==
                    ReturnCodes.NoError)
                {
                    Logger.Info("Database exists, checking credentials");
                    // Role is compared with the integer value of UserRole.Administrator written as
                    // a string literal, and empty passwords are excluded, so an admin without a
                    // password is not counted.
                    var sql = "SELECT COUNT(*) FROM [SelsaRen].[MonitorUsers] " +
                        $"WHERE Role = '{(int)UserRole.Administrator}' " +
                        $"AND Password <> ''";
                    using (var conn = new SqlServerConnection(new SqlConnectionParams(MonitorServerName, string.Empty, string.Empty,
                                                                ServerAuthenticationType.NtAuth,
                                                                MonitorDatabaeName), timeout))
                    {
                        adminExists = conn.Query<int>(sql).FirstOrDefault();
                    }
                }
                return adminExists;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return 0;
            }
        }

        /// <summary>
        /// Writes the certificate names from SSLCertificatesManager to the file at args[1], one per
        /// line, replacing any existing content.
        /// </summary>
        public static int FindSSLCertificates(string[] args)
        {
            try
            {
                Logger.Info("Find SSL Certificates. Arguments count: " + args.Length);
                var tempFilePath = args[1];
                Logger.Info("Temp storage used:  " + tempFilePath);
                File.WriteAllLines(tempFilePath, SSLCertificatesManager.GetAllCertificatesNames().ToArray());
                return (int)ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return (int)ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Logs a test result in one of four ways. With showTestResult, success logs a SUCCESS
        /// status plus the message tagged Error or Info by isErrorMessageType, and failure logs
        /// FAILED plus the message as an error. Without it, only the message is logged, at Info for
        /// success and Error for failure.
        /// </summary>
        public static int LogTestInfo(bool isTestSuccess, bool isErrorMessageType, string message, bool showTestResult)
        {
            try
            {
                if (showTestResult & isTestSuccess)
                {
                    Logger.LogMessage(LoggingLevel.Info, "Test status", "SUCCESS");
                    Logger.Info("{0} message: '{1}'", isErrorMessageType ? "Error" : "Info", message);
                }
                else if (showTestResult && !isTestSuccess)
                {
                    Logger.LogMessage(LoggingLevel.Info, "Test status", "FAILED");
                    Logger.Error("{0}", message);
                }
                else if (!showTestResult & isTestSuccess)
                {
                    Logger.Info("{0}", message);
                }
                else
                {
                    Logger.Error("{0}", message);
                }

                return (int)ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return (int)ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Returns the first MonitorUsers row whose Username is 'admin', or null when there is
        /// none.
        /// </summary>
        public static MonitorUser GetAdminUser(SqlServerConnection conn)
        {
            var sql = "SELECT * FROM [SelsaRen].[MonitorUsers] " +
                        "WHERE Username = 'admin'";

            return conn.Query<MonitorUser>(sql).FirstOrDefault();
        }

        /// <summary>
        /// Checks an admin password. With fewer than three arguments it uses the stored server and
        /// database and takes the password from args[1]. Otherwise it uses args[1] through args[3].
        /// It returns NoError when the database is missing or empty, or when the stored admin has
        /// no password.
        /// </summary>
        public static ReturnCodes TestUser(string[] args)
        {
            try
            {
                Logger.Info("Testing application user. Arguments count: " + args.Length);
                string MonitorServerName;
                string MonitorDatabaeName;
                string Password;
                if (args.Length < 3)
                {
                    MonitorServerName = ExternalInfo.Instance.MonitorServerName;
                    MonitorDatabaeName = ExternalInfo.Instance.MonitorDatabaseName;
                    Password = args[1];
                }
                else
                {
                    MonitorServerName = args[1];
                    MonitorDatabaeName = args[2];
                    Password = args[3];
                }
                if (CheckDatabaseExists(MonitorServerName, MonitorDatabaeName, includeEmptyDb: false) ==
                    ReturnCodes.NoError)
                {
                    Logger.Info("Database exists, checking credentials");
                    using (var conn = new SqlServerConnection(new SqlConnectionParams(MonitorServerName, string.Empty, string.Empty,
                                                                ServerAuthenticationType.NtAuth,
                                                                MonitorDatabaeName)))
                    {

                        var user = GetAdminUser(conn);

                        // An admin whose stored password is empty accepts any password here.
                        if (!Extensions.IsNullOrEmpty(user.Password))
                        {
                            Logger.Info("Found admin user, checking password");
                            // The candidate record copies the stored Id and fixes Username,
                            // ParentUser and Role. The typed password is encrypted with the same
                            // EncryptPassword that AddUser uses to store it.
                            MonitorUser providedUser = new MonitorUser()
                            {
                                Id = user.Id,
                                Username = "admin",
                                Password = Extensions.EncryptPassword(Password),
                                ParentUser = "SelsaRen",
                                Role = UserRole.Administrator
                            };
                            providedUser.HashCode = providedUser.UserHashCode();
                            // The comparison uses the stored HashCode, not the Password column. A
                            // match needs UserHashCode of the candidate to equal the hash saved by
                            // AddUser.
                            if (user.HashCode != providedUser.HashCode)
                            {
                                return ReturnCodes.UserCredentialsWrong;
                            }
                        }
                    }
                }
                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Updates the admin row's password and HashCode in one statement. The password is replaced
        /// when no password is stored or when a new one is given. Otherwise the stored one is kept
        /// and only the hash is recomputed.
        /// </summary>
        public static ReturnCodes AddUser(SqlServerConnection conn, string adminPassword)
        {
            try
            {
                var user = GetAdminUser(conn);
                // C# evaluates the interpolation holes left to right. The first hole assigns the
                // new encrypted password to user.Password before UserHashCode() runs in the second
                // hole, so the stored hash matches the stored password. Example: a stored password
                // with an empty adminPassword keeps the old value and rehashes it.
                var sql = "UPDATE [SelsaRen].[MonitorUsers] " +
                            $"SET [Password] = '{(user == null || user.Password.IsNullOrEmpty() || !adminPassword.IsNullOrEmpty() ? user.Password = Extensions.EncryptPassword(adminPassword) : user.Password)}', " +
                                $"[HashCode] = '{user.UserHashCode()}' " +
                            $"WHERE Id = '{user.Id}'";

                conn.Execute(sql);

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Tests whether a port can be used for HTTP. The stored web port passes at once. Otherwise
        /// a bind failure gives PortIsInUse, and a port in UNSAFE_PORTS gives
        /// HttpPortIsUnsafeConfirm when isAutomaticTest is "1" and PortIsUnsafe otherwise. A
        /// non-numeric port throws FormatException, which RunInteractive turns into UnknownError.
        /// </summary>
        public static ReturnCodes TestPort(string port, string isAutomaticTest = "0")
        {
            // The test binds to the first address that DNS returns for localhost. The lookup is
            // outside the try, so a failure here reaches RunInteractive's general catch.
            var ipAddress = Dns.GetHostEntry("localhost").AddressList[0];
            Logger.Info("Checking port status on: " + ipAddress);
            try
            {
                if (ExternalInfo.IsExternalInfoFileExists())
                {
                    // The configured port returns before the bind test, so re-checking it passes
                    // even while the running service holds it.
                    if (ExternalInfo.Instance.WebPort == Convert.ToInt32(port))
                    {
                        return ReturnCodes.NoError;
                    }
                }

                // Start throws SocketException when the address and port cannot be bound. The
                // listener is stopped at once because the bind is the whole test.
                TcpListener tcpListener = new TcpListener(ipAddress, Convert.ToInt32(port));
                tcpListener.Start();
                tcpListener.Stop();
                // The unsafe-port check runs only after the bind succeeds, so a port that is both
                // busy and listed reports PortIsInUse.
                if (UNSAFE_PORTS.Contains(port))
                {
                    if (isAutomaticTest == "1")
                    {
                        return ReturnCodes.HttpPortIsUnsafeConfirm;
                    }
                    return ReturnCodes.PortIsUnsafe;
                }
                return ReturnCodes.NoError;
            }
            catch (SocketException ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.PortIsInUse;
            }
        }

        /// <summary>
        /// Registers an HTTPS endpoint with HTTP.sys through netsh: a URL reservation for Everyone,
        /// then a certificate binding under the fixed application id. Each netsh call runs to
        /// completion before the next.
        /// </summary>
        private static void RegisterHttps(string httpsPort, string siteName, string certHash)
        {
            var appGuid = "d74e615d-febf-45d6-83b9-0addce68dac5";
           
            // The reservation is added first so the host:port pair is reserved before the
            // certificate binding for that pair.
            ExecuteExternalProcess("netsh", "http add urlacl url=https://" + siteName + ":" + httpsPort + "/ user=Everyone");
            
            // A site name that parses as an IP address is bound with ipport. Any other name is
            // bound with hostnameport, which also needs certstorename.
            if (IPAddress.TryParse(siteName, out IPAddress address))
            {
                ExecuteExternalProcess(
                    "netsh", "http add sslcert appid ={" + appGuid + "} ipport=" + siteName + ":" + httpsPort + " certhash=" + certHash + " ");
            }
            else
            {
                ExecuteExternalProcess(
                    "netsh", "http add sslcert appid ={" + appGuid + "} hostnameport=" + siteName + ":" + httpsPort + " certhash=" + certHash + " certstorename=my");
            }
        }

        /// <summary>
        /// Removes the certificate binding, then the URL reservation, the reverse of RegisterHttps.
        /// </summary>
        private static void UnregisterHttps(string httpsPort, string siteName)
        {
            ExecuteExternalProcess("netsh",
                "http delete sslcert hostnameport =" + siteName + ":" + httpsPort);
            ExecuteExternalProcess("netsh",
                "http delete urlacl url=https://" + siteName + ":" + httpsPort + "/");
        }

        /// <summary>
        /// Binds a certificate to an HTTPS port for args[2] on port args[1], using the certificate
        /// named in args[3]. Only SocketException is caught here. A missing argument or certificate
        /// error goes up to RunInteractive's catches.
        /// </summary>
        public static ReturnCodes OpenHttpsPort(string[] args)
        {
            try
            {
                Logger.Info(string.Format("Taking arguments: {0} ", args.Length));
                var port = args[1];
                var siteName = args[2];
                var certificateName = args[3];

                Logger.Info("Getting certhash : " + certificateName);
                var certHash = SSLCertificatesManager.GetCertificatHash(certificateName);
                Logger.Info("Using certhash : " + certificateName);

                RegisterHttps(port, siteName, certHash);

                return ReturnCodes.NoError;
            }
            catch (SocketException ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Tests an HTTPS port by binding it, registering and then unregistering the netsh
        /// bindings, and checking UNSAFE_PORTS. A bind failure here gives UnknownError, not
        /// PortIsInUse. An unsafe port gives HttpsPortIsUnsafeConfirm (-24) when args[4] is "1",
        /// and PortIsUnsafe otherwise.
        /// </summary>
        public static ReturnCodes TestHttpsPort(string[] args)
        {
            try
            {
                var ipAddress = Dns.GetHostEntry("localhost").AddressList[0];
                Logger.Info("Checking port status on: " + ipAddress);
                var httpsPort = args[1];
                var siteName = args[2];
                var certificateName = args[3];
                var isAutomaticTest = args[4];
                Logger.Info("Getting certhash : " + certificateName);
                var certHash = SSLCertificatesManager.GetCertificatHash(certificateName);
                Logger.Info("Using certhash : " + certificateName);
                TcpListener tcpListener = new TcpListener(ipAddress, Convert.ToInt32(httpsPort));
                tcpListener.Start();
                tcpListener.Stop();

                // ExecuteExternalProcess returns NoError whenever netsh starts and exits, and its
                // return value is not read here, so netsh errors do not change this method's
                // result.
                RegisterHttps(httpsPort, siteName, certHash);
                UnregisterHttps(httpsPort, siteName);

                if (UNSAFE_PORTS.Contains(httpsPort))
                {
                    if (isAutomaticTest == "1")
                        return ReturnCodes.HttpsPortIsUnsafeConfirm;
                    else
                        return ReturnCodes.PortIsUnsafe;
                }
                return ReturnCodes.NoError;
            }
            catch (SocketException ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Starts the program without a window and blocks until it exits. It returns UnknownError
        /// only when the start or wait throws. The program's exit code is not read.
        /// </summary>
        private static ReturnCodes ExecuteExternalProcess(string name, string arguments)
        {
            try
            {
                Logger.Info("Exec " + name + " " + arguments);
                System.Diagnostics.Process user = System.Diagnostics.Process.Start(new ProcessStartInfo(name) { CreateNoWindow = true, Arguments = arguments });
                user.WaitForExit();
                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Matched by exact string against the port text the caller passed, so "21" matches but
        /// "021" does not.
        /// </summary>
        public static readonly string[] UNSAFE_PORTS = new string[] { "1", "7", "9", "11", "13", "15", "17", "19",
                                                            "20", "21", "22", "23", "25", "37", "42", "43", "53", "77",
                                                            "79", "87", "95", "101", "102", "103", "104", "109", "110", "111",
                                                            "113", "115", "117", "119", "123", "135", "139",
                                                            "143", "179", "389", "465", "512", "513", "514", "515",
                                                            "526", "530", "531", "532", "540", "556", "563",
                                                            "587", "601", "636", "993", "995", "2049", "3659", "4045", "6000", "6665",
                                                            "6666", "6667", "6668", "6669"};

        /// <summary>
        /// Opens inbound TCP on the port for the web service, always under the same rule name,
        /// after the old rule is removed. Windows major version 6 and above use advfirewall syntax
        /// with the description. Older systems use the legacy portopening form, which takes no
        /// description.
        /// </summary>
        public static ReturnCodes OpenWebServicePort(string port, string description)
        {
            //Delete existing rule here to ignore old rule and to allow changing the port
            DeleteFirewallRule(WEB_FIREWALL_RULE);

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("netsh");
                psi.CreateNoWindow = true;
                // In the format string, {1} is the rule name, {0} the port and {2} the
                // description. The order differs from the argument list.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    psi.Arguments =
                        String.Format(
                            "advfirewall firewall add rule name=\"{1}\" dir=in action=allow protocol=TCP localport={0} profile=Any description=\"{2}\"",
                            port, WEB_FIREWALL_RULE, description);
                }
                else
                {
                    psi.Arguments = $"firewall add portopening TCP {port} \"{WEB_FIREWALL_RULE}\"";
                }

                System.Diagnostics.Process user = System.Diagnostics.Process.Start(psi);
                user.WaitForExit();

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Deletes the named firewall rule with the same version split as OpenWebServicePort. The
        /// netsh exit code is not read, so deleting a rule that does not exist still returns
        /// NoError.
        /// </summary>
        static ReturnCodes DeleteFirewallRule(string ruleName)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("netsh");
                psi.CreateNoWindow = true;
                if (Environment.OSVersion.Version.Major >= 6)
                    psi.Arguments = $"advfirewall firewall delete rule name=\"{ruleName}\"";
                else
                    psi.Arguments = $"firewall delete \"{ruleName}\"";

                System.Diagnostics.Process user = System.Diagnostics.Process.Start(psi);
                user.WaitForExit();

                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Removes the custom deadlock extended events through Communication.Invoke. A failure is
        /// logged and returned as UnknownError, and UninstallService does not check that result.
        /// </summary>
        static ReturnCodes DeleteCustomExtendedEvents()
        {
            try
            {
                Communication.Invoke.DeleteAllSelsaRenDeadlockEvents();
                return ReturnCodes.NoError;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return ReturnCodes.UnknownError;
            }
        }

        /// <summary>
        /// Returns the argument at index, or an empty string when args is null or the index is past
        /// the end.
        /// </summary>
        static string SafeTakeArguments(string[] args, int index)
        {
            if (args == null || index >= args.Length)
                return string.Empty;
            else
                return args[index];
        }

        /// <summary>
        /// Sets the stored connection and web settings from the arguments and rewrites the URL
        /// shortcut. It returns NoError even when parsing or saving throws, because the exception
        /// is only logged. With fewer than seven arguments, the server and database come from the
        /// stored settings and args[1]..args[5] are the web values. Otherwise args[1]..args[7] are
        /// all read.
        /// </summary>
        public static ReturnCodes SaveExternalInfo(string[] args)
        {
            try
            {
                string databaseServerName;
                string databaseName;
                string useHttp;
                string useHttps;
                string httpPort;
                string httpsPort;
                string siteName;
                if (args.Length < 7)
                {
                    Logger.Info("Saving external info. Arguments count < 7");
                    databaseServerName = ExternalInfo.Instance.MonitorServerName;
                    databaseName = ExternalInfo.Instance.MonitorDatabaseName;
                    useHttp = SafeTakeArguments(args, 1);
                    useHttps = SafeTakeArguments(args, 2);
                    httpPort = SafeTakeArguments(args, 3);
                    httpsPort = SafeTakeArguments(args, 4);
                    siteName = SafeTakeArguments(args, 5);
                }
                else
                {
                    Logger.Info("Saving external info. Arguments count = 7");
                    // With exactly seven arguments, index 7 is past the end, so siteName becomes
                    // an empty string.
                    databaseServerName = SafeTakeArguments(args, 1);
                    databaseName = SafeTakeArguments(args, 2);
                    useHttp = SafeTakeArguments(args, 3);
                    useHttps = SafeTakeArguments(args, 4);
                    httpPort = SafeTakeArguments(args, 5);
                    httpsPort = SafeTakeArguments(args, 6);
                    siteName = SafeTakeArguments(args, 7);
                }

                Logger.Info("Server: " + databaseServerName + " Database: " + databaseName + " HttpPort: " + httpPort + " HttpsPort: " + httpsPort + " siteName: " + siteName + " useHttp: " + useHttp + " useHttps: " + useHttps);
                // Convert.ToInt32 and Convert.ToBoolean throw FormatException on the empty string
                // that SafeTakeArguments returns for a missing argument. In that case Initialize
                // and SaveUrl are skipped, and the method still returns NoError.
                ExternalInfo.Instance.Initialize(databaseServerName, databaseName, Convert.ToInt32(httpPort), Convert.ToInt32(httpsPort), siteName,
                    Convert.ToBoolean(useHttp), Convert.ToBoolean(useHttps));
                SaveUrl();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            return ReturnCodes.NoError;
        }

        public static void SaveUrl()
        {
            var path = FileSystem.MonitorUrlShortcut;
            FileSystem.DeletePath(path);
            try
            {
                // The shortcut always uses the http scheme and WebPort, whatever the useHttps
                // setting.
                string[] data = new[] {"[InternetShortcut]",
                                        $"URL=http://{ExternalInfo.Instance.WebHost}:{ExternalInfo.Instance.WebPort}"};

                File.WriteAllLines(path, data);
                FileSystem.SetAllAccess(path);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}
