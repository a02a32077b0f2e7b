/*
 * Provides a SQL Server engine data source for a documentation project. It wraps one Instance
 * (Server), whose DbSelection holds every known database and the checked subset, and mirrors that
 * state into the base Selection items the user picks from. Load reads saved XML in three layouts
 * (-1, 0, 1) and records the checked names in m_checkedDatabasesOnLoad. InitializeDataSource then
 * connects, reloads the server's list and reapplies those names, or applies a project template
 * when there are none. RefreshSelection copies DbSelection into Selection, CopyToProject copies
 * Selection back into DbSelection, and Save writes DbSelection plus connection settings. In this
 * file, every connect, query and close on a connection runs under DbMutex.Mutex.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.UI.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Forms;
using SelsaRen.Common.Misc;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Server is shared with project.Servers: Load and InitializeDataSource add it, and Shutdown or
    /// an unsupported server removes it.
    /// </summary>
    public class DataSourceDatabaseEngine : DataSource
    {
        #region XML Constants

        /// <summary>
        /// These names are the XML element and attribute names that Save writes and the version 1
        /// and version 0 branches of Load read back, so renaming one breaks existing project files.
        /// </summary>
        private const string XML_AUTHENTICATION_METHOD = "AuthenticationMethod";
        private const string XML_DATABASE = "Database";
        private const string XML_DATABASE_IS_SYSTEM = "IsSystem";
        private const string XML_DATABASE_NAME = "DatabaseName";
        private const string XML_LOGIN = "Login";
        private const string XML_PASSWORD = "Password";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_VERSION = "ServerVersion";
        private const string XML_SHOW_SYSTEM_DATABASES = "ShowSystemDatabases";
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_TRUSTED_CONNECTION = "TrustedConnection";
        private const string XML_USE_CHECKED = "UseChecked";

        #endregion
        #region Properties

        /// <summary>
        /// Load fills this with the database names from the file. When it holds any,
        /// InitializeDataSource checks only those names that still exist on the server instead of
        /// applying the project's selection template.
        /// </summary>
        private readonly List<string> m_checkedDatabasesOnLoad = new List<string>();

        #endregion

        #region Abstract implementation

        /// <summary>
        /// Save writes the layout that the version 1 branch of Load reads.
        /// </summary>
        public override Int32 Version { get; } = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Server stays null until Load or InitializeDataSource creates it.
        /// </summary>
        public DataSourceDatabaseEngine(DocProject project)
        {
            this.Project = project;
        }

        /// <summary>
        /// Marks the connection info as a database-engine source.
        /// </summary>
        public DataSourceDatabaseEngine(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            DbInfo.Type = SourceType.DbEngine;
        }

        public DataSourceDatabaseEngine()
        {
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Returns the list itself, not a copy, so callers' changes alter what InitializeDataSource
        /// reapplies.
        /// </summary>
        public ICollection<String> CheckedDatabasesOnLoad
        {
            get
            {
                return m_checkedDatabasesOnLoad;
            }
        }

        public Instance Server { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a throwaway connection from a copy of DbInfo. Any exception from Connect becomes
        /// RequestLogin with Connected set to false, and the finally block closes the connection
        /// even after a failed connect.
        /// </summary>
        public override ConnectionResult CheckConnection()
        {
            DocConnectionInfo connectionInfo = new DocConnectionInfo();
            connectionInfo.CopyFrom(DbInfo);

            MsSQLConnection connection = new MsSQLConnection(connectionInfo);
            try
            {
                lock (DbMutex.Mutex)
                {
                    connection.Connect();
                }

                DbInfo.Connected = true;
                return ConnectionResult.Ok;
            }
            catch
            {
                DbInfo.Connected = false;
                return ConnectionResult.RequestLogin;
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    connection.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Success means the source is initialized and neither report collected any item. An
        /// uninitialized source returns failure with an empty report list.
        /// </summary>
        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();
            DataSourceCorrectnessReport notDbOwner = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.NotDbOwner,
                "You are not the database owner of the following:");
            DataSourceCorrectnessReport dbCheckFailed = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.DbCheckFailed,
                "Check failed for the following databases:");

            if (Initialized)
            {
                Server.ServerInfo.CopyFrom(DbInfo);

                foreach (ShortDatabaseInfo dbInfo in Server.DbSelection.Databases.Values)
                {
                    // A database is listed when it lacks either ownership or access, but only
                    // databases without access are removed. One with access but no ownership stays
                    // listed and still documented.
                    if (!(dbInfo.IsDbOwner && dbInfo.HasAccess))
                    {
                        notDbOwner.ReportItems.Add(String.Format(CultureInfo.CurrentCulture, "[{0}].{1}", Name, dbInfo.Name));
                        if (!dbInfo.HasAccess)
                        {
                            Server.Databases.Remove(dbInfo.Name);
                        }
                    }

                    // Databases with a compatibility level below 70 are listed and removed. For
                    // example, level 65 is dropped and level 80 is kept, so one database can
                    // appear in both reports.
                    if (dbInfo.Compatibility < 70)
                    {
                        dbCheckFailed.ReportItems.Add(String.Format(CultureInfo.CurrentCulture, "[{0}].{1}", Name, dbInfo.Name));
                        Server.Databases.Remove(dbInfo.Name);
                    }
                }

                // This count is taken after the removals above, so it covers only the databases
                // that will actually be documented.
                ItemsForDocumentingCount = Server.Databases.Count;

                if (notDbOwner.ReportItems.Count > 0)
                {
                    reports.Add(notDbOwner);
                }
                
                if (dbCheckFailed.ReportItems.Count > 0)
                {
                    reports.Add(dbCheckFailed);
                }

                return new DataSourceErrorReport(reports.Count == 0, reports.AsReadOnly());
            }

            return new DataSourceErrorReport(false, reports.AsReadOnly());
        }

        /// <summary>
        /// Rebuilds CheckedDatabases from the Selection checkboxes, keeping only checked items
        /// whose key still exists in AllDatabases. The Contains test prevents a duplicate key from
        /// being added twice.
        /// </summary>
        public override Boolean CopyToProject()
        {
            Server.DbSelection.CheckedDatabases.Clear();
            foreach (DatabaseEntity db in Selection.Items)
            {
                if (Server.DbSelection.AllDatabases.Contains(db.Key) && db.Checked && !Server.DbSelection.CheckedDatabases.Contains(db.Key))
                {
                    Server.DbSelection.CheckedDatabases.Add(db.Key, Server.DbSelection.AllDatabases[db.Key]);
                }
            }

            Server.DbSelection.ShowSystemDatabases = Selection.ShowSystemDatabases;
            // On Azure, UseChecked is forced to true whatever the user chose.
            if (Server.CompatibilityLevel == SqlVersion.SqlAzure)
            {
                Server.DbSelection.UseChecked = true;
            }
            else
            {
                Server.DbSelection.UseChecked = Selection.UseChecked;
            }

            // Returns true without reloading when the source is not initialized. On a reload
            // failure it marks the source disconnected, syncs ServerInfo and returns false.
            if (Initialized)
            {
                Server.ServerInfo.CopyFrom(DbInfo);
                try
                {
                    Server.ReloadMainDatabaseList(Server.DbSelection.Databases);
                }
                catch
                {
                    DbInfo.Connected = false;
                    Server.ServerInfo.CopyFrom(DbInfo);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The three version branches are independent ifs, and each known version matches exactly
        /// one of them. Only version 1 sets Initialized, so after versions -1 and 0 the
        /// RefreshSelection call skips the server reload unless Initialized was already true.
        /// </summary>
        public override void Load(DocProject project, XmlNode element, Int32 version)
        {
            Project = project;
            // Version -1 is a flat list of Option elements with id and val attributes and needs an
            // existing Server; without one the call does nothing.
            if (version == -1)
            {
                if (Server == null)
                {
                    return;
                }

                foreach (XmlNode node in element.SelectNodes("Option"))
                {
                    XmlAttribute idAttr = node.Attributes["id"];
                    XmlAttribute valAttr = node.Attributes["val"];

                    if (idAttr.Value == "DbName")
                    {
                        String dbName = valAttr.Value;

                        // Placeholder info holds only the name, and a later reload from the server
                        // supplies the real details.
                        Server.DbSelection.AllDatabases.Add(dbName, new ShortDatabaseInfo(dbName, String.Empty, false, 0, false));
                        Server.DbSelection.CheckedDatabases.Add(dbName, new ShortDatabaseInfo(dbName, String.Empty, false, 0, false));
                        m_checkedDatabasesOnLoad.Add(dbName);
                    }
                    else if (idAttr.Value == "DbExclude")
                    {
                        // DbExclude "0" means include mode (UseChecked true); any other value
                        // means exclude mode.
                        if (valAttr.Value == "0")
                        {
                            Server.DbSelection.UseChecked = true;
                        }
                        else
                        {
                            Server.DbSelection.UseChecked = false;
                        }
                    }
                    else if (idAttr.Value == "ShowSystemDbs")
                    {
                        // ShowSystemDbs "0" hides system databases; any other value shows them.
                        if (valAttr.Value == "0")
                        {
                            Server.DbSelection.ShowSystemDatabases = false;
                        }
                        else
                        {
                            Server.DbSelection.ShowSystemDatabases = true;
                        }
                    }
                }

                RefreshSelection();
            }

            // Version 0 stores its settings as attributes on the element itself and lists no
            // databases.
            if (version == 0)
            {
                Server = new Instance(project.Options);

                DocConnectionInfo dbInfo = new DocConnectionInfo();
                dbInfo.ServerName = element.Attributes[XML_SERVER].Value;
                dbInfo.TrustedConnection = Convert.ToBoolean(element.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture);
                dbInfo.Login = element.Attributes[XML_LOGIN].Value;
                dbInfo.StoreEncryptedPassword = Convert.ToBoolean(element.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                if (dbInfo.StoreEncryptedPassword)
                {
                    // A failed decrypt is swallowed, so loading continues with the password left
                    // at its default.
                    try
                    {
                        dbInfo.Password = Crypto.Decrypt(element.Attributes[XML_PASSWORD].Value);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    dbInfo.Password = String.Empty;
                }

                Server.ServerInfo.CopyFrom(dbInfo);
                project.Servers.Add(Server);

                DbInfo = dbInfo;
                DbInfo.Type = SourceType.DbEngine;

                RefreshSelection();
            }

            // Version 1 keeps its settings under a Properties child and lists each checked
            // database as its own Database element.
            if (version == 1)
            {
                Server = new Instance(project.Options);

                DocConnectionInfo dbInfo = new DocConnectionInfo();

                XmlNode properties = element.SelectSingleNode(XML_PROPERTIES);
                Server.DbSelection.ShowSystemDatabases = Convert.ToBoolean(properties.Attributes[XML_SHOW_SYSTEM_DATABASES].Value, 
                    CultureInfo.InvariantCulture);
                Server.DbSelection.UseChecked = Convert.ToBoolean(properties.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);
                dbInfo.ServerName = properties.Attributes[XML_SERVER].Value;
                dbInfo.TrustedConnection = Convert.ToBoolean(properties.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture);
                dbInfo.Login = properties.Attributes[XML_LOGIN].Value;
                dbInfo.StoreEncryptedPassword = Convert.ToBoolean(properties.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                if (dbInfo.StoreEncryptedPassword)
                {
                    try
                    {
                        dbInfo.Password = Crypto.Decrypt(properties.Attributes[XML_PASSWORD].Value);
                    }
                    catch 
                    {
                    }
                }
                else
                {
                    dbInfo.Password = String.Empty;
                }
                // The attribute is optional, and the authentication method keeps its default when
                // it is absent. Enum.Parse throws on an unknown name.
                if (properties.Attributes[XML_AUTHENTICATION_METHOD] != null)
                {
                    dbInfo.AuthenticationMethod = (SqlAuthenticationMethod)Enum.Parse(typeof(SqlAuthenticationMethod),
                        properties.Attributes[XML_AUTHENTICATION_METHOD].Value);
                    // May open a dialog to ask for the app-wide Azure client id.
                    LoadAzureInteractive(dbInfo);
                }

                Server.ServerInfo.CopyFrom(dbInfo);

                foreach (XmlNode node in element.SelectNodes(XML_DATABASE))
                {
                    String dbName = node.Attributes[XML_DATABASE_NAME].Value;
                    Boolean isSystem = false;
                    // IsSystem is optional and defaults to false.
                    if (node.Attributes[XML_DATABASE_IS_SYSTEM] != null)
                    {
                        isSystem = Convert.ToBoolean(node.Attributes[XML_DATABASE_IS_SYSTEM].Value, CultureInfo.InvariantCulture);
                    }

                    // The same info object goes into both AllDatabases and CheckedDatabases.
                    var info = new ShortDatabaseInfo(dbName, String.Empty, isSystem, 0, false);

                    Server.DbSelection.AllDatabases.Add(dbName, info);
                    Server.DbSelection.CheckedDatabases.Add(dbName, info);
                    m_checkedDatabasesOnLoad.Add(dbName);
                }
                
                project.Servers.Add(Server);

                DbInfo = dbInfo;
                DbInfo.Type = SourceType.DbEngine;
                // Setting Initialized makes the following RefreshSelection contact the server.
                Initialized = true;

                RefreshSelection();
            }
        }

        /// <summary>
        /// Uses one connection for all items. GetDescription swallows errors for each database, but
        /// a failed Connect propagates to the caller, and the connection is still closed in
        /// finally.
        /// </summary>
        public void RefreshDescriptions()
        {
            MsSQLConnection connectionSample = new MsSQLConnection(DbInfo);
            try
            {
                lock (DbMutex.Mutex)
                {
                    connectionSample.Connect();
                }

                foreach (DatabaseEntity database in Selection.Items)
                {
                    database.Description = GetDescription(connectionSample, database.Name);
                }
            }
            finally
            {
                lock (DbMutex.Mutex)
                {
                    connectionSample.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Returns false only when a reload was attempted and threw. The Selection list is rebuilt
        /// anyway from whatever AllDatabases currently holds.
        /// </summary>
        public override Boolean RefreshSelection()
        {
            Boolean result = true;
            if (Server != null && Initialized)
            {
                Server.ServerInfo.CopyFrom(DbInfo);
                
                try
                {
                    Server.ReloadDatabaseList();

                    DbInfo.Connected = true;
                }
                catch
                {
                    DbInfo.Connected = false;
                    Server.ServerInfo.CopyFrom(DbInfo);

                    result = false;
                }
            }

            Selection.Items.Clear();

            foreach (ShortDatabaseInfo item in Server.DbSelection.AllDatabases.Values)
            {
                DatabaseEntity info = new DatabaseEntity();
                info.SourceType = SourceType.DbEngine;
                info.Name = item.Name;
                // An item is shown as checked when its name is in CheckedDatabases.
                info.Checked = Server.DbSelection.CheckedDatabases.Contains(item.Name);
                info.System = item.IsSystem;
                info.Key = item.Name;
                info.DatabaseType = true;
                info.IsOffline = item.IsOffline;
                Selection.Items.Add(info);
            }
            
            // Description errors are ignored so the list still appears without descriptions.
            try
            {
                RefreshDescriptions();
            }
            catch
            {
            }

            Selection.ShowSystemDatabases = Server.DbSelection.ShowSystemDatabases;
            Selection.UseChecked = Server.DbSelection.UseChecked;
            
            return result;
        }

        /// <summary>
        /// For non-temporary servers, CopyToProject runs first so that checkbox edits in Selection
        /// reach DbSelection before it is written.
        /// </summary>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            if (!Server.IsTempServer)
            {
                CopyToProject();
            }

            XmlElement properties = document.CreateElement(XML_PROPERTIES);

            // Boolean.ToString writes "True" or "False", which Convert.ToBoolean in Load parses
            // back.
            properties.SetAttribute(XML_SHOW_SYSTEM_DATABASES, Server.DbSelection.ShowSystemDatabases.ToString());
            properties.SetAttribute(XML_USE_CHECKED, Server.DbSelection.UseChecked.ToString());
            properties.SetAttribute(XML_TRUSTED_CONNECTION, Server.ServerInfo.TrustedConnection.ToString());
            properties.SetAttribute(XML_STORE_PASSWORD, Server.ServerInfo.StoreEncryptedPassword.ToString());

            // With SaveRawPasswords off, the encrypted password is written only when
            // StoreEncryptedPassword is set; otherwise an empty string is written. With
            // SaveRawPasswords on, the encrypted password is always written, although Load
            // decrypts it only when StoreEncryptedPassword is true.
            if (!Project.SaveRawPasswords)
            {
                properties.SetAttribute(XML_PASSWORD, Server.ServerInfo.StoreEncryptedPassword ? 
                    Crypto.Encrypt(Server.ServerInfo.Password) : String.Empty);
            }
            else
            {
                properties.SetAttribute(XML_PASSWORD, Crypto.Encrypt(Server.ServerInfo.Password));
            }

            properties.SetAttribute(XML_AUTHENTICATION_METHOD, Server.ServerInfo.AuthenticationMethod.ToString()); 
            properties.SetAttribute(XML_LOGIN, Server.ServerInfo.Login);
            properties.SetAttribute(XML_SERVER, Server.ServerInfo.ServerName);
            properties.SetAttribute(XML_SERVER_VERSION, Server.ServerVersionString);
            parent.AppendChild(properties);

            // Only checked databases are saved, and on load each one becomes both known and
            // checked.
            foreach (ShortDatabaseInfo db in Server.DbSelection.CheckedDatabases.Values)
            {
                XmlElement database = document.CreateElement(XML_DATABASE);
                database.SetAttribute(XML_DATABASE_NAME, db.Name);
                database.SetAttribute(XML_DATABASE_IS_SYSTEM, db.IsSystem.ToString());
                parent.AppendChild(database);
            }
        }

        /// <summary>
        /// Empties both lists and detaches Server from the project. The Server field itself keeps
        /// its reference.
        /// </summary>
        public override void Shutdown()
        {
            Server.DbSelection.AllDatabases.Clear();
            Server.DbSelection.CheckedDatabases.Clear();
            Project.Servers.Remove(Server);
        }

        /// <summary>
        /// The order matters. The current checkboxes are stored first, then the project is given
        /// the old and new connection info before DbInfo is overwritten, and finally
        /// RefreshSelection reconnects with the new settings.
        /// </summary>
        public override void Update(DocConnectionInfo dbInfo)
        {
            CopyToProject();
            Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);
            Server.ServerInfo.CopyFrom(dbInfo);
            Initialized = true;

            RefreshSelection();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates and registers a Server if there is none, then loads the database list from the
        /// live server.
        /// </summary>
        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;
            if (Server == null)
            {
                Server = new Instance(project.Options);
                project.Servers.Add(Server);
            }

            Server.ServerInfo.CopyFrom(DbInfo);
            try
            {
                Server.ReloadDatabaseList();
            }
            catch (UnsupportedSqlServerException)
            {
                project.Servers.Remove(Server);

                throw;
            }

            Connected = true;
            // With no names from Load, the project template decides the selection. Otherwise the
            // checked set becomes the saved names that still exist: for example, saved {A, B} on a
            // server with {A, C} leaves only A checked.
            if (m_checkedDatabasesOnLoad.Count == 0)
            {
                project.ApplyDatabaseSelectionTemplate(Server);
            }
            else
            {
                Server.DbSelection.CheckedDatabases.Clear();
                foreach (String db in Server.DbSelection.AllDatabases.Keys)
                {
                    if (m_checkedDatabasesOnLoad.Contains(db) && !Server.DbSelection.CheckedDatabases.ContainsKey(db))
                    {
                        Server.DbSelection.CheckedDatabases.Add(db, Server.DbSelection.AllDatabases[db]);
                    }
                }
            }
            Server.ReloadMainDatabaseList(Server.DbSelection.Databases);

            RefreshSelection();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Reads the database-level MS_Description extended property. On Azure it returns an empty
        /// string without querying.
        /// </summary>
        private static String GetDescription(MsSQLConnection db, String dbName)
        {
            if (!db.IsSQLAzure)
            {
                // USE switches the connection to the target database, and fn_listextendedproperty
                // with all defaults lists properties of the database itself. A "]" in the name is
                // doubled for the bracketed identifier, so "a]b" becomes [a]]b].
                String sql = "USE [" + dbName?.Replace("]", "]]") + "]; SELECT value FROM ::fn_listextendedproperty(default, default, default, default, default, " +
                    "default, default) WHERE name = 'MS_Description'";
                try
                {
                    lock (DbMutex.Mutex)
                    {
                        // The cast yields null when the result is not a string, for example when
                        // no description row exists.
                        return db.ExecuteScalar(sql) as String;
                    }
                }
                catch (Exception)
                { 
                    // Query errors give an empty description so one bad database does not stop the
                    // others.
                    return String.Empty; 
                }
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Only ActiveDirectoryInteractive needs a client id and redirect URL. They come from
        /// app-wide options, and the user is prompted only while the stored client id is empty.
        /// </summary>
        private void LoadAzureInteractive(DocConnectionInfo docConnectionInfo)
        {
            if (docConnectionInfo.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
            {
                if (DocAppOptions.Instance.AzureInteractiveClientId == String.Empty)
                {
                    AzureConnectionOptionsForm azureConnectionOptionsForm = new AzureConnectionOptionsForm();
                    // Values accepted in the dialog are stored in DocAppOptions, so later loads
                    // reuse them. On cancel the method returns and leaves the connection's Azure
                    // settings unset.
                    if (azureConnectionOptionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        DocAppOptions.Instance.AzureInteractiveClientId = azureConnectionOptionsForm.ClientId;
                        DocAppOptions.Instance.AzureInteractiveRedirectUrl = azureConnectionOptionsForm.RedirectUrl;
                    }
                    else
                    {
                        return;
                    }
                }

                docConnectionInfo.AzureInteractive.ClientId = DocAppOptions.Instance.AzureInteractiveClientId;
                docConnectionInfo.AzureInteractive.RedirectUrl = DocAppOptions.Instance.AzureInteractiveRedirectUrl;
            }
        }

        #endregion
    }
}
