/*
 * Extends the DevExpress accordion so that releasing the right mouse button over an item's header
 * clears the pressed hit info and skips the base mouse-up handling, while every other release goes
 * through the normal path.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Complete.Forms.AccordianControlHelper
{
    public class AccordionControlDescendant : AccordionControl
    {
        /// <summary>
        /// Overriding this method prevents no active item appearance when right-button is pressed
        /// https://www.devexpress.com/Support/Center/Question/Details/T495635
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            AccordionControlHitInfo info = CalcHitInfo(e.Location);
            if (info.IsInElement)
            {
                if (info.ItemInfo.HeaderBounds.Contains(e.Location) && e.Button == MouseButtons.Right)
                {
                    ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                    return;
                }
            }
            // Left-button releases, and right-button releases outside a header, reach the base
            // handler unchanged.
            base.OnMouseUp(e);
        }
    }
}
