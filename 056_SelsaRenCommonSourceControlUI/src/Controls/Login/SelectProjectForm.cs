using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    /// <summary>
    /// Picks a project folder in the repository: the folders under the root, each opened on demand; the selected
    /// folder's repository path is the result.
    /// </summary>
    internal class SelectProjectForm : XtraForm
    {
        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public SelectProjectForm(IWin32Window owner, ISourceControlFolder root, SCNativeType? nativeType)
        {
            Text = "Select project";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 480;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(m_tree);
            Controls.Add(buttons);
            m_tree.BeforeExpand += (s, e) => Fill(e.Node);
            if (root != null)
            {
                var rootNode = new TreeNode(root.Name) { Tag = root };
                rootNode.Nodes.Add(string.Empty);
                m_tree.Nodes.Add(rootNode);
                rootNode.Expand();
            }
        }

        /// <summary>
        /// The repository path of the selected folder.
        /// </summary>
        public string SelectedPath
        {
            get { return (m_tree.SelectedNode?.Tag as ISourceControlFolder)?.RepositoryPath ?? m_selectedPath; }
            set { m_selectedPath = value; }
        }

        private string m_selectedPath;

        private static void Fill(TreeNode node)
        {
            var folder = node.Tag as ISourceControlFolder;
            if (folder == null || node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            node.Nodes.Clear();
            foreach (var child in folder.Items.OfType<ISourceControlFolder>())
            {
                var childNode = new TreeNode(child.Name) { Tag = child };
                childNode.Nodes.Add(string.Empty);
                node.Nodes.Add(childNode);
            }
        }
    }
}
