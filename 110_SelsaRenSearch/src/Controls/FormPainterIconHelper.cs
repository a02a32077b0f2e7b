/*
 * Subclasses the DevExpress skinned form painter and overrides only the icon size, returning
 * Size.Empty for the form's title-bar icon.
 */
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Search.Controls
{
    class FormPainterIconHelper : FormPainter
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
