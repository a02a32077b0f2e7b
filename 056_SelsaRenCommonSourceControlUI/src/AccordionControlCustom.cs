/*
 * Right-clicks on an accordion item header are swallowed: both mouse handlers hit-test the
 * pointer, and a right button inside the header bounds clears the pressed state and skips the base
 * handler. Every other click reaches the base control unchanged.
 */
using DevExpress.XtraBars.Navigation;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI
{
    /// <summary>
    /// Custom accordion control which fixes the original AccordionControl
    /// see: https://www.devexpress.com/Support/Center/Question/Details/T589616
    /// </summary>
    class AccordionControlCustom : AccordionControl
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var aihInfo = this.CalcHitInfo(e.Location);
            if(aihInfo.IsInElement)
            {
                if(aihInfo.ItemInfo.HeaderBounds.Contains(e.Location)
                && e.Button == MouseButtons.Right)
                {
                    // Returning without calling the base handler means the base control never
                    // handles this press.
                    this.ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                    return;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var aihInfo = this.CalcHitInfo(e.Location);
            if(aihInfo.IsInElement)
            {
                if(aihInfo.ItemInfo.HeaderBounds.Contains(e.Location)
                && e.Button == MouseButtons.Right)
                {
                    // This matches OnMouseDown, so the release of that right-click is also kept
                    // from the base control.
                    this.ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                    return;
                }
            }

            base.OnMouseUp(e);
        }
    }
}
