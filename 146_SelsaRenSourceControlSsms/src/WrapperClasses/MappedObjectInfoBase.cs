/*
 * Keeps track of the Object Explorer node that a mapped item is bound to, through a weak
 * reference, and swaps its icon for source-control status icons from one shared image manager.
 * UpdateTreeNode binds a node and records its original image indexes; UpdateNodeImage then
 * overlays a status, and UnmapObject restores the recorded indexes. Database nodes share one
 * static original index, taken from the first database node that gets bound.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	internal abstract class MappedObjectInfoBase
	{
		/// <summary>
		/// Shared by every mapped object, so all status icons come from the same image manager.
		/// </summary>
		private static readonly TreeViewImageManager s_imageManager = new TreeViewImageManager();
    
        ///<summary>
        ///Gets the <see cref="NamedObject" /> for current current database/object mapping
        ///</summary>
        public abstract NamedObject NamedObject { get; }

        /// <summary>
        /// Null when the status cache has no entry for this object; otherwise its checkout status.
        /// </summary>
        public MappedStatus? ScStatus
		{
			get
            {
                ObjectStatus objStatus = Utility.CacheCore[NamedObject];
                if (objStatus == null)
                    return null;

                return objStatus.CheckoutStatus;
            }
		}
	    /// <summary>
	    /// A weak reference, so a node removed from the tree can be collected; ObjectExplorerNode
	    /// then returns null.
	    /// </summary>
	    private readonly WeakReference m_objectExplorerNode = new WeakReference(null);

	    public TreeNode ObjectExplorerNode
		{
			get { return m_objectExplorerNode.IsAlive ? m_objectExplorerNode.Target as TreeNode : null; }
		}
		
		/// <summary>
		/// Zero means no database node has been bound yet; the first bound database node sets it,
		/// and later database nodes reuse it.
		/// </summary>
		private static int s_initialDatabaseImageIndex;
		private int m_initialImageIndex;
		private int m_initialSelectedImageIndex;
		private bool m_isEncrypted;

		protected MappedObjectInfoBase()
		{
			// -1 marks that no original image has been recorded, so UnmapObject leaves the node
			// alone.
			m_initialImageIndex = -1;
		}

		/// <summary>
		/// Updates tree node.
		/// </summary>
		/// <param name="node">The node to update.</param>
		/// <param name="nodeContext">The context of the object tree node.</param>
		public bool UpdateTreeNode(TreeNode node, INodeInfo nodeContext)
		{   
			// Binding the same node again returns false and keeps the indexes recorded earlier,
			// which would otherwise already show a status icon.
			if (m_objectExplorerNode.Target == node)
			{
                return false;
			}
			
			if (nodeContext.NodeType != "Database")
			{
				m_initialImageIndex = node.ImageIndex;
				m_initialSelectedImageIndex = node.SelectedImageIndex;
				m_isEncrypted = IsObjectEncrypted(node);
			}
			else
			{
				if (s_initialDatabaseImageIndex == 0)
				{
					m_initialImageIndex = node.ImageIndex;
					// For database nodes the selected index is also taken from ImageIndex.
					m_initialSelectedImageIndex = node.ImageIndex;
					s_initialDatabaseImageIndex = node.ImageIndex;
				}
				else
				{
					m_initialImageIndex = s_initialDatabaseImageIndex;
					m_initialSelectedImageIndex = s_initialDatabaseImageIndex;
				}
			}
			m_objectExplorerNode.Target = node;
            return true;
		}

		/// <summary>
		/// Reset icon image to original
		/// </summary>
		public virtual void UnmapObject()
		{
            if (m_initialImageIndex != -1)
            {
                TreeNode objectExplorerNode = ObjectExplorerNode;
                if (objectExplorerNode != null)
                {
                    s_imageManager.ResetNodeImageIndexes(objectExplorerNode, m_initialImageIndex, m_initialSelectedImageIndex);
                }                
            }
		}

		/// <summary>
		/// Update node image.
		/// </summary>
		/// <param name="status">SCstatus.Model can be: "Adde", "UpToDate", "CheckinOut", "Locked"."New" </param>
		protected void UpdateNodeImage(MappedStatus status)
		{
			try
			{
				TreeNode objectExplorerNode = ObjectExplorerNode;
				if (objectExplorerNode == null)
				{
					return;
				}

                bool isEncrypted = IsObjectEncrypted(objectExplorerNode);
                // When the node's encryption state changes, its current indexes become the new
                // originals that status icons are based on.
                if (!m_isEncrypted.Equals(isEncrypted))
                {
                    m_initialImageIndex = objectExplorerNode.ImageIndex;
                    m_initialSelectedImageIndex = objectExplorerNode.SelectedImageIndex;
                    m_isEncrypted = isEncrypted;
                }
			    s_imageManager.SetNodeImageIndexes(objectExplorerNode, m_initialImageIndex, m_initialSelectedImageIndex, status);
            }
			catch (Exception ex)
			{
			    LogHelper.LogException("Error in UpdateNodeImage:", ex);
			}
		}

		/// <summary>
		/// Returns the image at the node's ImageIndex in its tree view's image list, or null once
		/// the node is gone.
		/// </summary>
		protected Image GetNodeImage(bool isExpanded)
		{   // like in ImageTreeNode SimpleImageTreeNode from SQL Server 2005
			Image image = null;
            var objExpNode = ObjectExplorerNode;
            if (objExpNode != null)
            {
                image =
                    objExpNode.TreeView.ImageList.Images[
                        objExpNode.ImageIndex];
            }

			return image;
		}

		bool IsObjectEncrypted(TreeNode node)
		{
			bool isEncrypted = false;
			try
			{
				INodeInformation noinfo = Utility.GetService<INodeInformation>(node);
				// Reads the non-public "Properties" collection through reflection and its
				// "IsEncrypted" entry; a missing property, a non-bool value or any exception
				// (logged) gives false.
				PropertyInfo info = noinfo.GetType().GetProperty("Properties", BindingFlags.NonPublic | BindingFlags.Instance);
				if (info != null)
				{
					INameObjectCollection propertyName = info.GetValue(noinfo, null) as INameObjectCollection;
					object value = propertyName.Get("IsEncrypted");
					if (value is bool)
					{
						bool.TryParse(value.ToString(), out isEncrypted);
					}
				}
			}
			catch (Exception ex)
			{
			    LogHelper.LogException("Error in IsObjectEncrypted", ex);
			}

			return isEncrypted;
		}
	}
}
