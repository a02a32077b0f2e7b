using DevExpress.Utils;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// A simple control that has a tooltip on it
    /// </summary>
    public class axInfoTip : XtraUserControl
    {
        #region Enumerations
        /// <summary>
        /// An Enum defining the Size Style of the Icon, small vs large
        /// </summary>
        public enum TipSize
        {
            /// <summary>
            /// Use Small Size(16x16) Icon
            /// </summary>
            Small,
            /// <summary>
            /// Use Large Size(48x48) Icon
            /// </summary>
            Big
        }
        #endregion
        #region Fields
        /// <summary>
        /// The designer container is never filled here, so Dispose has nothing extra to release
        /// through it.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Picture showing the info icon
        /// </summary>
        private PictureEdit pbInfoTip;

        // Creates SuperToolTip instance.  This instance manages the display of 
        // tooltips(unlike the regular tooltips), which contain titles,
        // separators, images, and more complex content.
        private SuperToolTip sTooltip = new SuperToolTip();

        // Holds the tooltip title text.
        private ToolTipTitleItem titleItem = new ToolTipTitleItem();

        //This item will be used to display the information text.
        private ToolTipItem item = new ToolTipItem();

        /// <summary>
        /// Size of the Icon
        /// </summary>
        private TipSize m_tipSize = TipSize.Small;
        #endregion
        #region Constructor
        /// <summary>
        /// Create an <see cref="axInfoTip"/> object
        /// </summary>
        public axInfoTip()
        {
            //setup tip size and default icons:
            InitializeComponent();
            // SetIcons needs pbInfoTip, so it must run after InitializeComponent.
            SetIcons();

            // Initializes tooltips.	
            sTooltip = new SuperToolTip();
            // This replaces the tooltip objects built by the field initializers. Any text set on
            // the old instances is lost, so HeaderText and Description must only be set after
            // construction.
            titleItem = new ToolTipTitleItem();
            item = new ToolTipItem();

            //set fonts for both the title and item.
            titleItem.Font = new Font("Tahoma", 8, FontStyle.Bold);
            // Only the description item is added to the tooltip; titleItem is not, so HeaderText
            // is stored but does not appear in the SuperToolTip shown here.
            item.Font = new Font("Tahoma", 8, FontStyle.Regular);

            // Adds the item holding the tooltip information.
            sTooltip.Items.Add(item);

            // Assigns a SuperToolTip instance containing the required 
            // tooltip configuration.
            pbInfoTip.SuperTip = sTooltip;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Header Text
        /// </summary>
        public string HeaderText
        {
            // Returns the stored title text even though the title is not displayed.
            get { return this.titleItem.Text; }
            set { this.titleItem.Text = value; }
        }
        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return this.item.Text; }
            set { this.item.Text = value; }
        }
        /// <summary>
        /// Control Size
        /// </summary>
        public TipSize ControlSize
        {
            get { return m_tipSize; }
            // Setting the size resizes the control at once; UpdateControl only reacts to Small.
            set { m_tipSize = value; UpdateControl(); }
        }
        #endregion
        #region Methods
        /// <summary>
        /// update the control
        /// </summary>
        private void UpdateControl()
        {
            // Only Small forces the control to 16x16. Big leaves the current size as it is, so the
            // caller has to size the control.
            if (m_tipSize == TipSize.Small)
            {
                var s = this.Size;
                s.Width = 16;
                s.Height = 16;
                this.Size = s;
            }
        }
        /// <summary>
        /// Set Tooltip and Tooltip Title to Control.
        /// </summary>
        /// <param name="headerText"></param>
        /// <param name="contentText"></param>
        public void SetTooltip(string headerText, string contentText)
        {
            // Same effect as setting HeaderText and Description separately, so the title is again
            // not shown.
            this.titleItem.Text = headerText;
            this.item.Text = contentText;
        }

        /// <summary>
        /// Set default ICONS
        /// </summary>
        private void SetIcons()
        {
            // The icon is always the small variant, whatever ControlSize is set to.
            pbInfoTip.EditValue = SelsaRen.Common.UI.Icons.Info.Small();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            pbInfoTip = new PictureEdit();
            ((ISupportInitialize)pbInfoTip.Properties).BeginInit();
            SuspendLayout();
            // 
            // pbInfoTip
            // 
            pbInfoTip.Cursor = Cursors.Default;
            pbInfoTip.Dock = DockStyle.Left;
            pbInfoTip.Location = new Point(0, 0);
            pbInfoTip.Name = "pbInfoTip";
            pbInfoTip.Properties.AllowFocused = false;
            pbInfoTip.Properties.Appearance.BackColor = Color.Transparent;
            pbInfoTip.Properties.Appearance.Options.UseBackColor = true;
            pbInfoTip.Properties.BorderStyle = BorderStyles.NoBorder;
            pbInfoTip.Properties.PictureAlignment = ContentAlignment.MiddleCenter;
            pbInfoTip.Properties.ShowMenu = false;
            pbInfoTip.Properties.ZoomAccelerationFactor = 1d;
            pbInfoTip.Size = new Size(16, 16);
            pbInfoTip.TabIndex = 0;
            // 
            // axInfoTip
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(pbInfoTip);
            Name = "axInfoTip";
            Size = new Size(16, 16);
            ((ISupportInitialize)pbInfoTip.Properties).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
