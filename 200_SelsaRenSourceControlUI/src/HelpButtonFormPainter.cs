/*
 * A DevExpress skin form painter whose help-button decision follows each painted form's own
 * HelpButton property.
 */
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace SelsaRen.SourceControlUI
{
    public class HelpButtonFormPainter : FormPainter
    {
        public HelpButtonFormPainter(Control owner, ISkinProvider provider)
            : base(owner, provider)
        {
        }

        protected override bool ShouldAddHelpButton(Form form)
        {
            return form.HelpButton;
        }
    }
}
