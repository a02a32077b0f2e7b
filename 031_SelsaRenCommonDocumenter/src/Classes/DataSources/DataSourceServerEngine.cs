/*
 * Documents a single SQL Server instance described by one DocConnectionInfo, wrapping it in a
 * SqlServerInstance that is registered in the project's SqlServers list. InitializeDataSource or
 * Load creates that instance, and Shutdown removes it. The selection holds one always-checked item
 * for the server, while the names in CheckedObjectsOnLoad decide which of the instance's
 * information items RefreshSelection checks. Save writes the connection settings and the checked
 * item names, and Load version 1 reads both back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Represents the data source for documenting SQL server
    /// </summary>
    public class DataSourceServerEngine : DataSource
    {
        /// <summary>
        /// Names of instance information items to check in RefreshSelection. It starts with four
        /// default names, which are replaced by the names stored in a version 1 project.
        /// </summary>
        private readonly List<string> m_checkedObjectsOnLoad;
        /// <summary>
        /// Set only by the constructor that takes a Loader, and passed to the instance that
        /// InitializeDataSource creates. Load creates its instance without one.
        /// </summary>
        private readonly Loader m_loader;

        public override int Version { get; } = 1;

        #region Xml constants
        private const string XML_INFO = "InstanceInfo";
        private const string XML_INFO_NAME = "InstanceInfoName";
        private const string XML_LOGIN = "Login";
        private const string XML_PASSWORD = "Password";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_VERSION = "ServerVersion";
        private const string XML_SNAPSHOT_FILENAME = "SnapshotFileName";
        private const string XML_STORE_PASSWORD = "StoreEncryptedPassword";
        private const string XML_TRUSTED_CONNECTION = "TrustedConnection";
        #endregion

        ///<summary>
        ///Connection info constructor
        ///</summary>
        ///<param name="dbInfo">dbInfo</param>
        public DataSourceServerEngine(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            DbInfo = dbInfo;

            // Defaults used until a version 1 load replaces them.
            m_checkedObjectsOnLoad = new List<string> { "Configuration", "Information", "Settings", "User options" };
        }

        public DataSourceServerEngine() : this(new DocConnectionInfo()) { }

        public DataSourceServerEngine(DocConnectionInfo sess, Loader loader) : this(sess)
        {
            m_loader = loader;
        }

        /// <summary>
        /// Array of checked database names
        /// </summary>
        public ICollection<string> CheckedObjectsOnLoad
        {
            get
            {
                return m_checkedObjectsOnLoad;
            }
        }

        /// <summary>
        /// Null until InitializeDataSource, or Load with version 0 or 1, creates it.
        /// RefreshSelection, Save, Shutdown and Update read it without a null check.
        /// </summary>
        public SqlServerInstance Server { get; private set; }

        public override ConnectionResult CheckConnection()
        {
            // Works on a copy, so the test connection cannot change DbInfo.
            var info = new DocConnectionInfo();
            info.CopyFrom(DbInfo);

            var connect = new MsSQLConnection(info);

            // Connect and close both run under the shared DbMutex lock, so they never overlap
            // other code that takes the same lock.
            var mutex = DbMutex.Mutex;
            try
            {
                lock (mutex)
                {
                    connect.Connect();
                }
            }
            catch
            {
                // Any exception from Connect is reported as a need to log in again.
                DbInfo.Connected = false;

                return ConnectionResult.RequestLogin;
            }
            finally
            {
                // Runs on success and on failure, including after the catch block has chosen its
                // return value.
                lock (mutex)
                {
                    connect.CloseConnection();
                }
            }

            DbInfo.Connected = true;

            return ConnectionResult.Ok;
        }

        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> result = new List<DataSourceCorrectnessReport>();
            DataSourceCorrectnessReport notDbOwner = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.NotDbOwner, "You are not the database owner of the following:");
            DataSourceCorrectnessReport dbCheckFailed = new DataSourceCorrectnessReport(this, DataSourceCorrectnessType.DbCheckFailed, "Check failed for the following databases:");

            // Before initialization the report is negative with no entries.
            if (!Initialized)
            {
                return new DataSourceErrorReport(false, result.AsReadOnly());
            }

            if (notDbOwner.ReportItems.Count > 0)
            {
                result.Add(notDbOwner);
            }

            if (dbCheckFailed.ReportItems.Count > 0)
            {
                result.Add(dbCheckFailed);
            }

            // Correct exactly when neither report was added to the result.
            return new DataSourceErrorReport(result.Count == 0, result.AsReadOnly());
        }

        public override bool CopyToProject()
        {
            // Nothing to copy back, because the server settings live in Server and DbInfo
            // directly.
            return true;
        }

        public override void Load(DocProject project, XmlNode element, int version)
        {
            this.Project = project;

            #region Load old project's data source

            // Version -1 only rebuilds the selection, and only when a server already exists.
            if (version == -1)
            {
                if (Server == null)
                {
                    return;
                }

                RefreshSelection();
            }

            #endregion

            #region Xml version 0 (Deprecated)
            // Version 0 keeps its settings as attributes on the element itself, and does not set
            // Initialized.
            if (version == 0)
            {
                Server = new SqlServerInstance(project.Options, null);
                var info = new DocConnectionInfo();
                info.ServerName = element.Attributes[XML_SERVER].Value;
                info.TrustedConnection = Convert.ToBoolean(element.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture);
                info.Login = element.Attributes[XML_LOGIN].Value;
                info.StoreEncryptedPassword = Convert.ToBoolean(element.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                // The password is decrypted only when it was stored. A failed decryption is
                // swallowed, leaving the password unset.
                if (info.StoreEncryptedPassword)
                {
                    try
                    {
                        info.Password = Crypto.Decrypt(element.Attributes[XML_PASSWORD].Value);
                    }
                    catch { }
                }
                else
                {
                    info.Password = string.Empty;
                }
                Server.ServerInfo.CopyFrom(info);
                Server.RefreshConnection(false);

                project.SqlServers.Add(Server);

                DbInfo = info;
                DbInfo.Type = SourceType.ServerEngine;

                RefreshSelection();
            }

            #endregion

            #region Xml version 1
            // Version 1 reads the same settings from a Properties child, and the checked item
            // names from InstanceInfo children.
            if (version == 1)
            {
                Server = new SqlServerInstance(project.Options, null);
                var info = new DocConnectionInfo();
                XmlNode props = element.SelectSingleNode(XML_PROPERTIES);
                info.ServerName = props.Attributes[XML_SERVER].Value;
                info.TrustedConnection = Convert.ToBoolean(props.Attributes[XML_TRUSTED_CONNECTION].Value, CultureInfo.InvariantCulture);
                info.Login = props.Attributes[XML_LOGIN].Value;
                info.StoreEncryptedPassword = Convert.ToBoolean(props.Attributes[XML_STORE_PASSWORD].Value, CultureInfo.InvariantCulture);
                if (info.StoreEncryptedPassword)
                {
                    try
                    {
                        info.Password = Crypto.Decrypt(props.Attributes[XML_PASSWORD].Value);
                    }
                    catch { }
                }
                else
                {
                    info.Password = string.Empty;
                }
                Server.ServerInfo.CopyFrom(info);
                Server.RefreshConnection(false);

                // Stored names replace the defaults, so a project saved with no checked items
                // loads with none.
                m_checkedObjectsOnLoad.Clear();
                foreach (XmlNode node in element.SelectNodes(XML_INFO))
                {
                    var name = node.Attributes[XML_INFO_NAME].Value;
                    m_checkedObjectsOnLoad.Add(name);
                }

                project.SqlServers.Add(Server);

                DbInfo = info;
                DbInfo.Type = SourceType.ServerEngine;

                Initialized = true;

                RefreshSelection();
            }
            #endregion
        }

        public override bool RefreshSelection()
        {
            Selection.Items.Clear();
            Selection.ItemsForAnalyze.Clear();
            // The server is the only item, always checked with UseChecked on, so it is always
            // among the items to analyze.
            var server = new DatabaseEntity { Name = DbInfo.ServerName, Checked = true, Key = DbInfo.ServerName, SourceType = SourceType.ServerEngine, ValidationPassed = true };
            Selection.UseChecked = true;
            Selection.Items.Add(server);

            var instances = Server.InstanceInfos;
            var checkedObjects = m_checkedObjectsOnLoad;

            foreach (var item in instances)
            {
                // Items named in the list are checked, but items not in the list are not
                // unchecked.
                if (checkedObjects.Contains(item.Name))
                {
                    item.Checked = true;
                }
            }

            return true;
        }

        public override void Save(XmlDocument document, XmlElement parent)
        {
            #region Store version 1
            var props = document.CreateElement(XML_PROPERTIES);
            props.SetAttribute(XML_TRUSTED_CONNECTION, Server.ServerInfo.TrustedConnection.ToString());
            props.SetAttribute(XML_STORE_PASSWORD, Server.ServerInfo.StoreEncryptedPassword.ToString());
            // Normally the password is written encrypted only when StoreEncryptedPassword is on,
            // and left empty otherwise. With SaveRawPasswords it is always written encrypted.
            if (!this.Project.SaveRawPasswords)
            {
                props.SetAttribute(XML_PASSWORD, Server.ServerInfo.StoreEncryptedPassword ? Crypto.Encrypt(Server.ServerInfo.Password) : string.Empty);
            }
            else
            {
                props.SetAttribute(XML_PASSWORD, Crypto.Encrypt(Server.ServerInfo.Password));
            }
            props.SetAttribute(XML_LOGIN, Server.ServerInfo.Login);
            props.SetAttribute(XML_SERVER, Server.ServerInfo.ServerName);
            props.SetAttribute(XML_SNAPSHOT_FILENAME, DbInfo.SnapshotFilename);
            parent.AppendChild(props);

            // Only checked items are written, and Load version 1 reads them back into
            // CheckedObjectsOnLoad.
            foreach (var item in Server.InstanceInfos.Where((x) => x.Checked))
            {
                var node = document.CreateElement(XML_INFO);
                node.SetAttribute(XML_INFO_NAME, item.Name);
                parent.AppendChild(node);
            }

            #endregion
        }

        public override void Shutdown()
        {
            // Clears the instance's items before the instance leaves the project's server list.
            Server.InstanceInfos.Clear();
            this.Project.SqlServers.Remove(Server);
        }

        public override void Update(DocConnectionInfo dbInfo)
        {
            CopyToProject();
            // Called before DbInfo is overwritten, so the project receives both the previous and
            // the new settings.
            this.Project.UpdateDataSourceChanges(DbInfo, dbInfo);
            DbInfo.CopyFrom(dbInfo);
            // Keeps the instance's connection in step with DbInfo, so Save writes the new
            // settings.
            Server.ServerInfo.CopyFrom(dbInfo);
            Initialized = true;
            RefreshSelection();
        }

        protected override void InitializeDataSource(DocProject project)
        {
            this.Project = project;

            // Creates the instance only once. A server already created by Load is reused with its
            // existing settings.
            if (Server == null)
            {
                Server = new SqlServerInstance(project.Options, m_loader);
                project.SqlServers.Add(Server);
                Server.ServerInfo.CopyFrom(DbInfo);
                Server.RefreshConnection(false);
            }

            Connected = true;

            RefreshSelection();
        }
    }
}
