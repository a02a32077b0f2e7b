using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Shown when the SQL Server version list cannot be downloaded (no network): tells where to put the file by hand.
    /// </summary>
    public class ManualXmlUpdate : XtraForm
    {
        public ManualXmlUpdate(string updateDirectory)
        {
            Text = "Update the SQL Server version list";
            Width = 480;
            Height = 210;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var text = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
                Text = "The SQL Server version list could not be downloaded. Download SQLServerVersionUpdate.xml on a machine with internet access and copy it to:\r\n\r\n" + updateDirectory
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK };
            var open = new Button { Text = "Open folder", AutoSize = true };
            open.Click += (s, e) => Process.Start(updateDirectory);
            buttons.Controls.AddRange(new Control[] { close, open });
            Controls.Add(text);
            Controls.Add(buttons);
            AcceptButton = close;
        }
    }
}
