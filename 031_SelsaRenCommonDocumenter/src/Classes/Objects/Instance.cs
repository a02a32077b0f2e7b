/*
 * Instance gathers and documents the server-level data reached through one SQL Server connection.
 * It reads server properties and the database list, keeps the chosen databases as LiveDatabase
 * objects, and writes the server overview and object index HTML pages. Reload runs
 * ReloadServerProperties before ReloadServerObjects, because the properties step sets
 * CompatibilityLevel and EditionVersion, which later queries and the collection filters read. Each
 * Connect, ExecuteScalar, ExecuteQuery and Execute call is made inside lock (DbMutex.Mutex), and
 * methods that open a connection themselves close it in a finally block. Progress from child
 * objects is re-raised through this object's events, and StatusReporting.StopProcess is polled
 * between steps to abort with UserBrokenProcessException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// One server connection: its cached server properties, its server object collections keyed by
    /// ObjectType, and the databases selected for documentation. CompareTo orders instances by
    /// TrueServerName.
    /// </summary>
    public class Instance : BaseInstance, IComparable
    {
        /// <summary>
        /// Re-raised with this instance as sender whenever a database or an IServers collection
        /// reports progress during ReloadObjectsList(ObjectType) or
        /// ReloadServerObjectsList(ObjectType).
        /// </summary>
        public event EventHandler IncrementProgress;
        public event InitProgressEventHandler InitProgress;

        /// <summary>
        /// GetServerEdition searches the edition text for these substrings, and the first one found
        /// decides the SqlEdition.
        /// </summary>
        private const string AZURE = "Azure";
        private const string AZURE_VERSION_11 = "Microsoft SQL Azure (RTM) - 11.";
        private const string BI = "Business Inteligence";
        private const string DEVELOPER = "Developer";
        private const string ENTERPRISE = "Enterprise";
        private const string EXPRESS = "Express";
        /// <summary>
        /// Single-value queries used by ReloadServerProperties and GetServerEdition; SRV_EDITION is
        /// the column alias that QUERY_EDITION returns.
        /// </summary>
        private const string QUERY_COLLATION = "select  SERVERPROPERTY('Collation') Collation";
        private const string QUERY_MAX_PARALLELISM = "SELECT value_in_use FROM sys.configurations WHERE name = 'max degree of parallelism'";
        private const string QUERY_EDITION = "SELECT serverproperty ('edition') as ServerEdition";
        private const string QUERY_MACHINE_NAME = "select  SERVERPROPERTY('MachineName')";
        private const string QUERY_SRV_INSTANCE_NAME = "select SERVERPROPERTY('InstanceName')";
        private const string QUERY_SRV_NAME = "select @@SERVERNAME";
        private const string SRV_EDITION = "ServerEdition";
        private const string STANDARD = "Standard";
        private const string WORKGROUP = "Workgroup";

        /// <summary>
        /// Builds empty containers and registers the eight server object collections before
        /// anything is loaded; properties stay unset until Reload or ReloadDatabaseList has run.
        /// </summary>
        public Instance(DocOptions commonOptions) : base(commonOptions)
        {
            ServerConfigurations = new SortedList<string, string>();
            DbSelection = new DatabaseSelection<ShortDatabaseInfo>(false);
            Databases = new SortedList<string, LiveDatabase>(StringComparer.OrdinalIgnoreCase);

            // Each collection gets this instance as its owner, and the ObjectType keys registered
            // here are the ones every later loop over ServerObjectCollections walks.
            ServerObjectCollections.Add(ObjectType.BackupDevice, new BackupDeviceCollection(this));
            ServerObjectCollections.Add(ObjectType.Credential, new CredentialCollection(this));
            ServerObjectCollections.Add(ObjectType.LinkedServer, new LinkedServerCollection(this));
            ServerObjectCollections.Add(ObjectType.Login, new LoginCollection(this));
            ServerObjectCollections.Add(ObjectType.Alert, new AlertCollection(this));
            ServerObjectCollections.Add(ObjectType.Job, new JobCollection(this));
            ServerObjectCollections.Add(ObjectType.Operator, new OperatorCollection(this));
            ServerObjectCollections.Add(ObjectType.ServerRole, new ServerRoleCollection(this));
            IsTempServer = false;

            // The selectable server object types come from the Sql2005 list no matter what server
            // is connected; the collection filters then compare each collection's
            // StartCompatibility with CompatibilityLevel.
            Objects = new ObjectSelection(SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).ToArray(), commonOptions.SrvObjectTypeSelection);
        }

        public string CollationInfo { get; private set; }
        public SqlVersion CompatibilityLevel { get; private set; }
        public SortedList<string, LiveDatabase> Databases { get; private set; }
        public DatabaseSelection<ShortDatabaseInfo> DbSelection { get; private set; }
        public SqlEdition EditionVersion { get; private set; }
        public bool IsCaseSensitive { get; private set; }
        /// <summary>
        /// True only when exactly one database was selected through ReloadMainDatabaseList.
        /// </summary>
        public bool IsSingleDatabase
        {
            get { return Databases.Count == 1; }
        }
        public bool IsTempServer { get; set; }
        public string MaxParallelism { get; private set; }
        public string ServerCodePage { get; private set; }
        public string ServerCollation { get; private set; }
        /// <summary>
        /// Configuration name to value pairs from master..sysconfigures, refilled by
        /// ReloadServerProperties and left empty for Azure.
        /// </summary>
        internal SortedList<string, string> ServerConfigurations { get; }
        public string ServerHostName { get; private set; }
        public bool ServerIsClustered { get; private set; }
        public bool ServerIsFullTextInstalled { get; private set; }
        public string ServerLanguage { get; private set; }
        public string ServerName { get; private set; }
        public string ServerServiceName { get; private set; }
        public string ServerVersionString { get; private set; }
        public string TrueServerName { get; private set; }

        #region IComparable implementation

        /// <summary>
        /// Compares TrueServerName with the current culture. An argument that is not an Instance
        /// throws InvalidCastException, and a null argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return string.Compare(TrueServerName, ((Instance)obj).TrueServerName, StringComparison.CurrentCulture);
        }

        #endregion IComparable implementation

        /// <summary>
        /// Maps the connection's major version number to a SqlVersion. For example, 140 gives
        /// Sql2017. Azure connections, any version not listed (such as 160) and any exception all
        /// give SqlAzure.
        /// </summary>
        public static SqlVersion GetServerCompatibility(MsSQLConnection db)
        {
            try
            {
                // The Azure check comes first, so an Azure connection never reaches the version
                // switch.
                if (db.IsSQLAzure) return SqlVersion.SqlAzure;
                
                switch (db.ServerVersion)
                {
                    case 150:
                        return SqlVersion.SqlVnext;
                    case 140:
                        return SqlVersion.Sql2017;
                    case 130:
                        return SqlVersion.Sql2016;
                    case 120:
                        return SqlVersion.Sql2014;
                    case 110:
                        return SqlVersion.Sql2011;
                    case 100:
                        return SqlVersion.Sql2008;
                    case 90:
                        return SqlVersion.Sql2005;
                    case 80:
                        return SqlVersion.Sql2000;
                    case 70:
                        return SqlVersion.Sql7;
                }
            }
            catch
            {
                return SqlVersion.SqlAzure;
            }
            return SqlVersion.SqlAzure;
        }
        /// <summary>
        /// Opens a separate connection for the session, reuses the connection-based overload, and
        /// closes the connection in finally. A failed Connect is caught and also reported as
        /// SqlAzure.
        /// </summary>
        public static SqlVersion GetServerCompatibility(MsSQLConnectionInfo session)
        {
            SqlVersion result;
            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.Connect();
                }
                result = GetServerCompatibility(db);
            }
            catch
            {
                result = SqlVersion.SqlAzure;
            }
            finally
            {
                // This runs even when Connect failed, so the connection object must exist. That
                // holds because it is created before the try.
                db.Connection.Close();
            }
            return result;
        }
        /// <summary>
        /// Reads the edition text with QUERY_EDITION and classifies it by substring. The checks run
        /// in a fixed order, so text such as "Enterprise Evaluation Edition" returns Enterprise
        /// before any later marker is tried.
        /// </summary>
        public static SqlEdition GetServerEdition(MsSQLConnection db)
        {
            try
            {
                DataTable result;

                lock (DbMutex.Mutex)
                {
                    result = db.ExecuteQuery(QUERY_EDITION);
                }

                // An empty result makes Rows[0] throw; the catch below turns that, like any other
                // query error, into Standard.
                string edition = result.Rows[0][SRV_EDITION].ToString();
                if (edition.Contains(ENTERPRISE))
                {
                    return SqlEdition.Enterprise;
                }
                if (edition.Contains(BI))
                {
                    return SqlEdition.BusinessInteligence;
                }

                if (edition.Contains(DEVELOPER))
                {
                    return SqlEdition.Developer;
                }

                if (edition.Contains(STANDARD))
                {
                    return SqlEdition.Standard;
                }
                if (edition.Contains(WORKGROUP))
                {
                    return SqlEdition.Workgroup;
                }
                if (edition.Contains(EXPRESS))
                {
                    return SqlEdition.Express;
                }
                if (edition.Contains(AZURE))
                {
                    return SqlEdition.Azure;
                }
            }
            catch
            {
                return SqlEdition.Standard;
            }
            // Edition text that matches none of the markers also falls back to Standard.
            return SqlEdition.Standard;
        }
        /// <summary>
        /// Opens a temporary connection and returns true only when it is Azure and its formatted
        /// version text contains AZURE_VERSION_11. Non-Azure servers and connection errors return
        /// false.
        /// </summary>
        public static bool IsAzureVersion11(MsSQLConnectionInfo session)
        {
            MsSQLConnection db = new MsSQLConnection(session);
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.Connect();
                }

                if (db.IsSQLAzure)
                {
                    return db.FormatedSQLServerVersion.Contains(AZURE_VERSION_11);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                db.Connection.Close();
            }
            return false;
        }
        
        /// <summary>
        /// Compares only the server names, lowercased with the current culture, so "SRV1" and
        /// "srv1" are equal whatever database each info names.
        /// </summary>
        public static bool IsEqual(MsSQLConnectionInfo dbInfo1, MsSQLConnectionInfo dbInfo2)
        {
            return dbInfo1.ServerName.ToLower(System.Globalization.CultureInfo.CurrentCulture) == dbInfo2.ServerName.ToLower(System.Globalization.CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Opens CommonDatabase, rebuilds Databases from the given selection, and closes the
        /// connection under the lock even if the rebuild throws.
        /// </summary>
        public void ReloadMainDatabaseList(ListOfDatabasesDictionary<ShortDatabaseInfo> selectedDatabase)
        {
            MsSQLConnection db = CommonDatabase;
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.Connect();
                }

                ReloadMainDatabaseList(db, selectedDatabase);
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    db.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Estimates progress units for one object type. For a database-level type, each database
        /// contributes its object count plus 20, and a count of 0 is first raised to 20. Two
        /// databases with 0 and 100 objects give (20+20) + (100+20) = 160.
        /// </summary>
        public long TotalObjectsCount(ObjectType ot)
        {
            long result = 0;

            if (SqlObjectUtil.AllObjectTypes.Contains(ot))
            {
                foreach (var database in Databases.Values)
                {
                    // The database count is read from each database's own connection info, and
                    // server-level counts below use ServerInfo.
                    long currentDatabaseObjectsCount = Utilities.GetTotalObjectsCount(database.DatabaseInfo, ot, true);
                    if (currentDatabaseObjectsCount == 0)
                    {
                        currentDatabaseObjectsCount = 20;
                    }
                    currentDatabaseObjectsCount += 20;

                    result += currentDatabaseObjectsCount;
                }
            }
            else if (SqlObjectUtil.GetServerObjectTypes(CompatibilityLevel).Contains(ot))
            {
                // Server object types are counted through the server-specific helper, with no
                // padding added.
                result = Utilities.GetTotalServerObjectsCount(ServerInfo, ot);
            }
            else
            {
                // Types that are neither database-level nor server-level for this
                // CompatibilityLevel are counted against the server connection with the generic
                // helper.
                result = Utilities.GetTotalObjectsCount(ServerInfo, ot, true);
            }
            return result;
        }
        /// <summary>
        /// Writes the server object index page, optionally the ServerOverview page, and then each
        /// qualifying server collection's pages, adding TOC entries as it goes. The
        /// HtmlFilesRelations Enter/Leave pair brackets the whole run, and Leave is in finally so
        /// an abort or error still releases it.
        /// </summary>
        internal void DocumentServerObjects(ChmToc toc, ChmHhp hhp, DocFiles files, ChmIndex index, StatusReporting status)
        {
            try
            {
                // The index page is written first and unconditionally, so the "Server info" TOC
                // entry added below always has a target.
                HtmlFilesRelations.Instance.Enter();
                PrepareObjectIndexFile(files);

                // True when at least one collection passes the same filter used for documenting:
                // type analyzable in Objects, supported by CompatibilityLevel, and not a server
                // engine object or sub-object type.
                bool hasServerObject = ServerObjectCollections.Keys.Select(ot => new { ot, oCollection = ServerObjectCollections[ot] })
                                            .Where(a => Objects.IsAnalyzableType[a.ot] &&
                                                        CompatibilityLevel >= a.oCollection.StartCompatibility &&
                                                        !SqlObjectUtil.IsServerEngineObjectType(a.ot) &&
                                                        !SqlObjectUtil.IsServerEngineSubObjectType(a.ot))
                                            .Select(a => a.ot).FirstOrDefault() != default(ObjectType);
                // The "Server info" node appears if there are server objects to list or server
                // properties are being documented.
                if (hasServerObject || CommonOptions.SvrOptions.Properties)
                {
                    toc.Add2ServerToc("Server info", files.GetServerUrl("srv_object_index.htm"), 1, "zzzServerInfo");
                }
                // The ServerOverview.htm file is always added to the help project when properties
                // are on, even when DocumentServerProperties below leaves its template mostly
                // unfilled.
                if (CommonOptions.SvrOptions.Properties)
                {
                    hhp.AddFile("ServerOverview.htm");

                    StringBuilder content = new StringBuilder(Templates.Instance["ServerOverview.htm"]);
                    // Only this branch fills the name, property, configuration and database
                    // placeholders; the HREF placeholders below are replaced either way.
                    if (CommonOptions.DocumentServerProperties)
                    {
                        toc.Add2ServerToc("Server information", files.GetServerUrl("ServerOverview.htm"), 2, "zServerInformation");
                        status.NextOverall(string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.Source, ServerInfo.ServerName) + strings.DocumentingServerLevelInformation);
                        // StopProcess is checked before the long template work, so a cancel
                        // requested earlier aborts before anything is written.
                        if (status.StopProcess) throw new UserBrokenProcessException();


                        // Hides each type's block in the overview template when that type is not
                        // analyzable or its collection needs a newer CompatibilityLevel. Unlike
                        // PrepareObjectIndexFile, spaces in the uppercased plural name are kept in
                        // the block name here.
                        foreach (ObjectType ot in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(x => !SqlObjectUtil.IsServerEngineObjectType(x) && !SqlObjectUtil.IsServerEngineSubObjectType(x)))
                        {
                            HtmlHelper.DisableBlock(content, SqlObjectUtil.GetObjectTypeStringPlural(ot).ToUpper(System.Globalization.CultureInfo.CurrentCulture),
                                !(Objects.IsAnalyzableType[ot] && CompatibilityLevel >= ServerObjectCollections[ot].StartCompatibility));
                        }

                        content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(CommonOptions));
                        content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(CommonOptions));
                        content.Replace("<!--NAME-->", ServerName);
                        content.Replace("<!--HOSTNAME-->", ServerHostName);
                        content.Replace("<!--TRUE_NAME-->", TrueServerName);

                        StringBuilder properties = new StringBuilder();
                        properties.Append(HtmlHelper.MakeRow("Code page", ServerCodePage, true));
                        properties.Append(HtmlHelper.MakeRow("Network name", ServerHostName, true));
                        properties.Append(HtmlHelper.MakeRow("Language", ServerLanguage, true));
                        properties.Append(HtmlHelper.MakeRow("Maximum degree of parallelism", MaxParallelism, true));

                        // The service name, instance name, collation, clustering and full-text
                        // rows are added only when CompatibilityLevel compares greater than
                        // (SqlVersion)(-110); the four rows above are always present.
                        if (CompatibilityLevel > (SqlVersion)(-110))
                        {
                            properties.Append(HtmlHelper.MakeRow("Service name", ServerServiceName, true));
                            properties.Append(HtmlHelper.MakeRow("Instance name", ServerName, true));
                            properties.Append(HtmlHelper.MakeRow("Collation", ServerCollation, true));
                            properties.Append(HtmlHelper.MakeRow("Is clustered", HtmlHelper.MakeBoolImageString(ServerIsClustered), true));
                            properties.Append(HtmlHelper.MakeRow("Is full text search installed", HtmlHelper.MakeBoolImageString(ServerIsFullTextInstalled), true));
                        }
                        content.Replace("<!--PROPERTIES-->", properties.ToString());

                        string v = ServerVersionString;
                        content.Replace("<!--@@VERSION-->", v);
                        StringBuilder config = new StringBuilder();
                        // Azure has no ServerConfigurations entries (ReloadServerProperties skips
                        // them), so its configuration block is disabled instead of filled.
                        if (CompatibilityLevel != SqlVersion.SqlAzure)
                        {
                            foreach (string key in ServerConfigurations.Keys)
                            {
                                config.Append(HtmlHelper.MakeRow(key, ServerConfigurations[key], true));
                            }
                            content.Replace("<!--CONFIGURATION-->", config.ToString());
                        }
                        else
                        {
                            HtmlHelper.DisableBlock(content, "CONFIGURATION", true);
                        }
                        StringBuilder databases = new StringBuilder();
                        // Lists every database in DbSelection.AllDatabases, which after
                        // ReloadDatabaseList holds only databases with access, not just the ones
                        // chosen for documentation.
                        foreach (ShortDatabaseInfo sd in DbSelection.AllDatabases.Values)
                        {
                            string dbname = sd.Name;
                            string owner = sd.Owner;
                            bool system = sd.IsSystem;

                            databases.Append("<tr>\n");
                            databases.Append(HtmlHelper.TableCell(HtmlHelper.GetObjectImage(ObjectType.Database)));
                            databases.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefDatabase(dbname, this, files)));
                            databases.Append(HtmlHelper.TableCell(owner));
                            databases.Append(HtmlHelper.MakeBoolImageRow(system));
                            databases.Append("</tr>\n");
                        }
                        // The DATABASES block is chosen according to whether the list is empty,
                        // and the total count is filled in below.
                        HtmlHelper.SelectBlock(content, "DATABASES", DbSelection.AllDatabases.Count == 0);
                        content.Replace("<!--DATABASE_LIST-->", databases.ToString());
                        content.Replace("<!--TOTAL_DATABASES-->", DbSelection.AllDatabases.Count.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    }
                    // Each server collection link becomes a real link or an empty string; see
                    // ReplaceContent for the rule.
                    ReplaceContent(content, ObjectType.Alert, "<!--HREF_ALERTS-->", "Alerts.htm", "Alerts");
                    ReplaceContent(content, ObjectType.BackupDevice, "<!--HREF_BACKUP_DEVICES-->", "BackupDevices.htm", "Backup devices");
                    ReplaceContent(content, ObjectType.Credential, "<!--HREF_CREDENTIALS-->", "Credentials.htm", "Credentials");
                    ReplaceContent(content, ObjectType.Job, "<!--HREF_JOBS-->", "Jobs.htm", "Jobs");
                    ReplaceContent(content, ObjectType.LinkedServer, "<!--HREF_LINKED_SERVERS-->", "LinkedServers.htm", "Linked servers");
                    ReplaceContent(content, ObjectType.Login, "<!--HREF_LOGINS-->", "Logins.htm", "Logins");
                    ReplaceContent(content, ObjectType.Operator, "<!--HREF_OPERATORS-->", "Operators.htm", "Operators");
                    ReplaceContent(content, ObjectType.ServerRole, "<!--HREF_SERVER_ROLES-->", "ServerRoles.htm", "Server roles");
                    string destinationFile = files.GetServerPath("ServerOverview.htm");
                    files.WriteResultFile(destinationFile, content.ToString(), new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty));
                }
                // Same qualifying filter as hasServerObject. Each collection writes its own pages
                // and TOC and index entries, with StopProcess checked before and after, so a
                // cancel takes effect between collections.
                foreach (IBaseCollection oCollection in ServerObjectCollections.Keys.Select(ot => new { ot, oCollection = ServerObjectCollections[ot] })
                                                                            .Where(a => Objects.IsAnalyzableType[a.ot] &&
                                                                                        CompatibilityLevel >= a.oCollection.StartCompatibility &&
                                                                                        !SqlObjectUtil.IsServerEngineObjectType(a.ot) &&
                                                                                        !SqlObjectUtil.IsServerEngineSubObjectType(a.ot))
                                                                            .Select(a => a.oCollection))
                {
                    status.NextOverall(string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.Source, ServerInfo.ServerName) + oCollection.DocumentingString);

                    if (status.StopProcess) throw new UserBrokenProcessException();

                    oCollection.Documenting(CommonOptions, files, status, toc, index, null);
                    if (status.StopProcess) throw new UserBrokenProcessException();
                }
                // Closes the server TOC section opened by Add2ServerToc only after all collections
                // have added their entries.
                toc.CloseServerToc();
            }
            finally
            {
                // Always paired with the Enter at the start of the try, including on
                // UserBrokenProcessException.
                HtmlFilesRelations.Instance.Leave();
            }
        }
        /// <summary>
        /// Full server reload: properties and database list first, then the metadata of each
        /// qualifying server collection, all over one CommonDatabase connection that is closed
        /// under the lock afterwards.
        /// </summary>
        internal void Reload(StatusReporting status)
        {
            MsSQLConnection db = CommonDatabase;
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.Connect();
                }

                // Must run before ReloadServerObjects, because the collection filter there reads
                // the CompatibilityLevel that this call sets.
                ReloadServerProperties(db, status);
                ReloadServerObjects(db, status);
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    db.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Refreshes only the database list, using the connection timeout from DocAppOptions, and
        /// closes CommonDatabase in finally.
        /// </summary>
        internal void ReloadDatabaseList()
        {
            try
            {
                // The timeout is set on the connection info before Connect, so it applies to this
                // connection attempt.
                CommonDatabase.DatabaseInfo.Timeout = DocAppOptions.Instance.ConnectionTimeout;

                lock (DbMutex.Mutex)
                {
                    CommonDatabase.Connect();
                }

                ReloadDatabaseList(CommonDatabase);
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    CommonDatabase.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Makes Databases match selectedDatabase. Entries no longer selected are removed. Selected
        /// names that exist in DbSelection.AllDatabases but are not yet loaded get a new
        /// LiveDatabase with a copy of db's connection info. Already loaded ones have their
        /// connection info refreshed. Selected names unknown to AllDatabases and not loaded are
        /// ignored.
        /// </summary>
        internal void ReloadMainDatabaseList(MsSQLConnection db, ListOfDatabasesDictionary<ShortDatabaseInfo> selectedDatabase)
        {
            if (Databases == null)
            {
                Databases = new SortedList<string, LiveDatabase>(IsCaseSensitive ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase);
            }

            // ToList materialises the doomed entries first, because removing from the SortedList
            // while enumerating it would throw.
            foreach (LiveDatabase database in Databases.Values.Where(database => !selectedDatabase.Contains(database.DatabaseInfo.DatabaseName)).ToList())
            {
                Databases.Remove(database.DatabaseInfo.DatabaseName);
            }
            foreach (string dbName in selectedDatabase.Keys)
            {
                // A name is added only if the last ReloadDatabaseList kept it, which means it was
                // found on the server and access was granted.
                if (DbSelection.AllDatabases.Contains(dbName) && !Databases.ContainsKey(dbName))
                {
                    // Each LiveDatabase gets its own copy of the server connection info with
                    // DatabaseName switched to that database.
                    MsSQLConnectionInfo dbInfo = new MsSQLConnectionInfo();
                    dbInfo.CopyFrom(db.DatabaseInfo);
                    dbInfo.DatabaseName = dbName;

                    LiveDatabase newDatabase = new LiveDatabase(dbInfo, this, CommonOptions);
                    Databases.Add(dbName, newDatabase);
                }
                else if (Databases.ContainsKey(dbName))
                {
                    // CopyFrom overwrites DatabaseName with the server connection's one, so the
                    // next line must set it back.
                    Databases[dbName].DatabaseInfo.CopyFrom(db.DatabaseInfo);
                    Databases[dbName].DatabaseInfo.DatabaseName = dbName;
                }
            }
        }

        /// <summary>
        /// Reloads object lists without progress reporting.
        /// </summary>
        internal void ReloadObjectsList()
        {
            ReloadObjectsList(null);
        }
        /// <summary>
        /// Reloads each loaded database's object list, then the server collections' lists through
        /// their own connection.
        /// </summary>
        internal void ReloadObjectsList(StatusReporting status)
        {
            foreach (LiveDatabase database in Databases.Values)
            {
                database.ReloadDatabaseObjectsList(status);
            }
            ReloadServerObjectsList();
        }
        /// <summary>
        /// Database-level types are reloaded in every database, with this instance forwarding their
        /// progress events. Any other type is treated as a server type and goes to
        /// ReloadServerObjectsList(ot).
        /// </summary>
        internal void ReloadObjectsList(ObjectType ot)
        {
            if (SqlObjectUtil.AllObjectTypes.Contains(ot))
            {
                foreach (LiveDatabase database in Databases.Values)
                {
                    try
                    {
                        // Handlers are attached just for this call and detached in finally, so
                        // repeated calls do not stack up duplicate forwarding.
                        database.IncrementProgress += database_IncrementProgress;
                        database.InitProgress += DatabaseInitProgress;
                        database.ReloadDatabaseObjectsList(ot);
                    }
                    finally
                    {
                        database.IncrementProgress -= database_IncrementProgress;
                        database.InitProgress -= DatabaseInitProgress;
                    }
                }
            }
            else
            {
                ReloadServerObjectsList(ot);
            }
        }
        /// <summary>
        /// Reloads metadata for each qualifying server collection over the given open connection. A
        /// ReloadingErrorException from one collection is logged and the loop goes on.
        /// Compatibility, rights, connection and other reloading errors raised outside that inner
        /// catch are wrapped in ReloadException with strings.LoadingError.
        /// </summary>
        internal void ReloadServerObjects(MsSQLConnection db, StatusReporting status)
        {
            try
            {
                // Same filter as in DocumentServerObjects: analyzable, supported by
                // CompatibilityLevel, and not a server engine object or sub-object type.
                foreach (IBaseCollection oCollection in ServerObjectCollections.Keys.Select(ot => new { ot, oCollection = ServerObjectCollections[ot] })
                                                                            .Where(a => Objects.IsAnalyzableType[a.ot] &&
                                                                                        CompatibilityLevel >= a.oCollection.StartCompatibility &&
                                                                                        !SqlObjectUtil.IsServerEngineObjectType(a.ot) &&
                                                                                        !SqlObjectUtil.IsServerEngineSubObjectType(a.ot))
                                                                            .Select(a => a.oCollection))
                {
                    status.NextOverall(oCollection.ReloadingString);
                    try
                    {
                        // Objects is passed in so each collection can apply the current object
                        // selection while reading metadata.
                        oCollection.ReloadMetadata(db, Objects, status);
                    }
                    catch (ReloadingErrorException ee)
                    {
                        Logger.Exception(ee);
                    }

                    // Checked after every collection, so a cancel stops the reload between
                    // collections; UserBrokenProcessException is not one of the wrapped types and
                    // reaches the caller as is.
                    if (status.StopProcess) throw new UserBrokenProcessException();
                }
            }
            catch (IncreaseCompatibilityLevelException ex)
            {
                throw new ReloadException(strings.LoadingError, ex);
            }
            catch (NotEnoughRightsException ere)
            {
                throw new ReloadException(strings.LoadingError, ere);
            }
            catch (OpenConnectionException oce)
            {
                throw new ReloadException(strings.LoadingError, oce);
            }
            catch (ReloadingErrorException rele)
            {
                // Only a ReloadingErrorException thrown outside ReloadMetadata, such as from
                // NextOverall, gets here.
                throw new ReloadException(strings.LoadingError, rele);
            }
        }
        /// <summary>
        /// Opens CommonDatabase with the configured timeout and reloads the object list of every
        /// registered collection except server engine object types. A ReloadingErrorException is
        /// logged per collection so the others still load.
        /// </summary>
        internal void ReloadServerObjectsList()
        {
            try
            {
                CommonDatabase.DatabaseInfo.Timeout = DocAppOptions.Instance.ConnectionTimeout;

                lock (DbMutex.Mutex)
                {
                    CommonDatabase.Connect();
                }

                foreach (ObjectType ot in ServerObjectCollections.Keys)
                {
                    // This check covers engine object types only; unlike the documenting filter,
                    // it does not skip sub-object types, and it does not check analyzability or
                    // compatibility.
                    if (!SqlObjectUtil.IsServerEngineObjectType(ot))
                    {
                        IBaseCollection collection = ServerObjectCollections[ot];
                        try
                        {
                            // Each collection fills its list against the Objects entry for its own
                            // type.
                            collection.ReloadList(CommonDatabase, Objects.ObjectsByType[ot]);
                        }
                        catch (ReloadingErrorException ee)
                        {
                            Logger.Exception(ee);
                        }
                    }
                }
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    CommonDatabase.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Reloads one server type's list, but only when its collection implements IServers; for
        /// any other collection the connection is opened and closed with nothing loaded.
        /// </summary>
        internal void ReloadServerObjectsList(ObjectType ot)
        {
            try
            {
                CommonDatabase.DatabaseInfo.Timeout = DocAppOptions.Instance.ConnectionTimeout;
                lock (DbMutex.Mutex)
                {
                    CommonDatabase.Connect();
                }

                // The indexer throws KeyNotFoundException for a type that was not registered in
                // the constructor.
                IServers serverColl = ServerObjectCollections[ot] as IServers;

                if (serverColl != null)
                {
                    // Progress is forwarded only for the duration of this ReloadList call.
                    serverColl.IncrementProgress += serverColl_IncrementProgress;
                    ServerObjectCollections[ot].ReloadList(CommonDatabase, Objects.ObjectsByType[ot]);
                    serverColl.IncrementProgress -= serverColl_IncrementProgress;
                }
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    CommonDatabase.CloseConnection();
                }
            }
        }
        /// <summary>
        /// Reads the server properties one query at a time. Most reads have their own try, so a
        /// failure leaves that property empty or at a default and the rest still load. The Azure
        /// server-name query and the sysconfigures read are not wrapped, so their errors reach the
        /// caller. It ends by rebuilding the database list.
        /// </summary>
        internal void ReloadServerProperties(MsSQLConnection db, StatusReporting status)
        {
            status.NextOverall(string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.Source, ServerInfo.ServerName) + strings.ReloadingServerLevelInformation);
            if (status.StopProcess) throw new UserBrokenProcessException();
            // Sets CompatibilityLevel first, because later queries choose between Azure and
            // on-premises forms based on it.
            ReloadServerCompatibility(db);

            try
            {
                lock (DbMutex.Mutex)
                {
                    // On Azure no query is run and "1" is stored; otherwise the configured value
                    // is read from sys.configurations.
                    MaxParallelism = db.IsSQLAzure ? "1" : db.ExecuteScalar(QUERY_MAX_PARALLELISM).ToString();
                }
            }
            catch (Exception)
            {
                // Any failure reading the setting is shown as "0".
                MaxParallelism = "0";
            }

            try
            {
                lock (DbMutex.Mutex)
                {
                    ServerName = (string)db.ExecuteScalar(QUERY_SRV_INSTANCE_NAME);
                }
            }
            catch (Exception)
            {
                ServerName = string.Empty;
            }
            // On Azure the instance name value is replaced by @@SERVERNAME.
            if (CompatibilityLevel == SqlVersion.SqlAzure)
            {
                lock (DbMutex.Mutex)
                {
                    ServerName = (string)db.ExecuteScalar(QUERY_SRV_NAME);
                }
            }

            try
            {
                lock (DbMutex.Mutex)
                {
                    // If the query returns no rows, ServerCollation keeps whatever value it
                    // already had.
                    using (DataTable dtCollation = db.ExecuteQuery(QUERY_COLLATION))
                    {
                        if (dtCollation.Rows.Count != 0)
                        {
                            ServerCollation = dtCollation.Rows[0]["Collation"].ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
                ServerCollation = string.Empty;
            }
            // TrueServerName falls back to the connection's server name if @@SERVERNAME cannot be
            // read.
            ReloadServerTrueName(db);

            try
            {
                object ho;

                lock (DbMutex.Mutex)
                {
                    // Azure uses @@SERVERNAME as the host name, and other servers use
                    // SERVERPROPERTY('MachineName'); a DBNull result becomes an empty string.
                    ho = db.ExecuteScalar(CompatibilityLevel == SqlVersion.SqlAzure ? QUERY_SRV_NAME : QUERY_MACHINE_NAME);
                }
                ServerHostName = ho == DBNull.Value ? string.Empty : ho.ToString();
            }
            catch (Exception)
            {
                ServerHostName = string.Empty;
            }

            try
            {
                // Cleared first, so a NULL collation or code page leaves it empty rather than
                // holding the previous value.
                ServerCodePage = string.Empty;

                object collation;
                lock (DbMutex.Mutex)
                {
                    collation = db.ExecuteScalar("select  SERVERPROPERTY('Collation')");
                }

                // The collation is queried again here rather than taken from ServerCollation, and
                // a NULL collation skips the code page lookup.
                if (!Equals(collation, DBNull.Value))
                {
                    object value;

                    lock (DbMutex.Mutex)
                    {
                        // The collation name is placed in a quoted literal for COLLATIONPROPERTY.
                        // A result such as 1252 is stored as the text "1252".
                        value = db.ExecuteScalar(string.Format(System.Globalization.CultureInfo.CurrentCulture, "SELECT COLLATIONPROPERTY('{0}', 'CodePage')", (string)collation));
                    }

                    if (!Equals(value, DBNull.Value))
                    {
                        ServerCodePage = value.ToString();
                    }
                }
            }
            catch (Exception)
            {
                ServerCodePage = string.Empty;
            }
            if (status.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            // Reset before the query, so a failure that is logged below leaves an empty language.
            ServerLanguage = string.Empty;
            try
            {
                object language;

                lock (DbMutex.Mutex)
                {
                    language = db.ExecuteScalar("SELECT @@LANGUAGE");
                }

                if (!Equals(language, DBNull.Value))
                {
                    ServerLanguage = language.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            try
            {
                ServerServiceName = string.Empty;
                object serviceName;

                lock (DbMutex.Mutex)
                {
                    // Azure reuses @@SERVERNAME; other servers read @@servicename.
                    serviceName = db.ExecuteScalar(CompatibilityLevel == SqlVersion.SqlAzure ? QUERY_SRV_NAME : "select @@servicename");
                }

                if (!Equals(serviceName, DBNull.Value))
                {
                    ServerServiceName = serviceName.ToString();
                    // Names that are neither the default instance name nor already carry the
                    // mssql$ marker are prefixed. For example, "SQLEXPRESS" becomes
                    // "MSSQL$SQLEXPRESS", while "MSSQLSERVER" and "MSSQL$X" stay as they are.
                    if (ServerServiceName.ToLower(System.Globalization.CultureInfo.CurrentCulture) != "mssqlserver" &&
                        ServerServiceName.ToLower(System.Globalization.CultureInfo.CurrentCulture).IndexOf("mssql$", StringComparison.CurrentCultureIgnoreCase) == -1)
                    {
                        ServerServiceName = "MSSQL$" + ServerServiceName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            try
            {
                object sic;

                lock (DbMutex.Mutex)
                {
                    sic = db.ExecuteScalar("select  SERVERPROPERTY('IsClustered')");
                }

                // NULL or 0 means not clustered, and any other integer means clustered. On an
                // exception the property keeps its previous value.
                if (Equals(sic, DBNull.Value) || Convert.ToInt32(sic) == 0)
                {
                    ServerIsClustered = false;
                }
                else
                {
                    ServerIsClustered = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            if (status.StopProcess) throw new UserBrokenProcessException();
            // Set false before the query, so NULL, 0 or a failed query all report full-text as not
            // installed.
            ServerIsFullTextInstalled = false;
            try
            {
                object ft;

                lock (DbMutex.Mutex)
                {
                    ft = db.ExecuteScalar("select  SERVERPROPERTY('IsFullTextInstalled')");
                }

                if (Equals(ft, DBNull.Value) || Convert.ToInt32(ft) == 0)
                {
                    ServerIsFullTextInstalled = false;
                }
                else
                {
                    ServerIsFullTextInstalled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            // Reset first; the full @@VERSION text is later placed on the overview page unchanged.
            ServerVersionString = string.Empty;
            try
            {
                object version;

                lock (DbMutex.Mutex)
                {
                    version = db.ExecuteScalar("SELECT  @@VERSION");
                }

                if (!Equals(version, DBNull.Value))
                {
                    ServerVersionString = version.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            // Azure skips sysconfigures entirely, which leaves any entries from an earlier reload
            // in place.
            if (CompatibilityLevel != SqlVersion.SqlAzure)
            {
                // Cleared before refilling, because SortedList.Add throws on a name that is
                // already present.
                ServerConfigurations.Clear();

                DataTable dt;

                lock (DbMutex.Mutex)
                {
                    dt = db.ExecuteQuery("SELECT comment as name,value as value from master..sysconfigures");
                }

                foreach (DataRow row in dt.Rows)
                {
                    // The comment column is used as the key, so the page lists configuration
                    // options by description, sorted by the SortedList.
                    ServerConfigurations.Add(row["name"].ToString(), row["value"].ToString());
                }
                if (status.StopProcess) throw new UserBrokenProcessException();
            }

            // The database list is rebuilt over the same connection, which also refreshes
            // compatibility, edition and true name once more.
            ReloadDatabaseList(db);

            if (status.StopProcess) throw new UserBrokenProcessException();
        }

        /// <summary>
        /// Forwards a database's progress tick as this instance's own IncrementProgress event.
        /// </summary>
        private void database_IncrementProgress(object sender, EventArgs e)
        {
            if (IncrementProgress != null)
            {
                IncrementProgress(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Passes a database's progress setup through to InitProgress with its arguments unchanged.
        /// </summary>
        private void DatabaseInitProgress(string text, int step, int max, bool useLoop)
        {
            if (InitProgress != null)
            {
                InitProgress(text, step, max, useLoop);
            }
        }
        /// <summary>
        /// Writes srv_object_index.htm. It counts analyzable objects per server type, shows or
        /// hides each type's block, fills the per-type totals, and fills the server name, image
        /// folders and overview link.
        /// </summary>
        private void PrepareObjectIndexFile(DocFiles files)
        {
            // Only analyzable objects are counted. A collection with 5 objects of which 2 are
            // analyzable shows a total of 2.
            SortedList<ObjectType, int> objectsCount = new SortedList<ObjectType, int>();
            // Uses the Sql2005 server type list without engine object or sub-object types, the
            // same set the overview page iterates.
            ObjectType[] serverObjectTypes = SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(x => !SqlObjectUtil.IsServerEngineObjectType(x) && !SqlObjectUtil.IsServerEngineSubObjectType(x))
                .ToArray();
            foreach (ObjectType ot in serverObjectTypes)
            {
                objectsCount.Add(ot, 0);
                // Assumes each registered collection enumerates SqlObject items; anything else
                // throws InvalidCastException in the cast below.
                foreach (var o in ServerObjectCollections[ot])
                {
                    if (((SqlObject)o).Analyzable)
                    {
                        objectsCount[ot]++;
                    }
                }
            }

            StringBuilder content = new StringBuilder(Templates.Instance["srv_object_index.htm"]);
            // Per-type blocks are adjusted only if at least one type is analyzable and supported.
            // Within that case a type is hidden when it is not analyzable, needs a newer level, or
            // has zero objects while ShowEmptyNodes is off.
            if (serverObjectTypes.Any(ot => Objects.IsAnalyzableType[ot] && ServerObjectCollections[ot].StartCompatibility <= CompatibilityLevel))
            {
                HtmlHelper.SelectBlock(content, "TOTAL_OBJECTS", false);

                foreach (ObjectType ot in serverObjectTypes)
                {
                    // With ShowEmptyNodes on, an analyzable and supported type stays visible even
                    // with a count of 0.
                    bool disable = !Objects.IsAnalyzableType[ot] || ServerObjectCollections[ot].StartCompatibility > CompatibilityLevel ||
                                    (!CommonOptions.ShowEmptyNodes && objectsCount[ot] == 0);
                    HtmlHelper.DisableBlock(content, SqlObjectUtil.GetObjectTypeStringPlural(ot).ToUpper(System.Globalization.CultureInfo.CurrentCulture).Replace(" ", string.Empty), disable);
                }
            }
            else if (!CommonOptions.ShowEmptyNodes)
            {
                // No usable server types and empty nodes not wanted: the whole totals block is
                // disabled.
                HtmlHelper.DisableBlock(content, "TOTAL_OBJECTS", true);
            }
            else
            {
                // No usable server types but empty nodes wanted: the totals block is still
                // selected so the page shows it.
                HtmlHelper.SelectBlock(content, "TOTAL_OBJECTS", true);
            }

            // Totals are filled for every type, visible or not. If a type's plural name were
            // "Linked servers", the placeholder would be <!--TOTAL_LINKEDSERVERS-->.
            foreach (ObjectType ot in serverObjectTypes)
            {
                string s = "<!--TOTAL_" + SqlObjectUtil.GetObjectTypeStringPlural(ot).ToUpper(System.Globalization.CultureInfo.CurrentCulture).Replace(" ", string.Empty) + "-->";
                content.Replace(s, objectsCount[ot].ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The page title and top/bottom content use ServerInfo.ServerName, the connection's
            // server name, not TrueServerName.
            content.Replace("<!--SERVER_NAME-->", ServerInfo.ServerName);
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(CommonOptions));
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(CommonOptions));
            content.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", CommonOptions));

            string destinationFile = files.GetServerPath("srv_object_index.htm");
            files.WriteResultFile(destinationFile, content.ToString(), new TopBottomContent(ServerInfo.ServerName, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Rebuilds DbSelection from the server's database catalogue, records per database whether
        /// the login is owner and has access, drops databases without access, and carries over the
        /// previous selection's settings and checked names. On Azure each check reconnects db to
        /// that database, and otherwise it runs USE on the same session.
        /// </summary>
        private void ReloadDatabaseList(MsSQLConnection db)
        {
            // Reset before reading the collation info, and the new DatabaseSelection below is
            // created with this flag.
            IsCaseSensitive = false;
            ReloadServerCompatibility(db);
            ReloadServerTrueName(db);
            CollationInfo = SqlCommon.GetCollationInfo(db.Connection);

            // The previous selection is kept so its display options and checked databases can be
            // restored onto the new one at the end.
            DatabaseSelection<ShortDatabaseInfo> oldInfo = DbSelection;
            DbSelection = new DatabaseSelection<ShortDatabaseInfo>(IsCaseSensitive);
            DataTable dtSysDbs;

            lock (DbMutex.Mutex)
            {
                // Azure reads sys.databases with state_desc and compatibility_level; other servers
                // read master..sysdatabases with status and cmptlevel. A NULL owner becomes a
                // single space.
                dtSysDbs = db.ExecuteQuery(CompatibilityLevel == SqlVersion.SqlAzure ?
                                            "select name as name,ISNULL(suser_sname(),' ') as owner, state_desc, compatibility_level from sys.databases" :
                                            "select name as name,ISNULL(suser_sname(sid),' ') as owner, status, cmptlevel from master..sysdatabases");
            }

            foreach (DataRow dr in dtSysDbs.Rows)
            {
                try
                {
                    // A row that fails to convert or cannot be added (for example, a duplicate
                    // name) is logged and skipped, and the remaining rows are still read.
                    string name = dr["name"].ToString();

                    // The two branches build the same ShortDatabaseInfo from differently named
                    // columns.
                    if (CompatibilityLevel == SqlVersion.SqlAzure)
                    {
                        ShortDatabaseInfo sdi = new ShortDatabaseInfo(name, dr["owner"].ToString(),
                            BaseDocDatabase.IsSystemDatabase(name), Convert.ToInt32(dr["compatibility_level"], System.Globalization.CultureInfo.InvariantCulture),
                            dr["state_desc"].Equals("OFFLINE"));
                        DbSelection.AllDatabases.Add(name, sdi);
                    }
                    else
                    {
                        // The last argument is true when the status value has bit 512 set. For
                        // example, status 528 (512 + 16) gives true and 16 gives false.
                        ShortDatabaseInfo sdi = new ShortDatabaseInfo(name, dr["owner"].ToString(),
                            BaseDocDatabase.IsSystemDatabase(name), Convert.ToInt32(dr["cmptlevel"], System.Globalization.CultureInfo.InvariantCulture),
                            (Convert.ToInt32(dr["status"]) & 512) == 512);
                        DbSelection.AllDatabases.Add(name, sdi);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            MsSQLConnection testConn = new MsSQLConnection();
            ((BaseConnectionInfo)testConn.DatabaseInfo).CopyFrom(db.DatabaseInfo);

            // Each database is visited in turn, and a failure for one is logged without stopping
            // the others, except UnsupportedSqlServerException, which is rethrown.
            foreach (string dbName in DbSelection.AllDatabases.Keys)
            {
                try
                {
                    // The Azure path switches databases by closing the connection and reconnecting
                    // with DatabaseName changed, so afterwards db stays connected to the last
                    // database visited.
                    if (CompatibilityLevel == SqlVersion.SqlAzure)
                    {
                        lock (DbMutex.Mutex)
                        {
                            db.CloseConnection();
                        }

                        // Changing DatabaseName alone does not affect the open connection; the
                        // connection string has to be rebuilt from the info before Connect.
                        db.DatabaseInfo.DatabaseName = dbName;
                        db.Connection.ConnectionString = db.DatabaseInfo.ConnectionString;

                        lock (DbMutex.Mutex)
                        {
                            db.Connect();
                        }
                        // On Azure every database that connects is marked as owned, and access is
                        // granted below without a query.
                        DbSelection.AllDatabases[dbName].IsDbOwner = true;
                    }
                    else
                    {
                        lock (DbMutex.Mutex)
                        {
                            // A closing bracket in the name is doubled so the name stays one
                            // bracketed identifier; "a]b" becomes USE [a]]b].
                            db.Execute(string.Format(System.Globalization.CultureInfo.CurrentCulture, "USE [{0}]", dbName.Replace("]", "]]")));
                        }
                        // IsDbo is read after USE, so it reflects the database just switched to;
                        // HasAccess is then cleared until the access query below succeeds.
                        DbSelection.AllDatabases[dbName].IsDbOwner = db.IsDbo;
                        DbSelection.AllDatabases[dbName].HasAccess = false;
                    }

                    try
                    {
                        if (CompatibilityLevel == SqlVersion.SqlAzure)
                        {
                            DbSelection.AllDatabases[dbName].HasAccess = true;
                        }
                        else
                        {
                            lock (DbMutex.Mutex)
                            {
                                // Access is granted to sysadmin members or when has_dbaccess
                                // returns 1; a single quote in the name is doubled for the
                                // literal. If this query throws, HasAccess stays false and the
                                // database is dropped below.
                                DbSelection.AllDatabases[dbName].HasAccess = ((int)db.ExecuteScalar("SELECT is_srvrolemember('sysadmin')") == 1)
                                    || ((int)db.ExecuteScalar(string.Format(System.Globalization.CultureInfo.CurrentCulture, "SELECT has_dbaccess('{0}')", dbName.Replace("'", "''"))) == 1);
                            }
                        }
                    }
                    catch (Exception ex1)
                    {
                        Logger.Exception(ex1);
                    }
                }
                catch (UnsupportedSqlServerException)
                {
                    // Rethrown so an unsupported server aborts the whole list reload instead of
                    // being logged like other per-database errors.
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            //remove databases without access
            foreach (string dbName in DbSelection.AllDatabases.Keys.Where(dbName => !DbSelection.AllDatabases[dbName].HasAccess).ToList())
            {
                DbSelection.AllDatabases.Remove(dbName);
            }

            // Without an earlier selection there are no settings or checked names to restore.
            if (oldInfo == null)
            {
                return;
            }

            DbSelection.ShowSystemDatabases = oldInfo.ShowSystemDatabases;
            DbSelection.UseChecked = oldInfo.UseChecked;
            DbSelection.StoreEncryptedPassword = oldInfo.StoreEncryptedPassword;
            DbSelection.CheckedDatabases.Clear();

            // Only previously checked names that still exist after the access filter are checked
            // again, and they point to the new ShortDatabaseInfo objects.
            foreach (string dbName in oldInfo.CheckedDatabases.Keys.Where(dbName => DbSelection.AllDatabases.ContainsKey(dbName)))
            {
                DbSelection.CheckedDatabases.Add(dbName, DbSelection.AllDatabases[dbName]);
            }
        }
        /// <summary>
        /// Sets CompatibilityLevel and EditionVersion together from the same connection; both fall
        /// back to defaults on errors.
        /// </summary>
        private void ReloadServerCompatibility(MsSQLConnection db)
        {
            CompatibilityLevel = GetServerCompatibility(db);
            EditionVersion = GetServerEdition(db);
        }
        private void ReloadServerTrueName(MsSQLConnection db)
        {
            try
            {
                lock (DbMutex.Mutex)
                {
                    TrueServerName = (string)db.ExecuteScalar("SELECT @@SERVERNAME");
                }
            }
            catch (Exception)
            {
                TrueServerName = db.DatabaseInfo.ServerName;
            }
        }
        /// <summary>
        /// Replaces one overview link placeholder. It becomes a link when the collection is
        /// supported by CompatibilityLevel and either has items or ShowEmptyNodes is on; otherwise
        /// it becomes an empty string.
        /// </summary>
        private void ReplaceContent(StringBuilder content, ObjectType objType, string replaceString, string tmpFile, string name)
        {
            if (ServerObjectCollections[objType].StartCompatibility <= CompatibilityLevel)
            {
                if (ServerObjectCollections[objType].Count > 0 || CommonOptions.ShowEmptyNodes)
                {
                    content.Replace(replaceString, HtmlHelper.MakeOptionalHref(tmpFile, name, CommonOptions));
                    return;
                }
            }
            content.Replace(replaceString, string.Empty);
        }
        /// <summary>
        /// Forwards progress from an IServers collection during ReloadServerObjectsList(ObjectType)
        /// as this instance's IncrementProgress.
        /// </summary>
        private void serverColl_IncrementProgress(object sender, EventArgs e)
        {
            if (IncrementProgress != null)
            {
                IncrementProgress(this, EventArgs.Empty);
            }
        }
    }
}
