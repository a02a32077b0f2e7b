using System.Drawing;
using System.Windows.Forms;

namespace SharedUI
{
    /// <summary>
    /// Shows the results of the scripts that were run
    /// </summary>
    public class ResultForm : Form
    {
        public ResultForm(string results)
        {
            TextBox txtResults = new TextBox();
            txtResults.Multiline = true;
            txtResults.ReadOnly = true;
            txtResults.ScrollBars = ScrollBars.Both;
            txtResults.WordWrap = false;
            txtResults.Font = new Font(FontFamily.GenericMonospace, 9F);
            txtResults.Dock = DockStyle.Fill;
            txtResults.Text = results;

            Button btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Dock = DockStyle.Bottom;

            Controls.Add(txtResults);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnOk;
            Text = "Script results";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
