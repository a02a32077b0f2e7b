using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Asks the name of a new test class and creates it in the database
    /// </summary>
    public class NewTestClassForm : Form
    {
        private readonly DatabaseObject m_database;
        private readonly ITestsController m_testsController;
        private readonly TextBox m_txtName = new TextBox { Dock = DockStyle.Top };

        public NewTestClassForm(DatabaseObject database, ITestsController testsController)
        {
            m_database = database;
            m_testsController = testsController;

            var btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOk.Click += OkOnClick;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(m_txtName);
            Controls.Add(new Label { Text = "Test class name:", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "New test class in " + database.Name;
            ClientSize = new Size(360, 110);
            StartPosition = FormStartPosition.CenterParent;
        }

        public TestClassObject NewTestClass { get; private set; }

        private void OkOnClick(object sender, EventArgs e)
        {
            string error;
            TestClassObject testClass = m_testsController.AddTestClass(m_database, m_txtName.Text.Trim(), out error);
            if (testClass == null)
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            NewTestClass = testClass;
            DialogResult = DialogResult.OK;
        }
    }
}
