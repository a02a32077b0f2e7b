/*
 * A DevExpress skinned form painter whose GetIcon returns null, so the painted form caption has no
 * icon to draw.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;

namespace DependencyExplorer.View.Styles.FormStyle
{
    internal class NoIconFormPainter : FormPainter
    {
        public NoIconFormPainter(Form f, UserLookAndFeel lookAndFeel) : base(f, lookAndFeel) { }

        protected override Icon GetIcon()
        { return null; }
    }
}
