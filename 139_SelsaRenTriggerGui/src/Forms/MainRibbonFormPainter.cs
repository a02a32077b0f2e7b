using SelsaRen.Trigger.Helpers;
using DevExpress.Skins;
using DevExpress.Skins.Info;
using DevExpress.XtraBars.Ribbon;
using DevExpress.LookAndFeel;
using System.Drawing;
using DevExpress.Skins.XtraForm;
using System.Windows.Media;

namespace SelsaRen.Trigger.Gui.Forms
{
    /// <summary>
    /// Only the icon lookup is overridden; all other ribbon painting comes from the base painter.
    /// </summary>
    public class MainRibbonFormPainter : RibbonFormPainter
    {
        /// <summary>
        /// Keeps no state of its own; both arguments go to the base.
        /// </summary>
        public MainRibbonFormPainter( RibbonForm f, UserLookAndFeel lookAndFeel ) : base( f, lookAndFeel ) { }
        /// <summary>
        /// Overridden to get around sometimes the forms involved in the application may display a default magnifier icon 
        /// picked up from the standard DevExpress skin
        /// </summary>
        /// <returns>Returns null as an overriden value</returns>
        protected override System.Drawing.Icon GetIcon()
        {
            return null;
        }
    }
}
