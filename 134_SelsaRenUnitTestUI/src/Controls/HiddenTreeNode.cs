/*
 * Stores a TreeNode with its parent node, its index there, and a linked IObject. Equality and
 * hashing use only the node, index and parent, so two instances linked to different objects still
 * compare equal when those three match.
 */
using System.Windows.Forms;
using SelsaRen.UnitTest.Interfaces;

namespace SelsaRen.UnitTest.UI.Controls
{
    internal class HiddenTreeNode
    {
        public TreeNode ParentNode
        {
            get; set;
        }

        public TreeNode RemovedNode
        {
            get; set;
        }
        public int RemovedNodeIndex { get; set; }
        public IObject LinkedObject { get; set; }


        public HiddenTreeNode(IObject linkedObject)
        {
            LinkedObject = linkedObject;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            HiddenTreeNode treeNode = (HiddenTreeNode) obj;
            // LinkedObject is left out of the comparison, which keeps Equals consistent with
            // GetHashCode.
            return RemovedNodeIndex == treeNode.RemovedNodeIndex &&
                   Equals(RemovedNode, treeNode.RemovedNode) && Equals(ParentNode, treeNode.ParentNode);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing; a
            // null node hashes as 0.
            unchecked
            {
                int hashCode = (RemovedNode?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ RemovedNodeIndex;
                hashCode = (hashCode * 397) ^ (ParentNode?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
