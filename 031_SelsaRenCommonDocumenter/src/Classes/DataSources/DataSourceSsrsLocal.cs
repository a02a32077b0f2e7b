/*
 * Keeps SSRS files found on the local file system in a LocalInstance and mirrors them into the
 * shared Selection list that the selection UI edits. Items come either from saved project XML in
 * Load, which keys each path in the AllDatabases and CheckedDatabases maps, or from a command-line
 * string that ConvertToListOfItems scans for report, data source, dataset and project file paths.
 * RefreshSelection rebuilds Selection from AllDatabases, and CopyToProject writes checked flags
 * back. Save calls CopyToProject before writing each item's path and checked state, and Shutdown
 * clears both maps and removes the instance from the project.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    public class DataSourceSsrsLocal : DataSource
    {
        private const string XML_CHECKED = "Checked";
        private const string XML_INSTANCE = "Instance";
        private const string XML_ITEM = "Item";
        private const string XML_PATH = "Path";
        private const string XML_PROPERTIES = "Properties";
        private const string XML_USE_CHECKED = "UseChecked";

        /// <summary>
        /// Instance handed to items created from command-line paths; AddItems then sets their
        /// Parent to Instance.
        /// </summary>
        private LocalInstance LocalInstance = new LocalInstance();

        /// <summary>
        /// Collects every item parsed from command-line input, so each AddItems call receives the
        /// full list gathered so far.
        /// </summary>
        private List<SsrsItem> m_items = new List<SsrsItem>();


        /// <summary>
        /// Stays null after the parameterless constructor until Load or InitializeDataSource
        /// assigns it.
        /// </summary>
        public LocalInstance Instance { get; private set; }

        public DataSourceSsrsLocal(List<SsrsItem> items, DocConnectionInfo dbInfo) : base(dbInfo)
        {
            Instance = new LocalInstance();
            Instance.SsrsItems.AddRange(items);
        }

        public DataSourceSsrsLocal() { }

        /// <summary>
        /// Has no initializer, so it reports 0.
        /// </summary>
        public override int Version { get; }

        public void AddItems(List<SsrsItem> items)
        {
            // The item list is replaced rather than appended to, so callers must pass every item
            // that should remain.
            Instance.SsrsItems = new List<SsrsItem>();
            foreach (SsrsItem item in items)
            {
                item.Parent = Instance;
                Instance.SsrsItems.Add(item);
            }

            RefreshSelection();
        }

        public void AddSsrsItems(DocConnectionInfo dbInfo)
        {
            ConvertToListOfItems(dbInfo);
            // Parsing comes first so the new items exist before the checked flags are copied into
            // the instance.
            CopyToProject();
        }

        public override ConnectionResult CheckConnection()
        {
            // Always reports success; nothing is opened here.
            return ConnectionResult.Ok;
        }

        public override DataSourceErrorReport CheckCorrectness()
        {
            List<DataSourceCorrectnessReport> reports = new List<DataSourceCorrectnessReport>();

            return new DataSourceErrorReport(true, reports.AsReadOnly());
        }

        public override bool CopyToProject()
        {
            // The checked set is rebuilt from scratch: with AllDatabases {A, B} and Selection A
            // checked, B unchecked, C checked, CheckedDatabases ends as {A}, because C is not in
            // AllDatabases.
            Instance.ItemSelection.CheckedDatabases.Clear();

            foreach (DatabaseEntity entity in Selection.Items)
            {
                // If object not already exists in the checked databases but need to be
                // then add it
                if (Instance.ItemSelection.AllDatabases.Contains(entity.Key) &&
                    entity.Checked && !Instance.ItemSelection.CheckedDatabases.Contains(entity.Key))
                {
                    Instance.ItemSelection.CheckedDatabases.Add(entity.Key, Instance.ItemSelection.AllDatabases[entity.Key]);
                }
            }

            Instance.ItemSelection.UseChecked = Selection.UseChecked;

            return true;
        }

        public override void Load(DocProject project, System.Xml.XmlNode element, int version)
        {
            this.Project = project;

            // The Properties element and its UseChecked attribute must exist, and the value must
            // read True or False under invariant culture, or this throws before any state changes.
            bool useChecked = Convert.ToBoolean(element.SelectSingleNode(XML_PROPERTIES).
                Attributes[XML_USE_CHECKED].Value, CultureInfo.InvariantCulture);

            SourceType sourceType = SourceType.SsrsLocal;

            Instance = new LocalInstance();
            Instance.ItemSelection.UseChecked = useChecked;

            // ServerName comes from the new instance, not from the XML.
            this.DbInfo = new DocConnectionInfo { Type = sourceType, ServerName = Instance.InstanceName };

            foreach (System.Xml.XmlNode node in element.SelectNodes(XML_ITEM))
            {
                var path = node.Attributes[XML_PATH].Value;

                // AddItemByPath builds the item from the stored path, and that same path string
                // becomes the key in both selection maps; a repeated path keeps its first item.
                var ssrsItem = Instance.AddItemByPath(path);

                bool itemChecked = Convert.ToBoolean(node.Attributes[XML_CHECKED].Value, CultureInfo.InvariantCulture);

                if (!Instance.ItemSelection.AllDatabases.Contains(path))
                    Instance.ItemSelection.AllDatabases.Add(path, ssrsItem);

                if (itemChecked && !Instance.ItemSelection.CheckedDatabases.Contains(path))
                    Instance.ItemSelection.CheckedDatabases.Add(path, ssrsItem);
            }

            // Registration happens before Selection is rebuilt from the maps just filled.
            project.SsrsInstances.Add(Instance);
            RefreshSelection();
        }

        public override bool RefreshSelection()
        {
            bool result = true;

            if (Instance != null)
            {
                try
                {
                    // Connected is set first so it ends false only when ReloadItemsNamesList
                    // throws; any exception is swallowed and surfaces only as the false return.
                    DbInfo.Connected = true;
                    Instance.ReloadItemsNamesList();
                }
                catch
                {
                    DbInfo.Connected = false;
                    result = false;
                }
            }

            // Selection is rebuilt even after a failed reload, with ItemUri as each entity's key
            // and path.
            Selection.Items.Clear();

            foreach (var item in Instance.ItemSelection.AllDatabases.Values)
            {
                var entity = new DatabaseEntity
                {
                    SourceType = SourceType.SsrsLocal,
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
                Selection.Items.Add(entity);
            }

            Selection.UseChecked = Instance.ItemSelection.UseChecked;
            return result;
        }

        public override void Save(System.Xml.XmlDocument document, System.Xml.XmlElement parent)
        {
            // Pending checkbox changes are captured before anything is written.
            CopyToProject();
            System.Xml.XmlElement properties = document.CreateElement(XML_PROPERTIES);
            properties.SetAttribute(XML_USE_CHECKED, Instance.ItemSelection.UseChecked.ToString());
            properties.SetAttribute(XML_INSTANCE, Instance.MetadataOrigin.ToString());
            parent.AppendChild(properties);

            // Only path and checked state are written, for every item whether checked or not; Load
            // reads ItemUri back as the Path key.
            foreach (var item in Instance.SsrsItems)
            {
                System.Xml.XmlElement element = document.CreateElement(XML_ITEM);
                element.SetAttribute(XML_PATH, item.ItemUri);
                element.SetAttribute(XML_CHECKED, Instance.ItemSelection.CheckedDatabases.Contains(item.ItemUri).ToString());

                parent.AppendChild(element);
            }
        }

        public override void Shutdown()
        {
            // Both maps are emptied before the instance leaves the project's SsrsInstances list.
            Instance.ItemSelection.AllDatabases.Clear();
            Instance.ItemSelection.CheckedDatabases.Clear();
            Project.SsrsInstances.Remove(Instance);
        }

        public override void Update(DocConnectionInfo dbInfo)
        {
            CopyToProject();
            RefreshSelection();
        }

        protected override void InitializeDataSource(DocProject project)
        {
            Project = project;

            if (Instance == null)
            {
                Instance = new LocalInstance();
            }
            // Registration goes to the global SsrsInstanceContainer, not to the project's
            // SsrsInstances list that Load and Shutdown use.
            SsrsInstanceContainer.Instance.SsrsInstances.Add(Instance);

            RefreshSelection();
        }

        private void AddItemsFromCli(SsrsItem item)
        {
            // Each call appends to m_items and resends the whole list, so AddItems rebuilds
            // Instance.SsrsItems with every item parsed so far.
            LocalInstance.SsrsItems.Add(item);
            m_items.Add(item);
            this.AddItems(m_items);
        }

        private void ConvertToListOfItems(DocConnectionInfo dbInfo)
        {
            // Matches a drive letter, colon and backslash, or on '/'-separator systems also a
            // leading slash, then the shortest run up to a .rds, .rdl, .rsd or .rptproj extension.
            // Example: "C:\r\a.rdl C:\r\b.rds" gives two matches, "C:\r\a.rdl" and "C:\r\b.rds";
            // "C:\x.rdsdir\y.rdl" stops early at "C:\x.rds".
            Regex reg = new Regex((Path.DirectorySeparatorChar == '/' ? @"(.:\\|/)" : @".:\\") + @"[\s\S]+?\.(rds|rdl|rsd|rptproj)");
            foreach (string path in reg.Matches(dbInfo.SsrsItemPath).OfType<Match>().Select(v => v.Value))
            {
                var extension = Path.GetExtension(path);
                // The extension decides the item type: .rdl makes a report, .rds a data source,
                // .rsd a dataset and .rptproj a project, each added at once through
                // AddItemsFromCli.
                if (SSRS_EXTENSIONS.Contains(extension))
                {
                    SsrsItem item = null;

                    switch (extension)
                    {
                        case ".rdl":
                            item = new SsrsReport(path, this.LocalInstance);
                            this.AddItemsFromCli(item);
                            break;
                        case ".rds":
                            item = new SsrsDataSource(path, this.LocalInstance);
                            this.AddItemsFromCli(item);
                            break;
                        case ".rsd":
                            item = new SsrsDataSet(path, this.LocalInstance);
                            this.AddItemsFromCli(item);
                            break;
                        case ".rptproj":
                            item = new SsrsProject(path, this.LocalInstance);

                            this.AddItemsFromCli(item);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Compared case-sensitively, and the regex also matches only lowercase extensions.
        /// </summary>
        private static readonly List<string> SSRS_EXTENSIONS = new List<string> { ".rdl", ".rds", ".rsd", ".rptproj" };
    }
}
