/*
 * Lists every node of a tree as a lazy sequence: first the nodes of a collection, then each node's
 * descendants in turn. Roots A and B with child A1 give A, B, A1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.MonitorObjects
{
    public static class TreeViewExtension
    {
        public static IEnumerable<TreeNode> FlattenTree(this TreeView tv)
        {
            return FlattenTree(tv.Nodes);
        }
        public static IEnumerable<TreeNode> FlattenTree(this TreeNodeCollection coll)
        {
            return coll.Cast<TreeNode>()
                        .Concat(coll.Cast<TreeNode>()
                            .SelectMany(x => FlattenTree(x.Nodes)));
        }

    }
}
