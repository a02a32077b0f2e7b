// Used by 089's comparison form and the quick action defaults: a filter check list. Its nodes are
// the comparer's object types (051's ObjectType), the snapshot object types (147's SnapObjectType) or the documenter's
// filter names (those QuickActionsController maps), each node named as the filter; the checked names are the filter
// list that jobs, quick actions and the repository's activity log keep. Check*FilterNodes checks the saved quick action
// filters, Check*FilterNodes1 the product's defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Manage.Shared;

namespace SelsaRen.Manage.UI.Controls
{
    public class treeListControl : XtraUserControl
    {
        private static readonly string[] DocumenterFilters = { "Server", "Information", "Settings", "Configuration", "User options", "SQL Agent", "Database", "Database mail", "Availability group", "System data type", "System message", "User defined message", "Service master key", "End point", "Collation", "Audit", "Server audit specification", "Cryptographic provider", "Language", "Full text service", "Server trigger", "Server role", "Backup device", "Credential", "Linked server", "Login" };

        public TreeList treeList;

        public treeListControl()
        {
            treeList = new TreeList();
            treeList.Columns.AddRange(new TreeListColumn[] { new TreeListColumn { Caption = "Filter", Visible = true, VisibleIndex = 0 } });
            treeList.OptionsView.ShowColumns = false;
            treeList.OptionsView.CheckBoxStyle = DefaultNodeCheckBoxStyle.Check;
            treeList.OptionsBehavior.Editable = false;
            treeList.Dock = DockStyle.Fill;
            Controls.Add(treeList);
        }

        /// <summary>The names of the nodes checked when the comparison filters were last read (GetComparisonFilters).</summary>
        public List<string> CheckedNodes { get; set; }

        public void InitializeComparisonFiltersNodes() => SetNodes(Enum.GetNames(typeof(ObjectType)));

        public void InitializeSnapshotFiltersNodes() => SetNodes(Enum.GetNames(typeof(SnapObjectType)));

        public void InitializeDocumenterFiltersNodes() => SetNodes(DocumenterFilters);

        public void CheckDefaultComparisonFilterNodes() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickComparisonOptions.QuickActionFilterNodes);

        public void CheckDefaultComparisonFilterNodes1() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickComparisonViewModelDefault().QuickActionFilterNodes);

        public void CheckMyDefaultComparisonFilterNodes() => CheckComparisonFilterNodes(ManageOptions.Instance.MyDefaultComparison.MyDefaultFilterNodes);

        public void CheckDefaultSnaphotFilterNodes() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickSnapshotOptions.QuickActionFilterNodes);

        public void CheckDefaultSnaphotFilterNodes1() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickSnapshotViewModelDefault().QuickActionFilterNodes);

        public void CheckDefaultDocumenterFilterNodes() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickDocumentationOptions.QuickActionFilterNodes);

        public void CheckDefaultDocumenterFilterNodes1() => CheckComparisonFilterNodes(ManageOptions.Instance.QuickDocumenterViewModelDefault().QuickActionFilterNodes);

        public void CheckComparisonFilterNodes(List<string> filters)
        {
            foreach (TreeListNode node in treeList.GetNodeList())
                node.Checked = filters != null && filters.Contains(Convert.ToString(node.GetValue(0)));
        }

        /// <summary>The checked names.</summary>
        public List<string> GetCheckedNames() => treeList.GetAllCheckedNodes().Select(x => Convert.ToString(x.GetValue(0))).ToList();

        public ObjectType[] GetComparisonFilters()
        {
            CheckedNodes = GetCheckedNames();
            return CheckedNodes.Select(x => (ObjectType)Enum.Parse(typeof(ObjectType), x)).ToArray();
        }

        public void SaveMyDefaultsComparison()
        {
            ManageOptions.Instance.MyDefaultComparison.MyDefaultFilterNodes = GetCheckedNames();
            ManageOptions.Instance.Save();
        }

        private void SetNodes(IEnumerable<string> names)
        {
            treeList.ClearNodes();
            treeList.BeginUnboundLoad();
            foreach (string name in names)
                treeList.AppendNode(new object[] { name }, (TreeListNode)null);
            treeList.EndUnboundLoad();
        }
    }
}
