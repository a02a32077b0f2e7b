/*
 * Sets one caption on the grandchildren of a container, meaning the children of each direct child;
 * the direct children themselves get no tooltip.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    public static class ToolTipHelper 
    {
        public static void SetContainerTooltip(Control container, ToolTip toolTip, string caption)
        {
            if (container == null || container.Controls == null || container.Controls.Count <= 0)
                return;
            foreach (Control control in container.Controls)
            {
                if (control.Controls == null || container.Controls.Count <= 0) continue;
                foreach (Control clr in control.Controls)
                {
                    toolTip.SetToolTip(clr, caption);
                }
            }
        }

        /// <summary>
        /// Extension form of the same call, with the tooltip first.
        /// </summary>
        public static void SetContainerTooltip(this ToolTip tip, Control parent, string caption)
        {
            SetContainerTooltip(parent, tip, caption);
        }

    }
}
