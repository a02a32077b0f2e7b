using System;
using System.Drawing;
using SelsaRen.SourceControl.SC;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using System.Reflection;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Information base for mapped objects in object explorer.  Those Mapped objects includes:
    /// - Database.
    /// - Folder.
    /// - Object.
    /// </summary>
    internal abstract class MappedObjectInfoBase
    {
        #region Private Fields

        private static readonly TreeViewImageManager s_imageManager = new TreeViewImageManager();
        private static int s_initialDatabaseImageIndex;

        /// <summary>
        /// WeakReference to a tree node in the object explorer. 
        /// </summary>
        private readonly WeakReference m_objectExplorerNode = new WeakReference(null);

        /// <summary>
        /// Initial node image index
        /// </summary>
        private int m_initialImageIndex;

        /// <summary>
        /// Initial node selected image index
        /// </summary>
        private int m_initialSelectedImageIndex;

        /// <summary>
        /// Flag indicating whether object is encrypted
        /// </summary>
        private bool m_isEncrypted;

        #endregion

        /// <summary>
        /// Protected constructor
        /// </summary>
        protected MappedObjectInfoBase()
        {
            //Setting initial image index to -1 so we'll know if we've initialized with default values or not
            m_initialImageIndex = -1;
        }

        #region Public Properties

        /// <summary>
        /// The NamedObject that is mapped with thisWrapper. This it usable for interfacing with 
        /// SelsaRen.SourceControl.SC library.
        /// </summary>
        public abstract NamedObject NamedObject { get; }

        /// <summary>
        /// The SC mapped status of the mapped object (i.e. database, folder or object).
        /// This property is null if the SC server cannot determine the status.
        /// Example: Mapping a database, but the SourceControl server is not installed.
        /// </summary>
        public MappedStatus? ScStatus
        {
            get
            {
                //Status in the cache should be updated at this point
                ObjectStatus os = Utility.CacheCore[NamedObject];

                // Cast to object forces a reference null check rather than any overloaded equality
                // on ObjectStatus; a missing cache entry yields a null status.
                return (object)os == null ? (MappedStatus?)null : os.CheckoutStatus;
            }
        }

        /// <summary>
        /// Gets node of an object in the object explorer associated with this mapped object
        /// </summary>
        public TreeNode ObjectExplorerNode
        {
            get
            {
                // IsAlive and Target are read separately, so Target may already be gone; the "as"
                // cast then yields null as well.
                if (m_objectExplorerNode.IsAlive)
                {
                    return m_objectExplorerNode.Target as TreeNode;
                }
                return null;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Updates initial image index saved for object in the Object Explorer.
        /// </summary>
        /// <param name="node">Object explorer node with which we're updating</param>
        /// <param name="nodeContext">Object explorer selected node context information</param>
        /// <returns>True if update did occur; false otherwise</returns>
        public bool UpdateTreeNode(TreeNode node, SsmsNodeContext nodeContext)
        {
            // Re-attaching the same node returns false and leaves the saved originals alone;
            // recapturing them here could store an icon that already shows a check-out status.
            if (ReferenceEquals(m_objectExplorerNode.Target, node))
            {
                return false;
            }

            // Non-database nodes keep their own original icons and encryption state, captured from
            // the node as it is on first attachment.
            if (nodeContext.NodeType != "Database")
            {
                m_initialImageIndex = node.ImageIndex;
                m_initialSelectedImageIndex = node.SelectedImageIndex;
                m_isEncrypted = IsObjectEncrypted(node);
            }
            else
            {
                //Database nodes share one initial image index, stored on first use
                if (s_initialDatabaseImageIndex == 0)
                {
                    m_initialImageIndex = node.ImageIndex;
                    // The node's ImageIndex is used for the selected icon too, so a database node
                    // restores with the same unselected and selected icon.
                    m_initialSelectedImageIndex = node.ImageIndex;
                    s_initialDatabaseImageIndex = node.ImageIndex;
                }
                else
                {
                    m_initialImageIndex = s_initialDatabaseImageIndex;
                    m_initialSelectedImageIndex = s_initialDatabaseImageIndex;
                }
            }

            // Held weakly so this entry does not keep a tree node alive after the tree drops it;
            // ObjectExplorerNode then returns null.
            m_objectExplorerNode.Target = node;
            return true;
        }

        /// <summary>
        /// Unmaps mapped object by resetting the original image of an object explorer node to 
        /// initial value.
        /// </summary>
        public virtual void UnmapObject()
        {
            //Initial image is set to -1 by default
            if (m_initialImageIndex != -1)
            {
                // Skipped when the node has been collected or never attached; there is nothing to
                // restore.
                TreeNode node = ObjectExplorerNode;
                if (node != null)
                {
                    s_imageManager.ResetNodeImageIndexes(node, m_initialImageIndex, m_initialSelectedImageIndex);
                }
            }
        }

        /// <summary>
        /// Updates the mappend nodes images to reflect the status 
        /// </summary>
        /// <param name="status"> Status to be represented </param>
        protected void UpdateNodeImage(MappedStatus status)
        {
            try
            {
                TreeNode node = ObjectExplorerNode;
                if (node == null)
                    return;

                //If encryption changes set new initial images
                bool isEncrypted = IsObjectEncrypted(node);
                // When the server reports a change in encryption, the node's current icons become
                // the new originals; later status icons and UnmapObject work from these.
                if (!m_isEncrypted.Equals(isEncrypted))
                {
                    m_initialImageIndex = node.ImageIndex;
                    m_initialSelectedImageIndex = node.SelectedImageIndex;
                    m_isEncrypted = isEncrypted;
                }

                // Status icons are always derived from the saved originals, so repeated updates do
                // not stack one status onto another.
                s_imageManager.SetNodeImageIndexes(node, m_initialImageIndex, m_initialSelectedImageIndex, status);
            }
            catch (Exception   ex)
            {
                // Errors are logged and not rethrown, so a failed icon update leaves the node as
                // it was.
                LogHelper.LogException("Error in UpdateNodeImage:", ex);
            }
        }

        protected Image GetNodeImage (bool m_isSelected)
        {
            Image res = null;
            TreeNode node = ObjectExplorerNode;
            // Always uses the unselected image index, whatever the argument says.
            if (node != null)
                res = node.TreeView.ImageList.Images[node.ImageIndex];

             return res;
        }

        /// <summary>
        /// Check if a object is encrypted by SQL Server
        /// </summary>
        /// <param name="node">
        /// A <see cref="TreeNode"/> used to detect object in object explorer
        /// </param>
        /// <returns>
        /// True if object is encrypted by SQL Server, false otherwise
        /// </returns>
        private bool IsObjectEncrypted(TreeNode node)
        {
            bool res = false;
            try
            {
                INodeInformation nodeInfo = Utility.GetService<INodeInformation>(node);

                //This is sooo ugly but this is only way to get this information
                PropertyInfo nameCollectionInfo = nodeInfo.GetType().GetProperty("Properties",
                                                                                       BindingFlags.NonPublic|
                                                                                       BindingFlags.Instance);
                if (nameCollectionInfo != null)
                {
                    var nameCollection = nameCollectionInfo.GetValue(nodeInfo, null) as INameObjectCollection;
                    object value = nameCollection.Get("IsEncrypted");
                    // Only a boxed bool is accepted; any other value type leaves the result false.
                    if (value is bool)
                    {
                        bool.TryParse(value.ToString(), out res);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures, including a missing node service, are logged and reported as not
                // encrypted.
                LogHelper.LogException("Error in IsObjectEncrypted", exception);
            }
            return res;
        }

        #endregion
    }
}
