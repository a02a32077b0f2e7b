using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls.ServersTree
{
    /// <summary>
    /// The tree of the audited servers (and, where shown, their databases) of
    /// ServersTreeViewModel; clicking an item hands it to ItemClick.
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

        public event Action<ServersTreeItemWrapper> ItemClick;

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
            m_dataSource.Clear();
            m_dataSource.AddRange(ServersTreeViewModel.Instance.AuditedInstances
                .Where(i => i.Type == ServerItemType.Server && (ShowCentralInstance || !i.IsCentral)));
            m_tree.DataSource = ShowDatabases ? (object)m_dataSource : new ServerOnlyDatasource(m_dataSource);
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
