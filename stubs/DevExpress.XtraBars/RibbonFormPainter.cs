// Stand-in for the DevExpress ribbon form painter: it keeps the form and its look and feel; the form draws its own border and icon.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins.XtraForm;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonFormPainter : FormPainter
    {
        public RibbonFormPainter(RibbonForm form, UserLookAndFeel lookAndFeel) : base(form, lookAndFeel)
        {
        }

        public RibbonFormPainter(RibbonForm form, DevExpress.Skins.ISkinProvider provider) : base(form, provider)
        {
        }

        protected virtual Icon GetIcon()
        {
            return ((RibbonForm)Owner).Icon;
        }
    }
}
