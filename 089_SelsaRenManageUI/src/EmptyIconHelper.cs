/*
 * Two DevExpress form painters, one for ribbon forms and one for ordinary skinned forms, keep all
 * base drawing and change only the reported caption icon size. Construction is passed straight to
 * the base painter.
 */
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.XtraBars.Ribbon;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace SelsaRen.Manage.UI
{
    public class EmptyIconHelper
    {
        //Custom painter that prevents from loading icons
        public class RibbonFormPainterEx : RibbonFormPainter
        {
            public RibbonFormPainterEx(RibbonForm form, ISkinProvider provider) : base(form, provider) { }
            protected override Size GetIconSize()
            {
                // Size.Empty is 0 by 0, so the caption gets an icon area with no width or height.
                return Size.Empty;
            }
        }

        private class FormPainterIconHelper : FormPainter
        {
            public FormPainterIconHelper(Control owner, ISkinProvider provider) : base(owner, provider) { }
            protected override Size GetIconSize()
            {
                // Same empty size as the ribbon painter, for forms drawn by the plain FormPainter.
                return Size.Empty;
            }
        }
    }
}
