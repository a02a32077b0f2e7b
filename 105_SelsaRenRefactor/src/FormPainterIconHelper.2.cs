using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace SelsaRen.Refactor
{
    /// <summary>
    ///  A form painter class that removes the size of the icon
    /// </summary>
    internal class FormPainterIconHelper : FormPainter
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Constructor for the FormPainterIconHelper
        /// </summary>
        /// <param name="owner">The owner control</param>
        /// <param name="provider">The skin provider</param>
        public FormPainterIconHelper(Control owner, ISkinProvider provider) : base(owner, provider)
        {
        }
        #endregion CONSTRUCTORS

        #region PROTECTED METHODS
        /// <summary>
        /// GetIconSize in which the size for the icon is forced to empty
        /// </summary>
        /// <returns>Icon size</returns>
        protected override Size GetIconSize()
        {
            // An empty size leaves no room for the icon in the skinned title bar, so the caption
            // starts at the left edge.
            return Size.Empty;
        }
        #endregion PROTECTED METHODS
    }
}
