/*
 * Connects the documenter to a Tableau Server or Tableau Online site through a TableauInstance and
 * lets the user pick which sites to document. The instance's SiteSelection holds AllDatabases,
 * filled by ReloadSubTree during RefreshSelection, and CheckedDatabases, both keyed by site name.
 * RefreshSelection turns the sites into Selection entries, and CopyToProject writes the user's
 * checks back. Load restores connection settings and checked site names from XML, and Save writes
 * them after calling CopyToProject. Update rebuilds the whole instance through
 * InitializeDataSource once the project accepts the changed connection info.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Misc;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public class DataSourceTableau : DataSource
    {
        private const string XML_CONTENT_URL = "ContentUrl";
        private const string XML_PASSWORD = "Password";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_SERVER = "Server";
        private const string XML_SERVER_TYPE = "ServerType";
        private const string XML_SITE = "Site";
        private const string XML_SITE_NAME = "SiteName";
        private const string XML_USE_CHECKED = "UseChecked";
        private const string XML_USERNAME = "Username";

        /// <summary>
        /// Site names that Load found checked in the XML, in file order, exposed through
        /// CheckedDatabasesOnLoad.
        /// </summary>
        private readonly List<string> m_checkedDatabasesOnLoad = new List<string>();

        public override int Version { get; } = 1;

        public ICollection<string> CheckedDatabasesOnLoad => m_checkedDatabasesOnLoad;

        /// <summary>
        /// Forwards to Server, so reading or writing before Server is set throws
        /// NullReferenceException.
        /// </summary>
        public string Password
        {
            get => Server.Password;
            set => Server.Password = value;
        }

        public TableauInstance Server { get; set; }

        public string Username
        {
            get => Server.Username;
            set => Server.Username = value;
        }

        /// <summary>
        /// Sets only Project; Server and DbInfo are left for Load or InitializeDataSource.
        /// </summary>
        public DataSourceTableau(DocProject project)
        {
            Project = project;
        }

        public DataSourceTableau(DocConnectionInfo dbInfo) : base(dbInfo)
        {
            DbInfo.Type = dbInfo.Type;
        }

        public DataSourceTableau() { }

        public override ConnectionResult CheckConnection()
        {
            // The loader sets the credentials and address the sign-in uses; Ok only when the
            // server accepts them.
            TableauMetadataLoader tableauMetadataLoader = new TableauMetadataLoader(Username, Password, Server.ServerName);

            // Any exception from sign-in, whatever its cause, yields Failed instead of
            // propagating.
            try
            {
                TableauLoaderSignIn.SignIn();
                return ConnectionResult.Ok;
            }
            catch (Exception)
            {
                return ConnectionResult.Failed;
            }
        }

        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            return new DataSourceErrorReport(true, reports.AsReadOnly());
        }

        /// <summary>
        /// Copy info into project
        /// </summary>
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DataSource.CopyToProject"/>
        public override bool CopyToProject()
        {
            // The checked set is rebuilt from Selection, keeping only checked keys that exist in
            // AllDatabases, so a site unchecked in the UI or missing from the server drops out.
            Server.SiteSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity entity in Selection.Items)
            {
                // If object not already exists in the checked databases but need to be
                // then add it
                if (Server.SiteSelection.AllDatabases.Contains(entity.Key) &&
                    entity.Checked && !Server.SiteSelection.CheckedDatabases.Contains(entity.Key))
                {
                    Server.SiteSelection.CheckedDatabases.Add(entity.Key, Server.SiteSelection.AllDatabases[entity.Key]);
                }
            }

            Server.SiteSelection.UseChecked = Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Load information
        /// </summary>
        /// <param name="project">Parent docproject</param>
        /// <param name="element">Serialized XML data</param>
        /// <param name="version">Serialized XML schema version</param>
        public override void Load(DocProject project, System.Xml.XmlNode element, int version)
        {
            Project = project;

            System.Xml.XmlNode properties = element.SelectSingleNode(XML_PROPERTIES);

            bool useChecked = Convert.ToBoolean(properties.Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);
            string server = properties.Attributes[XML_SERVER].Value;
            // Case-insensitive match against the TableauServer name; any other value, including an
            // empty one, selects TableauOnline. Example: "tableauserver" gives TableauServer,
            // "Online" gives TableauOnline.
            SourceType sourceType = string.Equals(properties.Attributes[XML_SERVER_TYPE].Value,
                SourceType.TableauServer.ToString(), StringComparison.InvariantCultureIgnoreCase) ? SourceType.TableauServer : SourceType.TableauOnline;

            // Every attribute read here must be present or the lookup throws; the password was
            // written through Crypto.Encrypt and is decrypted back.
            DocConnectionInfo dbInfo = new DocConnectionInfo
            {
                ServerName = server,
                ContentUrl = properties.Attributes[XML_CONTENT_URL].Value,
                Login = properties.Attributes[XML_USERNAME].Value,
                Password = Crypto.Decrypt(properties.Attributes[XML_PASSWORD].Value),
                Type = sourceType
            };

            Server = new TableauInstance(dbInfo, null);
            Server.SiteSelection.UseChecked = useChecked;

            Server.ServerInfo.CopyFrom(dbInfo);

            foreach (System.Xml.XmlNode node in element.SelectNodes(XML_SITE))
            {
                string checkedAttribute = node.Attributes[XML_SITE_NAME].Value;

                // Each checked site gets an empty Site placeholder under its name, so
                // RefreshSelection can mark it checked before real site data exists; CopyToProject
                // later swaps in the loaded Site from AllDatabases.
                Server.SiteSelection.CheckedDatabases.Add(checkedAttribute, new Site());
                m_checkedDatabasesOnLoad.Add(checkedAttribute);
            }

            project.TableauServers.Add(Server);

            // DbInfo is assigned before RefreshSelection, which sets its Connected flag.
            DbInfo = dbInfo;
            DbInfo.Type = dbInfo.Type;
            RefreshSelection();
        }

        /// <summary>
        /// Re-lists the connected objects
        /// </summary>
        public override bool RefreshSelection()
        {
            bool result = true;

            if (Server != null)
            {
                try
                {
                    // Connected is set first so it ends false only when ReloadSubTree throws; the
                    // exception is swallowed and reported through the false return.
                    DbInfo.Connected = true;
                    Server.ReloadSubTree(Server.ServerInfo.Type);
                }
                catch
                {
                    DbInfo.Connected = false;
                    result = false;
                }
            }

            // The list is rebuilt even after a failed reload, with each entity keyed and named by
            // site name, the same key CheckedDatabases uses.
            Selection.Items.Clear();
            foreach (Site site in Server.SiteSelection.AllDatabases.Values)
            {
                DatabaseEntity entity = new DatabaseEntity
                {
                    Name = site.Name,
                    Checked = Server.SiteSelection.CheckedDatabases.Contains(site.Name),
                    Key = site.Name,
                    DatabaseType = false
                };
                Selection.Items.Add(entity);
            }

            Selection.UseChecked = Server.SiteSelection.UseChecked;
            return result;
        }

        /// <summary>
        /// Save DataSource info to document.
        /// </summary>
        /// <param name="document">Parent document.</param>
        /// <param name="parent">Parent XmlElement for saving database sources.</param>
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DataSource.Load"/>
        public override void Save(System.Xml.XmlDocument document, System.Xml.XmlElement parent)
        {
            // Pending checkbox changes are copied first so only sites checked right now are
            // written.
            CopyToProject();
            System.Xml.XmlElement properties = document.CreateElement(XML_PROPERTIES);

            properties.SetAttribute(XML_USE_CHECKED, Server.SiteSelection.UseChecked.ToString());
            properties.SetAttribute(XML_SERVER, Server.ServerName);
            properties.SetAttribute(XML_SERVER_TYPE, Server.ServerInfo.Type.ToString());
            properties.SetAttribute(XML_USERNAME, Server.Username);
            properties.SetAttribute(XML_PASSWORD, Crypto.Encrypt(Server.Password));
            properties.SetAttribute(XML_CONTENT_URL, Server.ContentUrl);
            parent.AppendChild(properties);

            // Only checked sites are saved, one Site element each, which Load turns back into
            // checked placeholders.
            foreach (Site site in Server.SiteSelection.CheckedDatabases.Values)
            {
                System.Xml.XmlElement element = document.CreateElement(XML_SITE);
                element.SetAttribute(XML_SITE_NAME, site.Name);

                parent.AppendChild(element);
            }
        }

        public override void Shutdown()
        {
            // Only removes the instance from the project; the selection maps are left as they are.
            Project.TableauServers.Remove(Server);
        }

        /// <summary>
        /// Called when editing connection data.
        /// </summary>
        /// <seealso cref="SelsaRen.Common.Documenter.Classes.DataSource.Update"/>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Returns without change when the project declines the new connection info.
            if (!Project.UpdateDataSourceChanges(DbInfo, dbInfo))
                return;

            DbInfo.CopyFrom(dbInfo);
            // Initialized is cleared and Server dropped so InitializeDataSource builds a fresh
            // instance from the updated DbInfo and reloads its sites.
            Initialized = false;
            Project.TableauServers.Remove(Server);
            Server = null;

            InitializeDataSource(Project);
        }

        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            if (Server == null)
            {
                // A new instance takes its address and credentials from DbInfo; an existing one,
                // such as the one Load created, is kept.
                Server = new TableauInstance(DbInfo.ServerName, project.Options)
                {
                    Password = DbInfo.Password,
                    Username = DbInfo.Login,
                    ContentUrl = DbInfo.ContentUrl
                };
            }

            // Avoids adding the same instance twice when Load has already registered it.
            if (!project.TableauServers.Contains(Server))
            {
                project.TableauServers.Add(Server);
            }
            Server.ServerInfo.CopyFrom(DbInfo);

            RefreshSelection();
            // Set only after RefreshSelection returns, so a failed reload still counts as
            // initialized, with Connected false.
            Initialized = true;
        }
    }
}
