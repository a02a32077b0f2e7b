/*
 * A small icon control that shows a two-part DevExpress tooltip on hover; the constructor builds
 * the tooltip once and attaches it to the picture, and SetTooltip later only rewrites the texts of
 * those same items.
 */
using System.Windows.Forms;
using DevExpress.Utils;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// Shows custom info ToolTip images in report forms
    /// </summary>
    public partial class axInfoTipReport : UserControl
    {
        SuperToolTip sTooltip = new SuperToolTip();
        ToolTipTitleItem titleItem = new ToolTipTitleItem();
        ToolTipItem item = new ToolTipItem();
        public axInfoTipReport()
        {
            InitializeComponent();
            this.sTooltip = new DevExpress.Utils.SuperToolTip();
            this.titleItem = new DevExpress.Utils.ToolTipTitleItem();
            this.item = new DevExpress.Utils.ToolTipItem();
            this.titleItem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.item.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            // Items are added title first, so the bold title sits above the regular content text.
            this.sTooltip.Items.Add(this.titleItem);
            this.sTooltip.Items.Add(this.item);
            this.pbInfoTip.SuperTip = this.sTooltip;
        }


        /// <summary>
        /// Sets title detail and custom info in the tooltip
        /// </summary>
        public void SetTooltip(string headerText, string contentText)
        {
            // The items are already attached to the picture's tooltip, so changing their text
            // updates what the next hover shows without rebuilding anything.
            titleItem.Text = headerText;
            item.Text = contentText;

        }

    }
}
