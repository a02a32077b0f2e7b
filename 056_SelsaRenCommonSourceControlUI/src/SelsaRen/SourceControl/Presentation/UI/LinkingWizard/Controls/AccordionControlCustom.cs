/*
 * Stops a right click on an accordion item's header from reaching the base AccordionControl, so
 * the item is neither pressed nor selected. Left clicks, and right clicks outside a header, pass
 * through unchanged.
 */
using DevExpress.XtraBars.Navigation;
using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Controls
{
    class AccordionControlCustom : AccordionControl
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            var hit = CalcHitInfo(e.Location);
            if (hit.IsInElement && 
                hit.ItemInfo.HeaderBounds.Contains(e.Location) && 
                e.Button == MouseButtons.Right){
               
                // Reset the pressed hit info so the skipped base handler leaves no press state
                // behind.
                ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                return; // stops processing so it doesn't get selected.  
            }
            
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var hit = CalcHitInfo(e.Location);
            if (hit.IsInElement &&
                hit.ItemInfo.HeaderBounds.Contains(e.Location) &&
                e.Button == MouseButtons.Right)
            {

                // The release is filtered the same way as the press, so neither half of a right
                // click on a header reaches the base control.
                ControlInfo.PressedInfo = AccordionControlHitInfo.Empty;
                return; // stops processing so it doesn't get selected.  
            }

            base.OnMouseUp(e);
        }
    }
}
