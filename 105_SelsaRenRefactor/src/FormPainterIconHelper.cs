/*
 * DevExpress skinned-form painter whose only change is to report an empty icon size to its
 * FormPainter base.
 */
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Refactor
{
    internal class FormPainterIconHelper:FormPainter
    {
        public FormPainterIconHelper(Control owner, ISkinProvider provider) : base(owner, provider)
        {
        }
        protected override Size GetIconSize()
        {
            return Size.Empty;
        }
    }
}
