/*
 * Keeps a SharePoint-hosted set of SSRS items in a SharePointInstance and mirrors them into the
 * shared Selection list that the selection UI edits. RefreshSelection reloads item names and
 * rebuilds Selection from the instance's AllDatabases map. CopyToProject pushes the user's checked
 * flags back into CheckedDatabases, and Save and Update both call it first so pending edits are
 * not lost. Load rebuilds the instance from saved Item elements, keying each by its path, and adds
 * it to the project's SsrsInstances; Shutdown clears both maps and removes it again. Command-line
 * input enters through AddSsrsItems, which parses a bracketed path into one folder item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public class DataSourceSsrsFromSharePoint : DataSource
    {
        private const string XML_CHECKED = "Checked";
        private const string XML_FOLDER_PATH = "FolderPath";
        private const string XML_INSTANCE = "Instance";
        private const string XML_ITEM = "Item";
        private const string XML_PASSWORD = "Password";
        private const string XML_PATH = "Path";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_USE_CHECKED = "UseChecked";
        private const string XML_USERNAME = "Username";

        /// <summary>
        /// Instance that every public method reads and writes; it stays null after the
        /// parameterless constructor until Load or InitializeDataSource creates it.
        /// </summary>
        private SharePointInstance m_server;

        /// <summary>
        /// Separate instance handed to items built from command-line input; AddItems then sets
        /// those items' Parent to m_server.
        /// </summary>
        private SharePointInstance SharePointInstance = new SharePointInstance();

        /// <summary>
        /// Has no initializer, so it reports 0.
        /// </summary>
        public override int Version { get; }

        public DataSourceSsrsFromSharePoint(List<SsrsItem> items, DocConnectionInfo dbInfo) : base(dbInfo)
        {
            m_server = new SharePointInstance();
            // Items are added as given, without setting Parent or filling the selection maps.
            m_server.SsrsItems.AddRange(items);
        }

        public DataSourceSsrsFromSharePoint() { }

        public void AddItems(List<SsrsItem> items)
        {
            foreach (SsrsItem item in items)
            {
                item.Parent = m_server;
                m_server.SsrsItems.Add(item);
            }

            RefreshSelection();
        }

        public void AddSsrsItems(DocConnectionInfo dbInfo)
        {
            ConvertTofItem(dbInfo);
            // Parsing comes first so the new folder is in place before the current checked flags
            // are copied into the instance.
            CopyToProject();
        }

        public override ConnectionResult CheckConnection()
        {
            // Always reports success; no server is contacted here.
            return ConnectionResult.Ok;
        }

        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            // The report is marked valid and carries no entries.
            return new DataSourceErrorReport(true, reports.AsReadOnly());
        }

        public override bool CopyToProject()
        {
            // The checked set is rebuilt from scratch, so an entity unchecked in Selection drops
            // out. Example: AllDatabases {A, B} with A checked, B unchecked and C checked in
            // Selection gives CheckedDatabases {A}, since C has no entry in AllDatabases.
            m_server.ItemSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity entity in Selection.Items)
            {
                // If object not already exists in the checked databases but need to be
                // then add it
                if (m_server.ItemSelection.AllDatabases.Contains(entity.Key) &&
                    entity.Checked && !m_server.ItemSelection.CheckedDatabases.Contains(entity.Key))
                {
                    m_server.ItemSelection.CheckedDatabases.Add(entity.Key, m_server.ItemSelection.AllDatabases[entity.Key]);
                }
            }

            m_server.ItemSelection.UseChecked = Selection.UseChecked;

            return true;
        }

        public override void Load(DocProject project, System.Xml.XmlNode element, int version)
        {
            this.Project = project;

            // The Properties element and its UseChecked attribute must exist or this throws before
            // any state changes; the value is parsed with invariant culture, so it must read True
            // or False.
            bool useChecked = Convert.ToBoolean(element.SelectSingleNode(XML_PROPERTIES).
                Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

            SourceType sourceType = SourceType.SsrsSharePoint;

            m_server = new SharePointInstance();
            m_server.ItemSelection.UseChecked = useChecked;

            // ServerName comes from the freshly created instance, not from the XML.
            this.DbInfo = new DocConnectionInfo { Type = sourceType, ServerName = m_server.InstanceName };

            foreach (System.Xml.XmlNode node in element.SelectNodes(XML_ITEM))
            {
                var path = node.Attributes[XML_PATH].Value;
                var folderPath = node.Attributes[XML_FOLDER_PATH].Value;
                // Save writes passwords through Crypto.Encrypt; this reverses it.
                var password = Crypto.Decrypt(node.Attributes[XML_PASSWORD].Value);
                var userName = node.Attributes[XML_USERNAME].Value;
                var ssrsItem = m_server.AddServerItem(path, folderPath, password, userName);
                bool itemChecked = Convert.ToBoolean(node.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                // The path is the key in both maps; a repeated path keeps its first item in
                // AllDatabases.
                if (!m_server.ItemSelection.AllDatabases.Contains(path))
                    m_server.ItemSelection.AllDatabases.Add(path, ssrsItem);

                if (itemChecked && !m_server.ItemSelection.CheckedDatabases.Contains(path))
                    m_server.ItemSelection.CheckedDatabases.Add(path, ssrsItem);
            }

            // Registration happens before Selection is rebuilt from the maps just filled.
            project.SsrsInstances.Add(m_server);
            RefreshSelection();
        }

        public override bool RefreshSelection()
        {
            bool result = true;

            if (m_server != null)
            {
                try
                {
                    // Connected is set before the reload so it ends false only when
                    // ReloadItemsNamesList throws; any exception is swallowed and surfaces only as
                    // the false return.
                    DbInfo.Connected = true;
                    m_server.ReloadItemsNamesList();
                }
                catch
                {
                    DbInfo.Connected = false;
                    result = false;
                }
            }

            // Selection is rebuilt even after a failed reload, from whatever AllDatabases holds;
            // ItemUri serves as both key and path of each entity.
            Selection.Items.Clear();
            foreach (SsrsItem item in m_server.ItemSelection.AllDatabases.Values)
            {
                var entity = new DatabaseEntity
                {
                    SourceType = SourceType.SsrsSharePoint,
                    Name = item.Name,
                    Checked = m_server.ItemSelection.CheckedDatabases.Contains(item.ItemUri),
                    System = false,
                    Key = item.ItemUri,
                    DatabaseType = false,
                    ServerMode = string.Empty,
                    ItemType = item.ItemType,
                    ItemTypeString = SsrsItemUtil.GetSsrsItemTypeString(item.ItemType),
                    Path = item.ItemUri
                };
                Selection.Items.Add(entity);
            }

            Selection.UseChecked = m_server.ItemSelection.UseChecked;
            return result;
        }

        public override void Save(System.Xml.XmlDocument document, System.Xml.XmlElement parent)
        {
            CopyToProject();
            System.Xml.XmlElement properties = document.CreateElement(XML_PROPERTIES);
            properties.SetAttribute(XML_USE_CHECKED, m_server.ItemSelection.UseChecked.ToString());
            properties.SetAttribute(XML_INSTANCE, m_server.MetadataOrigin.ToString());
            parent.AppendChild(properties);

            // Every item is written, checked or not; the Checked attribute records membership in
            // CheckedDatabases by ItemUri, which Load reads back as the Path key.
            foreach (var item in m_server.SsrsItems)
            {
                System.Xml.XmlElement element = document.CreateElement(XML_ITEM);
                element.SetAttribute(XML_PATH, item.ItemUri);
                element.SetAttribute(XML_FOLDER_PATH, item.ServerFolder);
                element.SetAttribute(XML_PASSWORD, Crypto.Encrypt(item.Password));
                element.SetAttribute(XML_USERNAME, item.UserName);
                element.SetAttribute(XML_CHECKED, m_server.ItemSelection.CheckedDatabases.Contains(item.ItemUri).ToString());

                parent.AppendChild(element);
            }
        }

        public override void Shutdown()
        {
            // Both maps are emptied before the instance leaves the project's SsrsInstances list.
            m_server.ItemSelection.AllDatabases.Clear();
            m_server.ItemSelection.CheckedDatabases.Clear();
            Project.SsrsInstances.Remove(m_server);
        }

        public override void Update(DocConnectionInfo dbInfo)
        {
            CopyToProject();
            RefreshSelection();
        }

        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            if (m_server == null)
            {
                m_server = new SharePointInstance();
            }
            // Registration goes to the global SsrsInstanceContainer, not to the project's
            // SsrsInstances list that Load and Shutdown use.
            SsrsInstanceContainer.Instance.SsrsInstances.Add(m_server);

            RefreshSelection();
        }

        private void AddItemsFromCli(SsrsItem folder)
        {
            // The folder goes into the SharePointInstance field's item list and, through AddItems,
            // into m_server with m_server as its Parent.
            SharePointInstance.SsrsItems.Add(folder);
            List<SsrsItem> items = new List<SsrsItem>() { folder };
            this.AddItems(items);
        }

        private void ConvertTofItem(DocConnectionInfo dbInfo)
        {
            // Splits on square brackets, drops empty pieces and lone dots, and passes the first
            // four pieces to SsrsServerFolder. Example: "[a].[b].[c].[d]" splits into a, ., b, .,
            // c, ., d and filters to a, b, c, d; fewer than four pieces throws
            // IndexOutOfRangeException.
            string[] splittedPath = dbInfo.SsrsItemPath.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries).Where(str => str != ".").ToArray();
            var auth = new SsrsServerFolder(splittedPath[0], splittedPath[1], splittedPath[2], splittedPath[3], SharePointInstance);
            this.AddItemsFromCli(auth);
        }
    }
}
