using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Asks to uninstall the framework, and whether the test classes go with it
    /// </summary>
    public class ConfirmFrameworkUninstall : Form
    {
        private readonly CheckBox m_chkRemoveAllClasses = new CheckBox { Text = "Remove all test classes", Dock = DockStyle.Top };

        public ConfirmFrameworkUninstall()
        {
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(m_chkRemoveAllClasses);
            Controls.Add(new Label { Text = "Uninstall the tSQLt framework from the database?", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "Uninstall tSQLt framework";
            ClientSize = new Size(360, 110);
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool RemoveAllClasses
        {
            get { return m_chkRemoveAllClasses.Checked; }
        }
    }
}
