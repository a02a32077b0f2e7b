using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility.Utils
{
    /// <summary>
    /// Restores the expansion of tree nodes saved as TreeNode.FullPath strings.
    /// </summary>
    public static class TreeViewExtensions
    {
        public static void SetExpansionState(this TreeNodeCollection nodes, List<string> savedExpansionState)
        {
            foreach (var node in nodes.Descendants().Where(n => savedExpansionState.Contains(n.FullPath)))
            {
                node.Expand();
            }
        }

        public static IEnumerable<TreeNode> Descendants(this TreeNodeCollection c)
        {
            foreach (var node in c.OfType<TreeNode>())
            {
                yield return node;
                foreach (var child in Descendants(node.Nodes))
                    yield return child;
            }
        }
    }
}
