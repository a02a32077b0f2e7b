/*
 * Places a header label and an info-tip icon side by side and sizes itself to fit them. Header and
 * the info properties pass straight through to the label and to InfoTipControl, whose setters
 * rebuild the tooltip. Both GetPreferredSize and, under AutoSize, SetBoundsCore take their size
 * from GetAutoSize, so layout and direct resizing agree.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.DiffEngine.UI.Controls {

    public partial class LabelEx : UserControl
    {

        #region [ Properties ]

        public string Header
        {
            get { return this.lblHeader.Text; }
            set { this.lblHeader.Text = value; }
        }

        public string InfoDescription
        {
            get { return this.infoTip.TooltipText; }
            set
            {
                this.infoTip.TooltipText = value;
            }
        }

        public string InfoText
        {
            get { return this.infoTip.TooltipTitle; }
            set { this.infoTip.TooltipTitle = value; }
        }

        public bool ShowInfoTip
        {
            get { return this.infoTip.Visible; }
            set { this.infoTip.Visible = value; }
        }

        #endregion

        #region [ Overrides ]

        /// <summary>
        /// proposedSize is ignored; the result depends only on the children and the border.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return GetAutoSize();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void SetBoundsCore(int x, int y,
            int width, int height,
            BoundsSpecified specified)
        {
            // Only requests that include a size are replaced; position-only calls pass through as
            // given.
            if (this.AutoSize &&
                ((specified & BoundsSpecified.Size) != 0))
            {
                var proposedSize = GetAutoSize();
                width = proposedSize.Width;
                height = proposedSize.Height;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion
        
        #region [ Constructor ]
        
        public LabelEx()
        {
            InitializeComponent();
        }

        #endregion

        #region [ Private ]

        private Size GetAutoSize()
        {
            // The border is the gap between Size and ClientSize, added so the client area still
            // fits both children.
            int borderWidth = this.Size.Width - this.ClientSize.Width;
            int borderHeight = this.Size.Height - this.ClientSize.Height;

            // Width adds both children, height follows the label alone: a 131x18 label and a
            // 32-wide infoTip with no border give 163x18.
            var newSize = new Size(this.lblHeader.Width + infoTip.Width + borderWidth,
                this.lblHeader.Height + borderHeight);
            return newSize;
        }

        private void ResizeForAutoSize()
        {
            if (this.AutoSize)
            {
                SetBoundsCore(this.Left, this.Top, this.Width, this.Height,
                    BoundsSpecified.Size);
            }
        }
        
        #endregion

    }
}
