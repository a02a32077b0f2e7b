/*
 * Holds one tree node's icon state and hands it to an IconsManager to redraw. Manager and
 * BaseNodeIndex can only be set once. UpdateIconStatus stores the new status and calls the
 * manager, and GetHash gives the key the manager caches combined images under.
 */
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Domain.NodeIcons
{
    public class NodeIconStatus
    {
        #region Public properties
        public string ObjectType { get; set; }

        public LinkedStatus LinkedStatus { get; set; }

        public TreeNode Node { get; set; }

        private IconsManager m_manager = null;

        public IconsManager Manager
        {
            get { return m_manager; }
            // Ignores every assignment after the first non-null one; assigning null first leaves
            // it open.
            set
            {
                if (m_manager == null)
                {
                    m_manager = value;
                }
            }
        }

        #endregion

        #region Private fields

        private int m_baseNodeIndex = -1;

        #endregion

        #region Public properties
        public int BaseNodeIndex
        {
            get { return m_baseNodeIndex; }
            // The first value other than -1 is kept; later assignments are ignored.
            set
            {
                if (m_baseNodeIndex == -1)
                    m_baseNodeIndex = value;
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Does nothing, not even storing the status, when Node is null. Manager must already be
        /// set, or the call throws.
        /// </summary>
        public void UpdateIconStatus(LinkedStatus status)
        {
            if (Node != null)
            {
                LinkedStatus = status;
                Manager.UpdateIcon(Node, this);
            }
        }

        public int GetHash()
        {
            var hash = 0;

            // ObjectType must not be null. For "ab" this loop gives 97, then 97*31+98 = 3105.
            foreach (var c in ObjectType)
            {
                hash = unchecked(hash * 31 + c);
            }

            // Each part is scaled before the next is added, so type, index and status keep
            // separate weights in the hash.
            hash = unchecked((hash * 397 + BaseNodeIndex) * 397 + (int) LinkedStatus);

            return hash;
        }
        #endregion
    }
}
