/*
 * A Windows Forms tree that shows a root computer node, the drives found by a WMI logical disk
 * query, and, on expand, the non-hidden subfolders and .sql files of each folder.
 * PopulateDriveList must run first: it builds the root at Nodes[0], which the path and expand
 * logic rely on. Drives and folders get an empty placeholder child so they show an expand box, and
 * OnBeforeExpand replaces it with entries read from disk. Multi-selection lives in m_coll rather
 * than the control's single SelectedNode. OnBeforeSelect and OnAfterSelect use Ctrl and Shift to
 * toggle, range-add or replace entries and paint them in highlight colors, and SelectedNodesPaths
 * turns that list into file system paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls
{
	public class BatchFormatterExplorerTree:TreeView
	{
		/// <summary>
		/// Values are the Win32_LogicalDisk DriveType codes; PopulateDriveList adds a drive only
		/// when its code is defined here.
		/// </summary>
		protected enum DriveType
		{
			Removable = 2,
			LocalDisk = 3,
			Network = 4,
			CD = 5
		}

		/// <summary>
		/// Each value is a position in the ImageList built by InitImageList, so the order here must
		/// match the order the images are added.
		/// </summary>
		private enum TreeNodeImageIndex
		{
			ClosedFolder,
			OpenFolder,
			SqlFile,
			MyComputer,
			StorageDevice,
		}

		/// <summary>
		/// Nodes in the multi-selection, painted with highlight colors while they are in it.
		/// </summary>
		private ArrayList m_coll;
        /// <summary>
        /// Anchor for Shift range selection, set by plain clicks in OnBeforeSelect and by each
        /// Shift click.
        /// </summary>
        private TreeNode m_firstNode;

        #region Constructors & Destructors
		public BatchFormatterExplorerTree()
		{
			this.m_coll = new System.Collections.ArrayList();
			this.InitImageList();
        }
        #endregion

        #region Properties

		public ArrayList SelectedNodes
		{
			get
			{
				return this.m_coll;
			}
			set
			{	
				// Old nodes get their colors back before the list is replaced, then the new nodes
				// are painted.
				RemovePaintFromNodes();
				
				m_coll.Clear();
				m_coll = value;
				
				PaintSelectedNodes();
			}
		}

		/// <summary>
		/// One path per selected node, in selection order.
		/// </summary>
		public List<string> SelectedNodesPaths
		{
			get
			{
				List<string> result = new List<string>();
				foreach(TreeNode treeNode in SelectedNodes)
				{
					result.Add(BuildPathForTreeNode(treeNode));
				}
				return result;
			}
		}

	    public TreeNode RootNode
	    {
			// Top-level nodes have no parent, so this is the first top-level node (the computer
			// node after PopulateDriveList), or null when the tree is empty.
			get { return Nodes.Cast<TreeNode>().FirstOrDefault(o => o.Parent == null); }
	    }

		public bool HasSelectedItems { get; set; }
		#endregion

		#region Control event handling
		/// <summary>
		/// ModifierKeys is compared for equality, so Ctrl+Shift matches neither branch and acts as
		/// a plain click that replaces the selection.
		/// </summary>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);

            bool isControlIsHeld = (ModifierKeys == Keys.Control);
			bool isShiftIsHeld = (ModifierKeys == Keys.Shift);

            if(isControlIsHeld)
			        {
				if (!this.m_coll.Contains(e.Node))
							{
					this.m_coll.Add(e.Node);
						}
			        else
			        {
				        // Colors are reset before removal so the removed node loses its highlight;
				        // the rest are repainted next.
				        RemovePaintFromNodes();
				        this.m_coll.Remove(e.Node);
			        }
			        PaintSelectedNodes();
			}
			else if(isShiftIsHeld)
			{
				// Only nodes not yet selected are queued, so the range adds no duplicates.
				Queue spareTreeNodeItems = new Queue();
				TreeNode currLevelTreeNode = this.m_firstNode;
				TreeNode selectedTreeNode = e.Node;
				
				// When one node is an ancestor of the other, the swap leaves the deeper node in
				// selectedTreeNode, and the walk adds it and every ancestor up to the anchor.
				// Example: anchor C:\, click C:\a\b adds b, a and C:\.
				bool found = this.IsParent(this.m_firstNode, e.Node);
				
				if (!found)
				{
					found = this.IsParent(selectedTreeNode, currLevelTreeNode);
					if (found)
					{
						TreeNode temp = currLevelTreeNode;
						currLevelTreeNode = selectedTreeNode;
						selectedTreeNode = temp;
					}
				}		
				
				if (found)
				{
					while (selectedTreeNode != currLevelTreeNode.Parent)
					{
						if (!this.m_coll.Contains(selectedTreeNode))
						{
							spareTreeNodeItems.Enqueue(selectedTreeNode);
						}
						selectedTreeNode = selectedTreeNode.Parent;
					}
				}
				else if(currLevelTreeNode.Parent == null && selectedTreeNode.Parent == null ||
						currLevelTreeNode.Parent != null && currLevelTreeNode.Parent.Nodes.Contains(selectedTreeNode))
				{
					// Siblings are ordered by index and every node between them is added,
					// inclusive. Example: anchor index 4, click index 1 swaps them and adds
					// indexes 1 to 4.
					int currentIndex = currLevelTreeNode.Index;
					int selectedIndex = selectedTreeNode.Index;
					if (selectedIndex < currentIndex)
					{
						TreeNode temp = currLevelTreeNode;
						currLevelTreeNode = selectedTreeNode;
						selectedTreeNode = temp;
						currentIndex = currLevelTreeNode.Index;
						selectedIndex = selectedTreeNode.Index;
					}

					TreeNode tn = currLevelTreeNode;
					while (currentIndex <= selectedIndex)
					{
						if (!this.m_coll.Contains(tn))
						{
							spareTreeNodeItems.Enqueue(tn);
						}
						tn = tn.NextNode;
						currentIndex++;
					}
				}
				else
				{
					// Nodes that are neither related nor siblings add only the two endpoints.
					if (!this.m_coll.Contains(currLevelTreeNode))
					{
						spareTreeNodeItems.Enqueue(currLevelTreeNode);
					}
					if (!this.m_coll.Contains(selectedTreeNode))
					{
						spareTreeNodeItems.Enqueue(selectedTreeNode);
					}
				}

				this.m_coll.AddRange(spareTreeNodeItems);
				PaintSelectedNodes();
				this.m_firstNode = e.Node;
			}
			else
			{
				// A plain click replaces the selection with the clicked node; it is not painted
				// here, as the control's own selection shows it.
				if (this.m_coll != null && this.m_coll.Count > 0)
				{
					RemovePaintFromNodes();
					this.m_coll.Clear();
				}
				this.m_coll.Add(e.Node);
			}
			HasSelectedItems = SelectedNodes.Count > 0;
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{        
            // Drives, whose parent is the root, keep their drive icon; only folders below them
            // switch icons.
            if (NodeIsFolder(e.Node) && e.Node.Parent != RootNode)
            {
				SetNodeImage(e.Node, TreeNodeImageIndex.ClosedFolder);
            }

            base.OnBeforeCollapse(e);
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
            // Children are rebuilt on every expand so the placeholder goes away and the listing
            // reflects the disk now; the root keeps its drive nodes, which LoadNodeChildren does
            // not reload.
            if (Nodes[0] != e.Node)
            {
                e.Node.Nodes.Clear();
            }

            LoadNodeChildren(e.Node);

            if (NodeIsFolder(e.Node) && e.Node.Parent != RootNode)
            {
				SetNodeImage(e.Node, TreeNodeImageIndex.OpenFolder);
            }

			base.OnBeforeExpand(e);
		}

		/// <summary>
		/// Runs before OnAfterSelect. A Ctrl-click on a node already selected cancels the native
		/// selection and removes the node from m_coll, so OnAfterSelect does not run for it.
		/// </summary>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
            bool isControlIsHeld = (ModifierKeys == Keys.Control);
			bool isShiftIsHeld = (ModifierKeys == Keys.Shift);

			if(isControlIsHeld && m_coll.Contains(e.Node))
			{
				e.Cancel = true;
				RemovePaintFromNodes();
				this.m_coll.Remove(e.Node);
				PaintSelectedNodes();
			}
			else if(!isShiftIsHeld)
			{
				m_firstNode = e.Node;
			}
		}
        #endregion

        #region Private methods

		/// <summary>
		/// The empty child only makes the node expandable; OnBeforeExpand clears it before loading
		/// real children.
		/// </summary>
		private void AddPlaceholderNode(TreeNode nodeTreeNode)
		{
			nodeTreeNode.Nodes.Add(string.Empty);
		}

		/// <summary>
		/// A drive directly under the root gives its text plus a backslash. Deeper nodes prepend
		/// texts joined by backslashes up to, but not including, the root. Example: x.sql under src
		/// under C: gives "C:\src\x.sql".
		/// </summary>
		private string BuildPathForTreeNode(TreeNode treeNode)
		{
			StringBuilder result = new StringBuilder();

			if (treeNode.Parent == this.Nodes[0])
			{
				result.Append(treeNode.Text);
				result.Append(@"\");
			}
			else
			{
				do
				{
					result.Insert(0, treeNode.Text);
					if(treeNode.Parent != null && treeNode.Parent != this.Nodes[0])
					{
						result.Insert(0, @"\");
					}
					treeNode = treeNode.Parent;
				}
				while (treeNode != null && treeNode != this.Nodes[0]);
			}

			return result.ToString();
		}

		private ManagementObjectCollection GetDrives()
		{
			// Returns every logical disk; PopulateDriveList filters them by DriveType.
			ManagementObjectSearcher mos =
				new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
			return mos.Get();
		}

		private void InitImageList()
		{
			// Images are added in TreeNodeImageIndex order so the enum values work as indexes.
			System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
			imageList.Images.Add(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Folder_close_16);
			imageList.Images.Add(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Folder_Open_16);
			imageList.Images.Add(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Sql_file_16);
			imageList.Images.Add(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.PC_16);
			imageList.Images.Add(SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Hard_drive_16);
			this.ImageList = imageList;
		}

		private bool IsParent(TreeNode parentNode, TreeNode childNode)
		{
			// True for the same node, or when parentNode is found while walking childNode's
			// parents up to the top.
			if (parentNode == childNode)
				return true;

			bool found = false;
			TreeNode currLevelTreeNode = childNode;
			while (!found && currLevelTreeNode != null)
			{
				currLevelTreeNode = currLevelTreeNode.Parent;
				found = currLevelTreeNode == parentNode;
			}
			return found;
		}

		private void LoadNodeChildren(TreeNode treeNode)
		{
            //Do not load contents for the root node: MyComputer
            if (treeNode.Parent == null)
            {
                return;
            }

			//Do not load contents for files
			if (!NodeIsFolder(treeNode))
            {
            	return;
            }

            // Folder listing is read on each expand; a folder the user may not read is left
            // without children.
            DirectoryInfo directory = new DirectoryInfo(BuildPathForTreeNode(treeNode));
            try
            {

            // Folders are added before files. Each folder gets a placeholder, and files match .sql
            // case-insensitively, so "A.SQL" is listed.
            directory.GetDirectories().Where(o => (o.Attributes & FileAttributes.Hidden) == 0).ToList().ForEach(o=>
			{
				TreeNode dirNode = new TreeNode(o.Name);
				SetNodeImage(dirNode, TreeNodeImageIndex.ClosedFolder);
            	AddPlaceholderNode(dirNode);
            	treeNode.Nodes.Add(dirNode);
			});
			
            directory.GetFiles().Where(o => (o.Attributes & FileAttributes.Hidden) == 0 && 
				o.Extension.Equals(".sql", StringComparison.InvariantCultureIgnoreCase)
				).ToList().ForEach(o =>
			{
				TreeNode fileNode = new TreeNode(o.Name);
				SetNodeImage(fileNode, TreeNodeImageIndex.SqlFile);
				treeNode.Nodes.Add(fileNode);
			});
            }
            catch (UnauthorizedAccessException)
            {
            }
		}

		private bool NodeIsFolder(TreeNode treeNode)
		{
			// Checked against the disk at call time, so files, the root node and paths that no
			// longer exist all count as non-folders.
			var path = BuildPathForTreeNode(treeNode);
			return Directory.Exists(path);
		}

		private void PaintSelectedNodes()
		{
			foreach (TreeNode treeNode in m_coll)
            {
                treeNode.BackColor = SystemColors.Highlight;
                treeNode.ForeColor = SystemColors.HighlightText;
			}
		}

		/// <summary>
		/// Rebuilds the whole tree, so earlier nodes and expansions are lost.
		/// </summary>
		public void PopulateDriveList()
		{
			this.Cursor = Cursors.WaitCursor;
			Nodes.Clear();
			
			TreeNode computerTreeNode = new TreeNode(GuiStrings.BatchFormatting_MyComputerNodeTitle);
			SetNodeImage(computerTreeNode, TreeNodeImageIndex.MyComputer);
			Nodes.Add(computerTreeNode);

			ManagementObjectCollection.ManagementObjectEnumerator drivesEnum = GetDrives().GetEnumerator();
			try
			{
				while (drivesEnum.MoveNext())
				{
					ManagementObject driveObject = (ManagementObject) drivesEnum.Current;
					int driveType;
					// A drive whose type code fails to parse or is not in DriveType is skipped,
					// e.g. code 6.
					bool success = int.TryParse(driveObject["DriveType"].ToString(), out driveType);
					computerTreeNode = new TreeNode(driveObject["Name"].ToString());
					
					if (success && Enum.IsDefined(typeof(DriveType), driveType))
					{
						SetNodeImage(computerTreeNode, TreeNodeImageIndex.StorageDevice);
	                    Nodes[0].Nodes.Add(computerTreeNode);
						AddPlaceholderNode(computerTreeNode);
					}
				}
			}
			finally
			{
				if (drivesEnum != null)
				{
					// The enumerator is disposed even when reading a drive property throws.
					drivesEnum.Dispose();
				}
			}
			this.Cursor = Cursors.Default;
		}

		private void RemovePaintFromNodes()
		{
			// Nothing to reset when the selection is empty.
			if (m_coll.Count == 0)
			{
				return;
			}

			Color c = this.BackColor;
			Color c2 = this.ForeColor;

			foreach (TreeNode treeNode in m_coll)
			{
				treeNode.BackColor = c;
				treeNode.ForeColor = c2;
			}
		}

		/// <summary>
		/// Both the normal and selected image are set to the same index, so the icon does not
		/// change when the node is selected.
		/// </summary>
		private void SetNodeImage(TreeNode treeNode,TreeNodeImageIndex treeNodeImageIndex)
		{
            switch (treeNodeImageIndex)
            {
                case TreeNodeImageIndex.ClosedFolder:
                    {
                        treeNode.ImageIndex = (int)TreeNodeImageIndex.ClosedFolder;
                        treeNode.SelectedImageIndex = (int)TreeNodeImageIndex.ClosedFolder;
                        break;
                    }
                case TreeNodeImageIndex.OpenFolder:
                    {
                        treeNode.ImageIndex = (int)TreeNodeImageIndex.OpenFolder;
                        treeNode.SelectedImageIndex = (int)TreeNodeImageIndex.OpenFolder;
                        break;
                    }
                case TreeNodeImageIndex.SqlFile:
                    {
                        treeNode.ImageIndex = (int)TreeNodeImageIndex.SqlFile;
                        treeNode.SelectedImageIndex = (int)TreeNodeImageIndex.SqlFile;
                        break;
                    }
                case TreeNodeImageIndex.MyComputer:
                    {
                        treeNode.ImageIndex = (int)TreeNodeImageIndex.MyComputer;
                        treeNode.SelectedImageIndex = (int)TreeNodeImageIndex.MyComputer;
                        break;
                    }
                case TreeNodeImageIndex.StorageDevice:
                    {
                        treeNode.ImageIndex = (int)TreeNodeImageIndex.StorageDevice;
                        treeNode.SelectedImageIndex = (int)TreeNodeImageIndex.StorageDevice;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        #endregion
	}
}
