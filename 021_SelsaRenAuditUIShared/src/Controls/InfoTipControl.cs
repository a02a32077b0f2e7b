using System.Windows.Forms;
using DevExpress.Utils;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Control assigns description for other controls
    /// </summary>
    public partial class InfoTipControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// InfoTip Constructor
        /// </summary>
        public InfoTipControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set SuperToolTip
        /// </summary>
        /// <param name="superToolTip">SuperToolTip</param>
        public void SetSuperToolTip(SuperToolTip superToolTip)
        {
            // A null tip is ignored, so any tooltip already on the icon is kept rather than
            // cleared.
            if (superToolTip == null)
            {
                return;
            }

            // The tooltip is attached to the inner picture, not to this control, because the
            // picture fills the whole control and receives the mouse.
            infoToolTip.SetSuperTip(pictureToolTip, superToolTip);
        }

        /// <summary>
        /// Set Tooltip
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="description">Description</param>
        public void SetTooltip(string title, string description)
        {
            SuperToolTip tip = new SuperToolTip();
            ToolTipTitleItem tooltipHeader = new ToolTipTitleItem();
            tooltipHeader.Text = title;
            ToolTipItem tooltip = new ToolTipItem();
            tooltip.Text = description;

            // The title is added before the description so it shows as the heading line.
            tip.Items.Add(tooltipHeader);
            tip.Items.Add(tooltip);

            infoToolTip.SetSuperTip(pictureToolTip, tip);
        }

        /// <summary>
        /// Set Tooltip Header
        /// </summary>
        /// <param name="control">Control</param>
        /// <param name="value">Value</param>
        public void SetToolTipHeader(Control control, string value)
        {
            // This sets the title on whatever control is passed in, not on the icon itself.
            infoToolTip.SetTitle(control, value);
        }
    }
}
