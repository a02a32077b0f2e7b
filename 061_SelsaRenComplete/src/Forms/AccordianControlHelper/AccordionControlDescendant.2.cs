/*
 * Accordion control that swallows right-button releases over an element's header, clearing its
 * pressed state instead of running the base mouse-up logic.
 */
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Complete.Forms.AccordianControlHelper
{
    public class AccordionControlDescendant : AccordionControl
    {
        protected override void OnMouseUp(MouseEventArgs e)
        {
            var hit = CalcHitInfo(e.Location);
            if (hit.IsInElement)
                if (hit.ItemInfo.HeaderBounds.Contains(e.Location) && e.Button == MouseButtons.Right)
                {
                    ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                    return;
                }
            // Every other release, including right-clicks outside a header, takes the normal path.
            base.OnMouseUp(e);
        }

    }
}
