// Stand-in for SSMS's Object Explorer hierarchy node: a lazily filled tree node that enumerates its children on demand and serves its node information.
using System;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public class HierarchyTreeNode : LazyNode, IServiceProvider
    {
        /// <summary>
        /// The node's information, served through GetService; set by whoever builds the tree
        /// </summary>
        public INodeInformation NodeInformation { get; set; }

        public TreeNode Treenode
        {
            get { return this; }
        }

        public void EnumerateChildren()
        {
            if (Populate != null && Nodes.Count == 0)
                Populate(this);
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(INodeInformation) ? NodeInformation : null;
        }
    }
}
