using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Complete.Helpers
{
    /// <summary>
    /// Form painter that keeps icons from being drawn in the DevExpress forms
    /// </summary>
    internal class FormPainterIconHelper : FormPainter
    {
        public FormPainterIconHelper(Control owner, ISkinProvider provider) : base(owner, provider)
        {
        }

        /// <summary>
        /// Reporting an empty icon size leaves no room for an icon, so the base painter draws none
        /// in the form caption.
        /// </summary>
        protected override Size GetIconSize()
        {
            return Size.Empty;
        }
    }
}
