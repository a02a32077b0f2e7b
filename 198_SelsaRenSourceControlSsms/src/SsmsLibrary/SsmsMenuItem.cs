/*
 * Holds one menu entry's display data and, for popups, its child entries, which are built
 * recursively from descriptions. Clicks arrive through Invoke, which ignores items without a
 * Parent node, builds a node context from SsmsManager's current node and raises OnClick with that
 * context and the item. SsmsMenu sets Parent, NodeType and the click subscription after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.SourceControlTool;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal class SsmsMenuItem : ToolsMenuItemBase
    {
        #region Events
        /// <summary>
        /// Raised by Invoke with the item itself and a fresh node context; SsmsMenu subscribes
        /// SsmsManager.MenuItemClicked to it for non-popup items.
        /// </summary>
        public event EventHandler<SsmsMenuClickEventArgs> OnClick;
        #endregion

        #region Private members
        private readonly bool m_breakBefore;
        private readonly bool m_isPopup;
        private readonly Image m_img;
        private readonly string m_shortcut;
        /// <summary>
        /// Set by SsmsMenu after construction, not by the constructor.
        /// </summary>
        private string m_nodeType;
        /// <summary>
        /// Node the item acts on; Invoke raises nothing while it is null.
        /// </summary>
        private INodeInformation m_parent;
        /// <summary>
        /// Null for non-popup items; SsmsMenu only enumerates it when IsPopup is true.
        /// </summary>
        private List<SsmsMenuItem> m_children;
        private bool m_enabled = true;
        /// <summary>
        /// Starts true; SsmsMenu.GetMenuItems builds only the items whose flag is true.
        /// </summary>
        private bool m_visible = true;
        #endregion

        #region Constructors
        public SsmsMenuItem(string menuText, bool breakBefore, Image img, string shortcut, bool isPopup, List<SsmsMenuItemDescription> children, bool isEnabled)
        {
            m_breakBefore = breakBefore;
            Text = menuText;
            m_img = img;
            m_shortcut = shortcut;
            m_isPopup = isPopup;
            m_enabled = isEnabled;
            // When isPopup is true, children must not be null, because GetChildren enumerates it.
            if (isPopup)
                m_children = GetChildren(children);
        }
        #endregion

        #region Public properties
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public string NodeType
        {
            get { return m_nodeType; }
            set { m_nodeType = value; }
        }

        public bool BreakBefore
        {
            get { return m_breakBefore; }
        }

        public Image Image
        {
            get { return m_img; }
        }

        public string Shortcut
        {
            get { return m_shortcut; }
        }

        public override INodeInformation Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public bool IsPopup
        {
            get { return m_isPopup; }
        }

        public List<SsmsMenuItem> Children
        {
            get { return m_children; }
            set { m_children = value; }
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Makes a shallow copy of the menu item
        /// </summary>
        public override object Clone()
        {
            // MemberwiseClone copies field values, so the copy shares the Children list, the image
            // and the parent node, and keeps the same OnClick subscribers.
            return MemberwiseClone();
        }

        /// <summary>
        /// Raises the click to its subscribers
        /// </summary>
        protected override void Invoke()
        {
            if (m_parent == null)
                return;

            // The context comes from SsmsManager's current node at click time, not from Parent.
            var nodeContext = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            if (OnClick != null)
                OnClick(this, new SsmsMenuClickEventArgs(nodeContext, this));
        }
        #endregion

        #region Auxiliary
        /// <summary>
        /// Converts the SsmsMenuItemDescription to SsmsMenuItem
        /// </summary>
        private List<SsmsMenuItem> GetChildren(IEnumerable<SsmsMenuItemDescription> children)
        {
            var childList = new List<SsmsMenuItem>();
            foreach (var child in children)
                childList.Add(new SsmsMenuItem(child.Text, child.BreakBefore, child.Image, child.Shortcut, child.IsPopup, child.Children, child.IsEnabled));

            return childList;
        }

        #endregion
    }
}
