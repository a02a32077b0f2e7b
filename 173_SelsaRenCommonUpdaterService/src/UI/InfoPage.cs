using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UpdaterService.Properties;

namespace SelsaRen.Common.UpdaterService.UI
{
    public class InfoPage : XtraUserControl
    {
        public InfoPage()
        {
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, Text = GuiStrings.YouHaveTheLatestVersion });
        }
    }
}
