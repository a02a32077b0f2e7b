// Stand-in for the DevExpress drop-down button (XtraEditors, not served by NuGet): a button that, after its Click, opens its drop-down menu under itself.
using System;
using System.Drawing;

namespace DevExpress.XtraEditors
{
    public class DropDownButton : SimpleButton
    {
        public DevExpress.Utils.IDXDropDownControl DropDownControl { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            DropDownControl?.ShowPopup(PointToScreen(new Point(0, Height)));
        }
    }
}
