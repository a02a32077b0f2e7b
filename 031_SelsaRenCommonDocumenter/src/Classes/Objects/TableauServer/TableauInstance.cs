/*
 * Represents one Tableau Server or Tableau Online connection and the sites chosen for documenting.
 * The `Reload...` methods set the loader's static sign-in settings by source type, then load
 * metadata. Site names are first collected into `Sites` with null placeholders and listed in
 * `SiteSelection`. `ReloadCheckedSites` then replaces the placeholders of checked sites with
 * `TableauSite` objects, which `CheckedSites` exposes. The instance also hands out unique page
 * file names from a counter and a key dictionary, so repeated requests for the same object's page
 * return the same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    /// <summary>
    /// Two construction paths exist: from a server name only, or from a full `DocConnectionInfo`.
    /// </summary>
    public class TableauInstance
    {
        protected TableauInstance()
        {
            // Every constructor runs this first, so `SiteSelection` is never null after
            // construction.
            this.SiteSelection = new DatabaseSelection<Site>(true);
        }
        #region Ctor instances
        /// <summary>
        /// FOR DESIGN-TIME USE ONLY - designer usage.
        /// </summary>
        public TableauInstance(string serverName, DocOptions commonOptions)
            : this()
        {
            // Only the name is known here; user name, password and content URL stay null.
            this.ServerName = serverName;
            this.DocOptions = commonOptions;
            //To avoid NullReferences.
            this.ServerInfo = new DocConnectionInfo();
        }

        public TableauInstance(DocConnectionInfo docConnectionInfo, DocOptions commonOptions)
            : this()
        {
            // Copies the connection fields into the instance, and also keeps the object itself as
            // `ServerInfo`, whose `Type` later picks the source type.
            this.ServerName = docConnectionInfo.ServerName;
            this.ContentUrl = docConnectionInfo.ContentUrl;
            this.Username = docConnectionInfo.Login;
            this.Password = docConnectionInfo.Password;
            this.DocOptions = commonOptions;
            this.ServerInfo = docConnectionInfo;
        }
        #endregion

        #region Props and meths
        /// <summary>
        /// Returns only non-null entries, i.e. the sites built by `ReloadCheckedSites`. `Sites`
        /// stays null until `ReloadSiteNamesList` succeeds, so reading this earlier throws.
        /// </summary>
        public List<TableauSites> CheckedSites
        {
            get { return this.Sites.Values.Where(db => db != null).ToList(); }
        }

        /// <summary>
        /// Url for Tableau Online
        /// </summary>
        public string ContentUrl { get; set; }

        private DocOptions DocOptions { get; set; }

        public string InstanceName { get; set; }

        /// <summary>
        /// Set only by `ReloadAllTableauMetadata`; `ReloadCheckedSites` reads site metadata from
        /// it.
        /// </summary>
        private TableauMetadataLoader m_serverMetadata { get; set; }

        public string Password { get; set; }

        public string PropertiesPageName
        {
            get { return "Server properties.htm"; }
        }

        /// <summary>
        /// This is the DocConnectionInfo created for database documenting in "Server" by default. Use caution before modifying the object, because the original object will be modified.<br/>
        /// </summary>
        public DocConnectionInfo ServerInfo { get; set; }

        public string ServerName { get; set; }

        /// <summary>
        /// Collection of loaded Tableau sites.
        /// </summary>
        public Dictionary<string, TableauSites> Sites { get; private set; }

        /// <summary>
        /// Use this collection to select to reload instead.
        /// </summary>
        public DatabaseSelection<Site> SiteSelection { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Clears the key-to-page map only; `m_pageIdCounter` keeps counting, so later page names
        /// do not reuse earlier ids.
        /// </summary>
        public void Cleanup()
        {
            this.m_pageNameDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// The first request for a key creates "id.name.htm" from the next counter value. For
        /// example, with the counter at 0, key "Sales.Groups" and name "Groups" give
        /// "0.Groups.htm". Any later call with that key returns the stored name, whatever `name` is
        /// passed.
        /// </summary>
        public string GetObjectPageName(string key, string name)
        {
            if (!this.m_pageNameDictionary.ContainsKey(key))
            {
                var pageName = this.GetObjectPageId() + "." + name + ".htm";
                this.m_pageNameDictionary[key] = pageName;
                Logger.Info("Key not found {0}. New key created", key);
            }
            else
            {
                Logger.Info("Key match {0}. Returning page name", key);
            }

            return this.m_pageNameDictionary[key];
        }

        /// <summary>
        /// Builds "TABLEAU", delimiter, server, delimiter, suffix. A part whose encoded form is
        /// empty is left out together with its delimiter, so an empty server name gives "TABLEAU",
        /// delimiter, suffix.
        /// </summary>
        public string GetRefer(bool isUrl, string suffix)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);

            var stringBuilder = new StringBuilder(string.Empty);

            var typeSite = "TABLEAU";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(typeSite)))
            {
                stringBuilder.Append(DocFiles.EncodeFileName(typeSite));
                stringBuilder.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(ServerName)))
            {
                stringBuilder.Append(DocFiles.EncodeFileName(ServerName));
                stringBuilder.Append(delimiter);
            }

            stringBuilder.Append(suffix);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Checks by site name against the selection's checked list.
        /// </summary>
        public bool IsCheckedForDocumenting(string site)
        {
            return this.SiteSelection.CheckedDatabases.Contains(site);
        }

        /// <summary>
        /// Loads all metadata into a local loader that is discarded afterwards; only the success
        /// flag is returned.
        /// </summary>
        public bool ReloadAllMetadata(SourceType type)
        {
            try
            {
                var loader = new TableauMetadataLoader(this.Username, this.Password, this.ServerName);

                // The sign-in settings are static, so they apply to every loader created
                // afterwards. A source type other than these two leaves the previous values in
                // place.
                if (type == SourceType.TableauServer)
                {
                    // Tableau Server queries its version and signs in over HTTP with no content
                    // URL. Tableau Online uses a fixed current version, HTTPS and this instance's
                    // `ContentUrl`.
                    var version = CheckServerVersion.CheckVersion();
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Http;
                    TableauLoaderSignIn.CONTENTURL = string.Empty;
                }

                if (type == SourceType.TableauOnline)
                {
                    var version = ServerVersion.CURRENT_VERSION;
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Https;
                    TableauLoaderSignIn.CONTENTURL = this.ContentUrl;
                }

                loader.ReloadAllMetadata();
                return true;
            }
            catch (System.Threading.ThreadAbortException)
            {
                return false;
            }
            catch (Exception)
            {
                MetroMessage.Warning(null, "Connection failed, please check server availability", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Same sign-in setup as `ReloadAllMetadata`, but on success the loader is kept in
        /// `m_serverMetadata` for `ReloadSiteNamesList` and `ReloadCheckedSites`. Any failure,
        /// including a thread abort, shows the warning.
        /// </summary>
        public bool ReloadAllTableauMetadata(SourceType type)
        {
            try
            {
                var loader = new TableauMetadataLoader(this.Username, this.Password, this.ServerName);

                if (type == SourceType.TableauServer)
                {
                    var version = CheckServerVersion.CheckVersion();
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Http;
                    TableauLoaderSignIn.CONTENTURL = string.Empty;
                }

                if (type == SourceType.TableauOnline)
                {
                    var version = ServerVersion.CURRENT_VERSION;
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Https;
                    TableauLoaderSignIn.CONTENTURL = this.ContentUrl;
                }

                loader.ReloadAllMetadata();
                this.m_serverMetadata = loader;
                return true;
            }
            catch (Exception)
            {
                MetroMessage.Warning(null, "Connection failed, please check server availability", MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Reloads only checked sites.
        /// </summary>
        public void ReloadCheckedSites()
        {
            //Case 1 is an user wants to reload site names and check sites to document. Then loader will be null.
            if (this.m_serverMetadata == null)
            {
                this.ReloadSiteNamesList();
            }

            //Case 2 is the loader will exist if someone wants to reload sites names, check them, and then focus sites control to either dense out the branches to reload or reload the whole database.

            foreach (var metaSite in this.m_serverMetadata.Sites)
            {
                // Unchecked sites are stored as null, so `CheckedSites` skips them while the name
                // stays listed in `Sites`.
                if (!this.IsCheckedForDocumenting(metaSite.Name))
                {
                    this.Sites[metaSite.Name] = null;
                    continue;
                }

                // A new `TableauSite` is built on every call, replacing any site object built by
                // an earlier call.
                TableauSites site = new TableauSite(metaSite, this);
                this.Sites[metaSite.Name] = site;
            }
        }

        /// <summary>
        /// Clears the selectable list before loading. If the load fails, the list stays empty and
        /// `Sites` keeps its previous value.
        /// </summary>
        public void ReloadSiteNamesList()
        {
            this.SiteSelection.AllDatabases.Clear();
            if (!ReloadAllTableauMetadata(this.ServerInfo.Type))
            {
                return;
            }

            // A fresh dictionary is created on each success, with a null placeholder per site name
            // until `ReloadCheckedSites` fills the checked ones.
            this.Sites = new Dictionary<string, TableauSites>();
            foreach (var site in this.m_serverMetadata.Sites)
            {
                this.Sites.Add(site.Name, null);
                this.SiteSelection.AllDatabases.Add(site.Name, new Site());
            }
        }

        /// <summary>
        /// Loads only the subtree and adds each loaded site to the selectable list, keyed by name.
        /// The list is not cleared first. Failures are logged, with no message shown to the user.
        /// </summary>
        public bool ReloadSubTree(SourceType type)
        {
            try
            {
                var loader = new TableauMetadataLoader(this.Username, this.Password, this.ServerName);

                if (type == SourceType.TableauServer)
                {
                    var version = CheckServerVersion.CheckVersion();
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Http;
                    TableauLoaderSignIn.CONTENTURL = string.Empty;
                }

                if (type == SourceType.TableauOnline)
                {
                    var version = ServerVersion.CURRENT_VERSION;
                    TableauLoaderSignIn.VERSION = version;
                    TableauLoaderSignIn.PROTOCOL = ServerProtocol.Https;
                    TableauLoaderSignIn.CONTENTURL = this.ContentUrl;
                }

                loader.ReloadSubTree();
                foreach (var metaSite in loader.Sites)
                {
                    this.SiteSelection.AllDatabases.Add(metaSite.Name, metaSite);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the current value and then increments it, so successive calls give "0", "1", "2"
        /// and so on.
        /// </summary>
        private string GetObjectPageId()
        {
            var id = this.m_pageIdCounter.ToString();
            this.m_pageIdCounter++;
            return id;
        }
        #endregion

        #region Constants and data members
        /// <summary>
        /// Maps an object's dictionary key to its page name for the whole run, until `Cleanup`
        /// replaces it.
        /// </summary>
        private Dictionary<string, string> m_pageNameDictionary = new Dictionary<string, string>();
        private int m_pageIdCounter;
        #endregion
    }
}
