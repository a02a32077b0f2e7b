/*
 * Models one clickable item in an SSMS Object Explorer context menu, built on ToolsMenuItemBase.
 * It keeps the display data that SsmsMenu copies into a ToolStripMenuItem: text, image, shortcut
 * text, separator flag, and enabled and visible state. It also holds the node type and parent node
 * that SsmsMenu assigns to it. When Invoke runs, the item raises OnClick with the current node
 * context, but only once a parent has been set.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    using System.Drawing.Design;
  
    /// <summary>
    /// Represents plugin sub menu item for SSMS Object Explorer
    /// </summary>
    public class SsmsMenuItem : ToolsMenuItemBase
    {
        #region Attributes

        public event EventHandler<SsmsMenuClickEventArgs> OnClick;

        /// <summary>
        /// Readonly and set only by the constructor; when it is true, SsmsMenu inserts a separator
        /// before the item.
        /// </summary>
        private readonly bool breakBefore = false;
        private bool enabled = true;
        private bool m_visible = true;
        private System.Drawing.Image img;
        private string shortcut;
        private string nodeType;
        private INodeInformation parent;

        #endregion

        #region Constructors
        public SsmsMenuItem(string menuText, bool breakBefore, Image img, string shortcut)
            : base()
        {
            this.breakBefore = breakBefore;
            this.Text = menuText;
            this.img = img;
            this.shortcut = shortcut;
        }
        #endregion

        #region Properties

        public bool Enabled
        {
            get { return enabled; }
            set { this.enabled = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public string NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        
		/// <summary>
		/// Whether a separator is drawn before this menu item.
		/// </summary>        
		public bool BreakBefore
        {
            get { return breakBefore; }
        }

        public Image Image
        {
            get { return img; }
        }

        public string Shortcut
        {
            get { return this.shortcut; }
            set { this.shortcut = value; }
        }

        public override INodeInformation Parent
        {            
            get { return this.parent; }
            set
            {
                this.parent = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns a shallow copy of the current <see cref="SsmsMenuItem"/> 
        /// object.
        /// </summary>  
        public override object Clone()
        {
            // The OnClick delegate field is copied too, so the clone starts with the same
            // subscribers.
            return this.MemberwiseClone();
        }

        protected override void Invoke()
        {           
            // An item without a parent raises no click. SsmsMenu sets Parent when it adds a sub
            // item, and for the root item when its WinForms items are built.
            if (parent == null)
                return;

            // The context is built from SsmsManager.CurrentNodeInfo, not from this item's parent.
            SsmsNodeContext nodeContext = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);

            if (OnClick != null)
            {
                OnClick(this, new SsmsMenuClickEventArgs(nodeContext, this));
            }

        }
        #endregion
    }
}
