/*
 * Gives tree nodes an icon that combines their base image with an overlay for their source-control
 * status, and builds each combination only once. For each status a dictionary maps a base index in
 * the tree's ImageList to the index where the combined image was appended, so repeated requests
 * reuse it. The public methods marshal onto the tree's UI thread with BeginInvoke when called from
 * another thread, and the private Impl methods then set the node's ImageIndex and
 * SelectedImageIndex. The caches belong to one tree at a time: pointing the manager at a different
 * tree empties them.
 */
using SelsaRen.Common.Util;
using SelsaRen.SourceControl.Ssms.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    internal class TreeViewImageManager
    {
        /// <summary>
        /// Held weakly so the manager does not keep a closed tree from being collected; it starts
        /// with no target.
        /// </summary>
        private readonly WeakReference m_treeViewReference = new WeakReference(null);
        private TreeView Tree
        {
            get
            {
                // Target is read into a local before IsAlive is checked, so a non-null result is
                // held strongly by that local and cannot vanish between the two reads.
                var treeView = m_treeViewReference.Target as TreeView;
                return m_treeViewReference.IsAlive ? treeView : null;
            }
            set
            {
                // Reference comparison: a different tree, or a new tree after the old one was
                // collected, clears every cache, because the cached indexes point into the
                // previous tree's ImageList.
                if (m_treeViewReference.Target != value)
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
                    m_dicLockAndCheckedOutAndEditOther.Clear();
                    m_treeViewReference.Target = value;
                }
            }
        }

        /// <summary>
        /// Each cache maps a base image index to the index of its combined image for one status;
        /// the switch in SetNodeImageImpl picks which cache is used, and GetOverlayImageIndex adds
        /// the entries.
        /// </summary>
        private readonly Dictionary<int, int> m_dicCheckedInImages = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicCheckedOutImages = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicCheckedByOtherUserImages = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicLockedByOtherUserImages = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicEditedBySelf = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicEditedByOtherUser = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicCheckedOutAndEditedSelf = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicCheckedOutAndEditedByOtherUser = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicLockAndCheckedOutSelf = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicLockAndCheckedOutAndEditSelf = new Dictionary<int, int>();
        private readonly Dictionary<int, int> m_dicLockAndCheckedOutAndEditOther = new Dictionary<int, int>();

        /// <summary>
        /// BeginInvoke needs a concrete delegate type to queue SetNodeImageImpl with its four
        /// arguments.
        /// </summary>
        delegate void SetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase, MappedStatus status);

        private void SetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase, MappedStatus status)
        {
            try
            {
                // A node that has been removed from its tree, or whose tree is disposed, is left
                // unchanged.
                if (node.TreeView==null || node.TreeView.IsDisposed)
                {
                    return;
                }
                // A call queued from another thread runs after later calls may have set another tree.
                Tree = node.TreeView;
                Dictionary<int, int> dic;
                switch (status)
                {
                    case MappedStatus.CheckedIn:
                        dic = m_dicCheckedInImages;
                        break;
                    case MappedStatus.CheckedOutSelf:
                        dic = m_dicCheckedOutImages;
                        break;
                    case MappedStatus.CheckedOutOtherUser:
                        dic = m_dicCheckedByOtherUserImages;
                        break;
                    case MappedStatus.LockedAndCheckedOutByOtherUser:
                        dic = m_dicLockedByOtherUserImages;
                        break;
                    case MappedStatus.EditedBySelf:
                        dic = m_dicEditedBySelf;
                        break;
                    case MappedStatus.EditedByOtherUser:
                        dic = m_dicEditedByOtherUser;
                        break;
                    case MappedStatus.CheckedOutAndEditedSelf:
                        dic = m_dicCheckedOutAndEditedSelf;
                        break;
                    case MappedStatus.CheckedOutAndEditedOtherUser:
                        dic = m_dicCheckedOutAndEditedByOtherUser;
                        break;
                    case MappedStatus.LockedAndCheckedOutSelf:
                        dic = m_dicLockAndCheckedOutSelf;
                        break;
                    case MappedStatus.LockedAndCheckedOutAndEditedSelf:
                        dic = m_dicLockAndCheckedOutAndEditSelf;
                        break;
                    case MappedStatus.LockedAndCheckedOutAndEditedOther:
                        dic = m_dicLockAndCheckedOutAndEditOther;
                        break;
                    // Any other status value leaves both image indexes untouched.
                    default:
                        return;
                }

                // A negative base index means that index of the node is left as it is; the two
                // indexes are handled alike.
                if (imageIndexBase >= 0)
                {
                    node.ImageIndex = GetOverlayImageIndex(imageIndexBase, dic, status);
                }

                if (selectedImageIndexBase >= 0)
                {
                    node.SelectedImageIndex = GetOverlayImageIndex(selectedImageIndexBase, dic, status);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a queued call, is logged and not rethrown.
                LogHelper.LogException("Error in SetNodeImageImpl", e);
            }
        }

        public void SetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase, MappedStatus status)
        {
            try
            {
                if (node.TreeView == null) return;
                TreeView tree = node.TreeView;
                // Tree is set here on the calling thread and again in SetNodeImageImpl on the UI
                // thread, so a tree change clears the caches before the queued call builds any
                // images.
                Tree = tree;
                if (tree == null || tree.IsDisposed)
                {
                    return;
                }
                // From a non-UI thread the update is queued with BeginInvoke and this method
                // returns at once, so the node changes after this call has finished.
                if (tree.InvokeRequired)
                {
                    tree.BeginInvoke(new SetNodeImage(SetNodeImageImpl), node, imageIndexBase, selectedImageIndexBase, status);
                    return;
                }
                SetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase, status);
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error in SetNodeImageIndexes",e);
            }
        }

        delegate void ResetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase);
 
        /// <summary>
        /// Restores the node's plain base images. Unlike SetNodeImageIndexes it has no try/catch,
        /// so exceptions thrown on the calling thread reach the caller.
        /// </summary>
        public void ResetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
        {
            if (node.TreeView==null) return;
            TreeView tree = node.TreeView;
            Tree = tree;
            if (tree==null || tree.IsDisposed)
            {
                return;
            }
            if (tree.InvokeRequired)
            {
                tree.BeginInvoke(new ResetNodeImage(ResetNodeImageImpl), node, imageIndexBase, selectedImageIndexBase);
                return;
            }
            ResetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase);
        }

        private void ResetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
        {
            // Only a disposed tree stops the reset; a node no longer in any tree still gets its
            // indexes set.
            if (node.TreeView!=null && node.TreeView.IsDisposed)
            {
                return;
            }
            if (imageIndexBase >= 0)
            {
                node.ImageIndex = imageIndexBase;
            }

            if (selectedImageIndexBase >= 0)
            {
                node.SelectedImageIndex = selectedImageIndexBase;
            }

        }

        /// <summary>
        /// Maps each status to its overlay picture from the project resources. The statuses match
        /// the cases in SetNodeImageImpl, which returns before reaching here for any other value.
        /// </summary>
        private static Image GetOverlayImage(MappedStatus status)
        {
            switch (status)
            {
                case MappedStatus.CheckedIn:
                    return Resource.overlay_default;
                case MappedStatus.CheckedOutSelf:
                    return Resource.overlay_checked;
                case MappedStatus.CheckedOutOtherUser:
                    return Resource.overlay_checked_other;
                case MappedStatus.LockedAndCheckedOutByOtherUser:
                    return Resource.overlay_locked_other;
                case MappedStatus.EditedBySelf:
                    return Resource.overlay_default_edited;
                case MappedStatus.EditedByOtherUser:
                    return Resource.overlay_default_edited_other;
                case MappedStatus.CheckedOutAndEditedSelf:
                    return Resource.overlay_checked_edited;
                case MappedStatus.CheckedOutAndEditedOtherUser:
                    return Resource.overlay_checked_edited_other;
                case MappedStatus.LockedAndCheckedOutSelf:
                    return Resource.overlay_locked;
                case MappedStatus.LockedAndCheckedOutAndEditedSelf:
                    return Resource.overlay_locked_edited;
                case MappedStatus.LockedAndCheckedOutAndEditedOther:
                    return Resource.overlay_locked_edited_other;
                default:
                    return null;
            }
        }

        private int GetOverlayImageIndex(int baseIndex, Dictionary<int, int> dic, MappedStatus status)
        {
            // Stays 0 if the lookup misses and the build then fails, so a failed build gives the
            // node the first image in the list.
            var imageIndex = 0;
            try
            {
                ImageList images = Tree.ImageList;
                if (!dic.TryGetValue(baseIndex, out imageIndex))
                {
                    // Example: with 10 images in the list, a first request for base 3 under
                    // CheckedOutSelf combines image 3 with the checked overlay, appends it at
                    // index 10 and caches 3 to 10. Later requests for base 3 with that status
                    // return 10 without adding anything.
                    Image image = ImageCombiner.Combine(images.Images[baseIndex], GetOverlayImage(status));
                    images.Images.Add(image);
                    // Add appends at the end of the collection, so Count - 1 is the new image's
                    // index.
                    imageIndex = images.Images.Count - 1;
                    dic.Add(baseIndex, imageIndex);
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error in GetOverlayImageIndex", e);
            }
            return imageIndex;
        }
    }
}
