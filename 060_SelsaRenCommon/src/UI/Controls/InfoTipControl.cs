using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Properties;
using DevExpress.Skins;

namespace SelsaRen.Common.UI.Controls
{
    public partial class InfoTipControl : XtraUserControl
    {
        public InfoTipControl()
        {
            InitializeComponent();
            SetIcons();
        }

        /// <summary>
        /// Adds an existing super tool tip to the info control.
        /// </summary>
        public void SetSuperToolTip(SuperToolTip superToolTip)
        {
            // A null tip leaves any tooltip already on the icon unchanged.
            if(superToolTip == null)
            {
                return;
            }

            infoToolTip.SetSuperTip(pictureToolTip, superToolTip);
        }

        /// <summary>
        /// Add new tooltip text inside the picture edit
        /// </summary>
        public void SetTooltip(string description, string title = null)
        {
            // Each call builds a new tooltip that replaces the previous one. With an empty or null
            // title, only the description is shown.
            SuperToolTip superTip = new SuperToolTip();

            bool hasHeader = !string.IsNullOrEmpty(title);

            if (hasHeader)
            {
                var header = new ToolTipTitleItem { Text = title };
                superTip.Items.Add(header);
            }

            var tooltip = new ToolTipItem {Text = description};
            superTip.Items.Add(tooltip);

            infoToolTip.SetSuperTip(pictureToolTip, superTip);
        }

        /// <summary>
        /// Add new tooltip header - shown when hover over with mouse
        /// </summary>
        public void SetToolTipHeader(Control control, string value)
        {
            // Sets the title on the given control, which need not be this control's icon.
            infoToolTip.SetTitle(control, value);
        }
        
        private void SetIcons()
        {
            pictureToolTip.EditValue = Icons.Tooltip.Small(BackColorType.Control);
        }
    }
}
