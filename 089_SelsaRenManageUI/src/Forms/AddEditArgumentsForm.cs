// Used by the rule editor's argument list: asks for one rule argument, empty for a new one or the
// argument being edited; OK only with text.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Manage.UI.Forms
{
    public class AddEditArgumentsForm : XtraForm
    {
        private readonly TextBox m_parameter = new TextBox();

        public AddEditArgumentsForm() : this(string.Empty) { }

        public AddEditArgumentsForm(string parameter)
        {
            Text = string.IsNullOrEmpty(parameter) ? "Add argument" : "Edit argument";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 80);
            m_parameter.SetBounds(12, 12, 336, 21);
            m_parameter.Text = parameter;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(192, 46, 75, 23);
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(273, 46, 75, 23);
            ok.Enabled = m_parameter.Text.Trim().Length > 0;
            m_parameter.TextChanged += (s, e) => ok.Enabled = m_parameter.Text.Trim().Length > 0;
            Controls.AddRange(new Control[] { m_parameter, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Parameter => m_parameter.Text;
    }
}
