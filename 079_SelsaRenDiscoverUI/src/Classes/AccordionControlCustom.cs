/*
 * Keeps right clicks on accordion item headers away from the base control's mouse handling.
 * OnMouseDown and OnMouseUp run the same hit test. For a right button inside an item's header
 * bounds, each one resets PressedInfo to empty and returns early. Every other click goes to the
 * base class unchanged.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars.Navigation;


namespace SelsaRen.Discover.UI.Classes
{
    internal class AccordionControlCustom : AccordionControl
    {
        /// <summary>
        /// Guarding the up event as well as the down event means neither half of a right header
        /// click reaches the base handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            AccordionControlHitInfo info = CalcHitInfo(e.Location);
            if (info.IsInElement)
            {
                if (info.ItemInfo.HeaderBounds.Contains(e.Location) && e.Button == MouseButtons.Right)
                {
                    // Clearing PressedInfo leaves no element recorded as pressed when the base
                    // handler is skipped.
                    ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                    return;
                }
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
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

            base.OnMouseDown(e);
        }
    }
}
