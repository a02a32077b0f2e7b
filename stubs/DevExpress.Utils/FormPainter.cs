// Stand-in for the DevExpress skin provider and form border painter: the painter keeps its owner and provider; the form draws its own border.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }
}

namespace DevExpress.Skins.XtraForm
{
    public class FormPainter
    {
        public FormPainter(Control owner, ISkinProvider provider)
        {
            Owner = owner;
            Provider = provider;
        }

        public Control Owner { get; }
        public ISkinProvider Provider { get; }

        protected virtual Icon GetIcon()
        {
            return (Owner as Form)?.Icon;
        }

        protected virtual Size GetIconSize()
        {
            return SystemInformation.SmallIconSize;
        }

        protected virtual bool ShouldAddHelpButton(Form form)
        {
            return false;
        }
    }
}
