using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.UI.Forms
{
    /// <summary>
    /// Asks the class and the name of a new test, creates it and tells the listener
    /// </summary>
    public class NewTestForm : Form
    {
        private readonly IStateListener m_listener;
        private readonly ITestsController m_testsController;
        private readonly ComboBox m_cmbClass = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top, DisplayMember = "Name" };
        private readonly TextBox m_txtName = new TextBox { Text = "test ", Dock = DockStyle.Top };

        public NewTestForm(IStateListener listener, ITestsController testsController, IObject parent)
        {
            m_listener = listener;
            m_testsController = testsController;

            var testClass = parent as TestClassObject;
            var database = testClass != null ? testClass.Parent as DatabaseObject : parent as DatabaseObject;
            if (database != null)
                m_cmbClass.Items.AddRange(database.TestClasses.Cast<object>().ToArray());
            else if (testClass != null)
                m_cmbClass.Items.Add(testClass);
            m_cmbClass.SelectedItem = testClass;
            if (m_cmbClass.SelectedIndex < 0 && m_cmbClass.Items.Count > 0)
                m_cmbClass.SelectedIndex = 0;

            var btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            btnOk.Click += OkOnClick;
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(m_txtName);
            Controls.Add(new Label { Text = "Test name:", Dock = DockStyle.Top });
            Controls.Add(m_cmbClass);
            Controls.Add(new Label { Text = "Test class:", Dock = DockStyle.Top });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = "New test";
            ClientSize = new Size(360, 160);
            StartPosition = FormStartPosition.CenterParent;
        }

        public TestObject NewTest { get; private set; }

        private void OkOnClick(object sender, EventArgs e)
        {
            var testClass = m_cmbClass.SelectedItem as TestClassObject;
            if (testClass == null)
            {
                MetroMessagesUnitTest.Warning(this, "Select a test class", MessageBoxButtons.OK);
                return;
            }

            string error;
            TestObject test = m_testsController.AddTest((DatabaseObject)testClass.Parent, testClass, m_txtName.Text.Trim(), out error);
            if (test == null)
            {
                MetroMessagesUnitTest.Warning(this, error, MessageBoxButtons.OK);
                return;
            }
            NewTest = test;
            if (m_listener != null)
                m_listener.HandleObjectAdded(testClass, test);
            DialogResult = DialogResult.OK;
        }
    }
}
