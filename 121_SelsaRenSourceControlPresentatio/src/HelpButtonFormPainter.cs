/*
 * Skinned form painter that shows the title-bar help button only when the form's own HelpButton
 * property is true.
 */
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace SelsaRen.SourceControl.Presentation
{
    public class HelpButtonFormPainter : FormPainter
    {
        public HelpButtonFormPainter(Control owner, ISkinProvider provider) : base(owner, provider)
        {
        }

        protected override bool ShouldAddHelpButton(Form form) => form.HelpButton;
    }
}
