/*
 * Lazily lists every node of a tree view breadth-first: all top-level nodes first, then their
 * children level by level, using a queue.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    public static class TreeViewExtension {
        public static IEnumerable<TreeNode> FlattenTree(this TreeView treeView)
        {
            var nodes = new Queue<TreeNode>();

            foreach (TreeNode n in treeView.Nodes)
            {
                nodes.Enqueue(n);
            }

            while (nodes.Count > 0)
            {
                var node = nodes.Dequeue();

                // Null entries are skipped, together with everything below them.
                if (node != null)
                {
                    yield return node;

                    foreach (TreeNode child in node.Nodes)
                    {
                        nodes.Enqueue(child);
                    }
                }
            }
        }
    }
}
