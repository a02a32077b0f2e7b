using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Renames a test class or a test
    /// </summary>
    public class RenameForm : Form
    {
        private readonly IObject m_object;
        private readonly ITestsController m_testsController;
        private readonly TextBox m_txtName = new TextBox { Dock = DockStyle.Top };

        public RenameForm(IObject obj, ITestsController testsController)
        {
            m_object = obj;
            m_testsController = testsController;
            m_txtName.Text = obj.Name;

            var btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOk.Click += OkOnClick;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(m_txtName);
            Controls.Add(new Label { Text = "New name:", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "Rename " + obj.Name;
            ClientSize = new Size(360, 110);
            StartPosition = FormStartPosition.CenterParent;
        }

        public IObject Renamed { get; private set; }

        private void OkOnClick(object sender, EventArgs e)
        {
            string newName = m_txtName.Text.Trim();
            string error;
            if (!m_testsController.RenameObject(m_object, newName, out error))
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            Renamed = m_object.Rename(newName);
            DialogResult = DialogResult.OK;
        }
    }
}
