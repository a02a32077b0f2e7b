namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System;
    using System.Drawing;

    using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a menu item inside a menu
    /// </summary>
    public class SsmsMenuItem : ToolsMenuItemBase
    {
        public event EventHandler<SsmsMenuClickEventArgs> OnClick;
        private readonly string menuText = string.Empty;
        private readonly bool breakBefore;
        private bool enabled = true;
        private bool m_visible = true;
        
        /// <summary>
        /// Image and shortcut are stored as given; a null image draws no icon, and Shortcut.None
        /// shows no shortcut text.
        /// </summary>
        private Image img;
        private Shortcut shortcut;
        private string nodeType;
        private INodeInformation parent;

        public SsmsMenuItem(string menuText, bool breakBefore, Image img, Shortcut shortcut) : base()
        {
            this.menuText = menuText;
            this.breakBefore = breakBefore;
            Text = menuText;
            this.img = img;
            this.shortcut = shortcut;
        }

        /// <summary>
        /// Enables or disables item
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// Determines if item will be visible or not
        /// </summary>
        public bool Visible
        {
            get { return this.m_visible; }
            set { this.m_visible = value; }
        }

        /// <summary>
        /// Node type of this item.
        /// </summary>
        public string NodeType
        {
            get { return this.nodeType; }
            set { this.nodeType = value; }
        }

        /// <summary>
        /// Determines if a separator bar is shown before the item
        /// </summary>
        public bool BreakBefore
        {
            get { return breakBefore; }
        }

        public override INodeInformation Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        /// Menu item image
        /// </summary>
        public Image Image
        {
            get { return img; }
        }

        /// <summary>
        /// Shortcut for menu item
        /// </summary>
        public Shortcut Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        /// <summary>
        /// Used for cloning this item
        /// </summary>
        public override object Clone()
        {
            // A shallow copy: image, parent and subscribers of OnClick are shared with the source
            // item.
            return MemberwiseClone();
        }

        /// <summary>
        /// Method invoked on click
        /// </summary>
        protected override void Invoke()
        {
            // With no parent node the click is ignored, so items added before the menu's Parent
            // was set never raise OnClick.
            if (parent == null)
                return;

            // The context comes from the manager's current node, not from this item's parent.
            SsmsNodeContext Context = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            if (OnClick != null)
                OnClick(this, new SsmsMenuClickEventArgs(Context, this));
        }
    }
}
