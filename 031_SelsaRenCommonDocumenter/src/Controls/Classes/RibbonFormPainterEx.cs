using System.Drawing;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Class used for painting
    /// </summary>
    public class RibbonFormPainterEx : RibbonFormPainter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonFormPainterEx" /> class
        /// used for painting.
        /// </summary>
        /// <param name="form">RibbonForm</param>
        /// <param name="provider">Skin provider</param>
        public RibbonFormPainterEx(DevExpress.XtraBars.Ribbon.RibbonForm form, ISkinProvider provider) :
            base(form, provider)
        {
        }

        /// <summary>
        /// Returns the form icon size
        /// </summary>
        /// <returns>Form icon size</returns>
        protected override Size GetIconSize()
        {
            // Reporting a zero-by-zero icon size reserves no space for the form icon when the
            // caption is painted.
            return Size.Empty;
        }
    }
}
