using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Web;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Shows the release notes of a framework version
    /// </summary>
    public class UpdateDetailsForm : Form
    {
        public UpdateDetailsForm(FrameworkVersion frameworkVersion)
        {
            var txtDetails = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = frameworkVersion.Details };
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(txtDetails);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
            Text = "tSQLt " + frameworkVersion.Version;
            ClientSize = new Size(480, 320);
        }
    }
}
