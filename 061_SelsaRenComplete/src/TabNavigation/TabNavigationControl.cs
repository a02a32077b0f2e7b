using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete.TabNavigation
{
    /// <summary>
    /// Tab navigation window: the opened query tabs and the recently closed ones, with the buttons
    /// that save the opened tabs, save the workspace and close the unmodified tabs.
    /// </summary>
    public class TabNavigationControl : UserControl
    {
        private readonly DataGridView m_openedTabsGrid = CreateGrid();
        private readonly DataGridView m_closedTabsGrid = CreateGrid();
        private List<TabItem> m_openedTabs = new List<TabItem>();
        private readonly Label m_lastSavedLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        public event Action<TabItem> RecentlyClosedTabsRowDoubleClicked;
        public event Action<TabItem> OpenedTabsRowDoubleClicked;
        public event Action SaveTabsToXmlButtonClicked;
        public event Action SaveWorkspaceButtonClicked;
        public event Action CloseUnmodifiedTabsClicked;

        public TabNavigationControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.Add(CreateButton("Save opened tabs", () => SaveTabsToXmlButtonClicked?.Invoke()));
            buttons.Controls.Add(CreateButton("Save workspace", () => SaveWorkspaceButtonClicked?.Invoke()));
            buttons.Controls.Add(CreateButton("Close unmodified tabs", () => CloseUnmodifiedTabsClicked?.Invoke()));
            buttons.Controls.Add(m_lastSavedLabel);

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(m_openedTabsGrid);
            split.Panel1.Controls.Add(new Label { Text = "Opened tabs", Dock = DockStyle.Top });
            split.Panel2.Controls.Add(m_closedTabsGrid);
            split.Panel2.Controls.Add(new Label { Text = "Recently closed tabs", Dock = DockStyle.Top });

            Controls.Add(split);
            Controls.Add(buttons);

            m_openedTabsGrid.CellDoubleClick += (s, e) => RaiseRowDoubleClicked(m_openedTabsGrid, e.RowIndex, OpenedTabsRowDoubleClicked);
            m_closedTabsGrid.CellDoubleClick += (s, e) => RaiseRowDoubleClicked(m_closedTabsGrid, e.RowIndex, RecentlyClosedTabsRowDoubleClicked);
        }

        public void Initialize(List<TabInfo> allTabs, List<TabItem> openedTabs)
        {
            RefreshData(allTabs, openedTabs);
        }

        /// <summary>
        /// Fills the opened tabs from the tab manager and the closed ones from their stored files, newest closed first
        /// </summary>
        public void RefreshData(List<TabInfo> allTabs, List<TabItem> openedTabs)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => RefreshData(allTabs, openedTabs)));
                return;
            }

            m_openedTabs = openedTabs ?? new List<TabItem>();
            FillGrid(m_openedTabsGrid, m_openedTabs.Where(t => t != null).Select(t => Tuple.Create(t, t.CreatedDate)));

            var closedTabs = (allTabs ?? new List<TabInfo>())
                .Where(info => info != null && !info.IsOpened && File.Exists(info.PathToXml))
                .OrderByDescending(info => info.ClosedOn)
                .Select(info => Tuple.Create(LoadClosedTab(info), info.ClosedOn))
                .Where(t => t.Item1 != null);
            FillGrid(m_closedTabsGrid, closedTabs);
        }

        /// <summary>
        /// Lists the opened tabs again, leaving the closed ones as they are
        /// </summary>
        public void RefreshOpenedTabs(List<TabItem> openedTabs)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => RefreshOpenedTabs(openedTabs)));
                return;
            }

            m_openedTabs = openedTabs ?? new List<TabItem>();
            FillGrid(m_openedTabsGrid, m_openedTabs.Where(t => t != null).Select(t => Tuple.Create(t, t.CreatedDate)));
        }

        /// <summary>
        /// Shows the opened tabs' current captions and connections (a tab item changed in place)
        /// </summary>
        public void UpdateControl()
        {
            RefreshOpenedTabs(m_openedTabs);
        }

        public void RefreshLastSavedTime(DateTime lastSaved)
        {
            m_lastSavedLabel.Text = "Last saved: " + lastSaved.ToString("g");
        }

        /// <summary>
        /// A stored tab keeps neither its file nor its folder (both are XmlIgnore); the folder is the file's path
        /// less its "key.xml" name, where the tab list of that folder lies
        /// </summary>
        private static TabItem LoadClosedTab(TabInfo info)
        {
            var tab = XmlHelperComplete.DeserializeFile<TabItem>(info.PathToXml);
            if (tab != null)
            {
                tab.PathToXml = info.PathToXml;
                tab.PathToXmlFolder = info.PathToXml.Substring(0, info.PathToXml.Length - (info.UniqueTabKey.Length + 4));
            }
            return tab;
        }

        private static void FillGrid(DataGridView grid, IEnumerable<Tuple<TabItem, DateTime>> tabs)
        {
            grid.Rows.Clear();
            foreach (var tab in tabs)
            {
                var index = grid.Rows.Add(tab.Item1.Caption, tab.Item1.ServerName, tab.Item1.DatabaseName, tab.Item2);
                grid.Rows[index].Tag = tab.Item1;
            }
        }

        private static void RaiseRowDoubleClicked(DataGridView grid, int rowIndex, Action<TabItem> handler)
        {
            if (rowIndex >= 0 && rowIndex < grid.Rows.Count && grid.Rows[rowIndex].Tag is TabItem tab)
                handler?.Invoke(tab);
        }

        private static DataGridView CreateGrid()
        {
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Caption", "Tab");
            grid.Columns.Add("ServerName", "Server");
            grid.Columns.Add("DatabaseName", "Database");
            grid.Columns.Add("Date", "Date");
            return grid;
        }

        private static Button CreateButton(string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            return button;
        }
    }
}
