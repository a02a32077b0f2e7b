// Used by 089's quick action defaults: the health check rules a quick health check runs, as a check
// list of rule ids in the order of the product's default list (an id that has children is a category, the ids after it
// its rules); checked are the ids of the options being edited (ManageOptions.QuickHealthCheckOptionsTemp when set, as
// the defaults button sets it, else the saved quick options).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;

namespace SelsaRen.Manage.UI.Controls.Defaults
{
    public class QuickHealthCheckDefaultsControl : axBaseControl
    {
        public QuickHealthCheckDefaultsControl()
        {
            TreeListControl = new treeListControl { Dock = DockStyle.Fill };
            Controls.Add(TreeListControl);
        }

        public treeListControl TreeListControl { get; }

        public void SetCategoryNodes()
        {
            List<HealthCheckMyDefaultViewModel> selected = ManageOptions.Instance.QuickHealthCheckOptionsTemp ?? ManageOptions.Instance.QuickHealthCheckOptions;
            var treeList = TreeListControl.treeList;
            treeList.ClearNodes();
            treeList.BeginUnboundLoad();
            TreeListNode category = null;
            foreach (HealthCheckMyDefaultViewModel rule in ManageOptions.Instance.QuickHealthCheckOptionsDefault())
            {
                TreeListNode node = treeList.AppendNode(new object[] { rule.RuleId }, rule.HasChildren ? null : category);
                node.Tag = rule.HasChildren;
                if (rule.HasChildren)
                    category = node;
            }
            treeList.EndUnboundLoad();
            foreach (TreeListNode node in treeList.GetNodeList())
                node.Checked = selected != null && selected.Any(s => s.RuleId == System.Convert.ToString(node.GetValue(0)));
            ManageOptions.Instance.QuickHealthCheckOptionsTemp = null;
        }

        public List<HealthCheckMyDefaultViewModel> GetQuickHealthCheckSettings()
        {
            return TreeListControl.treeList.GetAllCheckedNodes()
                .Select(n => new HealthCheckMyDefaultViewModel { RuleId = System.Convert.ToString(n.GetValue(0)), HasChildren = n.Tag is bool b && b })
                .ToList();
        }
    }
}
