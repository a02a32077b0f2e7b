using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Tab based control without header labels
    /// </summary>
    public class TablessControl : TabControl
    {
        /// <summary>
        /// Windows Message Procedure
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            // 0x1328 is TCM_ADJUSTRECT; the check is skipped in the designer so pages stay
            // selectable while editing.
            if (m.Msg == 0x1328 && !DesignMode)
            {
                // Hide tabs by trapping the TCM_ADJUSTRECT message 
                m.Result = System.IntPtr.Zero + 1;
                // Answering the message ourselves keeps the header strip from being reserved.
                return;
            }
            base.WndProc(ref m);
        }
    }
}
