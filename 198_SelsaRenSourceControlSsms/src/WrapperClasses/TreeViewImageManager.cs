/*
 * Shows source-control status on tree nodes by swapping each node's image for a copy of it with a
 * status overlay drawn on top. The public calls record the node's tree, move to the UI thread when
 * needed, and then pick a per-status cache that maps a base image index to the index of its
 * combined image. On a cache miss the combined image is built once, appended to the tree's
 * ImageList and its position stored, so later nodes with the same base image and status reuse it.
 * The caches belong to one tree at a time and are emptied whenever a different tree is seen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	using Interfaces = SelsaRen.SourceControl.SC.Interfaces;

	internal class TreeViewImageManager
	{
		#region ctor

		/// <summary>
		/// Held weakly so this manager does not keep a closed tree view alive; it starts with no
		/// target.
		/// </summary>
		readonly WeakReference m_treeViewReference = new WeakReference(null);

		/// <summary>
		/// Reading gives null once the tree has been collected. Setting a different tree first
		/// empties all ten caches, because their stored indexes point into the old tree's ImageList
		/// and would pick wrong images in the new one; setting the same tree keeps them.
		/// </summary>
		TreeView Tree
		{
			get
			{
				if (m_treeViewReference.IsAlive)
					return (m_treeViewReference.Target) as TreeView;
				return null;
			}
			set
			{
				if (!ReferenceEquals(m_treeViewReference.Target, value))
				{
					m_dicCheckedInImages.Clear();
					m_dicCheckedOutImages.Clear();
					m_dicLockedByOtherUserImages.Clear();
					m_dicCheckedByOtherUserImages.Clear();
					m_dicEditedBySelf.Clear();
					m_dicEditedByOtherUser.Clear();
					m_dicCheckedOutAndEditedSelf.Clear();
					m_dicCheckedOutAndEditedByOtherUser.Clear();
					m_dicLockAndCheckedOutSelf.Clear();
					m_dicLockAndCheckedOutAndEditSelf.Clear();

					m_treeViewReference.Target = value;
				}
			}
		}

		#endregion

		#region image indexies by status

		/// <summary>
		/// Each dictionary here serves one status and maps a base ImageList index to the index of
		/// the overlaid copy added for it, e.g. base 5 maps to 20 if the list held 20 images when
		/// the copy was appended.
		/// </summary>
		readonly Dictionary<int, int> m_dicCheckedInImages = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_dicCheckedOutImages = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_dicCheckedByOtherUserImages = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_dicLockedByOtherUserImages = new Dictionary<int, int>();

		readonly Dictionary<int, int> m_dicEditedBySelf = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_dicEditedByOtherUser = new Dictionary<int, int>();

		readonly Dictionary<int, int> m_dicCheckedOutAndEditedSelf = new Dictionary<int, int>();
		readonly Dictionary<int, int> m_dicCheckedOutAndEditedByOtherUser = new Dictionary<int, int>();

	    readonly Dictionary<int, int> m_dicLockAndCheckedOutSelf = new Dictionary<int, int>();
	    readonly Dictionary<int, int> m_dicLockAndCheckedOutAndEditSelf = new Dictionary<int, int>();
        #endregion

        #region delegates

        /// <summary>
        /// These delegate types let the impl methods be queued with Control.BeginInvoke, which
        /// takes a Delegate plus its arguments.
        /// </summary>
        delegate void SetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Interfaces.MappedStatus status);

		delegate void ResetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase);

		#endregion

		#region public

		/// <summary>
		/// Sets the node image indexes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="imageIndexBase">The image index base.</param>
		/// <param name="selectedImageIndexBase">The selected image index base.</param>
		/// <param name="status">The mask.</param>
		public void SetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Interfaces.MappedStatus status)
		{
			try
			{
				// A node that is not in a tree has no ImageList to draw from, so nothing is done.
				if (node.TreeView == null)
					return;
				TreeView tv = node.TreeView;
				// Recording the tree here clears the caches if this node belongs to a different
				// tree than the last call.
				Tree = tv;
				if (tv == null || tv.IsDisposed)
					return;
				// Off the UI thread the work is posted and this returns at once; exceptions thrown
				// later in the queued call are caught by SetNodeImageImpl, not by this catch.
				if (tv.InvokeRequired)
				{
					tv.BeginInvoke(new SetNodeImage(SetNodeImageImpl), node, imageIndexBase,
						selectedImageIndexBase, status);
					return;
				}
				SetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase, status);
			}
			catch (Exception exc)
			{
				SelsaRen.SourceControl.SC.LogHelper.LogException("Error in SetNodeImageIndexes", exc);
			}
		}

		/// <summary>
		/// Same flow as SetNodeImageIndexes but restores the plain base images; it has no try
		/// block, so exceptions reach the caller.
		/// </summary>
		public void ResetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
		{
			if (node.TreeView == null)
				return;
			TreeView tv = node.TreeView;
			Tree = tv;
			if (tv == null || tv.IsDisposed) 
                return;
			if (tv.InvokeRequired)
			{
				tv.BeginInvoke(new ResetNodeImage(ResetNodeImageImpl),
					node, imageIndexBase, selectedImageIndexBase);
				return;
			}
			ResetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase);
		}

		/// <summary>
		/// Restores the base indexes directly; a negative base leaves that index of the node
		/// unchanged.
		/// </summary>
		private void ResetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
		{
			if (node.TreeView != null && node.TreeView.IsDisposed)
				return;
			if (imageIndexBase >= 0)
				node.ImageIndex = imageIndexBase;
			if (selectedImageIndexBase >= 0)
				node.SelectedImageIndex = selectedImageIndexBase;
		}

		/// <summary>
		/// Sets the node image indexes.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="imageIndexBase">The image index base.</param>
		/// <param name="selectedImageIndexBase">The selected image index base.</param>
		/// <param name="status">The mask.</param>
		private void SetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Interfaces.MappedStatus status)
		{
			try
			{
				// A queued call can run after the node was detached or the tree has been disposed.
				if (node.TreeView == null || node.TreeView.IsDisposed)
					return;
				// Another tree may have been set since this call was queued.
				Tree = node.TreeView;
				Dictionary<int, int> dic;
				// Statuses not listed here leave the node's images untouched.
				switch (status)
				{
					case Interfaces.MappedStatus.CheckedIn:
						dic = m_dicCheckedInImages;
						break;
					case Interfaces.MappedStatus.CheckedOut:
						dic = m_dicCheckedOutImages;
						break;
					case Interfaces.MappedStatus.CheckedByOtherUser:
						dic = m_dicCheckedByOtherUserImages;
						break;
					case Interfaces.MappedStatus.LockedByOtherUser:
						dic = m_dicLockedByOtherUserImages;
						break;
					case Interfaces.MappedStatus.EditedBySelf:
						dic = m_dicEditedBySelf;
						break;
					case Interfaces.MappedStatus.EditedByOtherUser:
						dic = m_dicEditedByOtherUser;
						break;
					case Interfaces.MappedStatus.CheckedOutAndEditedBySelf:
						dic = m_dicCheckedOutAndEditedSelf;
						break;
					case Interfaces.MappedStatus.CheckedOutAndEditedByOtherUser:
						dic = m_dicCheckedOutAndEditedByOtherUser;
						break;
					case Interfaces.MappedStatus.LockedBySelf:
						dic = m_dicLockAndCheckedOutSelf;
						break;
                    case Interfaces.MappedStatus.LockCheckedOutEditSelf:
                        dic = m_dicLockAndCheckedOutAndEditSelf;
                        break;
					default:
						return;
				}
				// Normal and selected images are looked up separately, so each base index gets its
				// own overlaid copy; a negative base skips that one.
				if (imageIndexBase >= 0)
					node.ImageIndex = GetOverlayImageIndex(imageIndexBase, dic, status);
				if (selectedImageIndexBase >= 0)
					node.SelectedImageIndex = GetOverlayImageIndex(selectedImageIndexBase, dic, status);
			}
			catch (Exception exc)
			{
				SelsaRen.SourceControl.SC.LogHelper.LogException("Error in SetNodeImageImpl", exc);
			}
		}

		/// <summary>
		/// Gets the image index combined overlay with given image index. Creates overlayed image if does not exist.
		/// </summary>
		private int GetOverlayImageIndex(int baseIndex, Dictionary<int, int> dic, Interfaces.MappedStatus status)
		{
			// On a cache miss TryGetValue leaves this at 0, so an exception while building or
			// appending the image makes the method log and return 0.
			int index = 0;
			try
			{
				ImageList list = Tree.ImageList;
				if (!dic.TryGetValue(baseIndex, out index))
				{
					// Example: with 20 images in the list and base 5 for CheckedOut, the overlaid
					// copy goes to position 20 and 5 to 20 is cached, so the next such request
					// adds nothing.
					Image img = SelsaRen.Common.Util.ImageCombiner.Combine(list.Images[baseIndex], GetOverlayImage(status));
					list.Images.Add(img);
					index = list.Images.Count - 1;
					dic.Add(baseIndex, index);
				}
			}
			catch (Exception exc)
			{
				SelsaRen.SourceControl.SC.LogHelper.LogException("Error in GetOverlayImageIndex", exc);
			}
			return index;
		}

		#endregion

		#region impl

		/// <summary>
		/// Covers the same ten statuses SetNodeImageImpl accepts; any other status gives null,
		/// which that method never reaches because it returns first.
		/// </summary>
		static Image GetOverlayImage(Interfaces.MappedStatus status)
		{
			switch (status)
			{
				case Interfaces.MappedStatus.CheckedIn:
					return Properties.Resource.OVERLAY_CONTROLLED;
				case Interfaces.MappedStatus.CheckedOut:
					return Properties.Resource.OVERLAY_CHECKED_OUT_SELF;
				case Interfaces.MappedStatus.CheckedByOtherUser:
					return Properties.Resource.OVERLAY_CHECKED_OUT_OTHER_USER;
				case Interfaces.MappedStatus.LockedByOtherUser:
					return Properties.Resource.OVERLAY_LOCK_BY_OTHER_USER;
				case Interfaces.MappedStatus.EditedBySelf:
					return Properties.Resource.OVERLAY_EDITED_SELF;
				case Interfaces.MappedStatus.EditedByOtherUser:
					return Properties.Resource.OVERLAY_EDITED_BY_OTHER_USER;
				case Interfaces.MappedStatus.CheckedOutAndEditedBySelf:
					return Properties.Resource.OVERLAY_CHECKED_AND_EDITED_SELF;
				case Interfaces.MappedStatus.CheckedOutAndEditedByOtherUser:
					return Properties.Resource.OVERLAY_CHECKED_AND_EDITED_OTHER_USER;
				case Interfaces.MappedStatus.LockedBySelf:
					return Properties.Resource.OVERLAY_LOCKED_SELF;
                case Interfaces.MappedStatus.LockCheckedOutEditSelf:
                    return Properties.Resource.OVERLAY_LOCK_CHECK_EDIT_SELF;
				default:
					return null;
			}
		}

		#endregion    
	}
}
