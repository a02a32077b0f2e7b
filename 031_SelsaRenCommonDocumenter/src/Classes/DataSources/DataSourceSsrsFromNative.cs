/*
 * Exposes a set of SSRS native items as a documentation data source. A NativeWebInstance holds the
 * items and an ItemSelection whose AllDatabases and CheckedDatabases are keyed by item URI, and
 * RefreshSelection mirrors that selection into UI rows. Load rebuilds the instance from saved Item
 * elements and registers it in the project's SsrsInstances list, and Save writes the items back
 * after CopyToProject copies the UI checks in. Items given as a bracketed path through
 * AddSsrsItems are turned into native folders and passed to AddItems.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.SsrsNative;
using SelsaRen.Common.Documenter.Controls.Classes;
using System.Globalization;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Data source object for SSRS from the native connection
    /// </summary>
    public class DataSourceSsrsFromNative : DataSource
    {
        #region Constants
        /// <summary>
        /// Names used in the saved XML; Load reads Path, FolderPath and Checked for each Item, and
        /// Save also writes an Instance attribute that Load does not read.
        /// </summary>
        private const string XML_CHECKED = "Checked";
        private const string XML_FOLDER_PATH = "FolderPath";
        private const string XML_INSTANCE = "Instance";
        private const string XML_ITEM = "Item";
        private const string XML_PATH = "Path";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_USE_CHECKED = "UseChecked";
        #endregion

        /// <summary>
        /// CLI-built folders are created with and added to this instance; AddItems then sets their
        /// Parent to Instance and puts them in Instance's item list.
        /// </summary>
        private readonly SsrsInstance NativeInstance = new NativeWebInstance();

        /// <summary>
        /// Initialize new instance of <see cref="DataSourceSsrsFromNative"/> class
        /// </summary>
        public DataSourceSsrsFromNative(List<SsrsItem> items, DocConnectionInfo dbInfo) : base(dbInfo)
        {
            // The given items are appended to the new instance's SsrsItems; unlike AddItems, this
            // does not change their Parent.
            Instance = new NativeWebInstance();
            Instance.SsrsItems.AddRange(items);
        }

        /// <summary>
        /// Initialize new instance of <see cref="DataSourceSsrsFromNative"/> class
        /// </summary>
        public DataSourceSsrsFromNative() { }

        /// <summary>
        /// Data source information
        /// </summary>
        public NativeWebInstance Instance { get; private set; }

        /// <summary>
        /// Data source version
        /// </summary>
        public override int Version { get; }

        /// <summary>
        /// Add items to source
        /// </summary>
        public void AddItems(List<SsrsItem> items)
        {
            // The item list is replaced rather than appended to, so after each call it holds only
            // the items passed in; each item is reparented to Instance before the rows are
            // rebuilt.
            Instance.SsrsItems = new List<SsrsItem>();

            foreach (SsrsItem item in items)
            {
                item.Parent = Instance;
                Instance.SsrsItems.Add(item);
            }

            RefreshSelection();
        }

        /// <summary>
        /// Converts CLI version of parameters and paths to current data source version
        /// </summary>
        /// <param name="dbInfo">Data source connection info</param>
        public void AddSsrsItems(DocConnectionInfo dbInfo)
        {
            // The path is parsed into a folder and added first; CopyToProject then copies the
            // current UI checks into ItemSelection.
            ConvertTofItem(dbInfo);
            CopyToProject();
        }

        /// <summary>
        /// Check if data source is connectable
        /// </summary>
        public override ConnectionResult CheckConnection() => ConnectionResult.Ok;

        /// <summary>
        /// Checks data source correctness
        /// </summary>
        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            return new DataSourceErrorReport(true, reports.AsReadOnly());
        }

        /// <summary>
        /// Copy settings from the UI to underlying data source representation 
        /// </summary>
        public override bool CopyToProject()
        {
            // CheckedDatabases is rebuilt from the rows. A row counts only if it is checked and
            // its key exists in AllDatabases, and the Contains guard keeps a repeated key from
            // being added twice.
            Instance.ItemSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity row in Selection.Items)
            {
                if (Instance.ItemSelection.AllDatabases.Contains(row.Key) && row.Checked && !Instance.ItemSelection.CheckedDatabases.Contains(row.Key))
                {
                    Instance.ItemSelection.CheckedDatabases.Add(row.Key,
                        Instance.ItemSelection.AllDatabases[row.Key]);
                }
            }
            // UseChecked travels with the selection so Save can write it.
            Instance.ItemSelection.UseChecked = Selection.UseChecked;

            return true;
        }

        /// <summary>
        /// Load data source info from project file
        /// </summary>
        /// <param name="project">Project</param>
        /// <param name="element">XML element</param>
        /// <param name="version">Version file</param>
        public override void Load(DocProject project, XmlNode element, int version)
        {
            Project = project;
            XmlNode nativePropertiesNode = element.SelectSingleNode(XML_PROPERTIES);
            bool use = Convert.ToBoolean(nativePropertiesNode.Attributes[XML_USE_CHECKED].Value,
                CultureInfo.InvariantCulture);

            SourceType type = SourceType.SsrsNativeWeb;

            Instance = new NativeWebInstance();
            Instance.ItemSelection.UseChecked = use;

            // DbInfo takes its server name from the newly created instance, not from the XML.
            DbInfo = new DocConnectionInfo { Type = type, ServerName = Instance.InstanceName };

            foreach (XmlNode databaseNode in element.SelectNodes(XML_ITEM))
            {
                string itemUri = databaseNode.Attributes[XML_PATH].Value;
                string folderPath = databaseNode.Attributes[XML_FOLDER_PATH].Value;
                // Each Item element becomes a native folder on Instance through AddNativeFolder,
                // keyed by its Path value.
                SsrsItem itemInfos = Instance.AddNativeFolder(itemUri, folderPath);

                bool check = Convert.ToBoolean(databaseNode.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                // A repeated URI keeps its first entry in AllDatabases. A later checked duplicate
                // can still enter CheckedDatabases, pointing at the folder from that later
                // element.
                if (!Instance.ItemSelection.AllDatabases.Contains(itemUri))
                {
                    Instance.ItemSelection.AllDatabases.Add(itemUri, itemInfos);
                }

                if (check && !Instance.ItemSelection.CheckedDatabases.Contains(itemUri))
                {
                    Instance.ItemSelection.CheckedDatabases.Add(itemUri, itemInfos);
                }
            }

            // Registered in project.SsrsInstances so Shutdown can remove it.
            project.SsrsInstances.Add(Instance);

            RefreshSelection();
        }

        /// <summary>
        /// Repopulates the list of SSRS items from an instance
        /// </summary>
        public override bool RefreshSelection()
        {
            bool reconnected = true;

            if (Instance != null)
            {
                // Connected is set before the reload and cleared if ReloadItemsNamesList throws;
                // the method then returns false, but rows are still rebuilt from the current
                // selection.
                try
                {
                    DbInfo.Connected = true;
                    Instance.ReloadItemsNamesList();
                }
                catch
                {
                    DbInfo.Connected = false;
                    reconnected = false;
                }
            }

            Selection.Items.Clear();
            // Builds one row per AllDatabases entry, keyed by its ItemUri, with the item type also
            // given as text through SsrsItemUtil.
            foreach (SsrsItem item in Instance.ItemSelection.AllDatabases.Values)
            {
                DatabaseEntity row = new DatabaseEntity
                {
                    SourceType = SourceType.SsrsNativeWeb,
                    Name = item.Name,
                    Checked = Instance.ItemSelection.CheckedDatabases.Contains(item.ItemUri),
                    System = false,
                    Key = item.ItemUri,
                    DatabaseType = false,
                    ServerMode = string.Empty,
                    ItemType = item.ItemType,
                    ItemTypeString = SsrsItemUtil.GetSsrsItemTypeString(item.ItemType),
                    Path = item.ItemUri
                };

                Selection.Items.Add(row);
            }

            Selection.UseChecked = Instance.ItemSelection.UseChecked;

            return reconnected;
        }

        /// <summary>
        /// Saves data source info to project file as XML element
        /// </summary>
        /// <param name="document">XML document</param>
        /// <param name="parent">Parent</param>
        public override void Save(XmlDocument document, XmlElement parent)
        {
            // CopyToProject runs first so the saved Checked flags match the UI.
            CopyToProject();

            XmlElement nativePropsNode = document.CreateElement(XML_PROPERTIES);
            nativePropsNode.SetAttribute(XML_USE_CHECKED, Instance.ItemSelection.UseChecked.ToString());
            nativePropsNode.SetAttribute(XML_INSTANCE, Instance.MetadataOrigin.ToString());
            parent.AppendChild(nativePropsNode);

            // Items are written from Instance.SsrsItems, not from AllDatabases; each Checked flag
            // is looked up in CheckedDatabases by URI.
            foreach (SsrsItem item in Instance.SsrsItems)
            {
                XmlElement nativeItemNode = document.CreateElement(XML_ITEM);
                nativeItemNode.SetAttribute(XML_PATH, item.ItemUri);
                nativeItemNode.SetAttribute(XML_FOLDER_PATH, item.ServerFolder);
                nativeItemNode.SetAttribute(XML_CHECKED, Instance.ItemSelection.CheckedDatabases.Contains(item.ItemUri).ToString());
                parent.AppendChild(nativeItemNode);
            }
        }

        /// <summary>
        /// Sources should be destroyed here.
        /// </summary>
        public override void Shutdown()
        {
            // Project must already have been set by Load or InitializeDataSource, because it is
            // used to detach the instance.
            Instance.ItemSelection.AllDatabases.Clear();
            Instance.ItemSelection.CheckedDatabases.Clear();
            Project.SsrsInstances.Remove(Instance);
        }

        /// <summary>
        /// Update source properties from external object 
        /// </summary>
        public override void Update(DocConnectionInfo dbInfo)
        {
            // Copies the UI checks into ItemSelection, then reloads and rebuilds the rows.
            CopyToProject();
            RefreshSelection();
        }

        /// <summary>
        /// Initializes data source
        /// </summary>
        /// <param name="project">Project</param>
        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            if (Instance == null)
            {
                Instance = new NativeWebInstance();
            }

            // The instance is added to the shared SsrsInstanceContainer list here; Load adds it to
            // project.SsrsInstances instead.
            SsrsInstanceContainer.Instance.SsrsInstances.Add(Instance);

            RefreshSelection();
        }

        /// <summary>
        /// Adds the folder to NativeInstance's items, then passes it alone to AddItems, which
        /// replaces Instance's item list with just this folder.
        /// </summary>
        private void AddItemsFromCli(SsrsItem folder)
        {
            NativeInstance.SsrsItems.Add(folder);
            List<SsrsItem> newItems = new List<SsrsItem>();
            newItems.Add(folder);

            AddItems(newItems);
        }

        private void ConvertTofItem(DocConnectionInfo dbInfo)
        {
            // Splits on '[' and ']', drops empty parts and lone '.' separators; for example,
            // "[Sales].[Monthly]" splits into Sales, ., Monthly and leaves Sales and Monthly.
            var temp = dbInfo.SsrsItemPath.Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries).Where(str => str != ".").ToArray();

            // A single part becomes a folder built with an empty second argument.
            if (temp.Length == 1)
            {
                SsrsItem root = new SsrsNativeFolder(temp[0], string.Empty, NativeInstance);
                AddItemsFromCli(root);

                return;
            }

            // With two or more parts, only the first two are passed to the folder; any further
            // parts are not used.
            SsrsItem innerMost = new SsrsNativeFolder(temp[0], temp[1], NativeInstance);

            AddItemsFromCli(innerMost);
        }
    }
}
