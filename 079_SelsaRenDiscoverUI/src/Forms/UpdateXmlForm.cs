using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Discover.UI.Forms
{
    /// <summary>
    /// Asks whether to download the newer SQL Server version list: OK downloads it.
    /// </summary>
    public class UpdateXmlForm : XtraForm
    {
        public UpdateXmlForm(string serverVersion, string localVersion, string dateOfUpdate, bool askToUpdate)
        {
            Text = "SQL Server version list";
            Width = 420;
            Height = 200;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var text = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
                Text = "A newer SQL Server version list is available (version " + serverVersion + " of " + dateOfUpdate +
                       "; this machine has version " + localVersion + ")." + (askToUpdate ? "\r\n\r\nDownload it now?" : "")
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var no = new Button { Text = askToUpdate ? "No" : "Close", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(no);
            if (askToUpdate)
            {
                var yes = new Button { Text = "Yes", DialogResult = DialogResult.OK };
                buttons.Controls.Add(yes);
                AcceptButton = yes;
            }
            Controls.Add(text);
            Controls.Add(buttons);
            CancelButton = no;
        }
    }
}
