using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls.ServersTree
{
    /// <summary>
    /// The tree of the audited servers (and, where shown, their databases) of
    /// ServersTreeViewModel; clicking an item hands it to ItemClick. The main window fills it once the central
    /// connection is up, marks a server as being edited (ServerEdit until the edit is finished), shows each
    /// server's highest alert severity as its icon, and audits the databases an imported filter names.
    /// </summary>
    public class ServersTree : XtraUserControl
    {
        public enum ServersMode
        {
            Simple,
            Status,
            Configure,
            BeforeAfter,
            History
        }

        private readonly TreeList m_tree = new TreeList { Dock = DockStyle.Fill };
        private readonly ServersTreeDatasource m_dataSource = new ServersTreeDatasource();

        private readonly Dictionary<ServersTreeItemWrapper, Image> m_severityIcons = new Dictionary<ServersTreeItemWrapper, Image>();

        public event Action<ServersTreeItemWrapper> ItemClick;
        public event Action<bool> ServerIsEditing;
        public event Action<string> TitleChange;

        public bool IsServerEditing { get; private set; }

        public ServersTree()
        {
            m_tree.Columns.Add(new TreeListColumn { FieldName = "Text", Visible = true });
            m_tree.AfterSelect += (s, e) =>
            {
                var item = m_tree.GetDataRecordByNode(m_tree.FocusedNode) as ServersTreeItemWrapper;
                if (item != null)
                    ItemClick?.Invoke(item);
            };
            Controls.Add(m_tree);
        }

        public ServersMode ControlMode { get; set; }
        public BorderStyles Border { get; set; }
        public bool ShowAddDatabase { get; set; }
        public bool ShowAddServer { get; set; }
        public bool ShowAllServers { get; set; }
        public bool ShowCentralInstance { get; set; }
        public bool ShowControlButtons { get; set; }
        public bool ShowServerStatus { get; set; }
        public bool ShowToolbar { get; set; }
        public bool ShowDatabases { get; set; }

        /// <summary>
        /// Fills the tree from the audited instances: the central instance only when shown, the
        /// databases only when shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillTree();
        }

        /// <summary>The central connection is up: the audited instances are loaded and shown.</summary>
        public void CentralConnected()
        {
            ServersTreeViewModel.Instance.LoadAuditedInstances();
            FillTree();
            TitleChange?.Invoke(ServersTreeViewModel.Instance.AuditedInstances.FirstOrDefault(i => i.IsCentral)?.Text);
        }

        /// <summary>Puts the selected server into editing; it stays so until the edit is finished.</summary>
        public void ServerEdit()
        {
            if (!(m_tree.GetDataRecordByNode(m_tree.FocusedNode) is ServersTreeItemWrapper))
                return;
            IsServerEditing = true;
            ServerIsEditing?.Invoke(true);
        }

        /// <summary>Finishes a server's edit (or addition).</summary>
        public void AddServerControl_ServerAddFinished(ServersTreeItemWrapper server)
        {
            if (!IsServerEditing)
                return;
            IsServerEditing = false;
            ServerIsEditing?.Invoke(false);
        }

        /// <summary>Ends the editing of a server's databases; this tree edits none in place.</summary>
        public void DatabasesDeactivate(object sender, EventArgs e)
        {
        }

        /// <summary>Shows the icon of the server's highest alert severity beside it.</summary>
        public void ChangeSeverityIcon(ServersTreeItemWrapper server, Image icon)
        {
            if (server == null)
                return;
            m_severityIcons[server] = icon;
            ApplySeverityIcons();
        }

        /// <summary>Audits the databases an imported filter named, each on its server, and shows the tree again.</summary>
        public void AddDatabasesFromConfigureImportExport(List<ServersTreeItemWrapper> databases)
        {
            foreach (var server in databases.Where(d => d.Parent != null).GroupBy(d => d.Parent))
                ServersTreeViewModel.AuditDatabases(server.Key, server.Select(d => d.Text).ToList());
            FillTree();
        }

        private void ApplySeverityIcons()
        {
            if (m_tree.ImageList == null)
                m_tree.ImageList = new ImageList();
            m_tree.NodesIterator.DoOperation(node =>
            {
                var item = m_tree.GetDataRecordByNode(node) as ServersTreeItemWrapper;
                Image icon;
                if (item == null || !m_severityIcons.TryGetValue(item, out icon) || icon == null)
                    return;
                string key = item.Text ?? string.Empty;
                m_tree.ImageList.Images.RemoveByKey(key);
                m_tree.ImageList.Images.Add(key, icon);
                node.ImageKey = node.SelectedImageKey = key;
            });
        }

        private void FillTree()
        {
            m_dataSource.Clear();
            m_dataSource.AddRange(ServersTreeViewModel.Instance.AuditedInstances
                .Where(i => i.Type == ServerItemType.Server && (ShowCentralInstance || !i.IsCentral)));
            m_tree.DataSource = ShowDatabases ? (object)m_dataSource : new ServerOnlyDatasource(m_dataSource);
            ApplySeverityIcons();
        }

        /// <summary>The servers without their children.</summary>
        private class ServerOnlyDatasource : System.Collections.Generic.List<ServersTreeItemWrapper>, TreeList.IVirtualTreeListData
        {
            public ServerOnlyDatasource(ServersTreeDatasource servers) : base(servers) { }

            public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo e) => e.CellData = (e.Node as ServersTreeItemWrapper)?.Text;

            public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo e) { }

            public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo e) { }
        }
    }
}
