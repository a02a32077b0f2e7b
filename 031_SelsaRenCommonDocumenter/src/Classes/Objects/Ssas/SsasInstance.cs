/*
 * Holds one SSAS server while it is documented. It connects through `SSASMetadataLoader`, caches
 * the server metadata, tracks the database selection and builds database objects for the checked
 * databases. It also owns page naming for every SSAS object: `GetObjectPageName` maps each dotted
 * object key to a numbered page file, and `GetRefer` places pages under the SSAS folder and the
 * server name. The expected order is as follows. `ReloadDatabaseNamesList` connects and fills
 * `Databases` with null entries and `DbSelection` with every name. The caller checks databases in
 * `DbSelection`, and `ReloadCheckedDatabases` then builds objects for them. Most members read
 * `ServerMetadata`, which stays null until a `Connect` succeeds.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.ServerProperty;
using SSASLoader.Worker;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasInstance
    {
        #region Fields

        /// <summary>
        /// Fixed file name of the server properties page. It is used for both the TOC link and the
        /// written file.
        /// </summary>
        private const string s_propertiesPageName = "Server properties.htm";

        /// <summary>
        /// Next numeric page id. `Cleanup` does not reset it, so ids keep rising for the life of
        /// this instance.
        /// </summary>
        private int m_pageIdCounter;

        /// <summary>
        /// Maps an object's dotted key to its page file name, so repeated lookups for the same
        /// object return the same page.
        /// </summary>
        private Dictionary<string, string> m_pageNameDictionary = new Dictionary<string, string>();

        #endregion

        #region Constructors

        public SsasInstance(string serverName, DocOptions commonOptions)
        {
            this.ServerName = serverName;
            this.DocOptions = commonOptions;
            this.ServerInfo = new DocConnectionInfo();
        }

        #endregion

        #region Properties

        /// <summary>
        /// A null value in `Databases` marks a database that is unchecked or not yet built, so only
        /// the built ones are returned.
        /// </summary>
        public List<SsasDatabase> CheckedDatabases => this.Databases.Values.Where(db => db != null).ToList();

        public List<string> DatabaseNamesList => this.Databases.Keys.ToList();

        /// <summary>
        /// Null until `ReloadDatabaseNamesList` runs. Keys are database names from the server
        /// metadata.
        /// </summary>
        public Dictionary<string, SsasDatabase> Databases { get; private set; }

        public DatabaseSelection<ShortDatabaseInfo> DbSelection { get; } = new DatabaseSelection<ShortDatabaseInfo>(false);

        private DocOptions DocOptions { get; }

        /// <summary>
        /// Dereferences `ServerMetadata`, so it throws if no `Connect` has succeeded yet.
        /// </summary>
        public string NameFromMetadata => this.ServerMetadata.Name;

        public string PropertiesPageName => s_propertiesPageName;

        public DocConnectionInfo ServerInfo { get; set; }

        private SSASLoader.MetadataModels.Server.ServerMetadata ServerMetadata { get; set; }

        /// <summary>
        /// Any mode other than Multidimensional maps to Tabular.
        /// </summary>
        public SsasServerMode ServerMode
        {
            get
            {
                if (this.ServerMetadata.ServerMode != ServerModeMetadata.Multidimensional)
                {
                    return SsasServerMode.Tabular;
                }

                return SsasServerMode.Multidimensional;
            }
        }

        public string ServerModeString => this.ServerMetadata.ServerMode.ToString();

        public string ServerName { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Opens and disposes a loader only to test the connection. Unlike `Connect`, it stores no
        /// metadata.
        /// </summary>
        public bool CheckConnection()
        {
            using (var loader = new SSASMetadataLoader(ServerName))
            {
                if (loader.CheckConnection() == SSASLoader.Common.ConnectionStatus.Success)
                {
                    return true;
                }
            }

            return false;
        }

        public void Cleanup()
        {
            this.m_pageNameDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// On success `ServerMetadata` is replaced with a fresh load. On failure the previous
        /// value, possibly null, is kept, and the method returns false.
        /// </summary>
        public bool Connect()
        {
            using (var loader = new SSASMetadataLoader(ServerName))
            {
                if (loader.CheckConnection() == SSASLoader.Common.ConnectionStatus.Success)
                {
                    ServerMetadata = loader.GetServer();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern as the object pages: the TOC node uses the URL form, and the file is
        /// written to the path form of `GetRefer` with the fixed properties page name.
        /// </summary>
        public void DocumentServerProperties(DocFiles files, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_server_properties.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", NameFromMetadata);

            var node = new ChmTocNode("Server properties", string.Empty)
            {
                File = this.GetRefer(true, this.PropertiesPageName)
            };

            index.AddElement("Server properties", node.File);
            parentNode.AddChildNode(node);

            DumpServerProperties(content);

            var footerLeftLink = new TopBottomContent(NameFromMetadata, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(this.GetRefer(false, this.PropertiesPageName), content.ToString(), footerLeftLink);
        }

        /// <summary>
        /// Example: with the counter at 0, key `Sales.Dimensions.Date.Hierarchies.Calendar` and
        /// name Calendar produce `0.Calendar.htm`, and the counter moves to 1. A later call with
        /// that key returns `0.Calendar.htm` even if a different name is passed. Two objects with
        /// the same name but different keys get different ids, so their files do not collide.
        /// </summary>
        public string GetObjectPageName(string key, string name)
        {
            if (!this.m_pageNameDictionary.ContainsKey(key))
            {
                var page = this.GetObjectPageId() + "." + name + ".htm";
                this.m_pageNameDictionary[key] = page;
                Logger.Info("Key not found {0}. New key created", key);
            }
            else
            {
                Logger.Info("Key match {0}. Returning page name", key);
            }

            return this.m_pageNameDictionary[key];
        }

        /// <summary>
        /// Each prefix segment and its delimiter is added only when its encoded value is non-empty,
        /// and `suffix` is appended unencoded. Example, with names unchanged by encoding and d as
        /// the delimiter: server srv and the properties page give `SSAS` d `srv` d `Server
        /// properties.htm`.
        /// </summary>
        public string GetRefer(bool isUrl, string suffix)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder sb = new StringBuilder(string.Empty);

            var databaseDir = "SSAS";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(databaseDir)))
            {
                sb.Append(DocFiles.EncodeFileName(databaseDir));
                sb.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(NameFromMetadata)))
            {
                sb.Append(DocFiles.EncodeFileName(NameFromMetadata));
                sb.Append(delimiter);
            }

            sb.Append(suffix);

            return sb.ToString();
        }

        /// <summary>
        /// Membership is tested by database name against `DbSelection.CheckedDatabases`.
        /// </summary>
        public bool IsCheckedForDocumenting(string database)
        {
            return DbSelection.CheckedDatabases.Contains(database);
        }

        /// <summary>
        /// If no metadata is loaded yet, the name list is reloaded first, which also connects.
        /// Every database in the metadata is then written into `Databases` by name. Unchecked ones
        /// get null. Checked ones get a new multidimensional or tabular object according to
        /// `ServerMode`, replacing any earlier object.
        /// </summary>
        public void ReloadCheckedDatabases()
        {
            if (ServerMetadata == null)
            {
                this.ReloadDatabaseNamesList();
            }

            foreach (var db in ServerMetadata.Databases)
            {
                if (!this.IsCheckedForDocumenting(db.Name))
                {
                    Databases[db.Name] = null;
                    continue;
                }

                SsasDatabase ssasDatabase = null;

                if (this.ServerMode == SsasServerMode.Multidimensional)
                {
                    ssasDatabase = new SsasDatabaseMultidimensional(db, this);
                }
                else if (this.ServerMode == SsasServerMode.Tabular)
                {
                    ssasDatabase = new Tabular.SsasDatabaseTabular(db, this);
                }

                Databases[db.Name] = ssasDatabase;
            }
        }

        /// <summary>
        /// Clears the selection list, reconnects and rebuilds `Databases` with a null entry per
        /// database. `Dictionary.Add` throws if two databases share a name.
        /// </summary>
        public void ReloadDatabaseNamesList()
        {
            this.DbSelection.AllDatabases.Clear();
            Connect();

            Databases = new Dictionary<string, SsasDatabase>();

            foreach (var db in ServerMetadata.Databases)
            {
                Databases.Add(db.Name, null);
                this.DbSelection.AllDatabases.Add(db.Name, new ShortDatabaseInfo(db.Name, this.ServerName, false,
                    db.CompatibilityLevel, false));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Properties are sorted by name. Basic-category properties go to `PROPERTY_LIST` and every
        /// other category to `ADVANCED_PROPERTY_LIST`.
        /// </summary>
        private void DumpServerProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            var serverProperties = this.ServerMetadata.ServerProperties.OrderBy(sp => sp.Name).ToList();

            foreach (ServerPropertyMetadata sp in serverProperties)
            {
                var name = sp.Name;
                var value = sp.Value;
                // The pending value is shown only when it differs, by ordinal comparison, from the
                // current value. For example, value 10 with pending 10 gives an empty cell, while
                // pending 20 shows 20.
                var pendingValue = string.Equals(value, sp.PendingValue, System.StringComparison.Ordinal)
                        ? string.Empty : sp.PendingValue;
                var defaultValue = sp.DefaultValue;
                var units = sp.Units;

                var row = HtmlHelper.MakeRow(new[] { name, value, pendingValue, defaultValue, units });

                if (sp.Category != ServerPropertyCategoryMetadata.Basic)
                {
                    sb2.Append(row);
                }
                else
                {
                    sb.Append(row);
                }
            }

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
            content.Replace("<!--ADVANCED_PROPERTY_LIST-->", sb2.ToString());
        }

        /// <summary>
        /// Returns the current counter and then increments it, so the first page id is 0.
        /// </summary>
        private string GetObjectPageId()
        {
            string pageId = this.m_pageIdCounter.ToString();
            this.m_pageIdCounter++;
            return pageId;
        }

        #endregion
    }
}
