using System.Windows.Forms;


namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Class that contains some useful methods for working with TreeView
    /// and TreeNodes
    /// </summary>
    public class TreeHelper
    {
        private readonly TreeView treeView;

        public TreeHelper(TreeView tv)
        {
            treeView = tv;
        }

        #region CLASS MEMBERS

        /// <summary>
        /// Represents facility that compare two objects
        /// </summary>
        /// <param name="oSource">One object which are compare</param>
        /// <param name="oDest">Second object which are compare</param>
        /// <returns>Return true if oSource equals to oDest</returns>
        public delegate bool IsEqual(object oSource, object oDest);

        /// <summary>
        /// Find node with nodeTag from TreeNodeCollection
        /// </summary>
        /// <param name="tc">TreeNodeCollection which will be searched for nodeTag</param>
        /// <param name="isEqual">Method for comparing tree node items</param>
        /// <param name="oSource">Source object which are compared to TreeNode items</param>
        /// <returns>If nodeTag is found in tc, return this node, otherwise return null</returns>
        public static TreeNode FindNodeWithTag(TreeNodeCollection tc,
                                IsEqual isEqual, object oSource)
        {
            foreach (TreeNode node in tc)
            {
                if (isEqual(oSource, node.Tag))
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    TreeNode nd = FindNodeWithTag(node.Nodes, isEqual, oSource);
                    if (nd != null)
                        return nd;
                }
            }

            return null;
        }

        /// <summary>
        /// Find node with nodeTag from TreeNodeCollection
        /// </summary>
        /// <param name="tc">TreeNodeCollection which will be searched for nodeTag</param>
        /// <param name="nodeTag">Tag of node which will be searched</param>
        /// <returns>If nodeTag is found in tc, return this node, otherwise return null</returns>
        public static TreeNode FindNodeWithTag(TreeNodeCollection tc, object nodeTag)
        {
            foreach (TreeNode node in tc)
            {
                if (node.Tag == nodeTag)
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    TreeNode nd = FindNodeWithTag(node.Nodes, nodeTag);
                    if (nd != null)
                        return nd;
                }
            }

            return null;
        }

        /// <summary>
        /// Find node with nodeTag from TreeView
        /// </summary>
        /// <param name="treeView">TreeView where will be to find node with nodeTag</param>
        /// <param name="nodeTag">Tag of node which will be searched</param>
        /// <returns>If nodeTag is found, return this node, otherwise return null</returns>
        public static TreeNode FindNodeWithTag(TreeView treeView, object nodeTag)
        {
            return FindNodeWithTag(treeView.Nodes, nodeTag);
        }

        /// <summary>
        /// Find node with nodeTag from TreeView
        /// </summary>
        /// <param name="nodeTag">Tag of node which will be searched</param>
        /// <returns>If nodeTag is found, return this node, otherwise return null</returns>
        public TreeNode FindNodeWithTag(object nodeTag)
        {
            return FindNodeWithTag(treeView.Nodes, nodeTag);
        }

        /// <summary>
        /// Find node with nodeTag from TreeNodeCollection
        /// </summary>
        /// <param name="tc">TreeNodeCollection which will be searched for nodeText</param>
        /// <param name="nodeText">Text of node which will be searched</param>
        /// <returns>If nodeText is found in tc, return this node, otherwise return null</returns>
        public static TreeNode FindNodeWithText(TreeNodeCollection tc, string nodeText)
        {
            foreach (TreeNode node in tc)
            {
                if (node.Text == nodeText)
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    TreeNode nd = FindNodeWithText(node.Nodes, nodeText);
                    if (nd != null)
                        return nd;
                }
            }

            return null;
        }

        /// <summary>
        /// Find node with nodeText from TreeView
        /// </summary>
        /// <param name="treeView">TreeView where will be to find node with nodeText</param>
        /// <param name="nodeText">Text of node which will be searched</param>
        /// <returns>If nodeText is found, return this node, otherwise return null</returns>
        public static TreeNode FindNodeWithText(TreeView treeView, string nodeText)
        {
            return FindNodeWithText(treeView.Nodes, nodeText);
        }

        /// <summary>
        /// Find node with nodeText from TreeView
        /// </summary>
        /// <param name="nodeText">Text of node which will be searched</param>
        /// <returns>If nodeText is found, return this node, otherwise return null</returns>
        public TreeNode FindNodeWithText(string nodeText)
        {
            return FindNodeWithText(treeView.Nodes, nodeText);
        }

        /// <summary>
        /// Remove object with text nodeText from TreeView
        /// </summary>
        /// <param name="treeView">TreeView from which object will be removed</param>
        /// <param name="nodeText">Text of object which will be removed</param>
        /// <returns>True if object exist and is removed, else false</returns>
        public static bool RemoveNodeWithText(TreeView treeView, string nodeText)
        {
            TreeNode node = FindNodeWithText(treeView, nodeText);
            if (node != null)
            {
                treeView.Nodes.Remove(node);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remove object with text nodeText from TreeView
        /// </summary>
        /// <param name="nodeText">Text of object which will be removed</param>
        /// <returns>True if object exist and is removed, else false</returns>
        public bool RemoveNodeWithText(string nodeText)
        {
            return RemoveNodeWithText(treeView, nodeText);
        }

        /// <summary>
        /// Return number of nodes from top root with text nodeText
        /// </summary>
        /// <param name="treeView">TreeView where node will be search</param>
        /// <param name="nodeText">Text of node which will be searched</param>        
        /// <returns>Number of nodes from top root with text nodeText</returns>
        public static int NodeNumberFromTopRoot(TreeView treeView, string nodeText)
        {
            int number = 0;
            TreeNode findNode = FindNodeWithText(treeView, nodeText);
            while (findNode != null)
            {
                findNode = findNode.PrevVisibleNode;
                number++;
            }
            return number;
        }

        /// <summary>
        /// Return number of nodes in sibling nodes with text nodeText
        /// </summary>
        /// <param name="treeView">TreeView where node will be search</param>
        /// <param name="nodeText">Text of node which will be searched</param>
        /// <returns>Number of nodes in sibling nodes with text nodeText</returns>
        public static int NodeNumberInSiblingNodes(TreeView treeView, string nodeText)
        {
            int number = 0;
            TreeNode findNode = FindNodeWithText(treeView, nodeText);
            while (findNode != null)
            {
                findNode = findNode.PrevNode;
                number++;
            }
            return number;
        }

        public int NodeNumberInSiblingNodes(string nodeText)
        {
            return NodeNumberInSiblingNodes(treeView, nodeText);
        }

        public int NodeNumberFromTopRoot(string nodeText)
        {
            return NodeNumberFromTopRoot(treeView, nodeText);
        
        }

        /// <summary>
        /// Set image for node which text is 'text'
        /// </summary>
        /// <param name="text">Text of node for which image will be set</param>
        /// <param name="imageIndex">Index of image</param>
        /// <returns>True if node exist and image is set, else false</returns>
        public bool SetImageForNode(string text, int imageIndex)
        {
            TreeNode treeNode = this.FindNodeWithText(text);
            if (treeNode != null)
            {
                treeNode.ImageIndex = treeNode.SelectedImageIndex = imageIndex;
            }
            return treeNode != null;
        }

        #endregion
    } 
} 
