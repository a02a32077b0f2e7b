/*
 * A tool-menu item for an Object Explorer context menu that holds its display settings and the
 * node it acts on. When SSMS invokes it with a parent node set, it builds an SsmsNodeContext from
 * SsmsManager.CurrentNodeInfo and raises OnClick with that context and the item itself.
 * SsmsMenuClickEventArgs carries these two values read-only.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Drawing;

namespace SelsaRen.Refactor.Ssms.SsmsLibrary
{
    public class SsmsMenuItem : ToolsMenuItemBase
    {
        #region Fields

        /// <summary>
        /// SsmsMenu subscribes SsmsManager.MenuItemClicked here for each item it adds.
        /// </summary>
        public event EventHandler<SsmsMenuClickEventArgs> OnClick;

        #endregion Fields


        #region Constructors

        /// <summary>
        /// NodeType and Parent stay null until SsmsMenu assigns them.
        /// </summary>
        public SsmsMenuItem(string menuText, bool breakBefore, Image img, string shortcut)
        {
            this.breakBefore = breakBefore;
            this.Text = menuText;
            this.img = img;
            this.shortcut = shortcut;
        }

        #endregion Constructors


        #region Properties

        /// <summary>
        /// Defaults to true. It is copied into the WinForms item when the menu is built, so later
        /// changes apply only to menus built afterwards.
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// Defaults to true. When false, SsmsMenu leaves the item out of the drop-down.
        /// </summary>
        public bool Visible
        {
            get { return this.m_visible; }
            set { this.m_visible = value; }
        }

        public string NodeType
        {
            get { return this.nodeType; }
            set { this.nodeType = value; }
        }

        public bool BreakBefore
        {
            get { return this.breakBefore; }
        }

        public Image Image
        {
            get { return this.img; }
        }

        public string Shortcut
        {
            get { return this.shortcut; }
            set { this.shortcut = value; }
        }

        /// <summary>
        /// Stores the node in this class's own field, which Invoke checks.
        /// </summary>
        public override INodeInformation Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// A shallow copy: the clone shares the image, the parent node and the OnClick handlers
        /// subscribed so far.
        /// </summary>
        public override object Clone()
        {
            return this.MemberwiseClone();
        }

        protected override void Invoke()
        {
            // Without a parent node, invoking the item does nothing and no event is raised.
            if (this.parent == null)
                return;

            // The context comes from SsmsManager.CurrentNodeInfo, not from this item's parent.
            var nodeContext = new SsmsNodeContext(SsmsManager.CurrentNodeInfo.Context, SsmsManager.CurrentNodeInfo.Connection);

            // With no subscribers the invocation ends silently.
            if (this.OnClick != null)
            {
                this.OnClick(this, new SsmsMenuClickEventArgs(nodeContext, this));
            }
        }

        #endregion Methods

        #region Private members

        private bool enabled = true;
        private bool m_visible = true;
        private readonly bool breakBefore;
        private Image img;
        private string shortcut;
        private string nodeType;
        private INodeInformation parent;

        #endregion Private members
    }

    public class SsmsMenuClickEventArgs : EventArgs
    {
        #region Private members

        private SsmsNodeContext m_NodeContext;
        private SsmsMenuItem m_MenuItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Both values are fixed here, because the setters are private.
        /// </summary>
        public SsmsMenuClickEventArgs(SsmsNodeContext nodeContext, SsmsMenuItem menuItem)
        {
            this.NodeContext = nodeContext;
            this.MenuItem = menuItem;
        }

        #endregion

        #region Properties

        public SsmsNodeContext NodeContext
        {
            get { return this.m_NodeContext; }
            private set { this.m_NodeContext = value; }
        }

        public SsmsMenuItem MenuItem
        {
            get { return this.m_MenuItem; }
            private set { this.m_MenuItem = value; }
        }

        #endregion
    }
}
