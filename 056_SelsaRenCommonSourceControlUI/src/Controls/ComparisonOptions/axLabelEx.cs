using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Define a special <see cref="XtraUserControl"/> for containing a <see cref="LabelControl"/>
    /// with a <see cref="axInfoTip"/>
    /// Done as such to allow for better Synced Standardization of Vertical sizing of the InfoTip,
    /// </summary>
    public class axLabelEx : XtraUserControl
    {
        #region Fields
        private IContainer components;

        /// <summary>
        /// Header label
        /// </summary>
        private LabelControl lblHeader;

        /// <summary>
        /// InfoTip beside the header
        /// </summary>
        private axInfoTip infoTip;
        #endregion
        #region Constructor
        /// <summary>
        /// Create an <see cref="axLabelEx"/>
        /// </summary>
        /// <param name="font">Change Font of Both the Header and the info box</param>
        public axLabelEx(Font font)
        {
            // The same font is used for the header text. The info icon keeps its own fixed size.
            InitializeComponent(font);
        }
        #endregion
        #region properties
        /// <summary>
        /// Show the InfoTip
        /// </summary>
        public bool ShowInfoTip
        {
            get { return infoTip.Visible; }
            set { infoTip.Visible = value; }
        }
        /// <summary>
        /// Header Text
        /// </summary>
        public string Header
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }
        /// <summary>
        /// Informational Label in the header
        /// </summary>
        public string InfoText
        {
            get { return infoTip.HeaderText; }
            set { infoTip.HeaderText = value; }
        }
        /// <summary>
        /// Informational Description in the header
        /// </summary>
        public string InfoDescription
        {
            get { return infoTip.Description; }
            set { infoTip.Description = value; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Resize as AutoSize!
        /// </summary>
        private void ResizeForAutoSize()
        {
            // Re-applies the bounds so SetBoundsCore can recompute the auto size from the current
            // child sizes.
            if (AutoSize)
            {
                SetBoundsCore(
                    Left, Top, Width, Height, BoundsSpecified.Size);
            }
        }
        /// <summary>
        /// Get Autosize property!
        /// </summary>
        /// <returns>Proper Liable Size</returns>
        private Size GetAutoSize()
        {
            // wDiff and hDiff are the border widths, so the outer size wraps the client area
            // exactly. With no border both are 0.
            var wDiff = Size.Width - ClientSize.Width;
            var hDiff = Size.Height - ClientSize.Height;
            // Width is the label plus the icon side by side, since both dock Left. Height follows
            // the label only, so a taller icon is clipped to the label height.
            return new Size
                (lblHeader.Width + infoTip.Width + wDiff, lblHeader.Height + hDiff);
        }

        /// <summary>
        /// Get Preferred Size
        /// </summary>
        /// <param name="proposedSize"></param>
        /// <returns></returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // The proposed size is ignored; the preferred size always comes from the current child
            // sizes.
            return GetAutoSize();
        }
        /// <summary>
        /// Set Boundaries
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="width">width of control</param>
        /// <param name="height">height of control</param>
        /// <param name="specified">Bounds</param>
        protected override void SetBoundsCore(
            int x, int y, int width, int height, BoundsSpecified specified)
        {
            // While AutoSize is on, any requested size is replaced by the computed one; a position
            // change alone passes through unchanged.
            if (AutoSize && (specified & BoundsSpecified.Size) != 0)
            {
                Size proposedSize =
                    GetAutoSize();
                width = proposedSize.Width;
                height = proposedSize.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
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
        private void InitializeComponent(Font f)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(axLabelEx));
            lblHeader = new LabelControl();
            infoTip = new axInfoTip();
            SuspendLayout();
            // 
            // lblHeader
            // 
            lblHeader.Appearance.Font = f;
            lblHeader.Dock = DockStyle.Left;
            lblHeader.Location = new Point(0, 0);
            lblHeader.Margin = new Padding(1, 0, 3, 0);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(139, 21);
            lblHeader.TabIndex = 104;
            lblHeader.Text = "Database properties";
            // 
            // infoTip
            // 
            infoTip.ControlSize = axInfoTip.TipSize.Small;
            infoTip.Cursor = Cursors.Default;
            infoTip.Description = resources.GetString("infoTip.Description");
            infoTip.Dock = DockStyle.Left;
            infoTip.HeaderText = "Startup action";
            infoTip.Location = new Point(139, 0);
            infoTip.Name = "infoTip";
            infoTip.Size = new Size(16, 67);
            infoTip.TabIndex = 105;
            // 
            // axLabelEx
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(infoTip);
            Controls.Add(lblHeader);
            MinimumSize = new Size(10, 10);
            Name = "axLabelEx";
            Size = new Size(245, 67);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
