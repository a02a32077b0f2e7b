// Stand-in for SSMS's lazily filled Object Explorer node: a tree node whose children are filled when it is expanded.
using System;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class LazyNode : TreeNode, ILazyLoadingNode
    {
        /// <summary>
        /// Fills the node's children; set by whoever builds the tree
        /// </summary>
        public Action<LazyNode> Populate { get; set; }

        public bool Expandable
        {
            get { return Populate != null || Nodes.Count > 0; }
        }

        public bool Expanding { get; private set; }

        public new void Expand()
        {
            Expanding = true;
            try
            {
                if (Populate != null && Nodes.Count == 0)
                    Populate(this);
                base.Expand();
            }
            finally
            {
                Expanding = false;
            }
        }
    }
}
